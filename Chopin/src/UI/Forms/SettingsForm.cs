using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

using Chopin.Business;
using Chopin.Business.Utility;

namespace Chopin.UI.Forms
{
	/// <summary>
	/// Options > Settings: every setting the user chooses. OK saves them and returns
	/// DialogResult.OK, after which MainForm applies the skin again.
	/// </summary>
	public class SettingsForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.TabControl tabControl;
		private System.Windows.Forms.TabPage tabGeneral;
		private System.Windows.Forms.TabPage tabLibrary;
		private System.Windows.Forms.TabPage tabConnection;
		private System.Windows.Forms.TabPage tabFirewall;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.TextBox txtNickName;
		private System.Windows.Forms.CheckBox chkAutoConnect;
		private System.Windows.Forms.CheckBox chkAutoShare;
		private System.Windows.Forms.CheckBox chkStartWithWindows;
		private System.Windows.Forms.CheckBox chkEnableSounds;
		private System.Windows.Forms.CheckBox chkEnableTooltips;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.NumericUpDown nudTooltipTiming;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.ComboBox ddlSkin;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.TextBox txtLibraryFolder;
		private System.Windows.Forms.Button btnBrowse;
		private System.Windows.Forms.GroupBox grpDefaults;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.ComboBox ddlGenre;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.ComboBox ddlInstrument;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.ComboBox ddlSheetType;
		private System.Windows.Forms.Label label8;
		private System.Windows.Forms.NumericUpDown nudPort;
		private System.Windows.Forms.Label label9;
		private System.Windows.Forms.NumericUpDown nudInboundSpeed;
		private System.Windows.Forms.Label label10;
		private System.Windows.Forms.NumericUpDown nudOutboundSpeed;
		private System.Windows.Forms.Label label11;
		private System.Windows.Forms.NumericUpDown nudMaxDownloads;
		private System.Windows.Forms.Label label12;
		private System.Windows.Forms.NumericUpDown nudMaxUploads;
		private System.Windows.Forms.Label label13;
		private System.Windows.Forms.NumericUpDown nudMaxSearchResults;
		private System.Windows.Forms.CheckBox chkUseProxyServer;
		private System.Windows.Forms.Label label14;
		private System.Windows.Forms.TextBox txtProxyServer;
		private System.Windows.Forms.Label label15;
		private System.Windows.Forms.NumericUpDown nudProxyPort;
		private System.Windows.Forms.CheckBox chkUseProxyAuthentication;
		private System.Windows.Forms.Label label16;
		private System.Windows.Forms.TextBox txtProxyUsername;
		private System.Windows.Forms.Label label17;
		private System.Windows.Forms.TextBox txtProxyPassword;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.FolderBrowserDialog folderBrowserDialog;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		private string _oldFolder;
		private string _newFolder;

