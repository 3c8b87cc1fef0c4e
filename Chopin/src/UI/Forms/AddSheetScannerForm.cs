/*
 * Builds a music sheet from scanned pages. Each scan is saved as a numbered JPEG in a folder for
 * this form instance under the application's Scans directory. The scan's path is appended to the
 * base form's sheetFiles list and its name to lbFiles. The constructor creates that folder from a
 * new Guid, and the other handlers rebuild the same path from it. The folder is deleted
 * recursively after a successful OK or a confirmed cancel.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;

using Chopin.UI.Controls;

using Chopin.Business.Utility;
using Chopin.Common;

namespace Chopin.UI.Forms
{
	/// <summary>
	/// Summary description for AddSheetScannerForm.
	/// </summary>
	public class AddSheetScannerForm : AddSheetForm
	{
        /// <summary>
        /// Names this form's scan folder, so it must stay fixed after the constructor.
        /// </summary>
        private Guid guid;

        /// <summary>
        /// Only ever increases, even when a page is removed, so file names stay unique: after
        /// Scan001 to Scan003 and removing Scan002, the next scan is Scan004.
        /// </summary>
        private int scanCount;

		private System.ComponentModel.IContainer components = null;

		public AddSheetScannerForm() : base(SheetFileType.Scanner)
		{
			InitializeComponent();

            guid = Guid.NewGuid();
            string path = String.Format("{0}\\Scans\\{1}\\", Application.StartupPath, guid);
            System.IO.Directory.CreateDirectory(path);            
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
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
			// 
			// label1
			// 
			this.label1.Name = "label1";
			// 
			// label2
			// 
			this.label2.Name = "label2";
			// 
			// label3
			// 
			this.label3.Name = "label3";
			// 
			// label4
			// 
			this.label4.Name = "label4";
			// 
			// label5
			// 
			this.label5.Name = "label5";
			// 
			// groupBox1
			// 
			this.groupBox1.Name = "groupBox1";
			// 
			// groupBox2
			// 
			this.groupBox2.Name = "groupBox2";
			// 
			// label6
			// 
			this.label6.Name = "label6";
			// 
			// label7
			// 
			this.label7.Name = "label7";
			// 
			// btnBrowse
			// 
			this.btnBrowse.Name = "btnBrowse";
			// 
			// btnOK
			// 
			this.btnOK.Name = "btnOK";
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.None;
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// ddlArtists
			// 
			this.ddlArtists.Name = "ddlArtists";
			this.ddlArtists.Size = new System.Drawing.Size(224, 21);
			// 
			// txtTitle
			// 
			this.txtTitle.Name = "txtTitle";
			// 
			// ddlGenres
			// 
			this.ddlGenres.Name = "ddlGenres";
			// 
			// ddlTypes
			// 
			this.ddlTypes.Name = "ddlTypes";
			// 
			// ddlInstruments
			// 
			this.ddlInstruments.Name = "ddlInstruments";
			// 
			// txtDescription
			// 
			this.txtDescription.Name = "txtDescription";
			// 
			// txtSoundTrack
			// 
			this.txtSoundTrack.Name = "txtSoundTrack";
			// 
			// tabControl1
			// 
			this.tabControl1.Name = "tabControl1";
			// 
			// tabPage1
			// 
			this.tabPage1.Name = "tabPage1";
			// 
			// tabPage2
			// 
			this.tabPage2.Name = "tabPage2";
			// 
			// groupBox3
			// 
			this.groupBox3.Name = "groupBox3";
			// 
			// label8
			// 
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(440, 40);
			this.label8.Text = @"To scan images, click on Add button.  To arrange order of pages, you can use UP and DOWN arrow buttons. To remove a page, just click on Remove button.";
			// 
			// label9
			// 
			this.label9.Location = new System.Drawing.Point(16, 56);
			this.label9.Name = "label9";
			this.label9.Text = "";
			//
			// lbFiles
			// 
			this.lbFiles.Location = new System.Drawing.Point(24, 72);
			this.lbFiles.Name = "lbFiles";
			this.lbFiles.Size = new System.Drawing.Size(248, 173);
			// 
			// chkRemove
			// 
			this.chkRemove.Checked = true;
			this.chkRemove.CheckState = System.Windows.Forms.CheckState.Checked;
			this.chkRemove.Enabled = false;
			this.chkRemove.Name = "chkRemove";
			// 
			// label10
			// 
			this.label10.Name = "label10";
			//
			// pictureBox1
			// 
			this.pictureBox1.Name = "pictureBox1";
			//
			// pictureBox2
			// 
			this.pictureBox2.Name = "pictureBox2";
			//
			// btnAdd
			// 
			this.btnAdd.Location = new System.Drawing.Point(280, 112);
			this.btnAdd.Name = "btnAdd";
			// 
			// btnRemove
			// 
			this.btnRemove.Location = new System.Drawing.Point(280, 200);
			this.btnRemove.Name = "btnRemove";
			//
			// btnMoveUp
			// 
			this.btnMoveUp.Location = new System.Drawing.Point(280, 144);
			this.btnMoveUp.Name = "btnMoveUp";
			//
			// btnMoveDown
			// 
			this.btnMoveDown.Location = new System.Drawing.Point(280, 168);
			this.btnMoveDown.Name = "btnMoveDown";
			//
			// AddSheetScannerForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 14);
			this.ClientSize = new System.Drawing.Size(512, 519);
			this.Name = "AddSheetScannerForm";
			this.Text = "Add Sheet from Scanner";
		}
		#endregion

        protected override void btnAdd_Click(object sender, System.EventArgs e)
		{
			using (ScanForm frm = new ScanForm())
			if(frm.ShowDialog() == DialogResult.OK)
			{
                scanCount++;
                // The {2:000} format pads to three digits, so scanCount 7 gives Scan007.jpg.
                string file = String.Format("{0}\\Scans\\{1}\\Scan{2:000}.jpg", Application.StartupPath, guid, scanCount);
				using (FileStream stream = File.Create(file))
					frm.Image.Save(stream, System.Drawing.Imaging.ImageFormat.Jpeg);
				// The page is kept in the file only; disposing the scan form leaves its image.
				frm.Image.Dispose();

				sheetFiles.Add(file);
				lbFiles.Items.Add(Path.GetFileName(file));
			}
		}

        protected override void btnRemove_Click(object sender, System.EventArgs e)
		{            
			if(lbFiles.SelectedIndex == -1)
			{
				ErrorMessageBox.Show("Select a file to remove!");
			}
			else
			{
				// The path is read before RemoveAt because it is needed for the delete. This
				// relies on sheetFiles and lbFiles holding the same pages in the same order.
				string file = (string) sheetFiles[lbFiles.SelectedIndex];
				sheetFiles.RemoveAt(lbFiles.SelectedIndex);
				this.RefreshListBox();

				System.IO.File.Delete(file);

				if(lbFiles.Items.Count == 0)
				{
					this.btnAdd.Enabled = true;
				}
			}	
		}

        protected override void btnOK_Click(object sender, System.EventArgs e)
        {
            base.btnOK_Click(sender, e);

            // The base sets DialogResult.OK only once the sheet was added; otherwise the pages stay.
            if (this.DialogResult == DialogResult.OK)
            {
                string path = String.Format("{0}\\Scans\\{1}\\", Application.StartupPath, guid);
                System.IO.Directory.Delete(path, true);
            }
        }

        private void btnCancel_Click(object sender, System.EventArgs e)
        {
            // Asks for confirmation only when pages are listed. With none, the form just closes.
            if (lbFiles.Items.Count > 0)
            {
                if (QuestionMessageBox.Show("Are you sure you want to discard scanned images?") == DialogResult.Yes)
                {
                    System.IO.Directory.Delete(String.Format("{0}\\Scans\\{1}\\", Application.StartupPath, guid), true);
                    this.Close();
                }
            }
            else
            {
                this.Close();
            }
        }
	}
}
