/*
 * Edits one library sheet row. The constructor copies the row's fields into the controls, and
 * AddSheetForm.FillTypes fills the three lookup lists. Save checks the reformatted title, writes
 * every editable field back into the same row, passes the row to Global.Library.UpdateSheet and
 * closes the form. Close throws away any edits made in the controls. Open Sheet launches the file
 * from the library folder through App.OpenUrl and shows any failure in an error box.
 */
using System;
using System.Windows.Forms;

using Chopin.Business;
using Chopin.Business.Utility;
using Chopin.Common;

namespace Chopin.UI.Forms
{
	/// <summary>
	/// Shows a sheet's details for editing and opens its PDF in the system's viewer.
	/// </summary>
	public class SheetViewerForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.TextBox txtTitle;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.TextBox txtArtist;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.ComboBox ddlGenres;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.ComboBox ddlTypes;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.ComboBox ddlInstruments;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.TextBox txtDescription;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.TextBox txtSoundTrack;
		private System.Windows.Forms.Button btnBrowse;
		private System.Windows.Forms.CheckBox chkShared;
		private System.Windows.Forms.Label lblFile;
		private System.Windows.Forms.Button btnOpen;
		private System.Windows.Forms.Button btnSave;
		private System.Windows.Forms.Button btnClose;

