/*
 * Shows a dialog listing sheet upload requests received from others and lets the user choose which
 * ones to serve. The constructor fills the grid with one row per request that the upload thread
 * does not already hold, and stores each request in its row's Tag. The Upload click handler reads
 * those rows back. It posts a rejection for each unchecked row and queues an upload for each
 * checked one.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Xceed.Grid;
using Xceed.SmartUI;
using Xceed.SmartUI.Controls;
using Xceed.SmartUI.Controls.ExplorerTaskPane;
using Xceed.SmartUI.Controls.ToolBar;
using Xceed.Editors;
using System.Collections;

namespace Chopin.UI.Forms
{
	/// <summary>
	/// Summary description for ReceivedRequestsForm.
	/// </summary>
	public class ReceivedRequestsForm : Form
	{
		private System.Windows.Forms.ToolTip toolTip;
		private Xceed.SmartUI.Controls.ToolBar.LabelTool labelTool1;
		private Xceed.SmartUI.Controls.ExplorerTaskPane.SmartExplorerTaskPane smartExplorerTaskPane1;
		private Xceed.SmartUI.Controls.ToolBar.LabelTool labelTool2;
		private Xceed.SmartUI.Controls.ExplorerTaskPane.SmartExplorerTaskPane smartExplorerTaskPane2;
		private System.Windows.Forms.Panel panel1;
		private Xceed.Editors.WinButton btnUpload;
		private Xceed.Grid.GridControl gridRequests;
		private Xceed.Grid.Column column1;
		private Xceed.Grid.Column column2;
		private Xceed.Grid.Column column3;
		private Xceed.Grid.Column column4;
		private Xceed.Grid.DataRow dataRowTemplate1;
		private Xceed.Grid.DataCell celldataRowTemplate1column1;
		private Xceed.Grid.DataCell celldataRowTemplate1column2;
		private Xceed.Grid.DataCell celldataRowTemplate1column3;
		private Xceed.Grid.DataCell celldataRowTemplate1column4;
		private Xceed.Grid.ColumnManagerRow columnManagerRow1;
		private Xceed.Grid.ColumnManagerCell cellcolumnManagerRow1column1;
		private Xceed.Grid.ColumnManagerCell cellcolumnManagerRow1column2;
		private Xceed.Grid.ColumnManagerCell cellcolumnManagerRow1column3;
		private Xceed.Grid.ColumnManagerCell cellcolumnManagerRow1column4;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// Initializes a new instance of the "ReceivedRequestsForm" class.
		/// </summary>
		public ReceivedRequestsForm( ArrayList requests)
		{
			//
			// Required for Windows Form Designer support
			//
			this.InitializeComponent();

			// The list is untyped, so each element is cast to SheetRequest and any other element
			// type throws InvalidCastException.
			foreach ( Chopin.Common.SheetRequest request in requests )
			{
				// Requests whose ID the upload thread already knows are skipped, so a repeated
				// request is not listed twice.
				if ( !Chopin.Business.App.UploadThread.RequestExists( request.ID ) )
				{
					Xceed.Grid.DataRow row = this.gridRequests.DataRows.AddNew();

					// Title, artist and size are read from the local library entry matched by the
					// request's file hash, not from the request itself.
					Chopin.Common.dsLibrary.SheetsRow sheet = Chopin.Business.Global.Library.GetSheet( request.Sheet.FileHash );

					row.Cells[column1.Index].Value = sheet.Title;
					row.Cells[column2.Index].Value = sheet.ArtistsRow.Name;
					row.Cells[column3.Index].Value = Chopin.Business.Utility.FileSizeUtility.GetFileSizeString( sheet.FileLength );
					// column4 is the checkbox column, shown first (VisibleIndex 0) and the only
					// editable one; every row starts checked.
					row.Cells[column4.Index].Value = true;
					// The click handler recovers the request from here.
					row.Tag = request;
					row.EndEdit();
				}
			}

			gridRequests.DataRowTemplate.Height = 20;
			gridRequests.DataRowTemplate.VerticalAlignment = Xceed.Grid.VerticalAlignment.Center;

			// With nothing to answer, the constructor calls Close.
			if ( this.gridRequests.DataRows.Count == 0 )
				this.Close();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
				if( this.components != null )
					this.components.Dispose();

			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support -- do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.gridRequests = new Xceed.Grid.GridControl();
            this.column1 = new Xceed.Grid.Column();
            this.column2 = new Xceed.Grid.Column();
            this.column3 = new Xceed.Grid.Column();
            this.column4 = new Xceed.Grid.Column();
            this.dataRowTemplate1 = new Xceed.Grid.DataRow();
            this.celldataRowTemplate1column1 = new Xceed.Grid.DataCell();
            this.celldataRowTemplate1column2 = new Xceed.Grid.DataCell();
            this.celldataRowTemplate1column3 = new Xceed.Grid.DataCell();
            this.celldataRowTemplate1column4 = new Xceed.Grid.DataCell();
            this.columnManagerRow1 = new Xceed.Grid.ColumnManagerRow();
            this.cellcolumnManagerRow1column1 = new Xceed.Grid.ColumnManagerCell();
            this.cellcolumnManagerRow1column2 = new Xceed.Grid.ColumnManagerCell();
            this.cellcolumnManagerRow1column3 = new Xceed.Grid.ColumnManagerCell();
            this.cellcolumnManagerRow1column4 = new Xceed.Grid.ColumnManagerCell();
            this.labelTool1 = new Xceed.SmartUI.Controls.ToolBar.LabelTool("You have been requested to upload following sheets!");
            this.smartExplorerTaskPane1 = new Xceed.SmartUI.Controls.ExplorerTaskPane.SmartExplorerTaskPane(this.components);
            this.labelTool2 = new Xceed.SmartUI.Controls.ToolBar.LabelTool("By uploading any of the following sheets, you will receive credits 3 times" +
                " the size of each sheet.");
            this.smartExplorerTaskPane2 = new Xceed.SmartUI.Controls.ExplorerTaskPane.SmartExplorerTaskPane(this.components);
            this.panel1 = new System.Windows.Forms.Panel();
            this.btnUpload = new Xceed.Editors.WinButton();
            ((System.ComponentModel.ISupportInitialize)(this.gridRequests)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataRowTemplate1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.columnManagerRow1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.smartExplorerTaskPane1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.smartExplorerTaskPane2)).BeginInit();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // gridRequests
            // 
            this.gridRequests.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.gridRequests.Columns.Add(this.column1);
            this.gridRequests.Columns.Add(this.column2);
            this.gridRequests.Columns.Add(this.column3);
            this.gridRequests.Columns.Add(this.column4);
            this.gridRequests.DataRowTemplate = this.dataRowTemplate1;
            this.gridRequests.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridRequests.FixedHeaderRows.Add(this.columnManagerRow1);
            this.gridRequests.GridLineBackColor = System.Drawing.Color.Gainsboro;
            this.gridRequests.GridLineColor = System.Drawing.Color.Gainsboro;
            this.gridRequests.Location = new System.Drawing.Point(0, 0);
            this.gridRequests.Name = "gridRequests";
            this.gridRequests.ReadOnly = true;
            this.gridRequests.SingleClickEdit = true;
            this.gridRequests.Size = new System.Drawing.Size(618, 360);
            this.gridRequests.SortedColumns.AddRange(new Xceed.Grid.Column[] {
            this.column1});
            this.gridRequests.TabIndex = 6;
            this.toolTip.SetToolTip(this.gridRequests, "Here you can view list of your requests along with number of peers who rejected, " +
                    "accepted or have not yet responded to your requests.");
            // 
            // column1
            // 
            this.column1.SortDirection = Xceed.Grid.SortDirection.Ascending;
            this.column1.VisibleIndex = 1;
            this.column1.Width = 279;
            this.column1.Initialize("Title", typeof(string));
            // 
            // column2
            // 
            this.column2.SortDirection = Xceed.Grid.SortDirection.None;
            this.column2.VisibleIndex = 2;
            this.column2.Width = 187;
            this.column2.Initialize("Artist", typeof(string));
            // 
            // column3
            // 
            this.column3.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
            this.column3.SortDirection = Xceed.Grid.SortDirection.None;
            this.column3.Title = "File Size";
            this.column3.VisibleIndex = 3;
            this.column3.Initialize("File Size", typeof(string));
            // 
            // column4
            // 
            this.column4.ReadOnly = false;
            this.column4.Title = "";
            this.column4.VisibleIndex = 0;
            this.column4.Width = 29;
            this.column4.Initialize("column4", typeof(bool));
            // 
            // dataRowTemplate1
            // 
            this.dataRowTemplate1.Cells.Add(this.celldataRowTemplate1column1);
            this.dataRowTemplate1.Cells.Add(this.celldataRowTemplate1column2);
            this.dataRowTemplate1.Cells.Add(this.celldataRowTemplate1column3);
            this.dataRowTemplate1.Cells.Add(this.celldataRowTemplate1column4);
            this.celldataRowTemplate1column1.Initialize("Title");
            this.celldataRowTemplate1column2.Initialize("Artist");
            this.celldataRowTemplate1column3.Initialize("File Size");
            this.celldataRowTemplate1column4.Initialize("column4");
            // 
            // columnManagerRow1
            // 
            this.columnManagerRow1.Cells.Add(this.cellcolumnManagerRow1column1);
            this.columnManagerRow1.Cells.Add(this.cellcolumnManagerRow1column2);
            this.columnManagerRow1.Cells.Add(this.cellcolumnManagerRow1column3);
            this.columnManagerRow1.Cells.Add(this.cellcolumnManagerRow1column4);
            this.cellcolumnManagerRow1column1.Initialize("Title");
            this.cellcolumnManagerRow1column2.Initialize("Artist");
            this.cellcolumnManagerRow1column3.Initialize("File Size");
            this.cellcolumnManagerRow1column4.Initialize("column4");
            // 
            // labelTool1
            // 
            this.labelTool1.Cursor = System.Windows.Forms.Cursors.Default;
            this.labelTool1.FitHeightToLayout = false;
            this.labelTool1.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(178)));
            this.labelTool1.Text = "You have been requested to upload following sheets!";
            this.labelTool1.TextWidth = 700;
            this.labelTool1.Width = 700;
            // 
            // smartExplorerTaskPane1
            // 
            this.smartExplorerTaskPane1.Cursor = System.Windows.Forms.Cursors.Default;
            this.smartExplorerTaskPane1.Dock = System.Windows.Forms.DockStyle.Top;
            this.smartExplorerTaskPane1.Items.AddRange(new object[] {
            this.labelTool1,
            this.labelTool2});
            this.smartExplorerTaskPane1.Location = new System.Drawing.Point(0, 0);
            this.smartExplorerTaskPane1.Name = "smartExplorerTaskPane1";
            this.smartExplorerTaskPane1.Size = new System.Drawing.Size(618, 88);
            this.smartExplorerTaskPane1.TabIndex = 0;
            this.smartExplorerTaskPane1.Text = "smartExplorerTaskPane1";
            // 
            // labelTool2
            // 
            this.labelTool2.Text = "By uploading any of the following sheets, you will receive credits 3 times" +
                " the size of each sheet.";
            // 
            // smartExplorerTaskPane2
            // 
            this.smartExplorerTaskPane2.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.smartExplorerTaskPane2.Location = new System.Drawing.Point(0, 448);
            this.smartExplorerTaskPane2.Name = "smartExplorerTaskPane2";
            this.smartExplorerTaskPane2.Size = new System.Drawing.Size(618, 56);
            this.smartExplorerTaskPane2.TabIndex = 1;
            this.smartExplorerTaskPane2.Text = "smartExplorerTaskPane2";
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.gridRequests);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 88);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(618, 360);
            this.panel1.TabIndex = 2;
            // 
            // btnUpload
            // 
            this.btnUpload.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnUpload.Location = new System.Drawing.Point(496, 464);
            this.btnUpload.Name = "btnUpload";
            this.btnUpload.Size = new System.Drawing.Size(112, 23);
            this.btnUpload.TabIndex = 3;
            this.btnUpload.Text = "&Upload";
            this.btnUpload.Click += new System.EventHandler(this.btnUpload_Click);
            // 
            // ReceivedRequestsForm
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 14);
            this.ClientSize = new System.Drawing.Size(618, 504);
            this.Controls.Add(this.btnUpload);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.smartExplorerTaskPane2);
            this.Controls.Add(this.smartExplorerTaskPane1);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(178)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ReceivedRequestsForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Sheet Request";
            ((System.ComponentModel.ISupportInitialize)(this.gridRequests)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataRowTemplate1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.columnManagerRow1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.smartExplorerTaskPane1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.smartExplorerTaskPane2)).EndInit();
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }
		#endregion

		/// <summary>
		/// The button's DialogResult is OK, so the dialog closes after this handler runs.
		/// </summary>
		private void btnUpload_Click(object sender, System.EventArgs e)
		{
			foreach ( Xceed.Grid.DataRow row in this.gridRequests.DataRows )
			{
				Chopin.Common.SheetRequest sheetRequest = (Chopin.Common.SheetRequest) row.Tag;

				// Every row is in one of two states: an unchecked row rejects its request and a
				// checked row uploads it.
				if ( !(bool) row.Cells[ column4.Index ].Value )
				{
					Chopin.Business.App.PostSheetResponse( sheetRequest.ID, Chopin.Common.SheetResponseStatus.Rejected );
				}
				else
				{
					Chopin.Common.dsLibrary.SheetsRow sheet = Chopin.Business.Global.Library.GetSheet( sheetRequest.Sheet.FileHash );
					// A new row is added to the transfers page's uploads grid and wrapped for the
					// upload, before the upload is handed to the upload thread.
					Chopin.Business.Transfers.CSFileUpload upload = 
						new Chopin.Business.Transfers.CSFileUpload( sheetRequest, 
						sheet, 
						new Chopin.UI.GridDataRowWrapper( Chopin.Business.Global.TransfersPage.UploadsGrid,
						Chopin.Business.Global.TransfersPage.UploadsGrid.DataRows.AddNew() ) );

					Chopin.Business.App.UploadThread.Add( upload );
				}
			}
		}
	}
}
