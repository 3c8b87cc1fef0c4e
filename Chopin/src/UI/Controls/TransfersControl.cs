/*
 * Shows file transfers in two read-only grids, with downloads docked at the top and uploads
 * filling the space below a splitter. The constructor adds a progress column to each grid and
 * hooks mouse events on the downloads row template. When the control loads, it creates a
 * DownloadManager and an UploadManager around the two grids, stores them on App, and initializes
 * the download one. A right-click on a download cell opens a Pause/Resume/Cancel/Clear List menu.
 * The menu handlers read a FileDownload from each row's Tag and act only where that download
 * allows it.
 */
#region Using Directives

using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Chopin.Business;
using Chopin.Business.Transfers;
using Chopin.Business.Transfers.States.Downloads;
using Chopin.Business.Utility;

using Xceed.Grid;
using Xceed.Grid.Editors;
using Xceed.SmartUI;

#endregion

namespace Chopin.UI.Controls
{
	public class TransfersControl : Chopin.UI.Controls.SkinnedControl
	{
		#region Fields

		private System.Windows.Forms.ContextMenu contextMenu;
		private System.Windows.Forms.MenuItem mnuAddSheet;
		private System.Windows.Forms.MenuItem mnuView;
		private System.Windows.Forms.MenuItem mnuPrint;
		private System.Windows.Forms.MenuItem mnuRemoveFromLibrary;
		private System.Windows.Forms.MenuItem mnuRemoveFromDisk;
		private System.Windows.Forms.MenuItem mnuLocate;
		private System.Windows.Forms.MenuItem mnuSendByEMail;
		private System.Windows.Forms.Panel pnlDownloads;
		private System.Windows.Forms.Panel pnlUploads;
		private System.Windows.Forms.Splitter splitter1;
		private Xceed.Grid.ColumnManagerRow columnManagerRow1;
		private Xceed.Grid.DataRow dataRowTemplate1;
		private Xceed.Grid.ColumnManagerRow columnManagerRow2;
		private Xceed.Grid.DataRow dataRowTemplate2;
		/// <summary>
		/// The downloads grid allows multi-extended selection, so the menu handlers can act on
		/// several rows at once; the uploads grid has selection mode None.
		/// </summary>
		private Xceed.Grid.GridControl gridDownloads;
		private Xceed.Grid.GridControl gridUploads;
		private Xceed.Grid.Column column1;
		private Xceed.Grid.ColumnManagerCell cellcolumnManagerRow1column1;
		private Xceed.Grid.DataCell celldataRowTemplate1column1;
		private Xceed.Grid.Column column2;
		private Xceed.Grid.ColumnManagerCell cellcolumnManagerRow1column2;
		private Xceed.Grid.DataCell celldataRowTemplate1column2;
		private Xceed.Grid.Column column3;
		private Xceed.Grid.ColumnManagerCell cellcolumnManagerRow1column3;
		private Xceed.Grid.DataCell celldataRowTemplate1column3;
		private Xceed.Grid.Column column4;
		private Xceed.Grid.ColumnManagerCell cellcolumnManagerRow1column4;
		private Xceed.Grid.DataCell celldataRowTemplate1column4;
		private Xceed.Grid.Column column5;
		private Xceed.Grid.ColumnManagerCell cellcolumnManagerRow1column5;
		private Xceed.Grid.DataCell celldataRowTemplate1column5;
		private Xceed.Grid.Column column6;
		private Xceed.Grid.ColumnManagerCell cellcolumnManagerRow1column6;
		private Xceed.Grid.DataCell celldataRowTemplate1column6;
		private Xceed.Grid.Column column7;
		private Xceed.Grid.ColumnManagerCell cellcolumnManagerRow2column7;
		private Xceed.Grid.DataCell celldataRowTemplate2column7;
		private Xceed.Grid.Column column8;
		private Xceed.Grid.ColumnManagerCell cellcolumnManagerRow2column8;
		private Xceed.Grid.DataCell celldataRowTemplate2column8;
		private Xceed.Grid.Column column9;
		private Xceed.Grid.ColumnManagerCell cellcolumnManagerRow2column9;
		private Xceed.Grid.DataCell celldataRowTemplate2column9;
		private Xceed.Grid.Column column10;
		private Xceed.Grid.ColumnManagerCell cellcolumnManagerRow2column10;
		private Xceed.Grid.DataCell celldataRowTemplate2column10;
		private Xceed.Grid.Column column11;
		private Xceed.Grid.ColumnManagerCell cellcolumnManagerRow2column11;
		private Xceed.Grid.DataCell celldataRowTemplate2column11;
		private Xceed.Grid.Column column12;
		private Xceed.Grid.ColumnManagerCell cellcolumnManagerRow2column12;
		private Xceed.Grid.DataCell celldataRowTemplate2column12;
		private Xceed.Grid.TextRow textRow1;
		private Xceed.Grid.TextRow textRow2;
		private System.ComponentModel.IContainer components;