		/// <summary>
		/// This is the row being edited. It is a reference to the caller's row, so the changes made
		/// in btnSave_Click are visible through the caller's own reference.
		/// </summary>
		private dsLibrary.SheetsRow sheet;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public SheetViewerForm(dsLibrary.SheetsRow sheet)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			this.sheet = sheet;
			this.Text = sheet.Title + " - " + sheet.ArtistsRow.Name;
			txtTitle.Text = sheet.Title;
			txtArtist.Text = sheet.ArtistsRow.Name;
			// Each call gets a lookup name and the sheet's stored value; btnSave_Click reads the
			// choices back with AddSheetForm.GetID.
			AddSheetForm.FillTypes(ddlGenres, "Genres", sheet.Genre);
			AddSheetForm.FillTypes(ddlTypes, "SheetTypes", sheet.Type);
			AddSheetForm.FillTypes(ddlInstruments, "Instruments", sheet.Instrument);
			txtDescription.Text = sheet.Description;
			txtSoundTrack.Text = sheet.SoundTrack;
			chkShared.Checked = sheet.IsShared;
			// The size text comes from FileSizeUtility, and the date uses the current culture's
			// long date format.
			lblFile.Text = String.Format("{0} ({1}), added on {2}", sheet.FileName, FileSizeUtility.GetFileSizeString(sheet.FileLength), sheet.DateAdded.ToLongDateString());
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
			this.txtTitle = new System.Windows.Forms.TextBox();
			this.label2 = new System.Windows.Forms.Label();
			this.txtArtist = new System.Windows.Forms.TextBox();
			this.label3 = new System.Windows.Forms.Label();
			this.ddlGenres = new System.Windows.Forms.ComboBox();
			this.label4 = new System.Windows.Forms.Label();
			this.ddlTypes = new System.Windows.Forms.ComboBox();
			this.label5 = new System.Windows.Forms.Label();
			this.ddlInstruments = new System.Windows.Forms.ComboBox();
			this.label6 = new System.Windows.Forms.Label();
			this.txtDescription = new System.Windows.Forms.TextBox();
			this.label7 = new System.Windows.Forms.Label();
			this.txtSoundTrack = new System.Windows.Forms.TextBox();
			this.btnBrowse = new System.Windows.Forms.Button();
			this.chkShared = new System.Windows.Forms.CheckBox();
			this.lblFile = new System.Windows.Forms.Label();
			this.btnOpen = new System.Windows.Forms.Button();
			this.btnSave = new System.Windows.Forms.Button();
			this.btnClose = new System.Windows.Forms.Button();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.lblFile);
			this.groupBox1.Controls.Add(this.chkShared);
			this.groupBox1.Controls.Add(this.btnBrowse);
			this.groupBox1.Controls.Add(this.txtSoundTrack);
			this.groupBox1.Controls.Add(this.label7);
			this.groupBox1.Controls.Add(this.txtDescription);
			this.groupBox1.Controls.Add(this.label6);
			this.groupBox1.Controls.Add(this.ddlInstruments);
			this.groupBox1.Controls.Add(this.label5);
			this.groupBox1.Controls.Add(this.ddlTypes);
			this.groupBox1.Controls.Add(this.label4);
			this.groupBox1.Controls.Add(this.ddlGenres);
			this.groupBox1.Controls.Add(this.label3);
			this.groupBox1.Controls.Add(this.txtArtist);
			this.groupBox1.Controls.Add(this.label2);
			this.groupBox1.Controls.Add(this.txtTitle);
			this.groupBox1.Controls.Add(this.label1);
			this.groupBox1.Location = new System.Drawing.Point(8, 8);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(472, 376);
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
			// txtArtist
			// 
			this.txtArtist.Location = new System.Drawing.Point(104, 56);
			this.txtArtist.Name = "txtArtist";
			this.txtArtist.ReadOnly = true;
			this.txtArtist.Size = new System.Drawing.Size(352, 21);
			this.txtArtist.TabIndex = 3;
			this.txtArtist.Text = "";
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
			// label6
			// 
			this.label6.Location = new System.Drawing.Point(16, 187);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(80, 16);
			this.label6.TabIndex = 10;
			this.label6.Text = "Description:";
			// 
			// txtDescription
			// 
			this.txtDescription.Location = new System.Drawing.Point(104, 184);
			this.txtDescription.Multiline = true;
			this.txtDescription.Name = "txtDescription";
			this.txtDescription.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.txtDescription.Size = new System.Drawing.Size(352, 96);
			this.txtDescription.TabIndex = 11;
			this.txtDescription.Text = "";
			// 
			// label7
			// 
			this.label7.Location = new System.Drawing.Point(16, 295);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(80, 16);
			this.label7.TabIndex = 12;
			this.label7.Text = "Sound track:";
			// 
			// txtSoundTrack
			// 
			this.txtSoundTrack.Location = new System.Drawing.Point(104, 292);
			this.txtSoundTrack.Name = "txtSoundTrack";
			this.txtSoundTrack.Size = new System.Drawing.Size(272, 21);
			this.txtSoundTrack.TabIndex = 13;
			this.txtSoundTrack.Text = "";
			// 
			// btnBrowse
			// 
			this.btnBrowse.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnBrowse.Location = new System.Drawing.Point(384, 291);
			this.btnBrowse.Name = "btnBrowse";
			this.btnBrowse.Size = new System.Drawing.Size(72, 23);
			this.btnBrowse.TabIndex = 14;
			this.btnBrowse.Text = "Browse...";
			this.btnBrowse.Click += new System.EventHandler(this.btnBrowse_Click);
			// 
			// chkShared
			// 
			this.chkShared.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.chkShared.Location = new System.Drawing.Point(104, 324);
			this.chkShared.Name = "chkShared";
			this.chkShared.Size = new System.Drawing.Size(352, 16);
			this.chkShared.TabIndex = 15;
			this.chkShared.Text = "Shared with other Chopin users";
			// 
			// lblFile
			// 
			this.lblFile.Location = new System.Drawing.Point(16, 350);
			this.lblFile.Name = "lblFile";
			this.lblFile.Size = new System.Drawing.Size(440, 16);
			this.lblFile.TabIndex = 16;
			// 
			// btnOpen
			// 
			this.btnOpen.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnOpen.Location = new System.Drawing.Point(8, 396);
			this.btnOpen.Name = "btnOpen";
			this.btnOpen.Size = new System.Drawing.Size(96, 23);
			this.btnOpen.TabIndex = 1;
			this.btnOpen.Text = "Open Sheet";
			this.btnOpen.Click += new System.EventHandler(this.btnOpen_Click);
			// 
			// btnSave
			// 
			this.btnSave.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnSave.Location = new System.Drawing.Point(324, 396);
			this.btnSave.Name = "btnSave";
			this.btnSave.Size = new System.Drawing.Size(75, 23);
			this.btnSave.TabIndex = 2;
			this.btnSave.Text = "Save";
			this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
			// 
			// btnClose
			// 
			this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnClose.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnClose.Location = new System.Drawing.Point(405, 396);
			this.btnClose.Name = "btnClose";
			this.btnClose.Size = new System.Drawing.Size(75, 23);
			this.btnClose.TabIndex = 3;
			this.btnClose.Text = "Close";
			this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
			// 
			// SheetViewerForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 14);
			this.CancelButton = this.btnClose;
			this.ClientSize = new System.Drawing.Size(488, 429);
			this.Controls.Add(this.btnClose);
			this.Controls.Add(this.btnSave);
			this.Controls.Add(this.btnOpen);
			this.Controls.Add(this.groupBox1);
			this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(178)));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.Name = "SheetViewerForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Sheet";
			this.groupBox1.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		private void btnBrowse_Click(object sender, System.EventArgs e)
		{
			AddSheetForm.BrowseSoundTrack(this, txtSoundTrack);
		}

		private void btnOpen_Click(object sender, System.EventArgs e)
		{
			// LibraryFolder and the file name are joined by plain concatenation, so the folder
			// setting must already end with a path separator.
			try
			{
				// Opened through the browser host, quoted so that spaces in the path do not split it.
				App.OpenUrl("\"" + Global.Settings.LibraryFolder + sheet.FileName + "\"");
			}
			catch (Exception ex)
			{
				// Only the exception message is shown, and the form stays open so the user can
				// retry or close it.
				ErrorMessageBox.Show(ex.Message);
			}
		}

		private void btnSave_Click(object sender, System.EventArgs e)
		{
			// The check runs on the Reformat result, so any title that Reformat turns into an
			// empty string is rejected.
			string title = TextUtility.Reformat(txtTitle.Text);
			if (title == "")
			{
				ErrorMessageBox.Show("Enter the title of the sheet!");
				return;
			}

			// Fields are written only after the title passes. A rejected save leaves the row
			// untouched, and txtArtist is never copied back.
			sheet.Title = title;
			sheet.Genre = AddSheetForm.GetID(ddlGenres);
			sheet.Type = AddSheetForm.GetID(ddlTypes);
			sheet.Instrument = AddSheetForm.GetID(ddlInstruments);
			sheet.Description = txtDescription.Text;
			sheet.SoundTrack = txtSoundTrack.Text;
			sheet.IsShared = chkShared.Checked;
			// UpdateSheet gets the same row object that was passed to the constructor, now holding
			// the edited values.
			Global.Library.UpdateSheet(sheet);
			this.Close();
		}

		private void btnClose_Click(object sender, System.EventArgs e)
		{
			// The form is shown modeless, where the Cancel result alone does not close it.
			this.Close();
		}
	}
}
