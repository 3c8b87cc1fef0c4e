/*
 * Collects a sheet's details and its source files, either one PDF or an ordered set of image
 * pages, and adds the sheet to the library. sheetFiles holds the full paths, and RefreshListBox
 * rebuilds lbFiles from it after every change, so a list box index always addresses the same entry
 * in sheetFiles. The type given to the constructor sets the dialog filters and whether ordering
 * and preview are available. OK checks the title and file count, builds the PDF from the paths in
 * list order, then adds the sheet using the IDs read from the combo boxes. The static helpers take
 * their controls as parameters and use no state of this form.
 */
using System;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

using Chopin.Business;
using Chopin.Business.Utility;
using Chopin.Common;

namespace Chopin.UI.Forms
{
	/// <summary>
	/// Adds a sheet to the library from a PDF file or from image pages, which become one PDF.
	/// </summary>
	public class AddSheetForm : System.Windows.Forms.Form
	{
		protected System.Windows.Forms.PictureBox pictureBox1;
		protected System.Windows.Forms.Label label10;
		protected System.Windows.Forms.TabControl tabControl1;
		protected System.Windows.Forms.TabPage tabPage1;
		protected System.Windows.Forms.TabPage tabPage2;
		protected System.Windows.Forms.GroupBox groupBox1;
		protected System.Windows.Forms.GroupBox groupBox2;
		protected System.Windows.Forms.GroupBox groupBox3;
		protected System.Windows.Forms.Label label1;
		protected System.Windows.Forms.Label label2;
		protected System.Windows.Forms.Label label3;
		protected System.Windows.Forms.Label label4;
		protected System.Windows.Forms.Label label5;
		protected System.Windows.Forms.Label label6;
		protected System.Windows.Forms.Label label7;
		protected System.Windows.Forms.Label label8;
		protected System.Windows.Forms.Label label9;
		protected System.Windows.Forms.TextBox txtTitle;
		protected System.Windows.Forms.ComboBox ddlArtists;
		protected System.Windows.Forms.ComboBox ddlGenres;
		protected System.Windows.Forms.ComboBox ddlTypes;
		protected System.Windows.Forms.ComboBox ddlInstruments;
		protected System.Windows.Forms.TextBox txtDescription;
		protected System.Windows.Forms.TextBox txtSoundTrack;
		protected System.Windows.Forms.Button btnBrowse;
		protected System.Windows.Forms.ListBox lbFiles;
		protected System.Windows.Forms.PictureBox pictureBox2;
		protected System.Windows.Forms.Button btnAdd;
		protected System.Windows.Forms.Button btnMoveUp;
		protected System.Windows.Forms.Button btnMoveDown;
		protected System.Windows.Forms.Button btnRemove;
		protected System.Windows.Forms.CheckBox chkRemove;
		protected System.Windows.Forms.Button btnOK;
		protected System.Windows.Forms.Button btnCancel;

		/// <summary>
		/// Full paths of the sheet's files, in the order of lbFiles.
		/// </summary>
		protected ArrayList sheetFiles = new ArrayList();

		/// <summary>
		/// PDF limits the list to a single file and hides ordering and preview; any other value is
		/// treated as image pages.
		/// </summary>
		private SheetFileType type;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public AddSheetForm(SheetFileType type)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			this.type = type;
			// Only PDF mode rewrites the captions; image mode keeps the designer's text.
			if (type == SheetFileType.PDF)
			{
				this.Text = "Add Sheet from PDF";
				this.label8.Text = "To choose the PDF file of the sheet, click on Add button. To choose another one, remove it first with Remove button.";
				this.label9.Text = "PDF file:";
				this.btnMoveUp.Visible = false;
				this.btnMoveDown.Visible = false;
				this.pictureBox2.Visible = false;
			}

			// Runs after InitializeComponent, so the combo boxes exist when they are filled.
			FillArtists(ddlArtists);
			// The string picks the group passed to NameValueType.GetNameValueTypes, and the byte
			// is the ID to preselect.
			FillTypes(ddlGenres, "Genres", Global.Settings.DefaultGenre);
			FillTypes(ddlTypes, "SheetTypes", Global.Settings.DefaultSheetType);
			FillTypes(ddlInstruments, "Instruments", Global.Settings.DefaultInstrument);
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Lists the names of the library's artists; the combo box also takes a new name.
		/// </summary>
		internal static void FillArtists(ComboBox ddl)
		{
			// ddlArtists is sorted and editable, so names appear in alphabetical order and OK
			// reads its text rather than a selected row.
			foreach (dsLibrary.ArtistsRow artist in Global.Library.Artists)
			{
				ddl.Items.Add(artist.Name);
			}
		}