		#endregion
		#region Events

		#endregion

		#region Constructor

		public TransfersControl()
		{
			InitializeComponent();

			// init downloads
			Column progressColumn = new Column("Progress", typeof(System.Int32));
			// Visible index 2 asks for the progress column to sit third, after Title and Artist. A
			// ProgressBar with Maximum 100 means an integer cell value reads as a percentage from
			// 0 to 100.
			progressColumn.Width = 110;
			progressColumn.VisibleIndex = 2;
			ProgressBar progress = new ProgressBar();
			progress.Maximum = 100;
			progress.Step = 1;
			// ControlViewer draws each Progress cell through the ProgressBar, feeding the cell's
			// integer into its Value property.
			progressColumn.CellViewer = new ControlViewer(progress, "Value");
			progressColumn.Title = "";

			gridDownloads.Columns.Add(progressColumn);

			// init uploads
			progressColumn = new Column("Progress", typeof(System.Int32));
			progressColumn.Width = 110;
			progressColumn.VisibleIndex = 2;
			// Reuses the ProgressBar built for the downloads grid as the viewer control.
			progressColumn.CellViewer = new ControlViewer(progress, "Value");
			progressColumn.Title = "";
			gridUploads.Columns.Add(progressColumn);

			#region Hot Tracking

			// Handlers go on the downloads data row template cells only, so the uploads grid gets
			// no right-click menu. The handlers cast their sender to DataCell.
			foreach(Xceed.Grid.DataCell cell in gridDownloads.DataRowTemplate.Cells)
			{
				cell.MouseEnter += new EventHandler(cell_MouseEnter);
				cell.MouseUp += new MouseEventHandler(cell_MouseUp);
			}

			#endregion
		}

		#endregion
		#region Disposer

