using System;
using System.Drawing;
using System.Windows.Forms;

using Chopin.Business;
using Chopin.Business.Utility;

namespace Chopin.UI.Forms
{
	/// <summary>
	/// Help > Register: sends the serial number and the member's details to the Chopin server,
	/// which accepts or refuses the serial number.
	/// </summary>
	public class RegistrationForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label lblInfo;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.TextBox txtSerialNumber;
		private System.Windows.Forms.TextBox txtName;
		private System.Windows.Forms.TextBox txtEMail;
		private System.Windows.Forms.ComboBox ddlWhereHeard;
		private System.Windows.Forms.TextBox txtSuggestions;
		private System.Windows.Forms.Button btnRegister;
		private System.Windows.Forms.Button btnCancel;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public RegistrationForm()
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
			this.lblInfo = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.label5 = new System.Windows.Forms.Label();
			this.txtSerialNumber = new System.Windows.Forms.TextBox();
			this.txtName = new System.Windows.Forms.TextBox();
			this.txtEMail = new System.Windows.Forms.TextBox();
			this.ddlWhereHeard = new System.Windows.Forms.ComboBox();
			this.txtSuggestions = new System.Windows.Forms.TextBox();
			this.btnRegister = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// lblInfo
			// 
			this.lblInfo.Location = new System.Drawing.Point(16, 16);
			this.lblInfo.Name = "lblInfo";
			this.lblInfo.Size = new System.Drawing.Size(360, 32);
			this.lblInfo.TabIndex = 0;
			this.lblInfo.Text = "Enter the serial number you received when you bought Chopin, with your name and e-mail address.";
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(16, 59);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(112, 16);
			this.label1.TabIndex = 1;
			this.label1.Text = "Serial Number:";
			// 
			// txtSerialNumber
			// 
			this.txtSerialNumber.Location = new System.Drawing.Point(136, 56);
			this.txtSerialNumber.Name = "txtSerialNumber";
			this.txtSerialNumber.Size = new System.Drawing.Size(240, 21);
			this.txtSerialNumber.TabIndex = 2;
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(16, 87);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(112, 16);
			this.label2.TabIndex = 3;
			this.label2.Text = "Full Name:";
			// 
			// txtName
			// 
			this.txtName.Location = new System.Drawing.Point(136, 84);
			this.txtName.Name = "txtName";
			this.txtName.Size = new System.Drawing.Size(240, 21);
			this.txtName.TabIndex = 4;
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(16, 115);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(112, 16);
			this.label3.TabIndex = 5;
			this.label3.Text = "E-Mail:";
			// 
			// txtEMail
			// 
			this.txtEMail.Location = new System.Drawing.Point(136, 112);
			this.txtEMail.Name = "txtEMail";
			this.txtEMail.Size = new System.Drawing.Size(240, 21);
			this.txtEMail.TabIndex = 6;
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(16, 143);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(120, 16);
			this.label4.TabIndex = 7;
			this.label4.Text = "Where did you hear?";
			// 
			// ddlWhereHeard
			// 
			this.ddlWhereHeard.Items.AddRange(new object[] {
																"Search engine",
																"A friend",
																"A web site or forum",
																"A magazine",
																"Other"});
			this.ddlWhereHeard.Location = new System.Drawing.Point(136, 140);
			this.ddlWhereHeard.Name = "ddlWhereHeard";
			this.ddlWhereHeard.Size = new System.Drawing.Size(240, 21);
			this.ddlWhereHeard.TabIndex = 8;
			// 
			// label5
			// 
			this.label5.Location = new System.Drawing.Point(16, 171);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(112, 16);
			this.label5.TabIndex = 9;
			this.label5.Text = "Suggestions:";
			// 
			// txtSuggestions
			// 
			this.txtSuggestions.Location = new System.Drawing.Point(136, 168);
			this.txtSuggestions.Multiline = true;
			this.txtSuggestions.Name = "txtSuggestions";
			this.txtSuggestions.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.txtSuggestions.Size = new System.Drawing.Size(240, 72);
			this.txtSuggestions.TabIndex = 10;
			// 
			// btnRegister
			// 
			this.btnRegister.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnRegister.Location = new System.Drawing.Point(220, 256);
			this.btnRegister.Name = "btnRegister";
			this.btnRegister.Size = new System.Drawing.Size(75, 23);
			this.btnRegister.TabIndex = 11;
			this.btnRegister.Text = "&Register";
			this.btnRegister.Click += new System.EventHandler(this.btnRegister_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnCancel.Location = new System.Drawing.Point(301, 256);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(75, 23);
			this.btnCancel.TabIndex = 12;
			this.btnCancel.Text = "Cancel";
			// 
			// RegistrationForm
			// 
			this.AcceptButton = this.btnRegister;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 14);
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(392, 293);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnRegister);
			this.Controls.Add(this.txtSuggestions);
			this.Controls.Add(this.label5);
			this.Controls.Add(this.ddlWhereHeard);
			this.Controls.Add(this.label4);
			this.Controls.Add(this.txtEMail);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.txtName);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.txtSerialNumber);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.lblInfo);
			this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(178)));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "RegistrationForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Register Chopin";
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// The serial number, name and e-mail are required before the server is called. Only an
		/// accepted serial number is stored in the settings.
		/// </summary>
		private void btnRegister_Click(object sender, System.EventArgs e)
		{
			// Whitespace-only input counts as empty. Where-heard and suggestions are optional.
			if (txtSerialNumber.Text.Trim() == "" || txtName.Text.Trim() == "" || txtEMail.Text.Trim() == "")
			{
				ErrorMessageBox.Show("Please enter your serial number, full name and e-mail address.");
				return;
			}

			try
			{
				// The where-heard box is not a drop-down list, so its text may be empty or typed
				// freely. Suggestions are sent untrimmed.
				if (App.RegisterMember(txtSerialNumber.Text.Trim(), txtName.Text.Trim(), txtEMail.Text.Trim(), ddlWhereHeard.Text, txtSuggestions.Text))
				{
					// The settings get the same trimmed values the server accepted.
					Global.Settings.SerialNumber = txtSerialNumber.Text.Trim();
					Global.Settings.Name = txtName.Text.Trim();
					Global.Settings.EMail = txtEMail.Text.Trim();
					Global.Settings.Save();
					InformationMessageBox.Show("Thank you for registering Chopin!");
					this.Close();
				}
				else
				{
					// On refusal or error the form stays open so the user can correct the entries
					// and retry.
					ErrorMessageBox.Show("The serial number was not accepted. Please check it and try again.");
				}
			}
			catch (System.Net.WebException web)
			{
				ErrorMessageBox.ShowConnectionError(web);
			}
			catch (Exception ex)
			{
				ErrorMessageBox.Show("An unknown error occured while connecting to Chopin server. Please contact support@sheetmusic.example with the details below:\n\n" + ex.Message);
			}
		}
	}
}