		/// <summary>
		/// Lists the genres, sheet types or instruments and selects the one with the given ID.
		/// </summary>
		internal static void FillTypes(ComboBox ddl, string type, byte selected)
		{
			// Items stay NameValueType objects and only their Name is shown, which lets GetID cast
			// SelectedItem back.
			ddl.DisplayMember = "Name";
			foreach (NameValueType item in NameValueType.GetNameValueTypes(type))
			{
				ddl.Items.Add(item);
				// Each match overwrites the selection, so if IDs repeat the last matching item
				// stays selected.
				if (item.ID == selected)
				{
					ddl.SelectedItem = item;
				}
			}
			// When no item has the default ID, the first item is chosen so a selection exists
			// whenever the list has items.
			if (ddl.SelectedIndex == -1 && ddl.Items.Count > 0)
			{
				ddl.SelectedIndex = 0;
			}
		}

		/// <summary>
		/// Depends on FillTypes having filled the box with NameValueType items and set a selection.
		/// </summary>
		internal static byte GetID(ComboBox ddl)
		{
			return ((NameValueType) ddl.SelectedItem).ID;
		}

		/// <summary>
		/// Fills lbFiles with the file names of sheetFiles, in the same order.
		/// </summary>
		protected void RefreshListBox()
		{
			// Clearing the items also clears the selection, so MoveFile selects the moved page
			// again afterward.
			lbFiles.Items.Clear();
			foreach (string file in sheetFiles)
			{
				// Only the file name is shown; the full path stays in sheetFiles at the same
				// index.
				lbFiles.Items.Add(Path.GetFileName(file));
			}
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.label10 = new System.Windows.Forms.Label();
			this.tabControl1 = new System.Windows.Forms.TabControl();
			this.tabPage1 = new System.Windows.Forms.TabPage();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.label1 = new System.Windows.Forms.Label();
			this.txtTitle = new System.Windows.Forms.TextBox();
			this.label2 = new System.Windows.Forms.Label();
			this.ddlArtists = new System.Windows.Forms.ComboBox();
			this.label3 = new System.Windows.Forms.Label();
			this.ddlGenres = new System.Windows.Forms.ComboBox();
			this.label4 = new System.Windows.Forms.Label();
			this.ddlTypes = new System.Windows.Forms.ComboBox();
			this.label5 = new System.Windows.Forms.Label();
			this.ddlInstruments = new System.Windows.Forms.ComboBox();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.label6 = new System.Windows.Forms.Label();
			this.txtDescription = new System.Windows.Forms.TextBox();
			this.label7 = new System.Windows.Forms.Label();
			this.txtSoundTrack = new System.Windows.Forms.TextBox();
			this.btnBrowse = new System.Windows.Forms.Button();
			this.tabPage2 = new System.Windows.Forms.TabPage();
			this.groupBox3 = new System.Windows.Forms.GroupBox();
			this.label8 = new System.Windows.Forms.Label();
			this.label9 = new System.Windows.Forms.Label();
			this.lbFiles = new System.Windows.Forms.ListBox();
			this.btnAdd = new System.Windows.Forms.Button();
			this.btnMoveUp = new System.Windows.Forms.Button();
			this.btnMoveDown = new System.Windows.Forms.Button();
			this.btnRemove = new System.Windows.Forms.Button();
			this.pictureBox2 = new System.Windows.Forms.PictureBox();
			this.chkRemove = new System.Windows.Forms.CheckBox();
			this.btnOK = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.tabControl1.SuspendLayout();
			this.tabPage1.SuspendLayout();
			this.groupBox1.SuspendLayout();
			this.groupBox2.SuspendLayout();
			this.tabPage2.SuspendLayout();
			this.groupBox3.SuspendLayout();
			this.SuspendLayout();
			// 
			// pictureBox1
			// 
			this.pictureBox1.BackColor = System.Drawing.Color.White;
			this.pictureBox1.Location = new System.Drawing.Point(0, 0);
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.Size = new System.Drawing.Size(512, 48);
			this.pictureBox1.TabIndex = 0;
			this.pictureBox1.TabStop = false;
			// 
			// label10
			// 
			this.label10.BackColor = System.Drawing.Color.White;
			this.label10.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(178)));
			this.label10.Location = new System.Drawing.Point(16, 16);
			this.label10.Name = "label10";
			this.label10.Size = new System.Drawing.Size(480, 16);
			this.label10.TabIndex = 1;
			this.label10.Text = "Enter the details of the sheet and choose its file(s).";
			// 
			// tabControl1
			// 
			this.tabControl1.Controls.Add(this.tabPage1);
			this.tabControl1.Controls.Add(this.tabPage2);
			this.tabControl1.Location = new System.Drawing.Point(8, 56);
			this.tabControl1.Name = "tabControl1";
			this.tabControl1.SelectedIndex = 0;
			this.tabControl1.Size = new System.Drawing.Size(496, 416);
			this.tabControl1.TabIndex = 2;
			// 
			// tabPage1
			// 
			this.tabPage1.Controls.Add(this.groupBox2);
			this.tabPage1.Controls.Add(this.groupBox1);
			this.tabPage1.Location = new System.Drawing.Point(4, 22);
			this.tabPage1.Name = "tabPage1";
			this.tabPage1.Size = new System.Drawing.Size(488, 390);
			this.tabPage1.TabIndex = 0;
			this.tabPage1.Text = "Sheet Details";
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.ddlInstruments);
			this.groupBox1.Controls.Add(this.label5);
			this.groupBox1.Controls.Add(this.ddlTypes);
			this.groupBox1.Controls.Add(this.label4);
			this.groupBox1.Controls.Add(this.ddlGenres);
			this.groupBox1.Controls.Add(this.label3);
			this.groupBox1.Controls.Add(this.ddlArtists);
			this.groupBox1.Controls.Add(this.label2);
			this.groupBox1.Controls.Add(this.txtTitle);
			this.groupBox1.Controls.Add(this.label1);
			this.groupBox1.Location = new System.Drawing.Point(8, 8);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(472, 184);
			this.groupBox1.TabIndex = 0;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Sheet";
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(16, 27);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(80, 16);
			this.label1.TabIndex = 0;
			this.label1.Text = "Title:";
			// 
			// txtTitle
			// 
			this.txtTitle.Location = new System.Drawing.Point(104, 24);
			this.txtTitle.MaxLength = 100;
			this.txtTitle.Name = "txtTitle";
			this.txtTitle.Size = new System.Drawing.Size(352, 21);
			this.txtTitle.TabIndex = 1;
			this.txtTitle.Text = "";
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(16, 59);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(80, 16);
			this.label2.TabIndex = 2;
			this.label2.Text = "Artist:";
			// 
			// ddlArtists
			// 
			this.ddlArtists.Location = new System.Drawing.Point(104, 56);
			this.ddlArtists.MaxLength = 50;
			this.ddlArtists.Name = "ddlArtists";
			this.ddlArtists.Size = new System.Drawing.Size(352, 21);
			this.ddlArtists.Sorted = true;
			this.ddlArtists.TabIndex = 3;
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(16, 91);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(80, 16);
			this.label3.TabIndex = 4;
			this.label3.Text = "Genre:";
			// 
			// ddlGenres
			// 
			this.ddlGenres.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.ddlGenres.Location = new System.Drawing.Point(104, 88);
			this.ddlGenres.Name = "ddlGenres";
			this.ddlGenres.Size = new System.Drawing.Size(224, 21);
			this.ddlGenres.TabIndex = 5;
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(16, 123);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(80, 16);
			this.label4.TabIndex = 6;
			this.label4.Text = "Type:";
			// 
			// ddlTypes
			// 
			this.ddlTypes.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.ddlTypes.Location = new System.Drawing.Point(104, 120);
			this.ddlTypes.Name = "ddlTypes";
			this.ddlTypes.Size = new System.Drawing.Size(224, 21);
			this.ddlTypes.TabIndex = 7;
			// 
			// label5
			// 
			this.label5.Location = new System.Drawing.Point(16, 155);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(80, 16);
			this.label5.TabIndex = 8;
			this.label5.Text = "Instrument:";
			// 
			// ddlInstruments
			// 
			this.ddlInstruments.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.ddlInstruments.Location = new System.Drawing.Point(104, 152);
			this.ddlInstruments.Name = "ddlInstruments";
			this.ddlInstruments.Size = new System.Drawing.Size(224, 21);
			this.ddlInstruments.TabIndex = 9;
			// 
			// groupBox2
			// 
			this.groupBox2.Controls.Add(this.btnBrowse);
			this.groupBox2.Controls.Add(this.txtSoundTrack);
			this.groupBox2.Controls.Add(this.label7);
			this.groupBox2.Controls.Add(this.txtDescription);
			this.groupBox2.Controls.Add(this.label6);
			this.groupBox2.Location = new System.Drawing.Point(8, 200);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(472, 176);
			this.groupBox2.TabIndex = 1;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = "Additional Information";
			// 
			// label6
			// 
			this.label6.Location = new System.Drawing.Point(16, 27);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(80, 16);
			this.label6.TabIndex = 0;
			this.label6.Text = "Description:";
			// 
			// txtDescription
			// 
			this.txtDescription.Location = new System.Drawing.Point(104, 24);
			this.txtDescription.Multiline = true;
			this.txtDescription.Name = "txtDescription";
			this.txtDescription.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.txtDescription.Size = new System.Drawing.Size(352, 96);
			this.txtDescription.TabIndex = 1;
			this.txtDescription.Text = "";
			// 
			// label7
			// 
			this.label7.Location = new System.Drawing.Point(16, 139);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(80, 16);
			this.label7.TabIndex = 2;
			this.label7.Text = "Sound track:";
			// 
			// txtSoundTrack
			// 
			this.txtSoundTrack.Location = new System.Drawing.Point(104, 136);
			this.txtSoundTrack.Name = "txtSoundTrack";
			this.txtSoundTrack.Size = new System.Drawing.Size(272, 21);
			this.txtSoundTrack.TabIndex = 3;
			this.txtSoundTrack.Text = "";
			// 
			// btnBrowse
			// 
			this.btnBrowse.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnBrowse.Location = new System.Drawing.Point(384, 135);
			this.btnBrowse.Name = "btnBrowse";
			this.btnBrowse.Size = new System.Drawing.Size(72, 23);
			this.btnBrowse.TabIndex = 4;
			this.btnBrowse.Text = "Browse...";
			this.btnBrowse.Click += new System.EventHandler(this.btnBrowse_Click);
			// 
			// tabPage2
			// 
			this.tabPage2.Controls.Add(this.groupBox3);
			this.tabPage2.Location = new System.Drawing.Point(4, 22);
			this.tabPage2.Name = "tabPage2";
			this.tabPage2.Size = new System.Drawing.Size(488, 390);
			this.tabPage2.TabIndex = 1;
			this.tabPage2.Text = "Sheet Files";
			// 
			// groupBox3
			// 
			this.groupBox3.Controls.Add(this.chkRemove);
			this.groupBox3.Controls.Add(this.pictureBox2);
			this.groupBox3.Controls.Add(this.btnRemove);
			this.groupBox3.Controls.Add(this.btnMoveDown);
			this.groupBox3.Controls.Add(this.btnMoveUp);
			this.groupBox3.Controls.Add(this.btnAdd);
			this.groupBox3.Controls.Add(this.lbFiles);
			this.groupBox3.Controls.Add(this.label9);
			this.groupBox3.Controls.Add(this.label8);
			this.groupBox3.Location = new System.Drawing.Point(8, 8);
			this.groupBox3.Name = "groupBox3";
			this.groupBox3.Size = new System.Drawing.Size(472, 368);
			this.groupBox3.TabIndex = 0;
			this.groupBox3.TabStop = false;
			this.groupBox3.Text = "Files";
			// 
			// label8
			// 
			this.label8.Location = new System.Drawing.Point(16, 16);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(440, 32);
			this.label8.TabIndex = 0;
			this.label8.Text = "To add images, click on Add button. To arrange order of pages, you can use UP and DOWN arrow buttons. To remove a page, just click on Remove button.";
			// 
			// label9
			// 
			this.label9.Location = new System.Drawing.Point(16, 56);
			this.label9.Name = "label9";
			this.label9.Size = new System.Drawing.Size(248, 16);
			this.label9.TabIndex = 1;
			this.label9.Text = "Pages:";
			// 
			// lbFiles
			// 
			this.lbFiles.HorizontalScrollbar = true;
			this.lbFiles.Location = new System.Drawing.Point(24, 72);
			this.lbFiles.Name = "lbFiles";
			this.lbFiles.Size = new System.Drawing.Size(248, 173);
			this.lbFiles.TabIndex = 2;
			this.lbFiles.SelectedIndexChanged += new System.EventHandler(this.lbFiles_SelectedIndexChanged);
			// 
			// btnAdd
			// 
			this.btnAdd.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnAdd.Location = new System.Drawing.Point(280, 112);
			this.btnAdd.Name = "btnAdd";
			this.btnAdd.Size = new System.Drawing.Size(72, 23);
			this.btnAdd.TabIndex = 3;
			this.btnAdd.Text = "Add...";
			this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
			// 
			// btnMoveUp
			// 
			this.btnMoveUp.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnMoveUp.Location = new System.Drawing.Point(280, 144);
			this.btnMoveUp.Name = "btnMoveUp";
			this.btnMoveUp.Size = new System.Drawing.Size(72, 23);
			this.btnMoveUp.TabIndex = 4;
			this.btnMoveUp.Text = "Up";
			this.btnMoveUp.Click += new System.EventHandler(this.btnMoveUp_Click);
			// 
			// btnMoveDown
			// 
			this.btnMoveDown.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnMoveDown.Location = new System.Drawing.Point(280, 168);
			this.btnMoveDown.Name = "btnMoveDown";
			this.btnMoveDown.Size = new System.Drawing.Size(72, 23);
			this.btnMoveDown.TabIndex = 5;
			this.btnMoveDown.Text = "Down";
			this.btnMoveDown.Click += new System.EventHandler(this.btnMoveDown_Click);
			// 
			// btnRemove
			// 
			this.btnRemove.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnRemove.Location = new System.Drawing.Point(280, 200);
			this.btnRemove.Name = "btnRemove";
			this.btnRemove.Size = new System.Drawing.Size(72, 23);
			this.btnRemove.TabIndex = 6;
			this.btnRemove.Text = "Remove";
			this.btnRemove.Click += new System.EventHandler(this.btnRemove_Click);
			// 
			// pictureBox2
			// 
			this.pictureBox2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.pictureBox2.Location = new System.Drawing.Point(360, 72);
			this.pictureBox2.Name = "pictureBox2";
			this.pictureBox2.Size = new System.Drawing.Size(96, 136);
			this.pictureBox2.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
			this.pictureBox2.TabIndex = 7;
			this.pictureBox2.TabStop = false;
			// 
			// chkRemove
			// 
			this.chkRemove.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.chkRemove.Location = new System.Drawing.Point(24, 264);
			this.chkRemove.Name = "chkRemove";
			this.chkRemove.Size = new System.Drawing.Size(432, 16);
			this.chkRemove.TabIndex = 8;
			this.chkRemove.Text = "Remove the source file(s) after the sheet is added to the library";
			// 
			// btnOK
			// 
			this.btnOK.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnOK.Location = new System.Drawing.Point(344, 484);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(75, 23);
			this.btnOK.TabIndex = 3;
			this.btnOK.Text = "OK";
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnCancel.Location = new System.Drawing.Point(428, 484);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(75, 23);
			this.btnCancel.TabIndex = 4;
			this.btnCancel.Text = "Cancel";
			// 
			// AddSheetForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 14);
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(512, 519);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.tabControl1);
			this.Controls.Add(this.label10);
			this.Controls.Add(this.pictureBox1);
			this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(178)));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "AddSheetForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Add Sheet from Image(s)";
			this.tabControl1.ResumeLayout(false);
			this.tabPage1.ResumeLayout(false);
			this.groupBox1.ResumeLayout(false);
			this.groupBox2.ResumeLayout(false);
			this.tabPage2.ResumeLayout(false);
			this.groupBox3.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		private void btnBrowse_Click(object sender, System.EventArgs e)
		{
			BrowseSoundTrack(this, txtSoundTrack);
		}

		/// <summary>
		/// Lets the user choose a sound track file and puts its path in the box.
		/// </summary>
		internal static void BrowseSoundTrack(IWin32Window owner, TextBox soundTrack)
		{
			OpenFileDialog dlg = new OpenFileDialog();
			dlg.Filter = "Sound files (*.mp3;*.wav;*.wma;*.mid)|*.mp3;*.wav;*.wma;*.mid|All files (*.*)|*.*";
			// The path changes only on OK, so Cancel leaves the box as it was.
			if (dlg.ShowDialog(owner) == DialogResult.OK)
			{
				soundTrack.Text = dlg.FileName;
			}
		}

		protected virtual void btnAdd_Click(object sender, System.EventArgs e)
		{
			OpenFileDialog dlg = new OpenFileDialog();
			// PDF mode allows one file per dialog; image mode turns on Multiselect to add several
			// pages at once.
			if (type == SheetFileType.PDF)
			{
				dlg.Filter = "PDF files (*.pdf)|*.pdf";
			}
			else
			{
				dlg.Filter = "Image files (*.jpg;*.jpeg;*.gif;*.bmp;*.png;*.tif;*.tiff)|*.jpg;*.jpeg;*.gif;*.bmp;*.png;*.tif;*.tiff";
				dlg.Multiselect = true;
			}
			if (dlg.ShowDialog(this) == DialogResult.OK)
			{
				// New paths go to the end, keeping the current page order; a path already listed
				// is added again as another page.
				sheetFiles.AddRange(dlg.FileNames);
				this.RefreshListBox();
				// A sheet has only one PDF file, so Add stays off until it is removed.
				btnAdd.Enabled = type != SheetFileType.PDF;
			}
		}

		protected virtual void btnRemove_Click(object sender, System.EventArgs e)
		{
			if (lbFiles.SelectedIndex == -1)
			{
				ErrorMessageBox.Show("Select a file to remove!");
			}
			else
			{
				// Valid because lbFiles and sheetFiles share indexes; re-enabling Add lets PDF
				// mode pick a new file once the only one is removed.
				sheetFiles.RemoveAt(lbFiles.SelectedIndex);
				this.RefreshListBox();
				btnAdd.Enabled = true;
			}
		}

		private void btnMoveUp_Click(object sender, System.EventArgs e)
		{
			MoveFile(-1);
		}

		private void btnMoveDown_Click(object sender, System.EventArgs e)
		{
			MoveFile(1);
		}

		/// <summary>
		/// Swaps the selected page with its neighbour above (-1) or below (1).
		/// </summary>
		private void MoveFile(int step)
		{
			int index = lbFiles.SelectedIndex;
			// No selection, or moving the first page up or the last page down, does nothing; with
			// 3 pages, index 2 and step 1 give 3, which is not below Count, so it returns.
			if (index == -1 || index + step < 0 || index + step >= sheetFiles.Count)
			{
				return;
			}
			// With pages A, B, C, index 1 and step -1 give B, A, C, and the selection moves to 0
			// so repeated clicks keep moving the same page.
			object file = sheetFiles[index];
			sheetFiles[index] = sheetFiles[index + step];
			sheetFiles[index + step] = file;
			this.RefreshListBox();
			lbFiles.SelectedIndex = index + step;
		}

		private void lbFiles_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// The old image is detached before it is disposed, so the picture box never holds a
			// disposed image.
			Image old = pictureBox2.Image;
			pictureBox2.Image = null;
			if (old != null)
			{
				old.Dispose();
			}
			// PDF mode has no preview; with no selection the box stays empty.
			if (type != SheetFileType.PDF && lbFiles.SelectedIndex != -1)
			{
				// A copy is shown, so the page file is not kept open and can still be removed.
				using (FileStream stream = File.OpenRead((string) sheetFiles[lbFiles.SelectedIndex]))
				using (Image page = Image.FromStream(stream))
				{
					pictureBox2.Image = new Bitmap(page);
				}
			}
		}

		protected virtual void btnOK_Click(object sender, System.EventArgs e)
		{
			string title = TextUtility.Reformat(txtTitle.Text);
			if (title == "")
			{
				ErrorMessageBox.Show("Enter the title of the sheet!");
				return;
			}
			// Both checks run before any work, so an invalid entry leaves the form open with
			// nothing generated.
			if (sheetFiles.Count == 0)
			{
				ErrorMessageBox.Show("Add the file(s) of the sheet!");
				return;
			}

			this.Cursor = Cursors.WaitCursor;
			try
			{
				// ToArray keeps list order, which is the page order; the artist is the trimmed
				// combo text, which may be a new name.
				PDFGenerator pdf = new PDFGenerator(title, ddlArtists.Text.Trim(), (string[]) sheetFiles.ToArray(typeof(string)));
				pdf.Generate(chkRemove.Checked);
				// FilePath is read only after Generate has run; if Generate throws, the library is
				// not changed.
				Global.Library.AddSheet(title, ddlArtists.Text.Trim(), txtDescription.Text, pdf.FilePath, GetID(ddlGenres), GetID(ddlInstruments), GetID(ddlTypes), txtSoundTrack.Text);
			}
			catch (Exception ex)
			{
				// The form stays open with its input so the user can correct it and press OK
				// again.
				this.Cursor = Cursors.Default;
				ErrorMessageBox.Show(ex.Message);
				return;
			}
			// OK is returned only on success; Cancel returns through the designer's
			// DialogResult.Cancel on btnCancel.
			this.DialogResult = DialogResult.OK;
			this.Close();
		}
	}
}