		public SettingsForm()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			Settings settings = Global.Settings;
			txtNickName.Text = settings.NickName;
			chkAutoConnect.Checked = settings.AutoConnect;
			chkAutoShare.Checked = settings.AutoShare;
			chkStartWithWindows.Checked = settings.LaunchWhenWindowsStarts;
			chkEnableSounds.Checked = settings.EnableSounds;
			chkEnableTooltips.Checked = settings.EnableTooltips;
			nudTooltipTiming.Value = settings.TooltipTiming;
			// MainForm treats every skin other than "Classic" as the XP theme.
			ddlSkin.SelectedIndex = (settings.DefaultSkin == "Classic") ? 0 : 1;
			txtLibraryFolder.Text = settings.LibraryFolder;
			AddSheetForm.FillTypes(ddlGenre, "Genres", settings.DefaultGenre);
			AddSheetForm.FillTypes(ddlInstrument, "Instruments", settings.DefaultInstrument);
			AddSheetForm.FillTypes(ddlSheetType, "SheetTypes", settings.DefaultSheetType);
			nudPort.Value = settings.Port;
			nudInboundSpeed.Value = settings.InboundSpeed;
			nudOutboundSpeed.Value = settings.OutboundSpeed;
			nudMaxDownloads.Value = settings.MaxDownloads;
			nudMaxUploads.Value = settings.MaxUploads;
			nudMaxSearchResults.Value = settings.MaxSearchResults;
			chkUseProxyServer.Checked = settings.UseProxyServer;
			txtProxyServer.Text = settings.ProxyServer;
			nudProxyPort.Value = settings.ProxyPort;
			chkUseProxyAuthentication.Checked = settings.UseProxyAuthentication;
			txtProxyUsername.Text = settings.ProxyUsername;
			txtProxyPassword.Text = settings.ProxyPassword;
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
			this.tabControl = new System.Windows.Forms.TabControl();
			this.tabGeneral = new System.Windows.Forms.TabPage();
			this.tabLibrary = new System.Windows.Forms.TabPage();
			this.tabConnection = new System.Windows.Forms.TabPage();
			this.tabFirewall = new System.Windows.Forms.TabPage();
			this.label1 = new System.Windows.Forms.Label();
			this.txtNickName = new System.Windows.Forms.TextBox();
			this.chkAutoConnect = new System.Windows.Forms.CheckBox();
			this.chkAutoShare = new System.Windows.Forms.CheckBox();
			this.chkStartWithWindows = new System.Windows.Forms.CheckBox();
			this.chkEnableSounds = new System.Windows.Forms.CheckBox();
			this.chkEnableTooltips = new System.Windows.Forms.CheckBox();
			this.label2 = new System.Windows.Forms.Label();
			this.nudTooltipTiming = new System.Windows.Forms.NumericUpDown();
			this.label3 = new System.Windows.Forms.Label();
			this.ddlSkin = new System.Windows.Forms.ComboBox();
			this.label4 = new System.Windows.Forms.Label();
			this.txtLibraryFolder = new System.Windows.Forms.TextBox();
			this.btnBrowse = new System.Windows.Forms.Button();
			this.grpDefaults = new System.Windows.Forms.GroupBox();
			this.label5 = new System.Windows.Forms.Label();
			this.ddlGenre = new System.Windows.Forms.ComboBox();
			this.label6 = new System.Windows.Forms.Label();
			this.ddlInstrument = new System.Windows.Forms.ComboBox();
			this.label7 = new System.Windows.Forms.Label();
			this.ddlSheetType = new System.Windows.Forms.ComboBox();
			this.label8 = new System.Windows.Forms.Label();
			this.nudPort = new System.Windows.Forms.NumericUpDown();
			this.label9 = new System.Windows.Forms.Label();
			this.nudInboundSpeed = new System.Windows.Forms.NumericUpDown();
			this.label10 = new System.Windows.Forms.Label();
			this.nudOutboundSpeed = new System.Windows.Forms.NumericUpDown();
			this.label11 = new System.Windows.Forms.Label();
			this.nudMaxDownloads = new System.Windows.Forms.NumericUpDown();
			this.label12 = new System.Windows.Forms.Label();
			this.nudMaxUploads = new System.Windows.Forms.NumericUpDown();
			this.label13 = new System.Windows.Forms.Label();
			this.nudMaxSearchResults = new System.Windows.Forms.NumericUpDown();
			this.chkUseProxyServer = new System.Windows.Forms.CheckBox();
			this.label14 = new System.Windows.Forms.Label();
			this.txtProxyServer = new System.Windows.Forms.TextBox();
			this.label15 = new System.Windows.Forms.Label();
			this.nudProxyPort = new System.Windows.Forms.NumericUpDown();
			this.chkUseProxyAuthentication = new System.Windows.Forms.CheckBox();
			this.label16 = new System.Windows.Forms.Label();
			this.txtProxyUsername = new System.Windows.Forms.TextBox();
			this.label17 = new System.Windows.Forms.Label();
			this.txtProxyPassword = new System.Windows.Forms.TextBox();
			this.btnOK = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.folderBrowserDialog = new System.Windows.Forms.FolderBrowserDialog();
			this.tabControl.SuspendLayout();
			this.tabGeneral.SuspendLayout();
			this.tabLibrary.SuspendLayout();
			this.tabConnection.SuspendLayout();
			this.tabFirewall.SuspendLayout();
			this.grpDefaults.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.nudTooltipTiming)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.nudPort)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.nudInboundSpeed)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.nudOutboundSpeed)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.nudMaxDownloads)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.nudMaxUploads)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.nudMaxSearchResults)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.nudProxyPort)).BeginInit();
			this.SuspendLayout();
			// 
			// tabControl
			// 
			this.tabControl.Controls.Add(this.tabGeneral);
			this.tabControl.Controls.Add(this.tabLibrary);
			this.tabControl.Controls.Add(this.tabConnection);
			this.tabControl.Controls.Add(this.tabFirewall);
			this.tabControl.Location = new System.Drawing.Point(8, 8);
			this.tabControl.Name = "tabControl";
			this.tabControl.SelectedIndex = 0;
			this.tabControl.Size = new System.Drawing.Size(384, 296);
			this.tabControl.TabIndex = 0;
			// 
			// tabGeneral
			// 
			this.tabGeneral.Controls.Add(this.ddlSkin);
			this.tabGeneral.Controls.Add(this.label3);
			this.tabGeneral.Controls.Add(this.nudTooltipTiming);
			this.tabGeneral.Controls.Add(this.label2);
			this.tabGeneral.Controls.Add(this.chkEnableTooltips);
			this.tabGeneral.Controls.Add(this.chkEnableSounds);
			this.tabGeneral.Controls.Add(this.chkStartWithWindows);
			this.tabGeneral.Controls.Add(this.chkAutoShare);
			this.tabGeneral.Controls.Add(this.chkAutoConnect);
			this.tabGeneral.Controls.Add(this.txtNickName);
			this.tabGeneral.Controls.Add(this.label1);
			this.tabGeneral.Location = new System.Drawing.Point(4, 22);
			this.tabGeneral.Name = "tabGeneral";
			this.tabGeneral.Size = new System.Drawing.Size(376, 270);
			this.tabGeneral.TabIndex = 0;
			this.tabGeneral.Text = "General";
			// 
			// tabLibrary
			// 
			this.tabLibrary.Controls.Add(this.grpDefaults);
			this.tabLibrary.Controls.Add(this.btnBrowse);
			this.tabLibrary.Controls.Add(this.txtLibraryFolder);
			this.tabLibrary.Controls.Add(this.label4);
			this.tabLibrary.Location = new System.Drawing.Point(4, 22);
			this.tabLibrary.Name = "tabLibrary";
			this.tabLibrary.Size = new System.Drawing.Size(376, 270);
			this.tabLibrary.TabIndex = 1;
			this.tabLibrary.Text = "Library";
			// 
			// tabConnection
			// 
			this.tabConnection.Controls.Add(this.nudMaxSearchResults);
			this.tabConnection.Controls.Add(this.label13);
			this.tabConnection.Controls.Add(this.nudMaxUploads);
			this.tabConnection.Controls.Add(this.label12);
			this.tabConnection.Controls.Add(this.nudMaxDownloads);
			this.tabConnection.Controls.Add(this.label11);
			this.tabConnection.Controls.Add(this.nudOutboundSpeed);
			this.tabConnection.Controls.Add(this.label10);
			this.tabConnection.Controls.Add(this.nudInboundSpeed);
			this.tabConnection.Controls.Add(this.label9);
			this.tabConnection.Controls.Add(this.nudPort);
			this.tabConnection.Controls.Add(this.label8);
			this.tabConnection.Location = new System.Drawing.Point(4, 22);
			this.tabConnection.Name = "tabConnection";
			this.tabConnection.Size = new System.Drawing.Size(376, 270);
			this.tabConnection.TabIndex = 2;
			this.tabConnection.Text = "Connection";
			// 
			// tabFirewall
			// 
			this.tabFirewall.Controls.Add(this.txtProxyPassword);
			this.tabFirewall.Controls.Add(this.label17);
			this.tabFirewall.Controls.Add(this.txtProxyUsername);
			this.tabFirewall.Controls.Add(this.label16);
			this.tabFirewall.Controls.Add(this.chkUseProxyAuthentication);
			this.tabFirewall.Controls.Add(this.nudProxyPort);
			this.tabFirewall.Controls.Add(this.label15);
			this.tabFirewall.Controls.Add(this.txtProxyServer);
			this.tabFirewall.Controls.Add(this.label14);
			this.tabFirewall.Controls.Add(this.chkUseProxyServer);
			this.tabFirewall.Location = new System.Drawing.Point(4, 22);
			this.tabFirewall.Name = "tabFirewall";
			this.tabFirewall.Size = new System.Drawing.Size(376, 270);
			this.tabFirewall.TabIndex = 3;
			this.tabFirewall.Text = "Firewall";
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(16, 19);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(120, 16);
			this.label1.TabIndex = 0;
			this.label1.Text = "Nick Name:";
			// 
			// txtNickName
			// 
			this.txtNickName.Location = new System.Drawing.Point(144, 16);
			this.txtNickName.Name = "txtNickName";
			this.txtNickName.Size = new System.Drawing.Size(208, 21);
			this.txtNickName.TabIndex = 1;
			// 
			// chkAutoConnect
			// 
			this.chkAutoConnect.Location = new System.Drawing.Point(16, 52);
			this.chkAutoConnect.Name = "chkAutoConnect";
			this.chkAutoConnect.Size = new System.Drawing.Size(336, 16);
			this.chkAutoConnect.TabIndex = 2;
			this.chkAutoConnect.Text = "Connect to the Chopin network when Chopin starts";
			// 
			// chkAutoShare
			// 
			this.chkAutoShare.Location = new System.Drawing.Point(16, 76);
			this.chkAutoShare.Name = "chkAutoShare";
			this.chkAutoShare.Size = new System.Drawing.Size(336, 16);
			this.chkAutoShare.TabIndex = 3;
			this.chkAutoShare.Text = "Share the sheets I add to the library";
			// 
			// chkStartWithWindows
			// 
			this.chkStartWithWindows.Location = new System.Drawing.Point(16, 100);
			this.chkStartWithWindows.Name = "chkStartWithWindows";
			this.chkStartWithWindows.Size = new System.Drawing.Size(336, 16);
			this.chkStartWithWindows.TabIndex = 4;
			this.chkStartWithWindows.Text = "Start Chopin when Windows starts";
			// 
			// chkEnableSounds
			// 
			this.chkEnableSounds.Location = new System.Drawing.Point(16, 124);
			this.chkEnableSounds.Name = "chkEnableSounds";
			this.chkEnableSounds.Size = new System.Drawing.Size(336, 16);
			this.chkEnableSounds.TabIndex = 5;
			this.chkEnableSounds.Text = "Play a sound when a download completes";
			// 
			// chkEnableTooltips
			// 
			this.chkEnableTooltips.Location = new System.Drawing.Point(16, 148);
			this.chkEnableTooltips.Name = "chkEnableTooltips";
			this.chkEnableTooltips.Size = new System.Drawing.Size(336, 16);
			this.chkEnableTooltips.TabIndex = 6;
			this.chkEnableTooltips.Text = "Show tooltips over the sheets";
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(32, 175);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(112, 16);
			this.label2.TabIndex = 7;
			this.label2.Text = "Tooltip delay (ms):";
			// 
			// nudTooltipTiming
			// 
			this.nudTooltipTiming.Increment = new System.Decimal(new int[] {100, 0, 0, 0});
			this.nudTooltipTiming.Location = new System.Drawing.Point(144, 172);
			this.nudTooltipTiming.Maximum = new System.Decimal(new int[] {10000, 0, 0, 0});
			this.nudTooltipTiming.Name = "nudTooltipTiming";
			this.nudTooltipTiming.Size = new System.Drawing.Size(80, 21);
			this.nudTooltipTiming.TabIndex = 8;
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(16, 215);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(120, 16);
			this.label3.TabIndex = 9;
			this.label3.Text = "Skin:";
			// 
			// ddlSkin
			// 
			this.ddlSkin.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.ddlSkin.Items.AddRange(new object[] {
												"Classic",
												"XP Theme"});
			this.ddlSkin.Location = new System.Drawing.Point(144, 212);
			this.ddlSkin.Name = "ddlSkin";
			this.ddlSkin.Size = new System.Drawing.Size(208, 21);
			this.ddlSkin.TabIndex = 10;
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(16, 19);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(336, 16);
			this.label4.TabIndex = 0;
			this.label4.Text = "Library Folder (where your sheets are kept):";
			// 
			// txtLibraryFolder
			// 
			this.txtLibraryFolder.Location = new System.Drawing.Point(16, 40);
			this.txtLibraryFolder.Name = "txtLibraryFolder";
			this.txtLibraryFolder.ReadOnly = true;
			this.txtLibraryFolder.Size = new System.Drawing.Size(264, 21);
			this.txtLibraryFolder.TabIndex = 1;
			// 
			// btnBrowse
			// 
			this.btnBrowse.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnBrowse.Location = new System.Drawing.Point(288, 39);
			this.btnBrowse.Name = "btnBrowse";
			this.btnBrowse.Size = new System.Drawing.Size(75, 23);
			this.btnBrowse.TabIndex = 2;
			this.btnBrowse.Text = "&Browse...";
			this.btnBrowse.Click += new System.EventHandler(this.btnBrowse_Click);
			// 
			// grpDefaults
			// 
			this.grpDefaults.Controls.Add(this.ddlSheetType);
			this.grpDefaults.Controls.Add(this.label7);
			this.grpDefaults.Controls.Add(this.ddlInstrument);
			this.grpDefaults.Controls.Add(this.label6);
			this.grpDefaults.Controls.Add(this.ddlGenre);
			this.grpDefaults.Controls.Add(this.label5);
			this.grpDefaults.Location = new System.Drawing.Point(16, 80);
			this.grpDefaults.Name = "grpDefaults";
			this.grpDefaults.Size = new System.Drawing.Size(344, 120);
			this.grpDefaults.TabIndex = 3;
			this.grpDefaults.TabStop = false;
			this.grpDefaults.Text = "Defaults for new sheets";
			// 
			// label5
			// 
			this.label5.Location = new System.Drawing.Point(16, 27);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(104, 16);
			this.label5.TabIndex = 0;
			this.label5.Text = "Genre:";
			// 
			// ddlGenre
			// 
			this.ddlGenre.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.ddlGenre.Location = new System.Drawing.Point(128, 24);
			this.ddlGenre.Name = "ddlGenre";
			this.ddlGenre.Size = new System.Drawing.Size(200, 21);
			this.ddlGenre.TabIndex = 1;
			// 
			// label6
			// 
			this.label6.Location = new System.Drawing.Point(16, 55);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(104, 16);
			this.label6.TabIndex = 2;
			this.label6.Text = "Instrument:";
			// 
			// ddlInstrument
			// 
			this.ddlInstrument.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.ddlInstrument.Location = new System.Drawing.Point(128, 52);
			this.ddlInstrument.Name = "ddlInstrument";
			this.ddlInstrument.Size = new System.Drawing.Size(200, 21);
			this.ddlInstrument.TabIndex = 3;
			// 
			// label7
			// 
			this.label7.Location = new System.Drawing.Point(16, 83);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(104, 16);
			this.label7.TabIndex = 4;
			this.label7.Text = "Sheet Type:";
			// 
			// ddlSheetType
			// 
			this.ddlSheetType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.ddlSheetType.Location = new System.Drawing.Point(128, 80);
			this.ddlSheetType.Name = "ddlSheetType";
			this.ddlSheetType.Size = new System.Drawing.Size(200, 21);
			this.ddlSheetType.TabIndex = 5;
			// 
			// label8
			// 
			this.label8.Location = new System.Drawing.Point(16, 19);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(160, 16);
			this.label8.TabIndex = 0;
			this.label8.Text = "Port:";
			// 
			// nudPort
			// 
			this.nudPort.Location = new System.Drawing.Point(184, 16);
			this.nudPort.Maximum = new System.Decimal(new int[] {32767, 0, 0, 0});
			this.nudPort.Name = "nudPort";
			this.nudPort.Size = new System.Drawing.Size(80, 21);
			this.nudPort.TabIndex = 1;
			// 
			// label9
			// 
			this.label9.Location = new System.Drawing.Point(16, 51);
			this.label9.Name = "label9";
			this.label9.Size = new System.Drawing.Size(160, 16);
			this.label9.TabIndex = 2;
			this.label9.Text = "Inbound Speed (KB/s):";
			// 
			// nudInboundSpeed
			// 
			this.nudInboundSpeed.Location = new System.Drawing.Point(184, 48);
			this.nudInboundSpeed.Maximum = new System.Decimal(new int[] {32767, 0, 0, 0});
			this.nudInboundSpeed.Name = "nudInboundSpeed";
			this.nudInboundSpeed.Size = new System.Drawing.Size(80, 21);
			this.nudInboundSpeed.TabIndex = 3;
			// 
			// label10
			// 
			this.label10.Location = new System.Drawing.Point(16, 83);
			this.label10.Name = "label10";
			this.label10.Size = new System.Drawing.Size(160, 16);
			this.label10.TabIndex = 4;
			this.label10.Text = "Outbound Speed (KB/s):";
			// 
			// nudOutboundSpeed
			// 
			this.nudOutboundSpeed.Location = new System.Drawing.Point(184, 80);
			this.nudOutboundSpeed.Maximum = new System.Decimal(new int[] {32767, 0, 0, 0});
			this.nudOutboundSpeed.Name = "nudOutboundSpeed";
			this.nudOutboundSpeed.Size = new System.Drawing.Size(80, 21);
			this.nudOutboundSpeed.TabIndex = 5;
			// 
			// label11
			// 
			this.label11.Location = new System.Drawing.Point(16, 115);
			this.label11.Name = "label11";
			this.label11.Size = new System.Drawing.Size(160, 16);
			this.label11.TabIndex = 6;
			this.label11.Text = "Maximum Downloads:";
			// 
			// nudMaxDownloads
			// 
			this.nudMaxDownloads.Location = new System.Drawing.Point(184, 112);
			this.nudMaxDownloads.Maximum = new System.Decimal(new int[] {255, 0, 0, 0});
			this.nudMaxDownloads.Name = "nudMaxDownloads";
			this.nudMaxDownloads.Size = new System.Drawing.Size(80, 21);
			this.nudMaxDownloads.TabIndex = 7;
			// 
			// label12
			// 
			this.label12.Location = new System.Drawing.Point(16, 147);
			this.label12.Name = "label12";
			this.label12.Size = new System.Drawing.Size(160, 16);
			this.label12.TabIndex = 8;
			this.label12.Text = "Maximum Uploads:";
			// 
			// nudMaxUploads
			// 
			this.nudMaxUploads.Location = new System.Drawing.Point(184, 144);
			this.nudMaxUploads.Maximum = new System.Decimal(new int[] {255, 0, 0, 0});
			this.nudMaxUploads.Name = "nudMaxUploads";
			this.nudMaxUploads.Size = new System.Drawing.Size(80, 21);
			this.nudMaxUploads.TabIndex = 9;
			// 
			// label13
			// 
			this.label13.Location = new System.Drawing.Point(16, 179);
			this.label13.Name = "label13";
			this.label13.Size = new System.Drawing.Size(160, 16);
			this.label13.TabIndex = 10;
			this.label13.Text = "Maximum Search Results:";
			// 
			// nudMaxSearchResults
			// 
			this.nudMaxSearchResults.Location = new System.Drawing.Point(184, 176);
			this.nudMaxSearchResults.Maximum = new System.Decimal(new int[] {32767, 0, 0, 0});
			this.nudMaxSearchResults.Name = "nudMaxSearchResults";
			this.nudMaxSearchResults.Size = new System.Drawing.Size(80, 21);
			this.nudMaxSearchResults.TabIndex = 11;
			// 
			// chkUseProxyServer
			// 
			this.chkUseProxyServer.Location = new System.Drawing.Point(16, 16);
			this.chkUseProxyServer.Name = "chkUseProxyServer";
			this.chkUseProxyServer.Size = new System.Drawing.Size(336, 16);
			this.chkUseProxyServer.TabIndex = 0;
			this.chkUseProxyServer.Text = "Connect through a proxy server";
			// 
			// label14
			// 
			this.label14.Location = new System.Drawing.Point(32, 47);
			this.label14.Name = "label14";
			this.label14.Size = new System.Drawing.Size(104, 16);
			this.label14.TabIndex = 1;
			this.label14.Text = "Proxy Server:";
			// 
			// txtProxyServer
			// 
			this.txtProxyServer.Location = new System.Drawing.Point(144, 44);
			this.txtProxyServer.Name = "txtProxyServer";
			this.txtProxyServer.Size = new System.Drawing.Size(208, 21);
			this.txtProxyServer.TabIndex = 2;
			// 
			// label15
			// 
			this.label15.Location = new System.Drawing.Point(32, 75);
			this.label15.Name = "label15";
			this.label15.Size = new System.Drawing.Size(104, 16);
			this.label15.TabIndex = 3;
			this.label15.Text = "Proxy Port:";
			// 
			// nudProxyPort
			// 
			this.nudProxyPort.Location = new System.Drawing.Point(144, 72);
			this.nudProxyPort.Maximum = new System.Decimal(new int[] {32767, 0, 0, 0});
			this.nudProxyPort.Name = "nudProxyPort";
			this.nudProxyPort.Size = new System.Drawing.Size(80, 21);
			this.nudProxyPort.TabIndex = 4;
			// 
			// chkUseProxyAuthentication
			// 
			this.chkUseProxyAuthentication.Location = new System.Drawing.Point(16, 108);
			this.chkUseProxyAuthentication.Name = "chkUseProxyAuthentication";
			this.chkUseProxyAuthentication.Size = new System.Drawing.Size(336, 16);
			this.chkUseProxyAuthentication.TabIndex = 5;
			this.chkUseProxyAuthentication.Text = "The proxy server asks for a user name and password";
			// 
			// label16
			// 
			this.label16.Location = new System.Drawing.Point(32, 139);
			this.label16.Name = "label16";
			this.label16.Size = new System.Drawing.Size(104, 16);
			this.label16.TabIndex = 6;
			this.label16.Text = "User Name:";
			// 
			// txtProxyUsername
			// 
			this.txtProxyUsername.Location = new System.Drawing.Point(144, 136);
			this.txtProxyUsername.Name = "txtProxyUsername";
			this.txtProxyUsername.Size = new System.Drawing.Size(208, 21);
			this.txtProxyUsername.TabIndex = 7;
			// 
			// label17
			// 
			this.label17.Location = new System.Drawing.Point(32, 167);
			this.label17.Name = "label17";
			this.label17.Size = new System.Drawing.Size(104, 16);
			this.label17.TabIndex = 8;
			this.label17.Text = "Password:";
			// 
			// txtProxyPassword
			// 
			this.txtProxyPassword.Location = new System.Drawing.Point(144, 164);
			this.txtProxyPassword.Name = "txtProxyPassword";
			this.txtProxyPassword.PasswordChar = '*';
			this.txtProxyPassword.Size = new System.Drawing.Size(208, 21);
			this.txtProxyPassword.TabIndex = 9;
			// 
			// btnOK
			// 
			this.btnOK.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnOK.Location = new System.Drawing.Point(236, 312);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(75, 23);
			this.btnOK.TabIndex = 1;
			this.btnOK.Text = "OK";
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnCancel.Location = new System.Drawing.Point(317, 312);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(75, 23);
			this.btnCancel.TabIndex = 2;
			this.btnCancel.Text = "Cancel";
			// 
			// folderBrowserDialog
			// 
			this.folderBrowserDialog.Description = "Choose the folder where your sheets are kept.";
			// 
			// SettingsForm
			// 
			this.AcceptButton = this.btnOK;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 14);
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(400, 349);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.tabControl);
			this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(178)));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "SettingsForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Settings";
			this.tabControl.ResumeLayout(false);
			this.tabGeneral.ResumeLayout(false);
			this.tabLibrary.ResumeLayout(false);
			this.tabConnection.ResumeLayout(false);
			this.tabFirewall.ResumeLayout(false);
			this.grpDefaults.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.nudTooltipTiming)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.nudPort)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.nudInboundSpeed)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.nudOutboundSpeed)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.nudMaxDownloads)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.nudMaxUploads)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.nudMaxSearchResults)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.nudProxyPort)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		private void btnBrowse_Click(object sender, System.EventArgs e)
		{
			folderBrowserDialog.SelectedPath = txtLibraryFolder.Text;
			if (folderBrowserDialog.ShowDialog() == DialogResult.OK)
			{
				// Callers append file names to the library folder, so it ends with a separator.
				txtLibraryFolder.Text = folderBrowserDialog.SelectedPath.TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;
			}
		}

		private void btnOK_Click(object sender, System.EventArgs e)
		{
			if (chkUseProxyServer.Checked && txtProxyServer.Text.Trim() == "")
			{
				ErrorMessageBox.Show("Please enter the proxy server.");
				tabControl.SelectedTab = tabFirewall;
				return;
			}

			Settings settings = Global.Settings;
			settings.NickName = txtNickName.Text.Trim();
			settings.AutoConnect = chkAutoConnect.Checked;
			settings.AutoShare = chkAutoShare.Checked;
			settings.LaunchWhenWindowsStarts = chkStartWithWindows.Checked;
			settings.EnableSounds = chkEnableSounds.Checked;
			settings.EnableTooltips = chkEnableTooltips.Checked;
			settings.TooltipTiming = (short) nudTooltipTiming.Value;
			settings.DefaultSkin = ddlSkin.Text;
			settings.DefaultGenre = AddSheetForm.GetID(ddlGenre);
			settings.DefaultInstrument = AddSheetForm.GetID(ddlInstrument);
			settings.DefaultSheetType = AddSheetForm.GetID(ddlSheetType);
			settings.Port = (short) nudPort.Value;
			settings.InboundSpeed = (short) nudInboundSpeed.Value;
			settings.OutboundSpeed = (short) nudOutboundSpeed.Value;
			settings.MaxDownloads = (byte) nudMaxDownloads.Value;
			settings.MaxUploads = (byte) nudMaxUploads.Value;
			settings.MaxSearchResults = (short) nudMaxSearchResults.Value;
			settings.UseProxyServer = chkUseProxyServer.Checked;
			settings.ProxyServer = txtProxyServer.Text.Trim();
			settings.ProxyPort = (short) nudProxyPort.Value;
			settings.UseProxyAuthentication = chkUseProxyAuthentication.Checked;
			settings.ProxyUsername = txtProxyUsername.Text;
			settings.ProxyPassword = txtProxyPassword.Text;

			if (settings.LaunchWhenWindowsStarts)
			{
				App.AddToWindowsStartup();
			}
			else
			{
				App.RemoveFromWindowsStartup();
			}

			App.Proxy = settings.UseProxyServer ? App.SettingsProxy() : null;

			// A new library folder takes the sheets with it; MoveSheets needs the form's handle,
			// so it starts once the dialog has loaded.
			if (txtLibraryFolder.Text != settings.LibraryFolder)
			{
				_oldFolder = settings.LibraryFolder;
				_newFolder = txtLibraryFolder.Text;
				settings.LibraryFolder = _newFolder;
				using (MoveSheetsForm moveSheetsForm = new MoveSheetsForm())
				{
					moveSheetsForm.Load += new EventHandler(moveSheetsForm_Load);
					moveSheetsForm.ShowDialog();
				}
			}

			settings.Save();
			this.DialogResult = DialogResult.OK;
		}

		private void moveSheetsForm_Load(object sender, EventArgs e)
		{
			((MoveSheetsForm) sender).MoveSheets(_oldFolder, _newFolder);
		}
	}
}
