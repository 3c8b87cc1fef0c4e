using System;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using Chopin.Business;
using Chopin.Business.Utility;

namespace Chopin.UI.Forms
{
	/// <summary>
	/// This form shows the progress of moving sheets to the new folder.
	/// </summary>
	public class MoveSheetsForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.ProgressBar progressBar;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label lblSheet;

		private string _sourceFolder;
		private string _targetFolder;

		private delegate void UpdateInterfaceEventHandler(string sheet);

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Constructor.
		/// </summary>
		public MoveSheetsForm()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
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
		/// Moves sheets from one folder to another in a separate thread so the form's
		/// progress bar can be updated at the same time.
		/// </summary>
		/// <param name="sourceFolder">The folder that sheets should be moved from.</param>
		/// <param name="targetFolder">The folder that sheets should be moved to.</param>
		public void MoveSheets(string sourceFolder, string targetFolder)
		{
			_sourceFolder = sourceFolder;
			_targetFolder = targetFolder;

			// Background thread, so it never keeps the process alive after the application exits.
			Thread thread = new Thread(new ThreadStart(MoveSheetsMethod));
			thread.IsBackground = true;
			thread.Start();
		}

		/// <summary>
		/// Closes the form.
		/// </summary>
		private void CloseForm()
		{
			Close();
		}

		/// <summary>
		/// Update the form interface with the given sheet.
		/// </summary>
		/// <param name="sheet">Sheet being moved.</param>
		private void UpdateInterface(string sheet)
		{
			this.lblSheet.Text = sheet;
			this.progressBar.Increment(1);
		}

		/// <summary>
		/// Moves sheets between two given folders.
		/// </summary>
		private void MoveSheetsMethod()
		{
			// Only *.pdf files directly in the source folder are moved. An empty folder gives
			// Maximum 0, skips the loop and closes the form at once.
			string[] files = Directory.GetFiles(_sourceFolder, "*.pdf");

			// One Increment(1) per file fills the bar exactly; with 4 files, Maximum is 4 and the
			// fourth update reaches it. Set on the form's thread, like every change to the form.
			this.Invoke((MethodInvoker) delegate { progressBar.Maximum = files.Length; });

			foreach (string file in files)
			{
				try
				{
					// Update the UI.
					this.BeginInvoke(new UpdateInterfaceEventHandler(UpdateInterface), new object[] { Path.GetFileName(file) });

					// Build the target file path.
					string targetFile = _targetFolder + Path.GetFileName(file);
					
					bool overwrite = false;

					// See if the file should be overwritten even if it already exists.
					if (File.Exists(targetFile))
					{
						// If the user answers No, overwrite stays false, File.Copy throws
						// IOException on the existing file, and the source is kept.
						if (QuestionMessageBox.Show("File " + Path.GetFileName(file) + " already exists in destinaion folder. Do you want to overwrite it?") == DialogResult.Yes)
						{
							overwrite = true;
						}
					}

					// Move the file.
					File.Copy(file, targetFile, overwrite);
					// Runs only after the copy succeeded, so a failed copy never loses the source
					// file.
					File.Delete(file);
				}
				catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException)
				{
					ErrorMessageBox.Show(ex.Message);
				}
			}

			// close the form
			BeginInvoke(new MethodInvoker(CloseForm));
		}

		#region Windows Form Designer generated code

		private void InitializeComponent()
		{
			this.progressBar = new System.Windows.Forms.ProgressBar();
			this.label1 = new System.Windows.Forms.Label();
			this.lblSheet = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// progressBar
			// 
			this.progressBar.Location = new System.Drawing.Point(8, 80);
			this.progressBar.Name = "progressBar";
			this.progressBar.Size = new System.Drawing.Size(344, 16);
			this.progressBar.Step = 1;
			this.progressBar.TabIndex = 0;
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(8, 16);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(100, 16);
			this.label1.TabIndex = 1;
			this.label1.Text = "Moving...";
			// 
			// lblSheet
			// 
			this.lblSheet.Location = new System.Drawing.Point(8, 48);
			this.lblSheet.Name = "lblSheet";
			this.lblSheet.Size = new System.Drawing.Size(336, 16);
			this.lblSheet.TabIndex = 2;
			// 
			// MoveSheetsForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 14);
			this.ClientSize = new System.Drawing.Size(360, 127);
			this.ControlBox = false;
			this.Controls.Add(this.lblSheet);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.progressBar);
			this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
			this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(178)));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "MoveSheetsForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Moving sheets to the new folder";
			this.ResumeLayout(false);

		}
		#endregion
	}
}
