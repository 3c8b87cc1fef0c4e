/*
 * A fixed dialog that confirms a sheet request was sent. Its OK button closes it with
 * DialogResult.OK. If the box is ticked when OK is pressed, the click handler also turns off
 * Settings.ShowSheetRequestInfoForm and saves the settings.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using Chopin.Business;

namespace Chopin.UI.Forms
{
	/// <summary>
	/// Shown by SearchControl after a request is submitted, while
	/// Settings.ShowSheetRequestInfoForm is set.
	/// </summary>
	public class SheetRequestInfoForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label lblTitle;
		private System.Windows.Forms.Label lblMessage;
		private System.Windows.Forms.CheckBox chkDontShow;
		private System.Windows.Forms.Button btnOK;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public SheetRequestInfoForm()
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

		#region Windows Form Designer generated code

		private void InitializeComponent()
		{
			this.lblTitle = new System.Windows.Forms.Label();
			this.lblMessage = new System.Windows.Forms.Label();
			this.chkDontShow = new System.Windows.Forms.CheckBox();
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
			this.lblTitle.Text = "Your request has been sent.";
			// 
			// lblMessage
			// 
			this.lblMessage.Location = new System.Drawing.Point(16, 40);
			this.lblMessage.Name = "lblMessage";
			this.lblMessage.Size = new System.Drawing.Size(344, 48);
			this.lblMessage.TabIndex = 1;
			this.lblMessage.Text = "The peers who have the sheet will answer your request. You will be told when the sheet can be downloaded, and it will then appear on the Transfers page.";
			// 
			// chkDontShow
			// 
			this.chkDontShow.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.chkDontShow.Location = new System.Drawing.Point(16, 96);
			this.chkDontShow.Name = "chkDontShow";
			this.chkDontShow.Size = new System.Drawing.Size(200, 16);
			this.chkDontShow.TabIndex = 2;
			this.chkDontShow.Text = "Don\'t show this message again";
			// 
			// btnOK
			// 
			this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnOK.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnOK.Location = new System.Drawing.Point(285, 128);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(75, 23);
			this.btnOK.TabIndex = 3;
			this.btnOK.Text = "OK";
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// SheetRequestInfoForm
			// 
			this.AcceptButton = this.btnOK;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 14);
			this.ClientSize = new System.Drawing.Size(376, 165);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.chkDontShow);
			this.Controls.Add(this.lblMessage);
			this.Controls.Add(this.lblTitle);
			this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(178)));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "SheetRequestInfoForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Request Sent";
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// This runs as the OK button closes the dialog. An unticked box leaves the setting
		/// unchanged, so the dialog keeps appearing after later requests.
		/// </summary>
		private void btnOK_Click(object sender, System.EventArgs e)
		{
			if (chkDontShow.Checked)
			{
				Global.Settings.ShowSheetRequestInfoForm = false;
				// Save is called only when the setting has changed, so closing with the box
				// unticked writes nothing.
				Global.Settings.Save();
			}
		}
	}
}