		/// <summary>
		/// Standard designer dispose: components is released only when disposing is true, and the
		/// base class always runs.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if(this.components != null) this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		#endregion

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.contextMenu = new System.Windows.Forms.ContextMenu();
			this.mnuAddSheet = new System.Windows.Forms.MenuItem();
			this.mnuView = new System.Windows.Forms.MenuItem();
			this.mnuPrint = new System.Windows.Forms.MenuItem();
			this.mnuRemoveFromLibrary = new System.Windows.Forms.MenuItem();
			this.mnuRemoveFromDisk = new System.Windows.Forms.MenuItem();
			this.mnuLocate = new System.Windows.Forms.MenuItem();
			this.mnuSendByEMail = new System.Windows.Forms.MenuItem();
			this.pnlDownloads = new System.Windows.Forms.Panel();
			this.gridDownloads = new Xceed.Grid.GridControl();
			this.column1 = new Xceed.Grid.Column();
			this.column2 = new Xceed.Grid.Column();
			this.column3 = new Xceed.Grid.Column();
			this.column4 = new Xceed.Grid.Column();
			this.column5 = new Xceed.Grid.Column();
			this.column6 = new Xceed.Grid.Column();
			this.dataRowTemplate1 = new Xceed.Grid.DataRow();
			this.celldataRowTemplate1column1 = new Xceed.Grid.DataCell();
			this.celldataRowTemplate1column2 = new Xceed.Grid.DataCell();
			this.celldataRowTemplate1column3 = new Xceed.Grid.DataCell();
			this.celldataRowTemplate1column4 = new Xceed.Grid.DataCell();
			this.celldataRowTemplate1column5 = new Xceed.Grid.DataCell();
			this.celldataRowTemplate1column6 = new Xceed.Grid.DataCell();
			this.textRow2 = new Xceed.Grid.TextRow();
			this.columnManagerRow1 = new Xceed.Grid.ColumnManagerRow();
			this.cellcolumnManagerRow1column1 = new Xceed.Grid.ColumnManagerCell();
			this.cellcolumnManagerRow1column2 = new Xceed.Grid.ColumnManagerCell();
			this.cellcolumnManagerRow1column3 = new Xceed.Grid.ColumnManagerCell();
			this.cellcolumnManagerRow1column4 = new Xceed.Grid.ColumnManagerCell();
			this.cellcolumnManagerRow1column5 = new Xceed.Grid.ColumnManagerCell();
			this.cellcolumnManagerRow1column6 = new Xceed.Grid.ColumnManagerCell();
			this.pnlUploads = new System.Windows.Forms.Panel();
			this.gridUploads = new Xceed.Grid.GridControl();
			this.column7 = new Xceed.Grid.Column();
			this.column8 = new Xceed.Grid.Column();
			this.column9 = new Xceed.Grid.Column();
			this.column10 = new Xceed.Grid.Column();
			this.column11 = new Xceed.Grid.Column();
			this.column12 = new Xceed.Grid.Column();
			this.dataRowTemplate2 = new Xceed.Grid.DataRow();
			this.celldataRowTemplate2column7 = new Xceed.Grid.DataCell();
			this.celldataRowTemplate2column8 = new Xceed.Grid.DataCell();
			this.celldataRowTemplate2column9 = new Xceed.Grid.DataCell();
			this.celldataRowTemplate2column10 = new Xceed.Grid.DataCell();
			this.celldataRowTemplate2column11 = new Xceed.Grid.DataCell();
			this.celldataRowTemplate2column12 = new Xceed.Grid.DataCell();
			this.textRow1 = new Xceed.Grid.TextRow();
			this.columnManagerRow2 = new Xceed.Grid.ColumnManagerRow();
			this.cellcolumnManagerRow2column7 = new Xceed.Grid.ColumnManagerCell();
			this.cellcolumnManagerRow2column8 = new Xceed.Grid.ColumnManagerCell();
			this.cellcolumnManagerRow2column9 = new Xceed.Grid.ColumnManagerCell();
			this.cellcolumnManagerRow2column10 = new Xceed.Grid.ColumnManagerCell();
			this.cellcolumnManagerRow2column11 = new Xceed.Grid.ColumnManagerCell();
			this.cellcolumnManagerRow2column12 = new Xceed.Grid.ColumnManagerCell();
			this.splitter1 = new System.Windows.Forms.Splitter();
			this.pnlDownloads.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.gridDownloads)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.dataRowTemplate1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.columnManagerRow1)).BeginInit();
			this.pnlUploads.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.gridUploads)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.dataRowTemplate2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.columnManagerRow2)).BeginInit();
			this.SuspendLayout();
			// 
			// contextMenu
			// 
			this.contextMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																						this.mnuAddSheet,
																						this.mnuView,
																						this.mnuPrint,
																						this.mnuRemoveFromLibrary,
																						this.mnuRemoveFromDisk,
																						this.mnuLocate,
																						this.mnuSendByEMail});
			// 
			// mnuAddSheet
			// 
			this.mnuAddSheet.Index = 0;
			this.mnuAddSheet.Text = "&Add new sheet...";
			// 
			// mnuView
			// 
			this.mnuView.DefaultItem = true;
			this.mnuView.Index = 1;
			this.mnuView.Text = "&View/Edit...";
			// 
			// mnuPrint
			// 
			this.mnuPrint.Index = 2;
			this.mnuPrint.Text = "&Print...";
			// 
			// mnuRemoveFromLibrary
			// 
			this.mnuRemoveFromLibrary.Index = 3;
			this.mnuRemoveFromLibrary.Text = "&Remove from library";
			// 
			// mnuRemoveFromDisk
			// 
			this.mnuRemoveFromDisk.Index = 4;
			this.mnuRemoveFromDisk.Text = "&Delete from disk";
			// 
			// mnuLocate
			// 
			this.mnuLocate.Index = 5;
			this.mnuLocate.Text = "&Locate on disk";
			// 
			// mnuSendByEMail
			// 
			this.mnuSendByEMail.Index = 6;
			this.mnuSendByEMail.Text = "&Send by E-Mail";
			// 
			// pnlDownloads
			// 
			this.pnlDownloads.Controls.Add(this.gridDownloads);
			this.pnlDownloads.Dock = System.Windows.Forms.DockStyle.Top;
			this.pnlDownloads.Location = new System.Drawing.Point(0, 0);
			this.pnlDownloads.Name = "pnlDownloads";
			this.pnlDownloads.Size = new System.Drawing.Size(632, 248);
			this.pnlDownloads.TabIndex = 0;
			// 
			// gridDownloads
			// 
			this.gridDownloads.AllowCellNavigation = false;
			this.gridDownloads.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.gridDownloads.Columns.Add(this.column1);
			this.gridDownloads.Columns.Add(this.column2);
			this.gridDownloads.Columns.Add(this.column3);
			this.gridDownloads.Columns.Add(this.column4);
			this.gridDownloads.Columns.Add(this.column5);
			this.gridDownloads.Columns.Add(this.column6);
			this.gridDownloads.DataRowTemplate = this.dataRowTemplate1;
			this.gridDownloads.Dock = System.Windows.Forms.DockStyle.Fill;
			this.gridDownloads.FixedHeaderRows.Add(this.textRow2);
			this.gridDownloads.FixedHeaderRows.Add(this.columnManagerRow1);
			this.gridDownloads.GridLineBackColor = System.Drawing.Color.Gainsboro;
			this.gridDownloads.GridLineColor = System.Drawing.Color.Gainsboro;
			this.gridDownloads.Location = new System.Drawing.Point(0, 0);
			this.gridDownloads.Name = "gridDownloads";
			this.gridDownloads.ReadOnly = true;
			this.gridDownloads.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
			this.gridDownloads.ShowFocusRectangle = false;
			this.gridDownloads.Size = new System.Drawing.Size(632, 248);
			this.gridDownloads.TabIndex = 0;
			this.gridDownloads.UIStyle = Xceed.UI.UIStyle.Xceed;
			// 
			// column1
			// 
			this.column1.SortDirection = Xceed.Grid.SortDirection.Ascending;
			this.column1.VisibleIndex = 0;
			this.column1.Width = 182;
			this.column1.Initialize("Title", typeof(string));
			// 
			// column2
			// 
			this.column2.SortDirection = Xceed.Grid.SortDirection.Ascending;
			this.column2.VisibleIndex = 1;
			this.column2.Width = 121;
			this.column2.Initialize("Artist", typeof(string));
			// 
			// column3
			// 
			this.column3.SortDirection = Xceed.Grid.SortDirection.Ascending;
			this.column3.VisibleIndex = 2;
			this.column3.Initialize("Status", typeof(string));
			// 
			// column4
			// 
			this.column4.SortDirection = Xceed.Grid.SortDirection.Ascending;
			this.column4.VisibleIndex = 3;
			this.column4.Width = 90;
			this.column4.Initialize("Time Remaining", typeof(string));
			// 
			// column5
			// 
			this.column5.SortDirection = Xceed.Grid.SortDirection.Ascending;
			this.column5.VisibleIndex = 4;
			this.column5.Width = 132;
			this.column5.Initialize("Downloaded / Total Size", typeof(string));
			// 
			// column6
			// 
			this.column6.SortDirection = Xceed.Grid.SortDirection.Ascending;
			this.column6.VisibleIndex = 5;
			this.column6.Width = 62;
			this.column6.Initialize("Speed", typeof(string));
			// 
			// dataRowTemplate1
			// 
			this.dataRowTemplate1.Cells.Add(this.celldataRowTemplate1column1);
			this.dataRowTemplate1.Cells.Add(this.celldataRowTemplate1column2);
			this.dataRowTemplate1.Cells.Add(this.celldataRowTemplate1column3);
			this.dataRowTemplate1.Cells.Add(this.celldataRowTemplate1column4);
			this.dataRowTemplate1.Cells.Add(this.celldataRowTemplate1column5);
			this.dataRowTemplate1.Cells.Add(this.celldataRowTemplate1column6);
			// 
			// celldataRowTemplate1column1
			// 
			this.celldataRowTemplate1column1.Initialize("Title");
			// 
			// celldataRowTemplate1column2
			// 
			this.celldataRowTemplate1column2.Initialize("Artist");
			// 
			// celldataRowTemplate1column3
			// 
			this.celldataRowTemplate1column3.Initialize("Status");
			// 
			// celldataRowTemplate1column4
			// 
			this.celldataRowTemplate1column4.Initialize("Time Remaining");
			// 
			// celldataRowTemplate1column5
			// 
			this.celldataRowTemplate1column5.Initialize("Downloaded / Total Size");
			// 
			// celldataRowTemplate1column6
			// 
			this.celldataRowTemplate1column6.Initialize("Speed");
			// 
			// textRow2
			// 
			this.textRow2.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((Byte)(178)));
			this.textRow2.Text = "Downloads";
			// 
			// columnManagerRow1
			// 
			this.columnManagerRow1.Cells.Add(this.cellcolumnManagerRow1column1);
			this.columnManagerRow1.Cells.Add(this.cellcolumnManagerRow1column2);
			this.columnManagerRow1.Cells.Add(this.cellcolumnManagerRow1column3);
			this.columnManagerRow1.Cells.Add(this.cellcolumnManagerRow1column4);
			this.columnManagerRow1.Cells.Add(this.cellcolumnManagerRow1column5);
			this.columnManagerRow1.Cells.Add(this.cellcolumnManagerRow1column6);
			// 
			// cellcolumnManagerRow1column1
			// 
			this.cellcolumnManagerRow1column1.Initialize("Title");
			// 
			// cellcolumnManagerRow1column2
			// 
			this.cellcolumnManagerRow1column2.Initialize("Artist");
			// 
			// cellcolumnManagerRow1column3
			// 
			this.cellcolumnManagerRow1column3.Initialize("Status");
			// 
			// cellcolumnManagerRow1column4
			// 
			this.cellcolumnManagerRow1column4.Initialize("Time Remaining");
			// 
			// cellcolumnManagerRow1column5
			// 
			this.cellcolumnManagerRow1column5.Initialize("Downloaded / Total Size");
			// 
			// cellcolumnManagerRow1column6
			// 
			this.cellcolumnManagerRow1column6.Initialize("Speed");
			// 
			// pnlUploads
			// 
			this.pnlUploads.Controls.Add(this.gridUploads);
			this.pnlUploads.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pnlUploads.Location = new System.Drawing.Point(0, 248);
			this.pnlUploads.Name = "pnlUploads";
			this.pnlUploads.Size = new System.Drawing.Size(632, 232);
			this.pnlUploads.TabIndex = 1;
			// 
			// gridUploads
			// 
			this.gridUploads.AllowCellNavigation = false;
			this.gridUploads.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.gridUploads.Columns.Add(this.column7);
			this.gridUploads.Columns.Add(this.column8);
			this.gridUploads.Columns.Add(this.column9);
			this.gridUploads.Columns.Add(this.column10);
			this.gridUploads.Columns.Add(this.column11);
			this.gridUploads.Columns.Add(this.column12);
			this.gridUploads.DataRowTemplate = this.dataRowTemplate2;
			this.gridUploads.Dock = System.Windows.Forms.DockStyle.Fill;
			this.gridUploads.FixedHeaderRows.Add(this.textRow1);
			this.gridUploads.FixedHeaderRows.Add(this.columnManagerRow2);
			this.gridUploads.GridLineBackColor = System.Drawing.Color.Gainsboro;
			this.gridUploads.GridLineColor = System.Drawing.Color.Gainsboro;
			this.gridUploads.Location = new System.Drawing.Point(0, 0);
			this.gridUploads.Name = "gridUploads";
			this.gridUploads.ReadOnly = true;
			this.gridUploads.SelectionMode = System.Windows.Forms.SelectionMode.None;
			this.gridUploads.ShowFocusRectangle = false;
			this.gridUploads.Size = new System.Drawing.Size(632, 232);
			this.gridUploads.TabIndex = 0;
			this.gridUploads.UIStyle = Xceed.UI.UIStyle.Xceed;
			// 
			// column7
			// 
			this.column7.SortDirection = Xceed.Grid.SortDirection.Ascending;
			this.column7.VisibleIndex = 0;
			this.column7.Width = 182;
			this.column7.Initialize("Title", typeof(string));
			// 
			// column8
			// 
			this.column8.SortDirection = Xceed.Grid.SortDirection.Ascending;
			this.column8.VisibleIndex = 1;
			this.column8.Width = 121;
			this.column8.Initialize("Artist", typeof(string));
			// 
			// column9
			// 
			this.column9.SortDirection = Xceed.Grid.SortDirection.Ascending;
			this.column9.VisibleIndex = 2;
			this.column9.Initialize("Status", typeof(string));
			// 
			// column10
			// 
			this.column10.SortDirection = Xceed.Grid.SortDirection.Ascending;
			this.column10.VisibleIndex = 3;
			this.column10.Width = 90;
			this.column10.Initialize("Time Remaining", typeof(string));
			// 
			// column11
			// 
			this.column11.SortDirection = Xceed.Grid.SortDirection.Ascending;
			this.column11.VisibleIndex = 4;
			this.column11.Width = 132;
			this.column11.Initialize("Uploaded / Total Size", typeof(string));
			// 
			// column12
			// 
			this.column12.SortDirection = Xceed.Grid.SortDirection.Ascending;
			this.column12.VisibleIndex = 5;
			this.column12.Width = 62;
			this.column12.Initialize("Speed", typeof(string));
			// 
			// dataRowTemplate2
			// 
			this.dataRowTemplate2.Cells.Add(this.celldataRowTemplate2column7);
			this.dataRowTemplate2.Cells.Add(this.celldataRowTemplate2column8);
			this.dataRowTemplate2.Cells.Add(this.celldataRowTemplate2column9);
			this.dataRowTemplate2.Cells.Add(this.celldataRowTemplate2column10);
			this.dataRowTemplate2.Cells.Add(this.celldataRowTemplate2column11);
			this.dataRowTemplate2.Cells.Add(this.celldataRowTemplate2column12);
			// 
			// celldataRowTemplate2column7
			// 
			this.celldataRowTemplate2column7.Initialize("Title");
			// 
			// celldataRowTemplate2column8
			// 
			this.celldataRowTemplate2column8.Initialize("Artist");
			// 
			// celldataRowTemplate2column9
			// 
			this.celldataRowTemplate2column9.Initialize("Status");
			// 
			// celldataRowTemplate2column10
			// 
			this.celldataRowTemplate2column10.Initialize("Time Remaining");
			// 
			// celldataRowTemplate2column11
			// 
			this.celldataRowTemplate2column11.Initialize("Uploaded / Total Size");
			// 
			// celldataRowTemplate2column12
			// 
			this.celldataRowTemplate2column12.Initialize("Speed");
			// 
			// textRow1
			// 
			this.textRow1.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((Byte)(178)));
			this.textRow1.Text = "Uploads";
			// 
			// columnManagerRow2
			// 
			this.columnManagerRow2.Cells.Add(this.cellcolumnManagerRow2column7);
			this.columnManagerRow2.Cells.Add(this.cellcolumnManagerRow2column8);
			this.columnManagerRow2.Cells.Add(this.cellcolumnManagerRow2column9);
			this.columnManagerRow2.Cells.Add(this.cellcolumnManagerRow2column10);
			this.columnManagerRow2.Cells.Add(this.cellcolumnManagerRow2column11);
			this.columnManagerRow2.Cells.Add(this.cellcolumnManagerRow2column12);
			// 
			// cellcolumnManagerRow2column7
			// 
			this.cellcolumnManagerRow2column7.Initialize("Title");
			// 
			// cellcolumnManagerRow2column8
			// 
			this.cellcolumnManagerRow2column8.Initialize("Artist");
			// 
			// cellcolumnManagerRow2column9
			// 
			this.cellcolumnManagerRow2column9.Initialize("Status");
			// 
			// cellcolumnManagerRow2column10
			// 
			this.cellcolumnManagerRow2column10.Initialize("Time Remaining");
			// 
			// cellcolumnManagerRow2column11
			// 
			this.cellcolumnManagerRow2column11.Initialize("Uploaded / Total Size");
			// 
			// cellcolumnManagerRow2column12
			// 
			this.cellcolumnManagerRow2column12.Initialize("Speed");
			// 
			// splitter1
			// 
			this.splitter1.Dock = System.Windows.Forms.DockStyle.Top;
			this.splitter1.Location = new System.Drawing.Point(0, 248);
			this.splitter1.Name = "splitter1";
			this.splitter1.Size = new System.Drawing.Size(632, 3);
			this.splitter1.TabIndex = 2;
			this.splitter1.TabStop = false;
			// 
			// TransfersControl
			// 
			this.Controls.Add(this.splitter1);
			this.Controls.Add(this.pnlUploads);
			this.Controls.Add(this.pnlDownloads);
			this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((Byte)(178)));
			this.Name = "TransfersControl";
			this.Size = new System.Drawing.Size(632, 480);
			this.Load += new System.EventHandler(this.TransfersControl_Load);
			this.pnlDownloads.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.gridDownloads)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.dataRowTemplate1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.columnManagerRow1)).EndInit();
			this.pnlUploads.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.gridUploads)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.dataRowTemplate2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.columnManagerRow2)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		#region Properties

		/// <summary>
		/// Exposes the grids so outside code can reach their rows; the managers built in
		/// TransfersControl_Load receive the same instances.
		/// </summary>
		public Xceed.Grid.GridControl DownloadsGrid
		{
			get
			{
				return this.gridDownloads;
			}
		}

		public Xceed.Grid.GridControl UploadsGrid
		{
			get
			{
				return this.gridUploads;
			}
		}

		#endregion

		/// <summary>
		/// Only Office2000 is mapped to its own grid style; every other SmartUI style falls back to
		/// the Xceed grid style.
		/// </summary>
		public override void ChangeSkin(Xceed.SmartUI.UIStyle.UIStyle style)
		{
			if(style == Xceed.SmartUI.UIStyle.UIStyle.Office2000)
			{
				this.gridDownloads.UIStyle = Xceed.UI.UIStyle.Office2000;
				this.gridUploads.UIStyle = Xceed.UI.UIStyle.Office2000;
			}
			else
			{
				this.gridDownloads.UIStyle = Xceed.UI.UIStyle.Xceed;
				this.gridUploads.UIStyle = Xceed.UI.UIStyle.Xceed;
			}
		}

		#region Grid Events

		private void cell_MouseEnter(object sender, EventArgs e)
		{
		}

		private void cell_MouseUp(object sender, MouseEventArgs e)
		{
			// The current row moves on any mouse button, so a left click also changes CurrentRow
			// before the right-button check.
			this.gridDownloads.CurrentRow = ((Xceed.Grid.DataCell)sender).ParentRow;

			if(e.Button == MouseButtons.Right)
			{
				Chopin.Business.Utility.ContextMenu menu = new Chopin.Business.Utility.ContextMenu();
				menu.AddItem("Pause", new SmartItemClickEventHandler(this.mnuPause_Click));
				menu.AddItem("Resume", new SmartItemClickEventHandler(this.mnuResume_Click));
				menu.AddItem("Cancel", new SmartItemClickEventHandler(this.mnuCancel_Click), "delete2.png");
				menu.AddItem("Clear List", new SmartItemClickEventHandler(this.mnuClearCompleted_Click));

				// Assumes every downloads row carries a FileDownload in its Tag; the cast throws
				// otherwise.
				FileDownload download = ((FileDownload)this.gridDownloads.CurrentRow.Tag);

				// Indexes 0 to 2 match the order of the AddItem calls above, so reordering those
				// calls breaks this enabling. Clear List stays enabled. Enabling reflects only the
				// clicked row, while the handlers walk all selected rows and skip any download
				// that refuses the action.
				menu.Items[0].Enabled = download.CanPause;
				menu.Items[1].Enabled = download.CanResume;
				menu.Items[2].Enabled = download.CanCancel;

				menu.Show(((DataCell)sender).PointToScreen(new Point(e.X, e.Y)));
			}
		}

		#endregion

		#region Menu Events

		/// <summary>
		/// Each selected row's download is paused only if CanPause holds, so mixed selections are
		/// handled row by row.
		/// </summary>
		private void mnuPause_Click(object sender, SmartItemClickEventArgs e)
		{
			FileDownload download;
			foreach(DataRow row in this.gridDownloads.SelectedRows)
			{
				download = ((FileDownload)row.Tag);
				if(download.CanPause)
				{
					download.Pause(true);
				}
			}
		}

		private void mnuResume_Click(object sender, SmartItemClickEventArgs e)
		{
			FileDownload download;
			foreach(DataRow row in this.gridDownloads.SelectedRows)
			{
				download = ((FileDownload)row.Tag);
				if(download.CanResume)
				{
					download.Resume();
				}
			}
		}

		/// <summary>
		/// Cancel goes to each selected download that reports CanCancel; the rows themselves stay
		/// in the grid until Clear List removes them.
		/// </summary>
		private void mnuCancel_Click(object sender, SmartItemClickEventArgs e)
		{
			FileDownload download;
			foreach(DataRow row in this.gridDownloads.SelectedRows)
			{
				download = ((FileDownload)row.Tag);
				if(download.CanCancel)
				{
					download.Cancel();
				}
			}
		}

		/// <summary>
		/// Ignores the selection and removes every row whose download is in DownloadCompletedState
		/// or StoppedState.
		/// </summary>
		private void mnuClearCompleted_Click(object sender, SmartItemClickEventArgs e)
		{
			FileDownload download;
			// The loop runs backwards because removing a row shifts the indexes after it. With
			// three rows, removing index 2 and then index 1 leaves index 0 still valid.
			for(int i = this.gridDownloads.DataRows.Count - 1; i >= 0; i--)
			{
				download = (FileDownload)this.gridDownloads.DataRows[i].Tag;
				if(download.State is DownloadCompletedState || download.State is StoppedState)
				{
					this.gridDownloads.DataRows[i].Remove();
				}
			}
		}

		#endregion

		private void TransfersControl_Load(object sender, System.EventArgs e)
		{		
			// Both managers must exist before Initialize is called; here only the download manager
			// is initialized.
			App.DownloadThread = new DownloadManager(gridDownloads);
			App.UploadThread = new UploadManager(gridUploads);
			App.DownloadThread.Initialize();
		}
	}
}
