/*
 * Shows a fixed notice naming the sheet and the user's current credit. The constructor fills the
 * two blank labels, and the single OK button is both accept and cancel button, so Enter and Escape
 * close the dialog with DialogResult.OK.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using Chopin.Business.Utility;

namespace Chopin.UI.Forms
{
	/// <summary>
	/// Shown by CreditVerificationState when the peer's credit is lower than the size of the sheet
	/// to download; the download is paused.
	/// </summary>
	public class CreditErrorForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label lblTitle;
		private System.Windows.Forms.Label lblSheet;
		private System.Windows.Forms.Label lblCredit;
		private System.Windows.Forms.Label lblMessage;
		private System.Windows.Forms.Button btnOK;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public CreditErrorForm(string title, string artist, int credit)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			lblSheet.Text = "Sheet: " + title + " (" + artist + ")";
			// The int credit is formatted by FileSizeUtility.GetFileSizeString, so it reads as a
			// size.
			lblCredit.Text = "Your credit: " + FileSizeUtility.GetFileSizeString(credit);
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

		private void InitializeComponent()
		{
			this.lblTitle = new System.Windows.Forms.Label();
			this.lblSheet = new System.Windows.Forms.Label();
			this.lblCredit = new System.Windows.Forms.Label();
			this.lblMessage = new System.Windows.Forms.Label();
			this.btnOK = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// lblTitle
			// 
			this.lblTitle.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(178)));
			this.lblTitle.Location = new System.Drawing.Point(16, 16);
			this.lblTitle.Name = "lblTitle";
			this.lblTitle.Size = new System.Drawing.Size(344, 16);
			this.lblTitle.TabIndex = 0;
			this.lblTitle.Text = "Your credit is too low to download this sheet.";
			// 
			// lblSheet
			// 
			this.lblSheet.Location = new System.Drawing.Point(16, 40);
			this.lblSheet.Name = "lblSheet";
			this.lblSheet.Size = new System.Drawing.Size(344, 16);
			this.lblSheet.TabIndex = 1;
			// 
			// lblCredit
			// 
			this.lblCredit.Location = new System.Drawing.Point(16, 60);
			this.lblCredit.Name = "lblCredit";
			this.lblCredit.Size = new System.Drawing.Size(344, 16);
			this.lblCredit.TabIndex = 2;
			// 
			// lblMessage
			// 
			this.lblMessage.Location = new System.Drawing.Point(16, 88);
			this.lblMessage.Name = "lblMessage";
			this.lblMessage.Size = new System.Drawing.Size(344, 32);
			this.lblMessage.TabIndex = 3;
			this.lblMessage.Text = "The download has been paused. Share more sheets so other peers can download them from you and your credit grows.";
			// 
			// btnOK
			// 
			this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnOK.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnOK.Location = new System.Drawing.Point(285, 136);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(75, 23);
			this.btnOK.TabIndex = 4;
			this.btnOK.Text = "OK";
			// 
			// CreditErrorForm
			// 
			this.AcceptButton = this.btnOK;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 14);
			this.CancelButton = this.btnOK;
			this.ClientSize = new System.Drawing.Size(376, 173);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.lblMessage);
			this.Controls.Add(this.lblCredit);
			this.Controls.Add(this.lblSheet);
			this.Controls.Add(this.lblTitle);
			this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(178)));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "CreditErrorForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Not Enough Credit";
			this.ResumeLayout(false);

		}
		#endregion
	}
}
