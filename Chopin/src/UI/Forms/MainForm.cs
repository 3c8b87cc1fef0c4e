/*
 * The main window of a desktop sheet-music library application. Main sets the component-library
 * license keys and runs the form. Load attaches the five shared pages from Global, links the view
 * items to those pages through their Tags, applies the saved skin, fills the information group and
 * runs the registration or trial dialogs. Menu, toolbar and task-pane items share one set of
 * handlers, and ChangeActiveScreen keeps their check marks in step. A one-second timer shows
 * transfer rates, and a two-minute timer, started only once connected, polls the server for
 * statistics, requests and responses; Closing stops both and winds down the transfer threads.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Xceed.Ftp;
using Xceed.SmartUI;
using Xceed.SmartUI.Controls.ExplorerTaskPane;
using Xceed.SmartUI.Controls.MenuBar;
using Xceed.SmartUI.Controls.StatusBar;
using Xceed.SmartUI.Controls.ToolBar;
using Xceed.SmartUI.UIStyle;
using Chopin.Business;
using Chopin.Common;
using Chopin.UI.Controls;
using Chopin.Business.Utility;

namespace Chopin.UI.Forms
{
	public class MainForm : System.Windows.Forms.Form
	{
		private Xceed.SmartUI.Controls.MenuBar.MainMenuItem mnuView;
		private Xceed.SmartUI.Controls.MenuBar.CheckMenuItem mnuViewToolbar;
		private Xceed.SmartUI.Controls.MenuBar.CheckMenuItem mnuViewStatusBar;
		private Xceed.SmartUI.Controls.MenuBar.SeparatorMenuItem separatorMenuItem2;
		private Xceed.SmartUI.Controls.MenuBar.CheckMenuItem mnuViewHome;
		private Xceed.SmartUI.Controls.MenuBar.CheckMenuItem mnuViewLibrary;
		private Xceed.SmartUI.Controls.MenuBar.CheckMenuItem mnuViewSharedSheets;
		private Xceed.SmartUI.Controls.MenuBar.CheckMenuItem mnuViewSearch;
		private Xceed.SmartUI.Controls.MenuBar.CheckMenuItem mnuViewTransfers;
		private Xceed.SmartUI.Controls.MenuBar.MainMenuItem mnuLibrary;
		private Xceed.SmartUI.Controls.MenuBar.MainMenuItem mnuOptions;
		private Xceed.SmartUI.Controls.MenuBar.MenuItem mnuOptionsSettings;
		private Xceed.SmartUI.Controls.MenuBar.PopupMenuItem mnuOptionsSkin;
		private Xceed.SmartUI.Controls.MenuBar.MainMenuItem mnuHelp;
		private Xceed.SmartUI.Controls.ToolBar.SmartToolBar toolBar;
		private Xceed.SmartUI.Controls.StatusBar.SmartStatusBar statusBar;
		private Xceed.SmartUI.Controls.StatusBar.Panel pnlStatus;
		private Xceed.SmartUI.Controls.StatusBar.Panel pnlOnlineUsers;
		private Xceed.SmartUI.Controls.StatusBar.Panel pnlSheets;
		private Xceed.SmartUI.Controls.StatusBar.Panel pnlTransfers;
		private Xceed.SmartUI.Controls.ToolBar.CheckTool ctHome;
		private Xceed.SmartUI.Controls.ToolBar.CheckTool ctLibrary;
		public Xceed.SmartUI.Controls.ExplorerTaskPane.SmartExplorerTaskPane explorerBar;
		private Xceed.SmartUI.Controls.MenuBar.CheckMenuItem mnuViewExplorerBar;
		private Xceed.SmartUI.Controls.ExplorerTaskPane.Task tskViewLibrary;
		private Xceed.SmartUI.Controls.ExplorerTaskPane.Group grpCommonTasks;
		private Xceed.SmartUI.Controls.ExplorerTaskPane.Group grpHelp;
		private Xceed.SmartUI.Controls.ExplorerTaskPane.Task tskTakeTour;
		private Xceed.SmartUI.Controls.ExplorerTaskPane.Task tskReportBug;
		private Xceed.SmartUI.Controls.ExplorerTaskPane.Task tskVisitChopinOnline;
		private Xceed.SmartUI.Controls.ExplorerTaskPane.Group grpInformation;
		private Xceed.SmartUI.Controls.MenuBar.SmartMenuBar menuBar;
		private Xceed.SmartUI.Controls.MenuBar.PopupMenuItem mnuLibraryAddSheet;
		private Xceed.SmartUI.Controls.MenuBar.MenuItem mnuAddSheetPDF;
		private Xceed.SmartUI.Controls.MenuBar.MenuItem mnuAddSheetImage;
		private Xceed.SmartUI.Controls.ExplorerTaskPane.Task tskAddSheetPDF;
		private Xceed.SmartUI.Controls.ExplorerTaskPane.Task tskAddSheetImage;
		private Xceed.SmartUI.Controls.ExplorerTaskPane.Task tskTotalSheets;
		private Xceed.SmartUI.Controls.ExplorerTaskPane.Task tskSharedSheets;
        private Xceed.SmartUI.Controls.ExplorerTaskPane.Task tskLibrarySize;
		private System.Windows.Forms.Timer timerRefreshPeer;
		private System.Windows.Forms.Timer timerRefreshTransfersPanel;
		private Xceed.SmartUI.Controls.MenuBar.MenuItem mnuHelpContents;
		private Xceed.SmartUI.Controls.MenuBar.MenuItem mnuHelpVirtualTour;
		private Xceed.SmartUI.Controls.MenuBar.SeparatorMenuItem separatorMenuItem3;
		private Xceed.SmartUI.Controls.MenuBar.MenuItem mnuHelpReportBug;
		private Xceed.SmartUI.Controls.MenuBar.MenuItem mnuHelpVisitChopin;
		private Xceed.SmartUI.Controls.MenuBar.SeparatorMenuItem separatorMenuItem4;
		private Xceed.SmartUI.Controls.MenuBar.MenuItem mnuHelpAbout;
		private Xceed.SmartUI.Controls.MenuBar.MenuItem mnuLibraryExport;
		private Xceed.SmartUI.Controls.MenuBar.MenuItem mnuLibraryImport;
		private System.Windows.Forms.OpenFileDialog openFileDialog;
		private System.Windows.Forms.SaveFileDialog saveFileDialog;
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.HelpProvider helpProvider;
		private Xceed.SmartUI.Controls.MenuBar.SeparatorMenuItem separatorMenuItem5;
        private Xceed.SmartUI.Controls.MenuBar.MenuItem mnuHelpRegister;
        private Xceed.SmartUI.Controls.MenuBar.MenuItem mnuAddSheetScanner;
        private Xceed.SmartUI.Controls.MenuBar.CheckMenuItem mnuSkinClassic;
        private Xceed.SmartUI.Controls.MenuBar.CheckMenuItem mnuSkinXPTheme;
        private Xceed.SmartUI.Controls.MenuBar.MenuItem mnuAddSheetFolder;
        private Xceed.SmartUI.Controls.MenuBar.MenuItem mnuLibraryFix;
        private Xceed.SmartUI.Controls.MenuBar.SeparatorMenuItem separatorMenuItem8;
		private Xceed.SmartUI.Controls.MenuBar.SeparatorMenuItem separatorMenuItem9;
		private Xceed.SmartUI.Controls.MenuBar.MenuItem mnuChopinExit;
		private Xceed.SmartUI.Controls.MenuBar.MenuItem mnuChopinConnect;
		private Xceed.SmartUI.Controls.MenuBar.MenuItem mnuChopinMyRequests;
		private Xceed.SmartUI.Controls.ExplorerTaskPane.Task task1;
		private Xceed.SmartUI.Controls.ExplorerTaskPane.Task task2;
		private Xceed.SmartUI.Controls.ExplorerTaskPane.Task tskAddSheetFolder;
		private Xceed.SmartUI.Controls.ExplorerTaskPane.Task tskAddSheetScanner;
		private Xceed.SmartUI.Controls.ToolBar.MenuTool ctAddSheet;
		private Xceed.SmartUI.Controls.MenuBar.MenuItem mnuAddSheetFromPDF;
		private Xceed.SmartUI.Controls.MenuBar.MenuItem mnuAddSheetFromImages;
		private Xceed.SmartUI.Controls.MenuBar.MenuItem mnuAddSheetFromScanner;
		private Xceed.SmartUI.Controls.MenuBar.MenuItem mnuAddSheetFromFolder;
		private Xceed.SmartUI.Controls.ToolBar.Tool ctImportLibrary;
		private Xceed.SmartUI.Controls.ToolBar.Tool ctExportLibrary;
		private Xceed.SmartUI.Controls.ToolBar.Tool ctHelp;

		private static SplashScreenForm splashScreen;

		/// <summary>
		/// Windows Forms needs a single-threaded apartment on the UI thread for its dialogs and
		/// clipboard. Each component library gets its key before Application.Run, because the
		/// MainForm constructor already builds their controls in InitializeComponent.
		/// </summary>
		[STAThread]
		static void Main()
		{
			Xceed.SmartUI.Licenser.LicenseKey = "<SMARTUI_LICENSE_KEY>";
			Xceed.Grid.Licenser.LicenseKey = "<GRID_LICENSE_KEY>";
			Xceed.Editors.Licenser.LicenseKey = "<EDITORS_LICENSE_KEY>";
			Xceed.Ftp.Licenser.LicenseKey = "<FTP_LICENSE_KEY>";
			Xceed.Validation.Licenser.LicenseKey = "<VALIDATION_LICENSE_KEY>";

			Application.Run(new MainForm());
		}

		/// <summary>
		/// Only builds the designer controls; all use of Global waits until Load.
		/// </summary>
		public MainForm()
		{
			InitializeComponent();
		}

		/// <summary>
		/// The order here matters: the pages must be in Controls before the skin item is clicked,
		/// so that ChangeActiveSkin's loop can reach them, and Tags must be set before any item can
		/// run ChangeActiveScreen. The splash is refreshed by hand because Load runs on the UI
		/// thread and blocks normal painting until it returns.
		/// </summary>
		private void MainForm_Load(object sender, System.EventArgs e)
		{
			//Showing the splash screen
			SplashScreenForm splash = new SplashScreenForm();
			splash.Show();
			splash.Refresh();

			//Subscribing to the library's event
			Global.Library.SheetManipulated += new SheetManipulatedEventHandler(Library_SheetManipulated);

			//Adding the pages to the controls
			this.Controls.Add(Global.HomePage);
			this.Controls.Add(Global.LibraryPage);
			this.Controls.Add(Global.SharedSheetsPage);
			this.Controls.Add(Global.SearchPage);
			this.Controls.Add(Global.TransfersPage);

			//Setting the main page
			Global.MainPage = this;

			// Matches the designer, which starts ctLibrary and mnuViewLibrary checked.
			Global.LibraryPage.BringToFront();
			// ChangeActiveScreen casts Tag to UserControl and compares it by reference, so every
			// item wired to that handler needs one of these page Tags.
			mnuViewHome.Tag = ctHome.Tag = tskVisitChopinOnline.Tag = Global.HomePage;
			mnuViewLibrary.Tag = ctLibrary.Tag = tskViewLibrary.Tag = Global.LibraryPage;
			mnuViewSharedSheets.Tag = Global.SharedSheetsPage;
			mnuViewSearch.Tag = Global.SearchPage;
			mnuViewTransfers.Tag = Global.TransfersPage;

			// DoClick runs ChangeActiveSkin, which saves the setting and styles the bars and
			// pages. Any stored value other than "Classic" selects the XP theme item.
			if (Global.Settings.DefaultSkin == "Classic")
			{
				this.mnuSkinClassic.DoClick();
			}
			else
			{
				this.mnuSkinXPTheme.DoClick();
			}

			//Displaying sheet's data in the explorer bar
			tskTotalSheets.Text = "Total Sheets: " + Global.Library.SheetsCount;
			tskSharedSheets.Text = "Shared Sheets: " + Global.Library.SharedSheetsCount;
            tskLibrarySize.Text = "Library Size: " + FileSizeUtility.GetFileSizeString(Global.Library.Size);
			
			splash.Close();
			
            // A registered copy skips every dialog and disables the register item. An unregistered
            // copy sees the trial form, or the expired form if the setting allows; OK on either
            // opens the registration form. All of these are modal, so the rest of Load waits for
            // them.
            if (Registration.IsRegistered)
			{
				this.Text = "Chopin Express";

				mnuHelpRegister.Enabled = false;
			}
			else
			{
				this.Text = "Chopin Express (Unregistered)";

                if (Registration.IsTrialExpired)
                {
                    if (Global.Settings.ShowTrialExpiredForm)
                    {
                        using (TrialPeriodExpiredForm trialPeriodExpiredForm = new TrialPeriodExpiredForm())
                        {
                            if (trialPeriodExpiredForm.ShowDialog() == DialogResult.OK)
                            {
                                using (RegistrationForm registrationForm = new RegistrationForm())
                                {
                                    registrationForm.ShowDialog();
                                }
                            }
                        }
                    }
                }
                else
                {
                    using (TrialPeriodForm trialPeriodForm = new TrialPeriodForm())
                    {
                        if (trialPeriodForm.ShowDialog() == DialogResult.OK)
                        {
                            using (RegistrationForm registrationForm = new RegistrationForm())
                            {
                                registrationForm.ShowDialog();
                            }
                        }
                    }
                }
			}

			// The transfer panel refreshes whether or not the form is connected; the peer timer is
			// started only by ConnectToServer.
			timerRefreshTransfersPanel.Start();
			if (Global.Settings.AutoConnect)
			{
				ConnectToServer();
			}

			// Forces a full collection once startup objects such as the closed splash are no
			// longer referenced.
			GC.Collect();
		}

		/// <summary>
		/// components owns the timers and the bars that were created with it. The pages added in
		/// Load are form controls, so base.Dispose handles them.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Menu, toolbar-dropdown and task-pane items are wired to the same handlers.
		/// timerRefreshPeer ticks every 120000 ms (two minutes) and timerRefreshTransfersPanel
		/// every 1000 ms. The import and export dialogs only offer XML files.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(MainForm));
            this.menuBar = new Xceed.SmartUI.Controls.MenuBar.SmartMenuBar(this.components);
            this.mnuLibrary = new Xceed.SmartUI.Controls.MenuBar.MainMenuItem();
            this.mnuLibraryAddSheet = new Xceed.SmartUI.Controls.MenuBar.PopupMenuItem();
            this.mnuAddSheetScanner = new Xceed.SmartUI.Controls.MenuBar.MenuItem();
            this.mnuAddSheetPDF = new Xceed.SmartUI.Controls.MenuBar.MenuItem();
            this.mnuAddSheetImage = new Xceed.SmartUI.Controls.MenuBar.MenuItem();
            this.mnuAddSheetFolder = new Xceed.SmartUI.Controls.MenuBar.MenuItem();
            this.separatorMenuItem5 = new Xceed.SmartUI.Controls.MenuBar.SeparatorMenuItem();
            this.mnuLibraryFix = new Xceed.SmartUI.Controls.MenuBar.MenuItem();
            this.mnuLibraryImport = new Xceed.SmartUI.Controls.MenuBar.MenuItem();
            this.mnuLibraryExport = new Xceed.SmartUI.Controls.MenuBar.MenuItem();
            this.separatorMenuItem9 = new Xceed.SmartUI.Controls.MenuBar.SeparatorMenuItem();
            this.mnuChopinExit = new Xceed.SmartUI.Controls.MenuBar.MenuItem();
            this.mnuChopinConnect = new Xceed.SmartUI.Controls.MenuBar.MenuItem();
            this.mnuChopinMyRequests = new Xceed.SmartUI.Controls.MenuBar.MenuItem();
            this.mnuView = new Xceed.SmartUI.Controls.MenuBar.MainMenuItem();
            this.mnuViewToolbar = new Xceed.SmartUI.Controls.MenuBar.CheckMenuItem();
            this.mnuViewStatusBar = new Xceed.SmartUI.Controls.MenuBar.CheckMenuItem();
            this.mnuViewExplorerBar = new Xceed.SmartUI.Controls.MenuBar.CheckMenuItem();
            this.separatorMenuItem2 = new Xceed.SmartUI.Controls.MenuBar.SeparatorMenuItem();
            this.mnuViewHome = new Xceed.SmartUI.Controls.MenuBar.CheckMenuItem();
            this.mnuViewLibrary = new Xceed.SmartUI.Controls.MenuBar.CheckMenuItem();
            this.mnuViewSharedSheets = new Xceed.SmartUI.Controls.MenuBar.CheckMenuItem();
            this.mnuViewSearch = new Xceed.SmartUI.Controls.MenuBar.CheckMenuItem();
            this.mnuViewTransfers = new Xceed.SmartUI.Controls.MenuBar.CheckMenuItem();
            this.mnuOptions = new Xceed.SmartUI.Controls.MenuBar.MainMenuItem();
            this.mnuOptionsSettings = new Xceed.SmartUI.Controls.MenuBar.MenuItem();
            this.mnuOptionsSkin = new Xceed.SmartUI.Controls.MenuBar.PopupMenuItem();
            this.mnuSkinClassic = new Xceed.SmartUI.Controls.MenuBar.CheckMenuItem();
            this.mnuSkinXPTheme = new Xceed.SmartUI.Controls.MenuBar.CheckMenuItem();
            this.mnuHelp = new Xceed.SmartUI.Controls.MenuBar.MainMenuItem();
            this.mnuHelpContents = new Xceed.SmartUI.Controls.MenuBar.MenuItem();
            this.mnuHelpVirtualTour = new Xceed.SmartUI.Controls.MenuBar.MenuItem();
            this.separatorMenuItem3 = new Xceed.SmartUI.Controls.MenuBar.SeparatorMenuItem();
            this.mnuHelpReportBug = new Xceed.SmartUI.Controls.MenuBar.MenuItem();
            this.mnuHelpVisitChopin = new Xceed.SmartUI.Controls.MenuBar.MenuItem();
            this.separatorMenuItem4 = new Xceed.SmartUI.Controls.MenuBar.SeparatorMenuItem();
            this.mnuHelpRegister = new Xceed.SmartUI.Controls.MenuBar.MenuItem();
            this.mnuHelpAbout = new Xceed.SmartUI.Controls.MenuBar.MenuItem();
            this.toolBar = new Xceed.SmartUI.Controls.ToolBar.SmartToolBar(this.components);
            this.ctHome = new Xceed.SmartUI.Controls.ToolBar.CheckTool();
            this.ctLibrary = new Xceed.SmartUI.Controls.ToolBar.CheckTool();
            this.ctAddSheet = new Xceed.SmartUI.Controls.ToolBar.MenuTool();
            this.mnuAddSheetFromPDF = new Xceed.SmartUI.Controls.MenuBar.MenuItem();
            this.mnuAddSheetFromImages = new Xceed.SmartUI.Controls.MenuBar.MenuItem();
            this.mnuAddSheetFromScanner = new Xceed.SmartUI.Controls.MenuBar.MenuItem();
            this.mnuAddSheetFromFolder = new Xceed.SmartUI.Controls.MenuBar.MenuItem();
            this.ctImportLibrary = new Xceed.SmartUI.Controls.ToolBar.Tool();
            this.ctExportLibrary = new Xceed.SmartUI.Controls.ToolBar.Tool();
            this.ctHelp = new Xceed.SmartUI.Controls.ToolBar.Tool();
            this.statusBar = new Xceed.SmartUI.Controls.StatusBar.SmartStatusBar(this.components);
            this.pnlStatus = new Xceed.SmartUI.Controls.StatusBar.Panel();
            this.pnlOnlineUsers = new Xceed.SmartUI.Controls.StatusBar.Panel();
            this.pnlSheets = new Xceed.SmartUI.Controls.StatusBar.Panel();
            this.pnlTransfers = new Xceed.SmartUI.Controls.StatusBar.Panel();
            this.explorerBar = new Xceed.SmartUI.Controls.ExplorerTaskPane.SmartExplorerTaskPane(this.components);
            this.grpCommonTasks = new Xceed.SmartUI.Controls.ExplorerTaskPane.Group();
            this.tskAddSheetPDF = new Xceed.SmartUI.Controls.ExplorerTaskPane.Task();
            this.tskAddSheetImage = new Xceed.SmartUI.Controls.ExplorerTaskPane.Task();
            this.tskAddSheetFolder = new Xceed.SmartUI.Controls.ExplorerTaskPane.Task();
            this.tskAddSheetScanner = new Xceed.SmartUI.Controls.ExplorerTaskPane.Task();
            this.tskViewLibrary = new Xceed.SmartUI.Controls.ExplorerTaskPane.Task();
            this.grpHelp = new Xceed.SmartUI.Controls.ExplorerTaskPane.Group();
            this.tskTakeTour = new Xceed.SmartUI.Controls.ExplorerTaskPane.Task();
            this.tskReportBug = new Xceed.SmartUI.Controls.ExplorerTaskPane.Task();
            this.tskVisitChopinOnline = new Xceed.SmartUI.Controls.ExplorerTaskPane.Task();
            this.grpInformation = new Xceed.SmartUI.Controls.ExplorerTaskPane.Group();
            this.tskTotalSheets = new Xceed.SmartUI.Controls.ExplorerTaskPane.Task();
            this.tskSharedSheets = new Xceed.SmartUI.Controls.ExplorerTaskPane.Task();
            this.tskLibrarySize = new Xceed.SmartUI.Controls.ExplorerTaskPane.Task();
            this.timerRefreshPeer = new System.Windows.Forms.Timer(this.components);
            this.timerRefreshTransfersPanel = new System.Windows.Forms.Timer(this.components);
            this.openFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.saveFileDialog = new System.Windows.Forms.SaveFileDialog();
            this.helpProvider = new System.Windows.Forms.HelpProvider();
            this.separatorMenuItem8 = new Xceed.SmartUI.Controls.MenuBar.SeparatorMenuItem();
            this.task1 = new Xceed.SmartUI.Controls.ExplorerTaskPane.Task();
            this.task2 = new Xceed.SmartUI.Controls.ExplorerTaskPane.Task();
            ((System.ComponentModel.ISupportInitialize)(this.menuBar)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.toolBar)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.statusBar)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.explorerBar)).BeginInit();
            this.SuspendLayout();
            // 
            // menuBar
            // 
            this.menuBar.Items.AddRange(new Xceed.SmartUI.SmartItem[] {
            this.mnuLibrary,
            this.mnuView,
            this.mnuOptions,
            this.mnuHelp});
            this.menuBar.Location = new System.Drawing.Point(0, 0);
            this.menuBar.Name = "menuBar";
            this.menuBar.Size = new System.Drawing.Size(792, 24);
            this.menuBar.TabIndex = 0;
            // 
            // mnuLibrary
            // 
            this.mnuLibrary.Items.AddRange(new Xceed.SmartUI.SmartItem[] {
            this.mnuLibraryAddSheet,
            this.separatorMenuItem5,
            this.mnuLibraryFix,
            this.mnuLibraryImport,
            this.mnuLibraryExport,
            this.separatorMenuItem8,
            this.mnuChopinConnect,
            this.mnuChopinMyRequests,
            this.separatorMenuItem9,
            this.mnuChopinExit});
            this.mnuLibrary.Text = "&Chopin";
            // 
            // mnuLibraryAddSheet
            // 
            this.mnuLibraryAddSheet.Image = ((System.Drawing.Image)(resources.GetObject("mnuLibraryAddSheet.Image")));
            this.mnuLibraryAddSheet.Items.AddRange(new Xceed.SmartUI.SmartItem[] {
            this.mnuAddSheetPDF,
            this.mnuAddSheetImage,
            this.mnuAddSheetFolder,
            this.mnuAddSheetScanner});
            this.mnuLibraryAddSheet.Text = "&Add new sheet";
            // 
            // mnuAddSheetScanner
            // 
            this.mnuAddSheetScanner.Image = ((System.Drawing.Image)(resources.GetObject("mnuAddSheetScanner.Image")));
            this.mnuAddSheetScanner.Text = "From &Scanner...";
            this.mnuAddSheetScanner.Click += new Xceed.SmartUI.SmartItemClickEventHandler(this.mnuAddSheetScanner_Click);
            // 
            // mnuAddSheetPDF
            // 
            this.mnuAddSheetPDF.Image = ((System.Drawing.Image)(resources.GetObject("mnuAddSheetPDF.Image")));
            this.mnuAddSheetPDF.Shortcut = System.Windows.Forms.Shortcut.Ins;
            this.mnuAddSheetPDF.Text = "From &PDF...";
            this.mnuAddSheetPDF.ToolTipText = "Add a new sheet from a PDF file to your library.";
            this.mnuAddSheetPDF.Click += new Xceed.SmartUI.SmartItemClickEventHandler(this.mnuAddSheetPDF_Click);
            // 
            // mnuAddSheetImage
            // 
            this.mnuAddSheetImage.Image = ((System.Drawing.Image)(resources.GetObject("mnuAddSheetImage.Image")));
            this.mnuAddSheetImage.Shortcut = System.Windows.Forms.Shortcut.ShiftIns;
            this.mnuAddSheetImage.Text = "From &Image(s)...";
            this.mnuAddSheetImage.ToolTipText = "Add a new sheet from some image files to your library.";
            this.mnuAddSheetImage.Click += new Xceed.SmartUI.SmartItemClickEventHandler(this.mnuAddSheetImage_Click);
            // 
            // mnuAddSheetFolder
            // 
            this.mnuAddSheetFolder.Text = "From &Folder...";
            this.mnuAddSheetFolder.Click += new Xceed.SmartUI.SmartItemClickEventHandler(this.mnuAddSheetFolder_Click);
            // 
            // mnuLibraryFix
            // 
            this.mnuLibraryFix.Text = "&Fix Library";
            this.mnuLibraryFix.ToolTipText = "Use this option to recover you library if it is damaged.";
            this.mnuLibraryFix.Click += new Xceed.SmartUI.SmartItemClickEventHandler(this.mnuLibraryFix_Click);
            // 
            // mnuLibraryImport
            // 
            this.mnuLibraryImport.Image = ((System.Drawing.Image)(resources.GetObject("mnuLibraryImport.Image")));
            this.mnuLibraryImport.Text = "&Import...";
            this.mnuLibraryImport.ToolTipText = "Import your library file.";
            this.mnuLibraryImport.Click += new Xceed.SmartUI.SmartItemClickEventHandler(this.mnuLibraryImport_Click);
            // 
            // mnuLibraryExport
            // 
            this.mnuLibraryExport.Image = ((System.Drawing.Image)(resources.GetObject("mnuLibraryExport.Image")));
            this.mnuLibraryExport.Text = "&Export...";
            this.mnuLibraryExport.ToolTipText = "Export your library file.";
            this.mnuLibraryExport.Click += new Xceed.SmartUI.SmartItemClickEventHandler(this.mnuLibraryExportSheets_Click);
            // 
            // mnuChopinConnect
            // 
            this.mnuChopinConnect.Text = "&Connect";
            this.mnuChopinConnect.ToolTipText = "Connects to or disconnects from the Chopin server.";
            this.mnuChopinConnect.Click += new Xceed.SmartUI.SmartItemClickEventHandler(this.mnuChopinConnect_Click);
            // 
            // mnuChopinMyRequests
            // 
            this.mnuChopinMyRequests.Text = "My &Requests...";
            this.mnuChopinMyRequests.ToolTipText = "Shows the sheets you have requested.";
            this.mnuChopinMyRequests.Click += new Xceed.SmartUI.SmartItemClickEventHandler(this.mnuChopinMyRequests_Click);
            // 
            // mnuChopinExit
            // 
            this.mnuChopinExit.Text = "E&xit";
            this.mnuChopinExit.ToolTipText = "Exits the application.";
            this.mnuChopinExit.Click += new Xceed.SmartUI.SmartItemClickEventHandler(this.mnuChopinExit_Click);
            // 
            // mnuView
            // 
            this.mnuView.Items.AddRange(new Xceed.SmartUI.SmartItem[] {
            this.mnuViewToolbar,
            this.mnuViewStatusBar,
            this.mnuViewExplorerBar,
            this.separatorMenuItem2,
            this.mnuViewHome,
            this.mnuViewLibrary,
            this.mnuViewSharedSheets,
            this.mnuViewSearch,
            this.mnuViewTransfers});
            this.mnuView.Text = "&View";
            // 
            // mnuViewToolbar
            // 
            this.mnuViewToolbar.Checked = true;
            this.mnuViewToolbar.Text = "Toolbar";
            this.mnuViewToolbar.ToolTipText = "Shows/Hides the toolbar.";
            this.mnuViewToolbar.Click += new Xceed.SmartUI.SmartItemClickEventHandler(this.mnuViewToolbar_Click);
            // 
            // mnuViewStatusBar
            // 
            this.mnuViewStatusBar.Checked = true;
            this.mnuViewStatusBar.Text = "Status Bar";
            this.mnuViewStatusBar.ToolTipText = "Shows/Hides the status bar. ";
            this.mnuViewStatusBar.Click += new Xceed.SmartUI.SmartItemClickEventHandler(this.mnuViewStatusBar_Click);
            // 
            // mnuViewExplorerBar
            // 
            this.mnuViewExplorerBar.Checked = true;
            this.mnuViewExplorerBar.Text = "Explorer Bar";
            this.mnuViewExplorerBar.Click += new Xceed.SmartUI.SmartItemClickEventHandler(this.mnuViewExplorerBar_Click);
            // 
            // mnuViewHome
            // 
            this.mnuViewHome.Grouped = true;
            this.mnuViewHome.Image = ((System.Drawing.Image)(resources.GetObject("mnuViewHome.Image")));
            this.mnuViewHome.Shortcut = System.Windows.Forms.Shortcut.Alt1;
            this.mnuViewHome.Text = "&Home";
            this.mnuViewHome.ToolTipText = "Shows the home page. ";
            this.mnuViewHome.Visible = false;
            this.mnuViewHome.Click += new Xceed.SmartUI.SmartItemClickEventHandler(this.ChangeActiveScreen);
            // 
            // mnuViewLibrary
            // 
            this.mnuViewLibrary.Checked = true;
            this.mnuViewLibrary.Grouped = true;
            this.mnuViewLibrary.Image = ((System.Drawing.Image)(resources.GetObject("mnuViewLibrary.Image")));
            this.mnuViewLibrary.Shortcut = System.Windows.Forms.Shortcut.Alt2;
            this.mnuViewLibrary.Text = "&Library";
            this.mnuViewLibrary.ToolTipText = "Shows the library page. ";
            this.mnuViewLibrary.Visible = false;
            this.mnuViewLibrary.Click += new Xceed.SmartUI.SmartItemClickEventHandler(this.ChangeActiveScreen);
            // 
            // mnuViewSharedSheets
            // 
            this.mnuViewSharedSheets.Grouped = true;
            this.mnuViewSharedSheets.Image = ((System.Drawing.Image)(resources.GetObject("mnuViewSharedSheets.Image")));
            this.mnuViewSharedSheets.Shortcut = System.Windows.Forms.Shortcut.Alt3;
            this.mnuViewSharedSheets.Text = "Shared Sh&eets";
            this.mnuViewSharedSheets.ToolTipText = "Shows the shared sheets page. ";
            this.mnuViewSharedSheets.Visible = false;
            this.mnuViewSharedSheets.Click += new Xceed.SmartUI.SmartItemClickEventHandler(this.ChangeActiveScreen);
            // 
            // mnuViewSearch
            // 
            this.mnuViewSearch.Grouped = true;
            this.mnuViewSearch.Image = ((System.Drawing.Image)(resources.GetObject("mnuViewSearch.Image")));
            this.mnuViewSearch.Shortcut = System.Windows.Forms.Shortcut.Alt4;
            this.mnuViewSearch.Text = "&Search";
            this.mnuViewSearch.ToolTipText = "Shows the search page.";
            this.mnuViewSearch.Visible = false;
            this.mnuViewSearch.Click += new Xceed.SmartUI.SmartItemClickEventHandler(this.ChangeActiveScreen);
            // 
            // mnuViewTransfers
            // 
            this.mnuViewTransfers.Grouped = true;
            this.mnuViewTransfers.Image = ((System.Drawing.Image)(resources.GetObject("mnuViewTransfers.Image")));
            this.mnuViewTransfers.Shortcut = System.Windows.Forms.Shortcut.Alt5;
            this.mnuViewTransfers.Text = "&Transfers";
            this.mnuViewTransfers.ToolTipText = "Shows the transfers page.";
            this.mnuViewTransfers.Visible = false;
            this.mnuViewTransfers.Click += new Xceed.SmartUI.SmartItemClickEventHandler(this.ChangeActiveScreen);
            // 
            // mnuOptions
            // 
            this.mnuOptions.Items.AddRange(new Xceed.SmartUI.SmartItem[] {
            this.mnuOptionsSettings,
            this.mnuOptionsSkin});
            this.mnuOptions.Text = "&Options";
            // 
            // mnuOptionsSettings
            // 
            this.mnuOptionsSettings.Image = ((System.Drawing.Image)(resources.GetObject("mnuOptionsSettings.Image")));
            this.mnuOptionsSettings.Text = "&Settings...";
            this.mnuOptionsSettings.ToolTipText = "Brings up the application settings page.";
            this.mnuOptionsSettings.Click += new Xceed.SmartUI.SmartItemClickEventHandler(this.mnuOptionsSettings_Click);
            // 
            // mnuOptionsSkin
            // 
            this.mnuOptionsSkin.Items.AddRange(new Xceed.SmartUI.SmartItem[] {
            this.mnuSkinClassic,
            this.mnuSkinXPTheme});
            this.mnuOptionsSkin.Text = "&Choose Skin";
            this.mnuOptionsSkin.ToolTipText = "Lets you change the appearance of Chopin.";
            // 
            // mnuSkinClassic
            // 
            this.mnuSkinClassic.Grouped = true;
            this.mnuSkinClassic.Tag = "Classic";
            this.mnuSkinClassic.Text = "&Classic";
            this.mnuSkinClassic.Click += new Xceed.SmartUI.SmartItemClickEventHandler(this.ChangeActiveSkin);
            // 
            // mnuSkinXPTheme
            // 
            this.mnuSkinXPTheme.Grouped = true;
            this.mnuSkinXPTheme.Tag = "XPTheme";
            this.mnuSkinXPTheme.Text = "&XP Theme";
            this.mnuSkinXPTheme.Click += new Xceed.SmartUI.SmartItemClickEventHandler(this.ChangeActiveSkin);
            // 
            // mnuHelp
            // 
            this.mnuHelp.Items.AddRange(new Xceed.SmartUI.SmartItem[] {
            this.mnuHelpContents,
            this.mnuHelpVirtualTour,
            this.separatorMenuItem3,
            this.mnuHelpReportBug,
            this.mnuHelpVisitChopin,
            this.separatorMenuItem4,
            this.mnuHelpRegister,
            this.mnuHelpAbout});
            this.mnuHelp.Text = "&Help";
            // 
            // mnuHelpContents
            // 
            this.mnuHelpContents.Image = ((System.Drawing.Image)(resources.GetObject("mnuHelpContents.Image")));
            this.mnuHelpContents.Text = "&Contents...";
            this.mnuHelpContents.Click += new Xceed.SmartUI.SmartItemClickEventHandler(this.mnuHelpContents_Click);
            // 
            // mnuHelpVirtualTour
            // 
            this.mnuHelpVirtualTour.Image = ((System.Drawing.Image)(resources.GetObject("mnuHelpVirtualTour.Image")));
            this.mnuHelpVirtualTour.Text = "Virtual &Tour...";
            this.mnuHelpVirtualTour.Click += new Xceed.SmartUI.SmartItemClickEventHandler(this.mnuHelpVirtualTour_Click);
            // 
            // mnuHelpReportBug
            // 
            this.mnuHelpReportBug.Image = ((System.Drawing.Image)(resources.GetObject("mnuHelpReportBug.Image")));
            this.mnuHelpReportBug.Text = "&Report a Bug";
            this.mnuHelpReportBug.Click += new Xceed.SmartUI.SmartItemClickEventHandler(this.mnuHelpReportBug_Click);
            // 
            // mnuHelpVisitChopin
            // 
            this.mnuHelpVisitChopin.Image = ((System.Drawing.Image)(resources.GetObject("mnuHelpVisitChopin.Image")));
            this.mnuHelpVisitChopin.Text = "&Visit Chopin Online";
            this.mnuHelpVisitChopin.Click += new Xceed.SmartUI.SmartItemClickEventHandler(this.mnuHelpVisitChopin_Click);
            // 
            // mnuHelpRegister
            // 
            this.mnuHelpRegister.Text = "Register Now...";
            this.mnuHelpRegister.Click += new Xceed.SmartUI.SmartItemClickEventHandler(this.mnuHelpRegister_Click);
            // 
            // mnuHelpAbout
            // 
            this.mnuHelpAbout.Text = "&About Chopin...";
            this.mnuHelpAbout.Click += new Xceed.SmartUI.SmartItemClickEventHandler(this.mnuHelpAbout_Click);
            // 
            // toolBar
            // 
            this.toolBar.Items.AddRange(new Xceed.SmartUI.SmartItem[] {
            this.ctHome,
            this.ctLibrary,
            this.ctAddSheet,
            this.ctImportLibrary,
            this.ctExportLibrary,
            this.ctHelp});
            this.toolBar.Location = new System.Drawing.Point(0, 24);
            this.toolBar.Name = "toolBar";
            this.toolBar.Size = new System.Drawing.Size(792, 42);
            this.toolBar.TabIndex = 1;
            // 
            // ctHome
            // 
            this.ctHome.Grouped = true;
            this.ctHome.Image = ((System.Drawing.Image)(resources.GetObject("ctHome.Image")));
            this.ctHome.Text = "Home";
            this.ctHome.ToolTipText = "Opens the home page where you can see latest news, bug fixes, downloads and etc. " +
                "as well as your credit information on the Chopin web site. ";
            this.ctHome.Click += new Xceed.SmartUI.SmartItemClickEventHandler(this.ChangeActiveScreen);
            // 
            // ctLibrary
            // 
            this.ctLibrary.Checked = true;
            this.ctLibrary.Grouped = true;
            this.ctLibrary.Image = ((System.Drawing.Image)(resources.GetObject("ctLibrary.Image")));
            this.ctLibrary.Text = "Library";
            this.ctLibrary.ToolTipText = "Opens the Sheets Library where you can manage your sheets.";
            this.ctLibrary.Click += new Xceed.SmartUI.SmartItemClickEventHandler(this.ChangeActiveScreen);
            // 
            // ctAddSheet
            // 
            this.ctAddSheet.Image = ((System.Drawing.Image)(resources.GetObject("ctAddSheet.Image")));
            this.ctAddSheet.Items.AddRange(new Xceed.SmartUI.SmartItem[] {
            this.mnuAddSheetFromPDF,
            this.mnuAddSheetFromImages,
            this.mnuAddSheetFromFolder,
            this.mnuAddSheetFromScanner});
            this.ctAddSheet.Text = "Add Sheet";
            this.ctAddSheet.ToolTipText = "Add new sheet to the library.";
            // 
            // mnuAddSheetFromPDF
            // 
            this.mnuAddSheetFromPDF.Image = ((System.Drawing.Image)(resources.GetObject("mnuAddSheetFromPDF.Image")));
            this.mnuAddSheetFromPDF.Text = "From PDF...";
            this.mnuAddSheetFromPDF.ToolTipText = "Add new sheet from a PDF file.";
            this.mnuAddSheetFromPDF.Click += new Xceed.SmartUI.SmartItemClickEventHandler(this.mnuAddSheetPDF_Click);
            // 
            // mnuAddSheetFromImages
            // 
            this.mnuAddSheetFromImages.Image = ((System.Drawing.Image)(resources.GetObject("mnuAddSheetFromImages.Image")));
            this.mnuAddSheetFromImages.Text = "From Image(s)...";
            this.mnuAddSheetFromImages.ToolTipText = "Add new sheet from image files (JPEG, PNG, TIFF, ...)";
            this.mnuAddSheetFromImages.Click += new Xceed.SmartUI.SmartItemClickEventHandler(this.mnuAddSheetImage_Click);
            // 
            // mnuAddSheetFromScanner
            // 
            this.mnuAddSheetFromScanner.Image = ((System.Drawing.Image)(resources.GetObject("mnuAddSheetFromScanner.Image")));
            this.mnuAddSheetFromScanner.Text = "From Scanner...";
            this.mnuAddSheetFromScanner.ToolTipText = "Add new sheet by scanning your paper sheets.";
            this.mnuAddSheetFromScanner.Click += new Xceed.SmartUI.SmartItemClickEventHandler(this.mnuAddSheetScanner_Click);
            // 
            // mnuAddSheetFromFolder
            // 
            this.mnuAddSheetFromFolder.Image = ((System.Drawing.Image)(resources.GetObject("mnuAddSheetFromFolder.Image")));
            this.mnuAddSheetFromFolder.Text = "From Folder...";
            this.mnuAddSheetFromFolder.ToolTipText = "Add all PDF files stored in a folder to your library by a single a click. ";
            this.mnuAddSheetFromFolder.Click += new Xceed.SmartUI.SmartItemClickEventHandler(this.mnuAddSheetFolder_Click);
            // 
            // ctImportLibrary
            // 
            this.ctImportLibrary.Image = ((System.Drawing.Image)(resources.GetObject("ctImportLibrary.Image")));
            this.ctImportLibrary.Text = "Import ";
            this.ctImportLibrary.ToolTipText = "Import your library file.";
            this.ctImportLibrary.Click += new Xceed.SmartUI.SmartItemClickEventHandler(this.mnuLibraryImport_Click);
            // 
            // ctExportLibrary
            // 
            this.ctExportLibrary.Image = ((System.Drawing.Image)(resources.GetObject("ctExportLibrary.Image")));
            this.ctExportLibrary.Text = "Export";
            this.ctExportLibrary.ToolTipText = "Export your library file.";
            this.ctExportLibrary.Click += new Xceed.SmartUI.SmartItemClickEventHandler(this.mnuLibraryExportSheets_Click);
            // 
            // ctHelp
            // 
            this.ctHelp.Image = ((System.Drawing.Image)(resources.GetObject("ctHelp.Image")));
            this.ctHelp.Text = "Help";
            this.ctHelp.Click += new Xceed.SmartUI.SmartItemClickEventHandler(this.mnuHelpContents_Click);
            // 
            // statusBar
            // 
            this.statusBar.Items.AddRange(new Xceed.SmartUI.SmartItem[] {
            this.pnlStatus,
            this.pnlOnlineUsers,
            this.pnlSheets,
            this.pnlTransfers});
            this.statusBar.Location = new System.Drawing.Point(0, 550);
            this.statusBar.Name = "statusBar";
            this.statusBar.Size = new System.Drawing.Size(792, 23);
            this.statusBar.TabIndex = 2;
            this.statusBar.Text = "statusBar";
            // 
            // pnlStatus
            // 
            this.pnlStatus.Text = "Chopin Express";
            // 
            // explorerBar
            // 
            this.explorerBar.Cursor = System.Windows.Forms.Cursors.Default;
            this.explorerBar.Items.AddRange(new Xceed.SmartUI.SmartItem[] {
            this.grpCommonTasks,
            this.grpHelp,
            this.grpInformation});
            this.explorerBar.Location = new System.Drawing.Point(0, 66);
            this.explorerBar.Name = "explorerBar";
            this.explorerBar.Size = new System.Drawing.Size(200, 484);
            this.explorerBar.TabIndex = 3;
            this.explorerBar.Text = "explorerBar";
            // 
            // grpCommonTasks
            // 
            this.grpCommonTasks.Image = ((System.Drawing.Image)(resources.GetObject("grpCommonTasks.Image")));
            this.grpCommonTasks.Items.AddRange(new Xceed.SmartUI.SmartItem[] {
            this.tskAddSheetPDF,
            this.tskAddSheetImage,
            this.tskAddSheetFolder,
            this.tskAddSheetScanner,
            this.tskViewLibrary});
            this.grpCommonTasks.SpecialGroup = true;
            this.grpCommonTasks.Text = "Common Tasks";
            // 
            // tskAddSheetPDF
            // 
            this.tskAddSheetPDF.Image = ((System.Drawing.Image)(resources.GetObject("tskAddSheetPDF.Image")));
            this.tskAddSheetPDF.Text = "Add sheet from PDF";
            this.tskAddSheetPDF.ToolTipText = "Add new sheet from a PDF file.";
            this.tskAddSheetPDF.Click += new Xceed.SmartUI.SmartItemClickEventHandler(this.mnuAddSheetPDF_Click);
            // 
            // tskAddSheetImage
            // 
            this.tskAddSheetImage.Image = ((System.Drawing.Image)(resources.GetObject("tskAddSheetImage.Image")));
            this.tskAddSheetImage.Text = "Add sheet from Image(s)";
            this.tskAddSheetImage.ToolTipText = "Add new sheet from image files (JPEG, PNG, TIFF, ...)";
            this.tskAddSheetImage.Click += new Xceed.SmartUI.SmartItemClickEventHandler(this.mnuAddSheetImage_Click);
            // 
            // tskAddSheetFolder
            // 
            this.tskAddSheetFolder.Image = ((System.Drawing.Image)(resources.GetObject("tskAddSheetFolder.Image")));
            this.tskAddSheetFolder.Text = "Add sheet from Folder";
            this.tskAddSheetFolder.ToolTipText = "Add all PDF files stored in a folder to your library by a single a click. ";
            this.tskAddSheetFolder.Click += new Xceed.SmartUI.SmartItemClickEventHandler(this.tskAddSheetFolder_Click);
            // 
            // tskAddSheetScanner
            // 
            this.tskAddSheetScanner.Image = ((System.Drawing.Image)(resources.GetObject("tskAddSheetScanner.Image")));
            this.tskAddSheetScanner.Text = "Add sheet from Scanner";
            this.tskAddSheetScanner.ToolTipText = "Add new sheet by scanning your paper sheets.";
            this.tskAddSheetScanner.Click += new Xceed.SmartUI.SmartItemClickEventHandler(this.tskAddSheetScanner_Click);
            // 
            // tskViewLibrary
            // 
            this.tskViewLibrary.Image = ((System.Drawing.Image)(resources.GetObject("tskViewLibrary.Image")));
            this.tskViewLibrary.Text = "View library";
            this.tskViewLibrary.ToolTipText = "Browse or search local sheets in the library.";
            this.tskViewLibrary.Click += new Xceed.SmartUI.SmartItemClickEventHandler(this.ChangeActiveScreen);
            // 
            // grpHelp
            // 
            this.grpHelp.Items.AddRange(new Xceed.SmartUI.SmartItem[] {
            this.tskTakeTour,
            this.tskReportBug,
            this.tskVisitChopinOnline});
            this.grpHelp.Text = "Help && Assistance";
            // 
            // tskTakeTour
            // 
            this.tskTakeTour.Image = ((System.Drawing.Image)(resources.GetObject("tskTakeTour.Image")));
            this.tskTakeTour.Text = "Take virtual tour";
            this.tskTakeTour.ToolTipText = "Take virtual tour and learn how to use Chopin with a few minutes";
            this.tskTakeTour.Click += new Xceed.SmartUI.SmartItemClickEventHandler(this.tskTakeTour_Click);
            // 
            // tskReportBug
            // 
            this.tskReportBug.Image = ((System.Drawing.Image)(resources.GetObject("tskReportBug.Image")));
            this.tskReportBug.Text = "Report a bug";
            this.tskReportBug.ToolTipText = "Report any bugs you find in Chopin to our technical team.";
            this.tskReportBug.Click += new Xceed.SmartUI.SmartItemClickEventHandler(this.tskReportBug_Click);
            // 
            // tskVisitChopinOnline
            // 
            this.tskVisitChopinOnline.Image = ((System.Drawing.Image)(resources.GetObject("tskVisitChopinOnline.Image")));
            this.tskVisitChopinOnline.Text = "Visit Chopin Online";
            this.tskVisitChopinOnline.Click += new Xceed.SmartUI.SmartItemClickEventHandler(this.tskVisitChopinOnline_Click);
            // 
            // grpInformation
            // 
            this.grpInformation.Items.AddRange(new Xceed.SmartUI.SmartItem[] {
            this.tskTotalSheets,
            this.tskSharedSheets,
            this.tskLibrarySize});
            this.grpInformation.Text = "Information";
            // 
            // tskTotalSheets
            // 
            this.tskTotalSheets.Image = ((System.Drawing.Image)(resources.GetObject("tskTotalSheets.Image")));
            this.tskTotalSheets.Text = "Total sheets: 512";
            // 
            // tskSharedSheets
            // 
            this.tskSharedSheets.Image = ((System.Drawing.Image)(resources.GetObject("tskSharedSheets.Image")));
            this.tskSharedSheets.Text = "Shared sheets: 500";
            this.tskSharedSheets.Visible = false;
            // 
            // tskLibrarySize
            // 
            this.tskLibrarySize.Image = ((System.Drawing.Image)(resources.GetObject("tskLibrarySize.Image")));
            this.tskLibrarySize.Text = "Library size: 5 MB";
            // 
            // timerRefreshPeer
            // 
            this.timerRefreshPeer.Interval = 120000;
            this.timerRefreshPeer.Tick += new System.EventHandler(this.timerRefreshPeer_Tick);
            // 
            // timerRefreshTransfersPanel
            // 
            this.timerRefreshTransfersPanel.Interval = 1000;
            this.timerRefreshTransfersPanel.Tick += new System.EventHandler(this.timerRefreshTransfersPanel_Tick);
            // 
            // openFileDialog
            // 
            this.openFileDialog.Filter = "XML Files (*.xml)|*.xml";
            this.openFileDialog.RestoreDirectory = true;
            this.openFileDialog.Title = "Import Library File";
            // 
            // saveFileDialog
            // 
            this.saveFileDialog.Filter = "XML Files (*.xml)|*.xml";
            this.saveFileDialog.RestoreDirectory = true;
            this.saveFileDialog.Title = "Export Library File";
            // 
            // helpProvider
            // 
            this.helpProvider.HelpNamespace = "Chopin.chm";
            // 
            // task1
            // 
            this.task1.Image = ((System.Drawing.Image)(resources.GetObject("task1.Image")));
            this.task1.Text = "Add sheet from Image(s)";
            // 
            // task2
            // 
            this.task2.Image = ((System.Drawing.Image)(resources.GetObject("task2.Image")));
            this.task2.Text = "Add sheet from Image(s)";
            // 
            // MainForm
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 14);
            this.ClientSize = new System.Drawing.Size(792, 573);
            this.Controls.Add(this.explorerBar);
            this.Controls.Add(this.statusBar);
            this.Controls.Add(this.toolBar);
            this.Controls.Add(this.menuBar);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(178)));
            this.helpProvider.SetHelpNavigator(this, System.Windows.Forms.HelpNavigator.TableOfContents);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "MainForm";
            this.helpProvider.SetShowHelp(this, true);
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Chopin Express";
            this.Load += new System.EventHandler(this.MainForm_Load);
            this.Closing += new System.ComponentModel.CancelEventHandler(this.MainForm_Closing);
            ((System.ComponentModel.ISupportInitialize)(this.menuBar)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.toolBar)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.statusBar)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.explorerBar)).EndInit();
            this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Ends the application; connection and thread cleanup is done in MainForm_Closing.
		/// </summary>
		private void mnuChopinExit_Click(object sender, Xceed.SmartUI.SmartItemClickEventArgs e)
		{
			Application.Exit();
		}

		/// <summary>
		/// Asks for confirmation before restoring. A missing backup file only produces an error
		/// message.
		/// </summary>
		private void mnuLibraryFix_Click(object sender, Xceed.SmartUI.SmartItemClickEventArgs e)
		{
			if(QuestionMessageBox.Show("Chopin automatically backs up your library during operations. If you have lost data in your library due to a problem in Chopin or mistake while managing library, you can restore your library to the recently saved backup. Are you sure you want to restore your library?") == DialogResult.Yes)
			{
				// The backup is expected next to the executable, in the same folder as
				// Library.xml.
				string filePath = Application.StartupPath + "\\Library.bak";
				
				if(File.Exists(filePath))
				{
					// The restore goes through the same Import path as a user import. Like an
					// import, it only takes effect after a restart, so the application exits right
					// after; a backup that cannot be read is reported and the library stays.
					try
					{
						Global.Library.Import(filePath);
	
						InformationMessageBox.Show("Library was restored successfully. In order for changes to apply, Chopin should be restarted now. Click OK to continue...");
						Application.Exit();
					}
					catch(Exception)
					{
						ErrorMessageBox.Show("Could not restore the library because the back-up file is invalid!");
					}
				}
				else
				{
					ErrorMessageBox.Show("No back-up was found...");
				}
			}
		}

		/// <summary>
		/// Copies the library file from the startup folder to the chosen path. The true argument
		/// overwrites a file that already exists there.
		/// </summary>
		private void mnuLibraryExportSheets_Click(object sender, Xceed.SmartUI.SmartItemClickEventArgs e)
		{
			if(saveFileDialog.ShowDialog() == DialogResult.OK)
			{
				File.Copy(Application.StartupPath + "\\Library.xml", saveFileDialog.FileName, true);
				
				InformationMessageBox.Show("Library was exported successfully!");
			}
		}
		/// <summary>
		/// Requires two confirmations: the file choice and the warning that the library will be
		/// cleared. A failed Import leaves the application running with its current library, while
		/// success ends the application so it restarts on the new data.
		/// </summary>
		private void mnuLibraryImport_Click(object sender, Xceed.SmartUI.SmartItemClickEventArgs e)
		{
			if(openFileDialog.ShowDialog() == DialogResult.OK)
			{
				if (QuestionMessageBox.Show("By importing this library file, all the data in your library will be cleared! Are you sure you want to import this library file?") == DialogResult.Yes)
				{
					try
					{
						Global.Library.Import(openFileDialog.FileName);

						InformationMessageBox.Show("Library was imported successfully. In order for changes to apply, Chopin should be restarted now. Click OK to continue...");
						Application.Exit();
					}
					catch(Exception)
					{
						ErrorMessageBox.Show("Could not import the library file because an invalid library file was specified!");
					}
				}
			}
		}

		/// <summary>
		/// All four add handlers pass a file type to the library page's grid, which does the actual
		/// work. They are shared by the Library menu, the toolbar dropdown and the task pane.
		/// </summary>
		private void mnuAddSheetPDF_Click(object sender, Xceed.SmartUI.SmartItemClickEventArgs e)
		{
            Global.LibraryPage.GridSheets.AddSheet(SheetFileType.PDF);
		}

		private void mnuAddSheetImage_Click(object sender, Xceed.SmartUI.SmartItemClickEventArgs e)
		{
            Global.LibraryPage.GridSheets.AddSheet(SheetFileType.Image);
		}

		private void mnuAddSheetScanner_Click(object sender, Xceed.SmartUI.SmartItemClickEventArgs e)
		{
            Global.LibraryPage.GridSheets.AddSheet(SheetFileType.Scanner);
		}

        private void mnuAddSheetFolder_Click(object sender, Xceed.SmartUI.SmartItemClickEventArgs e)
		{
            Global.LibraryPage.GridSheets.AddSheet(SheetFileType.Folder);
		}

		/// <summary>
		/// Example: clicking ctHome gives Tag HomePage, so mnuViewHome and ctHome are checked and
		/// HomePage comes to the front. Clicking tskViewLibrary finds mnuViewLibrary and ctLibrary.
		/// The matching items are marked Grouped in the designer, so checking one is how the others
		/// in its group lose their check.
		/// </summary>
		private void ChangeActiveScreen(object sender, Xceed.SmartUI.SmartItemClickEventArgs e)
		{
			UserControl activeScreen = (UserControl)e.Item.Tag;

			foreach(SmartItem currentItem in mnuView.Items)
			{
				// The separator and the bar toggles have no page Tag, so only the item for this
				// page is checked. Each page appears at most once per bar, so the first match ends
				// the search.
				if(currentItem.Tag == activeScreen)
				{
					((CheckMenuItem)currentItem).Checked = true;
					break;
				}
			}

			// Only ctHome and ctLibrary carry page Tags, so for the shared-sheets, search and
			// transfers pages this loop finds nothing and the toolbar selection stays unchanged.
			foreach(SmartItem currentItem in toolBar.Items)
			{
				if(currentItem.Tag == activeScreen)
				{
					((CheckTool)currentItem).Checked = true;
					break;
				}
			}

			// Raises the page in the form's z-order so it covers the other pages.
			activeScreen.BringToFront();
		}

		/// <summary>
		/// These three handlers copy each toggle item's check state onto the visibility of its bar.
		/// </summary>
		private void mnuViewExplorerBar_Click(object sender, Xceed.SmartUI.SmartItemClickEventArgs e)
		{
			explorerBar.Visible = mnuViewExplorerBar.Checked;
		}

		private void mnuViewStatusBar_Click(object sender, Xceed.SmartUI.SmartItemClickEventArgs e)
		{
			statusBar.Visible = mnuViewStatusBar.Checked;
		}

		private void mnuViewToolbar_Click(object sender, Xceed.SmartUI.SmartItemClickEventArgs e)
		{
			toolBar.Visible = mnuViewToolbar.Checked;
		}

		/// <summary>
		/// Shares ShowVirtualTour with the Help menu item.
		/// </summary>
		private void tskTakeTour_Click(object sender, Xceed.SmartUI.SmartItemClickEventArgs e)
		{
			ShowVirtualTour();
		}

		/// <summary>
		/// Hands the bug-report page address to App.OpenUrl; the Help menu item does the same.
		/// </summary>
		private void tskReportBug_Click(object sender, Xceed.SmartUI.SmartItemClickEventArgs e)
		{
			App.OpenUrl("http://www.sheetmusic-library.example/ReportBugs.aspx");
		}

		/// <summary>
		/// Opens the site's home page, like mnuHelpVisitChopin_Click.
		/// </summary>
		private void tskVisitChopinOnline_Click(object sender, Xceed.SmartUI.SmartItemClickEventArgs e)
		{
			App.OpenUrl("http://www.sheetmusic-library.example/");
		}

		/// <summary>
		/// The saved value is the item text without its access-key ampersand, so "&amp;Classic"
		/// becomes "Classic" and "&amp;XP Theme" becomes "XP Theme"; the items' Tag values are not
		/// used. The setting is saved before the styles are applied. Classic uses Standard
		/// everywhere; otherwise the explorer bar gets Office2003, the other bars get
		/// VisualStudio2003, and Office2003 is passed to the pages.
		/// </summary>
		private void ChangeActiveSkin(object sender, Xceed.SmartUI.SmartItemClickEventArgs e)
		{
			Global.Settings.DefaultSkin = e.Item.Text.Replace("&", "");
			Global.Settings.Save();

			Xceed.SmartUI.UIStyle.UIStyle skin;

			if (Global.Settings.DefaultSkin == "Classic")
			{
				skin = Xceed.SmartUI.UIStyle.UIStyle.Standard;
				explorerBar.UIStyle = menuBar.UIStyle = toolBar.UIStyle = statusBar.UIStyle = skin;
			}
			else
			{
				skin = Xceed.SmartUI.UIStyle.UIStyle.Office2003;
				explorerBar.UIStyle = skin;
				menuBar.UIStyle = toolBar.UIStyle = statusBar.UIStyle = Xceed.SmartUI.UIStyle.UIStyle.VisualStudio2003;
			}

			//Skin children user controls
			foreach (Control currentControl in this.Controls)
			{
				// Only direct children of the form are visited, so the pages added in Load are
				// reached and anything nested is left to their own ChangeSkin.
				if (currentControl is SkinnedControl)
				{
					((SkinnedControl)currentControl).ChangeSkin(skin);
				}
			}
		}

		/// <summary>
		/// After OK, the skin item whose text matches the possibly changed DefaultSkin is clicked
		/// again to reapply it. The foreach cast requires every item under mnuOptionsSkin to be a
		/// CheckMenuItem.
		/// </summary>
		private void mnuOptionsSettings_Click(object sender, Xceed.SmartUI.SmartItemClickEventArgs e)
		{
			using (SettingsForm settingsForm = new SettingsForm())
			if (settingsForm.ShowDialog() == DialogResult.OK)
			{
				foreach (CheckMenuItem currentItem in mnuOptionsSkin.Items)
				{
					if (currentItem.Text.Replace("&", "") == Global.Settings.DefaultSkin)
					{
						currentItem.DoClick();
					}
				}
			}
		}

		private void mnuHelpAbout_Click(object sender, Xceed.SmartUI.SmartItemClickEventArgs e)
		{
			using (AboutForm aboutForm = new AboutForm())
			{
				aboutForm.ShowDialog();
			}
		}

		private void mnuHelpVisitChopin_Click(object sender, Xceed.SmartUI.SmartItemClickEventArgs e)
		{
			App.OpenUrl("http://www.sheetmusic-library.example/");
		}

		private void mnuHelpReportBug_Click(object sender, Xceed.SmartUI.SmartItemClickEventArgs e)
		{
			App.OpenUrl("http://www.sheetmusic-library.example/ReportBugs.aspx");
		}

		private void mnuHelpContents_Click(object sender, Xceed.SmartUI.SmartItemClickEventArgs e)
		{
			Help.ShowHelp(this, Application.StartupPath + "\\Chopin.chm", HelpNavigator.TableOfContents);
		}

		private void mnuHelpVirtualTour_Click(object sender, Xceed.SmartUI.SmartItemClickEventArgs e)
		{
			ShowVirtualTour();
		}

		/// <summary>
		/// Opens the same registration form that Load offers through the trial dialogs.
		/// </summary>
		private void mnuHelpRegister_Click(object sender, Xceed.SmartUI.SmartItemClickEventArgs e)
		{
			if (Registration.IsRegistered)
			{
				InformationMessageBox.Show("You already have registered Chopin!");
			}
			else
			{
				using (RegistrationForm registrationForm = new RegistrationForm())
				{
					registrationForm.ShowDialog();
				}
			}
		}

		private void ShowVirtualTour()
		{
            App.OpenUrl("http://www.sheetmusic-library.example/VirtualTour.aspx");
		}

		/// <summary>
		/// Ignores the event arguments and reads all three figures again from Global.Library, so
		/// any kind of change refreshes the whole group.
		/// </summary>
		private void Library_SheetManipulated(object source, SheetManipulatedEventArgs args)
		{
			tskTotalSheets.Text = "Total Sheets: " + Global.Library.SheetsCount;
			tskSharedSheets.Text = "Shared Sheets: " + Global.Library.SharedSheetsCount;
            tskLibrarySize.Text = "Library Size: " + FileSizeUtility.GetFileSizeString(Global.Library.Size);
		}

		/// <summary>
		/// Runs connect, publish and version check in that order. The menu text changes to
		/// Disconnect only after all three succeed, so a failure leaves it reading Connect. Only
		/// WebException is handled here.
		/// </summary>
		private void ConnectToServer()
		{
			try
			{
				App.Connect();
				App.PublishSheets();
				VersionPolicy policy = App.GetVersionPolicy();
				// The && stops the question from appearing unless an upgrade is needed; answering
				// Yes opens the policy's address.
				if (policy.NeedsUpgrade && QuestionMessageBox.Show(policy.Description) == DialogResult.Yes)
				{
					App.OpenUrl(policy.Url);
				}
				mnuChopinConnect.Text = "&Disconnect";
				timerRefreshPeer.Start();
				// Calls the tick at once so the status panels and any pending requests appear
				// without waiting for the first two-minute interval.
				timerRefreshPeer_Tick(this, EventArgs.Empty);
			}
			catch (System.Net.WebException web)
			{
				Global.IsConnected = false;
				ErrorMessageBox.ShowConnectionError(web);
			}
		}

		/// <summary>
		/// The same item both connects and disconnects, choosing by Global.IsConnected. The timer
		/// is stopped before disconnecting so no poll runs during it, and the panels are cleared
		/// even if the server call fails; that WebException is dropped because the UI already shows
		/// the disconnected state.
		/// </summary>
		private void mnuChopinConnect_Click(object sender, Xceed.SmartUI.SmartItemClickEventArgs e)
		{
			if (!Global.IsConnected)
			{
				ConnectToServer();
				return;
			}
			timerRefreshPeer.Stop();
			mnuChopinConnect.Text = "&Connect";
			pnlOnlineUsers.Text = pnlSheets.Text = "";
			try
			{
				App.Disconnect();
			}
			catch (System.Net.WebException)
			{
			}
		}

		private void mnuChopinMyRequests_Click(object sender, Xceed.SmartUI.SmartItemClickEventArgs e)
		{
			using (MyRequestsForm myRequestsForm = new MyRequestsForm())
			{
				myRequestsForm.ShowDialog();
			}
		}

		/// <summary>
		/// Each tick refreshes, republishes the local sheets and updates both status panels, then
		/// shows the received requests and any new responses in modal dialogs.
		/// </summary>
		private void timerRefreshPeer_Tick(object sender, EventArgs e)
		{
			if (!Global.IsConnected)
			{
				return;
			}
			// Stopped while the request dialogs are open, so a tick does not show them twice.
			timerRefreshPeer.Stop();
			try
			{
				App.Refresh();
				App.PublishSheets();
				Statistics statistics = App.GetStatistics();
				pnlOnlineUsers.Text = "Online Users: " + statistics.Peers;
				pnlSheets.Text = "Shared Sheets: " + statistics.SharedSheetsCount;

				SheetRequest[] received = App.GetReceivedSheetRequests();
				if (received.Length > 0)
				{
					using (ReceivedRequestsForm requestsForm = new ReceivedRequestsForm(new ArrayList(received)))
					if (!requestsForm.IsDisposed)
					{
						requestsForm.ShowDialog();
					}
				}

				// Responses already known to the download thread are left out. Example: three
				// responded requests, one of them already downloading, gives a dialog with two; if
				// all three are known, no dialog is shown.
				ArrayList responses = new ArrayList();
				foreach (SheetRequest request in App.GetRespondedSheetRequests())
				{
					if (!App.DownloadThread.RequestExists(request.ID))
					{
						responses.Add(request);
					}
				}
				if (responses.Count > 0)
				{
					using (ReceivedResponsesForm responsesForm = new ReceivedResponsesForm(responses))
					{
						responsesForm.ShowDialog();
					}
				}
			}
			catch (System.Net.WebException)
			{
			}
			finally
			{
				// Restarts polling only while still connected, whether the tick succeeded or threw
				// a WebException.
				timerRefreshPeer.Enabled = Global.IsConnected;
			}
		}

		/// <summary>
		/// Formats both totals to one decimal place. Example: rates 12.345 and 0 give "Down: 12.3
		/// KB/s  Up: 0.0 KB/s".
		/// </summary>
		private void timerRefreshTransfersPanel_Tick(object sender, EventArgs e)
		{
			pnlTransfers.Text = String.Format("Down: {0:0.0} KB/s  Up: {1:0.0} KB/s", App.DownloadThread.TotalTransferRates, App.UploadThread.TotalTransferRates);
		}

		/// <summary>
		/// The timers stop first so no tick can reach the transfer threads after they are aborted.
		/// A disconnect error is ignored, and e.Cancel is never set, so the form always closes.
		/// </summary>
		private void MainForm_Closing(object sender, CancelEventArgs e)
		{
			timerRefreshPeer.Stop();
			timerRefreshTransfersPanel.Stop();
			App.DownloadThread.Abort();
			App.UploadThread.Abort();
			if (Global.IsConnected)
			{
				try
				{
					App.Disconnect();
				}
				catch (System.Net.WebException)
				{
				}
			}
		}

        /// <summary>
        /// Same call as mnuAddSheetFolder_Click, wired to the task-pane item.
        /// </summary>
        private void tskAddSheetFolder_Click(object sender, Xceed.SmartUI.SmartItemClickEventArgs e)
        {
            Global.LibraryPage.GridSheets.AddSheet(SheetFileType.Folder);
        }

        /// <summary>
        /// Same call as mnuAddSheetScanner_Click, wired to the task-pane item.
        /// </summary>
        private void tskAddSheetScanner_Click(object sender, Xceed.SmartUI.SmartItemClickEventArgs e)
        {
            Global.LibraryPage.GridSheets.AddSheet(SheetFileType.Scanner);
        }
	}
}
