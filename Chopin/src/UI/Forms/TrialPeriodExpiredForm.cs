/*
 * Shows the notice that the trial has ended, with Register and Close buttons and a check box to
 * stop it appearing again. Both buttons carry a DialogResult (OK and Cancel), which the caller
 * reads from ShowDialog. Both are wired to one click handler. AcceptButton and CancelButton make
 * Enter and Escape click those same buttons, so the handler runs on those keys as well.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using Chopin.Business;

namespace Chopin.UI.Forms
{
	/// <summary>
	/// Shown at start while the trial has ended and Settings.ShowTrialExpiredForm is set. OK means
	/// "register now".
	/// </summary>
	public class TrialPeriodExpiredForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label lblTitle;
		private System.Windows.Forms.Label lblMessage;
		private System.Windows.Forms.CheckBox chkDontShow;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Button btnCancel;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public TrialPeriodExpiredForm()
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
			this.btnCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// lblTitle
			// 
			this.lblTitle.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(178)));
			this.lblTitle.Location = new System.Drawing.Point(16, 16);
			this.lblTitle.Name = "lblTitle";
			this.lblTitle.Size = new System.Drawing.Size(344, 16);
			this.lblTitle.TabIndex = 0;
			this.lblTitle.Text = "Your trial period has ended.";
			// 
			// lblMessage
			// 
			this.lblMessage.Location = new System.Drawing.Point(16, 40);
			this.lblMessage.Name = "lblMessage";
			this.lblMessage.Size = new System.Drawing.Size(344, 48);
			this.lblMessage.TabIndex = 1;
			this.lblMessage.Text = "You can still use Chopin, but some features are limited until you register. Click Register to register Chopin now.";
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
			this.btnOK.Location = new System.Drawing.Point(204, 128);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(75, 23);
			this.btnOK.TabIndex = 3;
			this.btnOK.Text = "&Register";
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnCancel.Location = new System.Drawing.Point(285, 128);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(75, 23);
			this.btnCancel.TabIndex = 4;
			this.btnCancel.Text = "Close";
			this.btnCancel.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// TrialPeriodExpiredForm
			// 
			this.AcceptButton = this.btnOK;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 14);
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(376, 165);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.chkDontShow);
			this.Controls.Add(this.lblMessage);
			this.Controls.Add(this.lblTitle);
			this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(178)));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "TrialPeriodExpiredForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Trial Period Expired";
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Either button stores the check box: when it is checked the form is not shown again.
		/// </summary>
		private void btnOK_Click(object sender, System.EventArgs e)
		{
			// An unchecked box writes nothing, so the stored setting keeps whatever value it had.
			if (chkDontShow.Checked)
			{
				Global.Settings.ShowTrialExpiredForm = false;
				Global.Settings.Save();
			}
		}
	}
}
