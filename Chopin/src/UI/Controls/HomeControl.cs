using System;
using System.Drawing;
using System.Windows.Forms;

using Chopin.Common;
using Chopin.Business;
using Chopin.Business.Utility;

namespace Chopin.UI.Controls
{
	/// <summary>
	/// The home page: the peer's credit and the network's figures, read again each time the page
	/// comes to the front.
	/// </summary>
	public class HomeControl : Chopin.UI.Controls.SkinnedControl
	{
		private System.Windows.Forms.Label lblTitle;
		private System.Windows.Forms.Label lblIntro;
		private System.Windows.Forms.GroupBox grpCredit;
		private System.Windows.Forms.Label lblCredit;
		private System.Windows.Forms.GroupBox grpNetwork;
		private System.Windows.Forms.Label lblPeers;
		private System.Windows.Forms.Label lblSharedSheets;
		private System.Windows.Forms.Label lblSharedSize;
		private System.Windows.Forms.Label lblStatus;

		// True while this page is the front page, so it is read again only when it comes to the
		// front.
		private bool _onTop;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public HomeControl()
		{
			//
			// Required for Windows.Forms Class Composition Designer support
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

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.lblTitle = new System.Windows.Forms.Label();
			this.lblIntro = new System.Windows.Forms.Label();
			this.grpCredit = new System.Windows.Forms.GroupBox();
			this.lblCredit = new System.Windows.Forms.Label();
			this.grpNetwork = new System.Windows.Forms.GroupBox();
			this.lblPeers = new System.Windows.Forms.Label();
			this.lblSharedSheets = new System.Windows.Forms.Label();
			this.lblSharedSize = new System.Windows.Forms.Label();
			this.lblStatus = new System.Windows.Forms.Label();
			this.grpCredit.SuspendLayout();
			this.grpNetwork.SuspendLayout();
			this.SuspendLayout();
			// 
			// lblTitle
			// 
			this.lblTitle.Font = new System.Drawing.Font("Tahoma", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(178)));
			this.lblTitle.ForeColor = System.Drawing.Color.Navy;
			this.lblTitle.Location = new System.Drawing.Point(24, 24);
			this.lblTitle.Name = "lblTitle";
			this.lblTitle.Size = new System.Drawing.Size(400, 32);
			this.lblTitle.TabIndex = 0;
			this.lblTitle.Text = "Welcome to Chopin";
			// 
			// lblIntro
			// 
			this.lblIntro.Location = new System.Drawing.Point(24, 64);
			this.lblIntro.Name = "lblIntro";
			this.lblIntro.Size = new System.Drawing.Size(480, 32);
			this.lblIntro.TabIndex = 1;
			this.lblIntro.Text = "Here you can see the Chopin network\'s figures as well as your credit information. Your credit grows with the sheets you upload to other peers.";
			// 
			// grpCredit
			// 
			this.grpCredit.Controls.Add(this.lblCredit);
			this.grpCredit.Location = new System.Drawing.Point(24, 152);
			this.grpCredit.Name = "grpCredit";
			this.grpCredit.Size = new System.Drawing.Size(480, 56);
			this.grpCredit.TabIndex = 2;
			this.grpCredit.TabStop = false;
			this.grpCredit.Text = "Your Credit";
			// 
			// lblCredit
			// 
			this.lblCredit.Location = new System.Drawing.Point(16, 24);
			this.lblCredit.Name = "lblCredit";
			this.lblCredit.Size = new System.Drawing.Size(448, 16);
			this.lblCredit.TabIndex = 0;
			// 
			// grpNetwork
			// 
			this.grpNetwork.Controls.Add(this.lblPeers);
			this.grpNetwork.Controls.Add(this.lblSharedSheets);
			this.grpNetwork.Controls.Add(this.lblSharedSize);
			this.grpNetwork.Location = new System.Drawing.Point(24, 224);
			this.grpNetwork.Name = "grpNetwork";
			this.grpNetwork.Size = new System.Drawing.Size(480, 96);
			this.grpNetwork.TabIndex = 3;
			this.grpNetwork.TabStop = false;
			this.grpNetwork.Text = "Chopin Network";
			// 
			// lblPeers
			// 
			this.lblPeers.Location = new System.Drawing.Point(16, 24);
			this.lblPeers.Name = "lblPeers";
			this.lblPeers.Size = new System.Drawing.Size(448, 16);
			this.lblPeers.TabIndex = 0;
			// 
			// lblSharedSheets
			// 
			this.lblSharedSheets.Location = new System.Drawing.Point(16, 44);
			this.lblSharedSheets.Name = "lblSharedSheets";
			this.lblSharedSheets.Size = new System.Drawing.Size(448, 16);
			this.lblSharedSheets.TabIndex = 1;
			// 
			// lblSharedSize
			// 
			this.lblSharedSize.Location = new System.Drawing.Point(16, 64);
			this.lblSharedSize.Name = "lblSharedSize";
			this.lblSharedSize.Size = new System.Drawing.Size(448, 16);
			this.lblSharedSize.TabIndex = 2;
			// 
			// lblStatus
			// 
			this.lblStatus.ForeColor = System.Drawing.Color.Maroon;
			this.lblStatus.Location = new System.Drawing.Point(24, 104);
			this.lblStatus.Name = "lblStatus";
			this.lblStatus.Size = new System.Drawing.Size(480, 32);
			this.lblStatus.TabIndex = 4;
			// 
			// HomeControl
			// 
			this.BackColor = System.Drawing.Color.White;
			this.Controls.Add(this.lblStatus);
			this.Controls.Add(this.grpNetwork);
			this.Controls.Add(this.grpCredit);
			this.Controls.Add(this.lblIntro);
			this.Controls.Add(this.lblTitle);
			this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(178)));
			this.Name = "HomeControl";
			this.Size = new System.Drawing.Size(632, 560);
			this.grpCredit.ResumeLayout(false);
			this.grpNetwork.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// MainForm switches pages with BringToFront, which lays out the parent again; the page
		/// is read again when it has just become the front one.
		/// </summary>
		protected override void OnParentChanged(EventArgs e)
		{
			base.OnParentChanged(e);
			if (Parent != null)
			{
				Parent.Layout += new LayoutEventHandler(Parent_Layout);
			}
		}

		protected override void OnVisibleChanged(EventArgs e)
		{
			base.OnVisibleChanged(e);
			CheckShown();
		}

		private void Parent_Layout(object sender, LayoutEventArgs e)
		{
			CheckShown();
		}

		private void CheckShown()
		{
			bool onTop = Visible && Parent != null && Parent.Controls.GetChildIndex(this, false) == 0;
			if (onTop && !_onTop)
			{
				RefreshInfo();
			}
			_onTop = onTop;
		}

		/// <summary>
		/// Credit is reckoned as CreditVerificationState reckons it: the server's credit plus three
		/// times the bytes sent less the bytes received since the last Refresh.
		/// </summary>
		private void RefreshInfo()
		{
			grpCredit.Visible = grpNetwork.Visible = Global.IsConnected;
			if (!Global.IsConnected)
			{
				lblStatus.Text = "Chopin is not connected to the Chopin server. Connect to see your credit and the network's figures.";
				return;
			}

			try
			{
				int credit = App.GetCredit() + Global.Identity.BytesSent * 3 - Global.Identity.BytesReceived;
				Statistics statistics = App.GetStatistics();
				lblCredit.Text = "Credit: " + FileSizeUtility.GetFileSizeString(credit) + " (the size of sheets you can still download)";
				lblPeers.Text = "Peers online: " + statistics.Peers;
				lblSharedSheets.Text = "Shared sheets: " + statistics.SharedSheetsCount;
				lblSharedSize.Text = "Size of the shared sheets: " + FileSizeUtility.GetFileSizeString(statistics.SharedSheetsSize);
				lblStatus.Text = "";
			}
			catch (Exception ex)
			{
				grpCredit.Visible = grpNetwork.Visible = false;
				lblStatus.Text = "Could not get the figures from the Chopin server: " + ex.Message;
			}
		}
	}
}
