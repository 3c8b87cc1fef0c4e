/*
 * Adds each PDF in a chosen folder to the library, with one set of details for all of them. The
 * constructor fills the four combos through AddSheetForm's helpers. btnOK_Click checks the folder,
 * then for each file has PDFGenerator copy it into the library folder and hands the copy to
 * Global.Library.AddSheet, which saves Library.xml and raises SheetManipulated once per file. A
 * file that fails is reported and skipped, and the form still closes with OK at the end.
 */
using System;
using System.IO;
using System.Windows.Forms;

using Chopin.Business;
using Chopin.Business.Utility;

namespace Chopin.UI.Forms
{
	/// <summary>
	/// Adds every PDF file of a folder to the library, each titled after its file name and all
	/// with the same artist, genre, type and instrument.
	/// </summary>
	public class AddSheetFolderForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.TextBox txtFolder;
		private System.Windows.Forms.Button btnBrowse;
		private System.Windows.Forms.GroupBox groupBox2;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.ComboBox ddlArtists;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.ComboBox ddlGenres;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.ComboBox ddlTypes;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.ComboBox ddlInstruments;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Button btnCancel;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public AddSheetFolderForm()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			// Each list is given its key and the matching default from Global.Settings.
			AddSheetForm.FillArtists(ddlArtists);
			AddSheetForm.FillTypes(ddlGenres, "Genres", Global.Settings.DefaultGenre);
			AddSheetForm.FillTypes(ddlTypes, "SheetTypes", Global.Settings.DefaultSheetType);
			AddSheetForm.FillTypes(ddlInstruments, "Instruments", Global.Settings.DefaultInstrument);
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

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.label1 = new System.Windows.Forms.Label();
			this.txtFolder = new System.Windows.Forms.TextBox();
			this.btnBrowse = new System.Windows.Forms.Button();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.label2 = new System.Windows.Forms.Label();
			this.ddlArtists = new System.Windows.Forms.ComboBox();
			this.label3 = new System.Windows.Forms.Label();
			this.ddlGenres = new System.Windows.Forms.ComboBox();
			this.label4 = new System.Windows.Forms.Label();
			this.ddlTypes = new System.Windows.Forms.ComboBox();
			this.label5 = new System.Windows.Forms.Label();
			this.ddlInstruments = new System.Windows.Forms.ComboBox();
			this.btnOK = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.groupBox1.SuspendLayout();
			this.groupBox2.SuspendLayout();
			this.SuspendLayout();
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.btnBrowse);
			this.groupBox1.Controls.Add(this.txtFolder);
			this.groupBox1.Controls.Add(this.label1);
			this.groupBox1.Location = new System.Drawing.Point(8, 8);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(416, 80);
			this.groupBox1.TabIndex = 0;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Folder";
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(16, 20);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(384, 16);
			this.label1.TabIndex = 0;
			this.label1.Text = "Every PDF file in this folder will be added to the library:";
			// 
			// txtFolder
			// 
			this.txtFolder.Location = new System.Drawing.Point(16, 42);
			this.txtFolder.Name = "txtFolder";
			this.txtFolder.Size = new System.Drawing.Size(304, 21);
			this.txtFolder.TabIndex = 1;
			this.txtFolder.Text = "";
			// 
			// btnBrowse
			// 
			this.btnBrowse.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnBrowse.Location = new System.Drawing.Point(328, 41);
			this.btnBrowse.Name = "btnBrowse";
			this.btnBrowse.Size = new System.Drawing.Size(72, 23);
			this.btnBrowse.TabIndex = 2;
			this.btnBrowse.Text = "Browse...";
			this.btnBrowse.Click += new System.EventHandler(this.btnBrowse_Click);
			// 
			// groupBox2
			// 
			this.groupBox2.Controls.Add(this.ddlInstruments);
			this.groupBox2.Controls.Add(this.label5);
			this.groupBox2.Controls.Add(this.ddlTypes);
			this.groupBox2.Controls.Add(this.label4);
			this.groupBox2.Controls.Add(this.ddlGenres);
			this.groupBox2.Controls.Add(this.label3);
			this.groupBox2.Controls.Add(this.ddlArtists);
			this.groupBox2.Controls.Add(this.label2);
			this.groupBox2.Location = new System.Drawing.Point(8, 96);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(416, 152);
			this.groupBox2.TabIndex = 1;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = "Details of every sheet";
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(16, 27);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(80, 16);
			this.label2.TabIndex = 0;
			this.label2.Text = "Artist:";
			// 
			// ddlArtists
			// 
			this.ddlArtists.Location = new System.Drawing.Point(104, 24);
			this.ddlArtists.MaxLength = 50;
			this.ddlArtists.Name = "ddlArtists";
			this.ddlArtists.Size = new System.Drawing.Size(296, 21);
			this.ddlArtists.Sorted = true;
			this.ddlArtists.TabIndex = 1;
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(16, 59);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(80, 16);
			this.label3.TabIndex = 2;
			this.label3.Text = "Genre:";
			// 
			// ddlGenres
			// 
			this.ddlGenres.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.ddlGenres.Location = new System.Drawing.Point(104, 56);
			this.ddlGenres.Name = "ddlGenres";
			this.ddlGenres.Size = new System.Drawing.Size(224, 21);
			this.ddlGenres.TabIndex = 3;
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(16, 91);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(80, 16);
			this.label4.TabIndex = 4;
			this.label4.Text = "Type:";
			// 
			// ddlTypes
			// 
			this.ddlTypes.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.ddlTypes.Location = new System.Drawing.Point(104, 88);
			this.ddlTypes.Name = "ddlTypes";
			this.ddlTypes.Size = new System.Drawing.Size(224, 21);
			this.ddlTypes.TabIndex = 5;
			// 
			// label5
			// 
			this.label5.Location = new System.Drawing.Point(16, 123);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(80, 16);
			this.label5.TabIndex = 6;
			this.label5.Text = "Instrument:";
			// 
			// ddlInstruments
			// 
			this.ddlInstruments.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.ddlInstruments.Location = new System.Drawing.Point(104, 120);
			this.ddlInstruments.Name = "ddlInstruments";
			this.ddlInstruments.Size = new System.Drawing.Size(224, 21);
			this.ddlInstruments.TabIndex = 7;
			// 
			// btnOK
			// 
			this.btnOK.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnOK.Location = new System.Drawing.Point(268, 260);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(75, 23);
			this.btnOK.TabIndex = 2;
			this.btnOK.Text = "Add";
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnCancel.Location = new System.Drawing.Point(349, 260);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(75, 23);
			this.btnCancel.TabIndex = 3;
			this.btnCancel.Text = "Cancel";
			// 
			// AddSheetFolderForm
			// 
			this.AcceptButton = this.btnOK;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 14);
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(432, 293);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.groupBox2);
			this.Controls.Add(this.groupBox1);
			this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(178)));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "AddSheetFolderForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Add Sheets from Folder";
			this.groupBox1.ResumeLayout(false);
			this.groupBox2.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		private void btnBrowse_Click(object sender, System.EventArgs e)
		{
			FolderBrowserDialog dlg = new FolderBrowserDialog();
			dlg.Description = "Choose the folder of the sheets";
			// The dialog opens at whatever folder is already typed, if any.
			dlg.SelectedPath = txtFolder.Text;
			if (dlg.ShowDialog(this) == DialogResult.OK)
			{
				txtFolder.Text = dlg.SelectedPath;
			}
		}

		/// <summary>
		/// btnOK has no DialogResult of its own, so a failed check returns with the form still
		/// open; only the end of this method closes it.
		/// </summary>
		private void btnOK_Click(object sender, System.EventArgs e)
		{
			string folder = txtFolder.Text.Trim();
			if (folder == "" || !Directory.Exists(folder))
			{
				ErrorMessageBox.Show("Choose an existing folder!");
				return;
			}
			// Only the folder's top level is searched, not its subfolders.
			string[] files = Directory.GetFiles(folder, "*.pdf");
			if (files.Length == 0)
			{
				ErrorMessageBox.Show("There is no PDF file in this folder!");
				return;
			}

			this.Cursor = Cursors.WaitCursor;
			int count = 0;
			foreach (string file in files)
			{
				string title = TextUtility.Reformat(Path.GetFileNameWithoutExtension(file));
				try
				{
					// Generate(false) copies the PDF to "Artist - Title.pdf" in the library
					// folder, adding a number if that name is taken, and leaves the source file
					// where it is.
					PDFGenerator pdf = new PDFGenerator(title, ddlArtists.Text.Trim(), new string[] {file});
					pdf.Generate(false);
					Global.Library.AddSheet(title, ddlArtists.Text.Trim(), "", pdf.FilePath, AddSheetForm.GetID(ddlGenres), AddSheetForm.GetID(ddlInstruments), AddSheetForm.GetID(ddlTypes), "");
					count++;
				}
				catch (Exception ex)
				{
					// A failing file does not stop the rest; its file name becomes the message's
					// caption.
					ErrorMessageBox.Show(ex.Message, Path.GetFileName(file));
				}
			}
			this.Cursor = Cursors.Default;

			// count holds only files that got through AddSheet, so five PDFs with one failing give
			// 4.
			InformationMessageBox.Show(count + " sheet(s) were added to the library.");
			this.DialogResult = DialogResult.OK;
			this.Close();
		}
	}
}
