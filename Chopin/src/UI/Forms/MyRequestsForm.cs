/*
 * Shows the current user's sent sheet requests in a read-only grid, one row per request with
 * title, artist and the rejected, accepted and not-responded counts. The designer code builds five
 * columns, each bound by a field name, and a row template with matching cells. The Load handler
 * then fetches the requests and fills one row each. If fetching or filling throws, an error
 * message is shown and the form closes.
 */
using System;
using System.Windows.Forms;
using Xceed.SmartUI.Controls.ExplorerTaskPane;
using Xceed.SmartUI.Controls.ToolBar;
using Xceed.Grid;

namespace Chopin.UI.Forms
{
	/// <summary>
	/// This is the form where the user's file requests are displayed.
	/// </summary>
	public class MyRequestsForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.ToolTip toolTip;
		private System.Windows.Forms.Panel panel1;
		private Xceed.Grid.GridControl gridRequests;
		private Xceed.Grid.Column column1;
		private Xceed.Grid.Column column2;
		private Xceed.Grid.Column column3;
		private Xceed.Grid.Column column4;
		/// <summary>
		/// Bound to the field named column5; the Load handler fills it by position with the
		/// not-responded count.
		/// </summary>
		private Xceed.Grid.Column column5;
		private Xceed.Grid.DataRow dataRowTemplate1;
		private Xceed.Grid.DataCell celldataRowTemplate1column1;
		private Xceed.Grid.DataCell celldataRowTemplate1column2;
		private Xceed.Grid.DataCell celldataRowTemplate1column3;
		private Xceed.Grid.DataCell celldataRowTemplate1column4;
		private Xceed.Grid.DataCell celldataRowTemplate1column5;
		private Xceed.Grid.ColumnManagerRow columnManagerRow1;
		private Xceed.Grid.ColumnManagerCell cellcolumnManagerRow1column1;
		private Xceed.Grid.ColumnManagerCell cellcolumnManagerRow1column2;
		private Xceed.Grid.ColumnManagerCell cellcolumnManagerRow1column3;
		private Xceed.Grid.ColumnManagerCell cellcolumnManagerRow1column4;
		private Xceed.Grid.ColumnManagerCell cellcolumnManagerRow1column5;
		private Xceed.SmartUI.Controls.ToolBar.LabelTool labelTool1;
		private Xceed.SmartUI.Controls.ExplorerTaskPane.SmartExplorerTaskPane smartExplorerTaskPane1;
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// The constructor.
		/// </summary>
		public MyRequestsForm()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			// The row template is only assigned inside InitializeComponent, so this height change
			// must come after that call.
			gridRequests.DataRowTemplate.Height = 20;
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
		/// <summary>
		/// Required method for Designer support - do not modify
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
			this.column5 = new Xceed.Grid.Column();
			this.dataRowTemplate1 = new Xceed.Grid.DataRow();
			this.celldataRowTemplate1column1 = new Xceed.Grid.DataCell();
			this.celldataRowTemplate1column2 = new Xceed.Grid.DataCell();
			this.celldataRowTemplate1column3 = new Xceed.Grid.DataCell();
			this.celldataRowTemplate1column4 = new Xceed.Grid.DataCell();
			this.celldataRowTemplate1column5 = new Xceed.Grid.DataCell();
			this.columnManagerRow1 = new Xceed.Grid.ColumnManagerRow();
			this.cellcolumnManagerRow1column1 = new Xceed.Grid.ColumnManagerCell();
			this.cellcolumnManagerRow1column2 = new Xceed.Grid.ColumnManagerCell();
			this.cellcolumnManagerRow1column3 = new Xceed.Grid.ColumnManagerCell();
			this.cellcolumnManagerRow1column4 = new Xceed.Grid.ColumnManagerCell();
			this.cellcolumnManagerRow1column5 = new Xceed.Grid.ColumnManagerCell();
			this.panel1 = new System.Windows.Forms.Panel();
			this.labelTool1 = new Xceed.SmartUI.Controls.ToolBar.LabelTool("List of requests along with the number of users who accepted, rejected or not responded yet.");
			this.smartExplorerTaskPane1 = new Xceed.SmartUI.Controls.ExplorerTaskPane.SmartExplorerTaskPane(this.components);
			((System.ComponentModel.ISupportInitialize)(this.gridRequests)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.dataRowTemplate1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.columnManagerRow1)).BeginInit();
			this.panel1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.smartExplorerTaskPane1)).BeginInit();
			this.SuspendLayout();
			// 
			// gridRequests
			// 
			this.gridRequests.Columns.Add(this.column1);
			this.gridRequests.Columns.Add(this.column2);
			this.gridRequests.Columns.Add(this.column3);
			this.gridRequests.Columns.Add(this.column4);
			this.gridRequests.Columns.Add(this.column5);
			this.gridRequests.DataRowTemplate = this.dataRowTemplate1;
			this.gridRequests.Dock = System.Windows.Forms.DockStyle.Fill;
			this.gridRequests.FixedHeaderRows.Add(this.columnManagerRow1);
			this.gridRequests.Location = new System.Drawing.Point(0, 0);
			this.gridRequests.Name = "gridRequests";
			this.gridRequests.ReadOnly = true;
			this.gridRequests.Size = new System.Drawing.Size(618, 456);
			this.gridRequests.TabIndex = 2;
			this.toolTip.SetToolTip(this.gridRequests, "Here you can view list of your requests along with number of peers who rejected, accepted or have not yet responded to your requests.");
			// 
			// column1
			// 
			this.column1.SortDirection = Xceed.Grid.SortDirection.None;
			this.column1.VisibleIndex = 0;
			this.column1.Width = 176;
			this.column1.Initialize("Title", typeof(string));
			// 
			// column2
			// 
			this.column2.SortDirection = Xceed.Grid.SortDirection.None;
			this.column2.VisibleIndex = 1;
			this.column2.Width = 120;
			this.column2.Initialize("Artist", typeof(string));
			// 
			// column3
			// 
			this.column3.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
			this.column3.SortDirection = Xceed.Grid.SortDirection.None;
			this.column3.Title = "# Rejected ";
			this.column3.VisibleIndex = 2;
			this.column3.Initialize("RejectedCount", typeof(int));
			// 
			// column4
			// 
			this.column4.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
			this.column4.SortDirection = Xceed.Grid.SortDirection.None;
			this.column4.Title = "# Accepted ";
			this.column4.VisibleIndex = 3;
			this.column4.Initialize("AcceptedCount", typeof(int));
			// 
			// column5
			// 
			this.column5.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
			this.column5.SortDirection = Xceed.Grid.SortDirection.None;
			this.column5.Title = "# Remaining";
			this.column5.VisibleIndex = 4;
			this.column5.Initialize("column5", typeof(int));
			// 
			// dataRowTemplate1
			// 
			this.dataRowTemplate1.Cells.Add(this.celldataRowTemplate1column1);
			this.dataRowTemplate1.Cells.Add(this.celldataRowTemplate1column2);
			this.dataRowTemplate1.Cells.Add(this.celldataRowTemplate1column3);
			this.dataRowTemplate1.Cells.Add(this.celldataRowTemplate1column4);
			this.dataRowTemplate1.Cells.Add(this.celldataRowTemplate1column5);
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
			this.celldataRowTemplate1column3.Initialize("RejectedCount");
			// 
			// celldataRowTemplate1column4
			// 
			this.celldataRowTemplate1column4.Initialize("AcceptedCount");
			// 
			// celldataRowTemplate1column5
			// 
			this.celldataRowTemplate1column5.Initialize("column5");
			// 
			// columnManagerRow1
			// 
			this.columnManagerRow1.Cells.Add(this.cellcolumnManagerRow1column1);
			this.columnManagerRow1.Cells.Add(this.cellcolumnManagerRow1column2);
			this.columnManagerRow1.Cells.Add(this.cellcolumnManagerRow1column3);
			this.columnManagerRow1.Cells.Add(this.cellcolumnManagerRow1column4);
			this.columnManagerRow1.Cells.Add(this.cellcolumnManagerRow1column5);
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
			this.cellcolumnManagerRow1column3.Initialize("RejectedCount");
			// 
			// cellcolumnManagerRow1column4
			// 
			this.cellcolumnManagerRow1column4.Initialize("AcceptedCount");
			// 
			// cellcolumnManagerRow1column5
			// 
			this.cellcolumnManagerRow1column5.Initialize("column5");
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.gridRequests);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel1.Location = new System.Drawing.Point(0, 48);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(618, 456);
			this.panel1.TabIndex = 1;
			// 
			// labelTool1
			// 
			this.labelTool1.Cursor = System.Windows.Forms.Cursors.Default;
			this.labelTool1.Text = "List of requests along with the number of users who accepted, rejected or not res" +
				"ponded yet.";
			this.labelTool1.TextWidth = 500;
			// 
			// smartExplorerTaskPane1
			// 
			this.smartExplorerTaskPane1.Cursor = System.Windows.Forms.Cursors.Default;
			this.smartExplorerTaskPane1.Dock = System.Windows.Forms.DockStyle.Top;
			this.smartExplorerTaskPane1.Items.AddRange(new Xceed.SmartUI.SmartItem[] {
																						  this.labelTool1});
			this.smartExplorerTaskPane1.Location = new System.Drawing.Point(0, 0);
			this.smartExplorerTaskPane1.Name = "smartExplorerTaskPane1";
			this.smartExplorerTaskPane1.Size = new System.Drawing.Size(618, 48);
			this.smartExplorerTaskPane1.TabIndex = 0;
			this.smartExplorerTaskPane1.Text = "smartExplorerTaskPane1";
			// 
			// MyRequestsForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 14);
			this.ClientSize = new System.Drawing.Size(618, 504);
			this.Controls.Add(this.panel1);
			this.Controls.Add(this.smartExplorerTaskPane1);
			this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(178)));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "MyRequestsForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "My Requests";
			this.Load += new System.EventHandler(this.MyRequestsForm_Load);
			((System.ComponentModel.ISupportInitialize)(this.gridRequests)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.dataRowTemplate1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.columnManagerRow1)).EndInit();
			this.panel1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.smartExplorerTaskPane1)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		private void MyRequestsForm_Load(object sender, System.EventArgs e)
		{
			try
			{
				DataRow row;

				// Add sheet requests to the grid's row.
				foreach (Chopin.Common.SheetRequest request in Business.App.GetSentSheetRequests())
				{
					// Cells are filled by position, so indexes 0 to 4 must follow the column order
					// Title, Artist, RejectedCount, AcceptedCount, column5.
					row = gridRequests.DataRows.AddNew();
					row.Cells[0].Value = request.Sheet.Title;
					row.Cells[1].Value = request.Sheet.ArtistName;
					row.Cells[2].Value = request.RejectedCount;
					row.Cells[3].Value = request.AcceptedCount;
					row.Cells[4].Value = request.NotRespondedCount;
					// Ends the edit started by AddNew so the row is committed to the grid.
					row.EndEdit();
				}
			}
			catch (System.Net.WebException web)
			{
				// Network failures get the connection-specific message, and other exceptions get
				// the generic one below; in both cases the form closes after the message.
				Business.Utility.ErrorMessageBox.ShowConnectionError(web);
				this.Close();
			}
			catch (Exception ex)
			{
				Business.Utility.ErrorMessageBox.Show("An unknown error occured while connecting to Chopin server. Please contact support@sheetmusic.example with the details below:\n\n" + ex.Message);
				this.Close();
			}
		}
	}
}
