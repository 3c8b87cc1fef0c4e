/*
 * Provides a search panel where the user filters sheets by title, artist, instrument, type and
 * genre, runs a search and requests selected results. The constructor builds the designer layout,
 * fills the three combo boxes with name/ID pairs, and hands the grid to a new SearchManager stored
 * in App.SearchThread. It also adds an image column and wires mouse handlers on the row template's
 * cells. Find builds a SearchFilter from the toolbar values and passes it to that shared search
 * manager. The Submit Request button, the right-click menu item and a double-click all end in
 * DownloadViaOfflineSharing, which posts one SheetRequest per selected row.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Collections;
using System.IO;

using Xceed.Grid;
using Xceed.Grid.Editors;
using Xceed.SmartUI;
using Xceed.SmartUI.Controls.ToolBar;

namespace Chopin.UI.Controls
{
	/// <summary>
	/// Contains the visual elements for searching sheets using the specified filter.
	/// </summary>
	public class SearchControl : SkinnedControl
	{
		private Xceed.SmartUI.Controls.ToolBar.SeparatorTool separatorTool1;
		private Xceed.SmartUI.Controls.ToolBar.TextBoxTool txtTitle;
		private Xceed.SmartUI.Controls.ToolBar.TextBoxTool txtArtist;
		private Xceed.SmartUI.Controls.ToolBar.ComboBoxTool ddlInstruments;
		private Xceed.SmartUI.Controls.ToolBar.ComboBoxTool ddlTypes;
		private Xceed.SmartUI.Controls.ToolBar.ComboBoxTool ddlGenres;
		private Xceed.SmartUI.Controls.ToolBar.Tool tlFind;
		private Xceed.SmartUI.Controls.ToolBar.SmartToolBar toolBar;
		private System.Windows.Forms.Panel panel1;
		private Xceed.Grid.GridControl gridSearch;
		private Xceed.Grid.Column colTitle;
		private Xceed.Grid.Column colArtist;
		private Xceed.Grid.Column colInstrument;
		private Xceed.Grid.Column colType;
		private Xceed.Grid.Column colAvailability;
		private Xceed.Grid.Column colFileSize;
		private Xceed.Grid.Column colGenre;
		private Xceed.Grid.DataRow dataRowTemplate1;
		private Xceed.Grid.DataCell celldataRowTemplate1column1;
		private Xceed.Grid.DataCell celldataRowTemplate1column11;
		private Xceed.Grid.DataCell celldataRowTemplate1column12;
		private Xceed.Grid.DataCell celldataRowTemplate1column13;
		private Xceed.Grid.DataCell celldataRowTemplate1column14;
		private Xceed.Grid.DataCell celldataRowTemplate1column15;
		private Xceed.Grid.DataCell celldataRowTemplate1column16;
		private Xceed.Grid.ColumnManagerRow columnManagerRow1;
		private Xceed.Grid.ColumnManagerCell cellcolumnManagerRow1column1;
		private Xceed.Grid.ColumnManagerCell cellcolumnManagerRow1column11;
		private Xceed.Grid.ColumnManagerCell cellcolumnManagerRow1column12;
		private Xceed.Grid.ColumnManagerCell cellcolumnManagerRow1column13;
		private Xceed.Grid.ColumnManagerCell cellcolumnManagerRow1column14;
		private Xceed.Grid.ColumnManagerCell cellcolumnManagerRow1column15;
		private Xceed.Grid.ColumnManagerCell cellcolumnManagerRow1column16;
		private Xceed.SmartUI.Controls.ToolBar.Tool tlDownloadViaP2P;
		private Xceed.SmartUI.Controls.ToolBar.Tool tlDownloadViaOfflineSharing;
		private Xceed.SmartUI.Controls.ToolBar.SmartToolBar toolbarDownload;
		
		/// <summary>
		///  Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// InitializeComponent must run first, because the combo boxes and grid used below are only
		/// created there.
		/// </summary>
		public SearchControl()
		{
			// This call is required by the Windows Form Designer.
			InitializeComponent();

			// Initialize the filter selectors.
			InitializeComboBoxTool(this.ddlGenres, Common.NameValueType.GetNameValueTypes("Genres"));
			InitializeComboBoxTool(this.ddlInstruments, Common.NameValueType.GetNameValueTypes("Instruments"));
			InitializeComboBoxTool(this.ddlTypes, Common.NameValueType.GetNameValueTypes("SheetTypes"));

			// Set the search thread.
			Chopin.Business.App.SearchThread = new Chopin.Business.Search.SearchManager(this.gridSearch);

			// Add an image column to the grid.
			Xceed.Grid.Column imageColumn = new Column("Image", typeof(System.Drawing.Image));
			// Visible index 0 puts the 16-pixel image column ahead of Title, which the designer
			// also placed at index 0.
			imageColumn.VisibleIndex = 0;
			imageColumn.CellViewer = new Xceed.Grid.Editors.GridImageBox();
			imageColumn.Width = 16;
			imageColumn.Title = "";
			this.gridSearch.Columns.Add(imageColumn);

			// Fine-tune the grid row.
			this.gridSearch.DataRowTemplate.Height = 20;
			this.gridSearch.DataRowTemplate.VerticalAlignment = Xceed.Grid.VerticalAlignment.Center;

			// Set the grid cell events.
			foreach(Xceed.Grid.DataCell cell in this.gridSearch.DataRowTemplate.Cells)
			{
				// Handlers are attached to the template's cells, not to individual rows, so every
				// cell raises the context menu and double-click behaviour.
				cell.MouseUp += new System.Windows.Forms.MouseEventHandler(cell_MouseUp);
				cell.DoubleClick += new EventHandler(cell_DoubleClick);
			}
		}
		
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				// Both toolbars were constructed with this container, so disposing it releases
				// them too.
				if(components != null)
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
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(SearchControl));
			this.toolBar = new Xceed.SmartUI.Controls.ToolBar.SmartToolBar(this.components);
			this.txtTitle = new Xceed.SmartUI.Controls.ToolBar.TextBoxTool("Title");
			this.txtArtist = new Xceed.SmartUI.Controls.ToolBar.TextBoxTool("Artist");
			this.separatorTool1 = new Xceed.SmartUI.Controls.ToolBar.SeparatorTool();
			this.ddlInstruments = new Xceed.SmartUI.Controls.ToolBar.ComboBoxTool("Instrument");
			this.ddlTypes = new Xceed.SmartUI.Controls.ToolBar.ComboBoxTool("Type");
			this.ddlGenres = new Xceed.SmartUI.Controls.ToolBar.ComboBoxTool("Genre");
			this.tlFind = new Xceed.SmartUI.Controls.ToolBar.Tool("Find");
			this.toolbarDownload = new Xceed.SmartUI.Controls.ToolBar.SmartToolBar(this.components);
			this.tlDownloadViaP2P = new Xceed.SmartUI.Controls.ToolBar.Tool("Download via P2P");
			this.tlDownloadViaOfflineSharing = new Xceed.SmartUI.Controls.ToolBar.Tool("Submit Request");
			this.panel1 = new System.Windows.Forms.Panel();
			this.gridSearch = new Xceed.Grid.GridControl();
			this.colTitle = new Xceed.Grid.Column();
			this.colArtist = new Xceed.Grid.Column();
			this.colInstrument = new Xceed.Grid.Column();
			this.colType = new Xceed.Grid.Column();
			this.colAvailability = new Xceed.Grid.Column();
			this.colFileSize = new Xceed.Grid.Column();
			this.colGenre = new Xceed.Grid.Column();
			this.dataRowTemplate1 = new Xceed.Grid.DataRow();
			this.celldataRowTemplate1column1 = new Xceed.Grid.DataCell();
			this.celldataRowTemplate1column11 = new Xceed.Grid.DataCell();
			this.celldataRowTemplate1column12 = new Xceed.Grid.DataCell();
			this.celldataRowTemplate1column13 = new Xceed.Grid.DataCell();
			this.celldataRowTemplate1column14 = new Xceed.Grid.DataCell();
			this.celldataRowTemplate1column15 = new Xceed.Grid.DataCell();
			this.celldataRowTemplate1column16 = new Xceed.Grid.DataCell();
			this.columnManagerRow1 = new Xceed.Grid.ColumnManagerRow();
			this.cellcolumnManagerRow1column1 = new Xceed.Grid.ColumnManagerCell();
			this.cellcolumnManagerRow1column11 = new Xceed.Grid.ColumnManagerCell();
			this.cellcolumnManagerRow1column12 = new Xceed.Grid.ColumnManagerCell();
			this.cellcolumnManagerRow1column13 = new Xceed.Grid.ColumnManagerCell();
			this.cellcolumnManagerRow1column14 = new Xceed.Grid.ColumnManagerCell();
			this.cellcolumnManagerRow1column15 = new Xceed.Grid.ColumnManagerCell();
			this.cellcolumnManagerRow1column16 = new Xceed.Grid.ColumnManagerCell();
			((System.ComponentModel.ISupportInitialize)(this.toolBar)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.toolbarDownload)).BeginInit();
			this.panel1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.gridSearch)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.dataRowTemplate1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.columnManagerRow1)).BeginInit();
			this.SuspendLayout();
			// 
			// toolBar
			// 
			this.toolBar.Items.AddRange(new Xceed.SmartUI.SmartItem[] {
																		  this.txtTitle,
																		  this.txtArtist,
																		  this.separatorTool1,
																		  this.ddlInstruments,
																		  this.ddlTypes,
																		  this.ddlGenres,
																		  this.tlFind});
			this.toolBar.Location = new System.Drawing.Point(0, 0);
			this.toolBar.Name = "toolBar";
			this.toolBar.Size = new System.Drawing.Size(632, 53);
			this.toolBar.TabIndex = 0;
			this.toolBar.Text = "toolBar";
			// 
			// txtTitle
			// 
			this.txtTitle.Text = "Title";
			this.txtTitle.TextWidth = 64;
			this.txtTitle.Width = 200;
			// 
			// txtArtist
			// 
			this.txtArtist.Text = "Artist";
			this.txtArtist.Width = 200;
			// 
			// ddlInstruments
			// 
			this.ddlInstruments.Text = "Instrument";
			this.ddlInstruments.Width = 200;
			// 
			// ddlTypes
			// 
			this.ddlTypes.Text = "Type";
			this.ddlTypes.TextWidth = 34;
			this.ddlTypes.Width = 160;
			// 
			// ddlGenres
			// 
			this.ddlGenres.Text = "Genre";
			this.ddlGenres.Width = 160;
			// 
			// tlFind
			// 
			this.tlFind.Image = ((System.Drawing.Image)(resources.GetObject("tlFind.Image")));
			this.tlFind.Text = "Find";
			this.tlFind.Click += new Xceed.SmartUI.SmartItemClickEventHandler(this.tlFind_Click);
			// 
			// toolbarDownload
			// 
			this.toolbarDownload.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.toolbarDownload.Items.AddRange(new Xceed.SmartUI.SmartItem[] {
																				  this.tlDownloadViaP2P,
																				  this.tlDownloadViaOfflineSharing});
			this.toolbarDownload.Location = new System.Drawing.Point(0, 526);
			this.toolbarDownload.Name = "toolbarDownload";
			this.toolbarDownload.Size = new System.Drawing.Size(632, 34);
			this.toolbarDownload.TabIndex = 1;
			this.toolbarDownload.Text = "toolbarDownload";
			// 
			// tlDownloadViaP2P
			// 
			this.tlDownloadViaP2P.Image = ((System.Drawing.Image)(resources.GetObject("tlDownloadViaP2P.Image")));
			this.tlDownloadViaP2P.Text = "Download via P2P";
			this.tlDownloadViaP2P.Visible = false;
			this.tlDownloadViaP2P.Click += new Xceed.SmartUI.SmartItemClickEventHandler(this.tlDownloadViaP2P_Click);
			// 
			// tlDownloadViaOfflineSharing
			// 
			this.tlDownloadViaOfflineSharing.Image = ((System.Drawing.Image)(resources.GetObject("tlDownloadViaOfflineSharing.Image")));
			this.tlDownloadViaOfflineSharing.Text = "Submit Request";
			this.tlDownloadViaOfflineSharing.Click += new Xceed.SmartUI.SmartItemClickEventHandler(this.tlDownloadViaOfflineSharing_Click);
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.gridSearch);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel1.Location = new System.Drawing.Point(0, 53);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(632, 473);
			this.panel1.TabIndex = 2;
			// 
			// gridSearch
			// 
			this.gridSearch.AllowCellNavigation = false;
			this.gridSearch.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.gridSearch.Columns.Add(this.colTitle);
			this.gridSearch.Columns.Add(this.colArtist);
			this.gridSearch.Columns.Add(this.colInstrument);
			this.gridSearch.Columns.Add(this.colType);
			this.gridSearch.Columns.Add(this.colAvailability);
			this.gridSearch.Columns.Add(this.colFileSize);
			this.gridSearch.Columns.Add(this.colGenre);
			this.gridSearch.DataRowTemplate = this.dataRowTemplate1;
			this.gridSearch.Dock = System.Windows.Forms.DockStyle.Fill;
			this.gridSearch.FixedHeaderRows.Add(this.columnManagerRow1);
			this.gridSearch.GridLineBackColor = System.Drawing.Color.Gainsboro;
			this.gridSearch.GridLineColor = System.Drawing.Color.Gainsboro;
			this.gridSearch.Location = new System.Drawing.Point(0, 0);
			this.gridSearch.Name = "gridSearch";
			this.gridSearch.ReadOnly = true;
			this.gridSearch.Size = new System.Drawing.Size(632, 473);
			this.gridSearch.TabIndex = 2;
			this.gridSearch.UIStyle = Xceed.UI.UIStyle.Office2003;
			// 
			// colTitle
			// 
			this.colTitle.VisibleIndex = 0;
			this.colTitle.Width = 182;
			this.colTitle.Initialize("Title", typeof(string));
			// 
			// colArtist
			// 
			this.colArtist.VisibleIndex = 1;
			this.colArtist.Width = 134;
			this.colArtist.Initialize("Artist", typeof(string));
			// 
			// colInstrument
			// 
			this.colInstrument.VisibleIndex = 2;
			this.colInstrument.Initialize("Instrument", typeof(string));
			// 
			// colType
			// 
			this.colType.VisibleIndex = 3;
			this.colType.Initialize("Type", typeof(string));
			// 
			// colAvailability
			// 
			this.colAvailability.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Center;
			this.colAvailability.VisibleIndex = 5;
			this.colAvailability.Width = 70;
			this.colAvailability.Initialize("Availability", typeof(int));
			// 
			// colFileSize
			// 
			this.colFileSize.VisibleIndex = 6;
			this.colFileSize.Width = 73;
			this.colFileSize.Initialize("File Size", typeof(string));
			// 
			// colGenre
			// 
			this.colGenre.VisibleIndex = 4;
			this.colGenre.Initialize("Genre", typeof(string));
			// 
			// dataRowTemplate1
			// 
			this.dataRowTemplate1.Cells.Add(this.celldataRowTemplate1column1);
			this.dataRowTemplate1.Cells.Add(this.celldataRowTemplate1column11);
			this.dataRowTemplate1.Cells.Add(this.celldataRowTemplate1column12);
			this.dataRowTemplate1.Cells.Add(this.celldataRowTemplate1column13);
			this.dataRowTemplate1.Cells.Add(this.celldataRowTemplate1column14);
			this.dataRowTemplate1.Cells.Add(this.celldataRowTemplate1column15);
			this.dataRowTemplate1.Cells.Add(this.celldataRowTemplate1column16);
			// 
			// celldataRowTemplate1column1
			// 
			this.celldataRowTemplate1column1.Initialize("Title");
			// 
			// celldataRowTemplate1column11
			// 
			this.celldataRowTemplate1column11.Initialize("Artist");
			// 
			// celldataRowTemplate1column12
			// 
			this.celldataRowTemplate1column12.Initialize("Instrument");
			// 
			// celldataRowTemplate1column13
			// 
			this.celldataRowTemplate1column13.Initialize("Type");
			// 
			// celldataRowTemplate1column14
			// 
			this.celldataRowTemplate1column14.Initialize("Availability");
			// 
			// celldataRowTemplate1column15
			// 
			this.celldataRowTemplate1column15.Initialize("File Size");
			// 
			// celldataRowTemplate1column16
			// 
			this.celldataRowTemplate1column16.Initialize("Genre");
			// 
			// columnManagerRow1
			// 
			this.columnManagerRow1.Cells.Add(this.cellcolumnManagerRow1column1);
			this.columnManagerRow1.Cells.Add(this.cellcolumnManagerRow1column11);
			this.columnManagerRow1.Cells.Add(this.cellcolumnManagerRow1column12);
			this.columnManagerRow1.Cells.Add(this.cellcolumnManagerRow1column13);
			this.columnManagerRow1.Cells.Add(this.cellcolumnManagerRow1column14);
			this.columnManagerRow1.Cells.Add(this.cellcolumnManagerRow1column15);
			this.columnManagerRow1.Cells.Add(this.cellcolumnManagerRow1column16);
			// 
			// cellcolumnManagerRow1column1
			// 
			this.cellcolumnManagerRow1column1.Initialize("Title");
			// 
			// cellcolumnManagerRow1column11
			// 
			this.cellcolumnManagerRow1column11.Initialize("Artist");
			// 
			// cellcolumnManagerRow1column12
			// 
			this.cellcolumnManagerRow1column12.Initialize("Instrument");
			// 
			// cellcolumnManagerRow1column13
			// 
			this.cellcolumnManagerRow1column13.Initialize("Type");
			// 
			// cellcolumnManagerRow1column14
			// 
			this.cellcolumnManagerRow1column14.Initialize("Availability");
			// 
			// cellcolumnManagerRow1column15
			// 
			this.cellcolumnManagerRow1column15.Initialize("File Size");
			// 
			// cellcolumnManagerRow1column16
			// 
			this.cellcolumnManagerRow1column16.Initialize("Genre");
			// 
			// SearchControl
			// 
			this.Controls.Add(this.panel1);
			this.Controls.Add(this.toolbarDownload);
			this.Controls.Add(this.toolBar);
			this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(178)));
			this.Name = "SearchControl";
			this.Size = new System.Drawing.Size(632, 560);
			((System.ComponentModel.ISupportInitialize)(this.toolBar)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.toolbarDownload)).EndInit();
			this.panel1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.gridSearch)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.dataRowTemplate1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.columnManagerRow1)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Only Default maps to the System grid style with Default toolbars; any other style passed
		/// in still gives Office2003 for the grid and XP for both toolbars.
		/// </summary>
		public override void ChangeSkin(Xceed.SmartUI.UIStyle.UIStyle style)
		{
			if (style == Xceed.SmartUI.UIStyle.UIStyle.Default)
			{
				gridSearch.UIStyle = Xceed.UI.UIStyle.System;
				this.toolBar.UIStyle = style;
				this.toolbarDownload.UIStyle = style;
			}
			else
			{
				gridSearch.UIStyle = Xceed.UI.UIStyle.Office2003;
				this.toolBar.UIStyle = Xceed.SmartUI.UIStyle.UIStyle.XP;
				this.toolbarDownload.UIStyle = Xceed.SmartUI.UIStyle.UIStyle.XP;
			}
		}


		#region Private Methods

		/// <summary>
		/// Populate the specified combo box.
		/// </summary>
		/// <param name="tool">combo box tool</param>
		/// <param name="items">array of valid items in the form of nametype</param>
		private void InitializeComboBoxTool(Xceed.SmartUI.Controls.ToolBar.ComboBoxTool tool, ArrayList items)
		{
			// Each item's ID is kept in Tag, and tlFind_Click unboxes it with (byte), so the ID
			// must be stored as a byte or that cast throws InvalidCastException.
			foreach (Common.NameValueType item in items)
			{
				Xceed.SmartUI.Controls.ToolBar.ComboBoxItem cbItem = new Xceed.SmartUI.Controls.ToolBar.ComboBoxItem(item.Name);
				cbItem.Tag = item.ID;
				tool.Items.Add(cbItem);
			}
		}
		#endregion

		#region Event Handlers

		private void tlFind_Click(object sender, SmartItemClickEventArgs e)
		{
			// The filter is not built and no search starts while disconnected; the user only sees
			// the error box.
			if (!Business.Global.IsConnected)
			{
				Business.Utility.ErrorMessageBox.Show("Could not connect to the Chopin server.\n\nMake sure you are connected to Internet and Chopin Server. To connect to Chopin Server, go to Chopin > Connect menu...");
				return;
			}

			// An unselected combo gives 0. For example, with no instrument chosen but a genre item
			// tagged 3, instrumentID is 0 and genreID is 3.
			byte instrumentID = this.ddlInstruments.SelectedItem == null ? (byte)0 : (byte)this.ddlInstruments.SelectedItem.Tag;
			byte typeID = this.ddlTypes.SelectedItem == null ? (byte)0 : (byte)this.ddlTypes.SelectedItem.Tag;
			byte genreID = this.ddlGenres.SelectedItem == null ? (byte)0 : (byte)this.ddlGenres.SelectedItem.Tag;

			// Title and artist come from each text box's VirtualTextBox, and the result count is
			// capped by the MaxSearchResults setting.
			Common.SearchFilter filter = new Common.SearchFilter(Chopin.Business.Global.Identity.Guid, this.txtTitle.VirtualTextBox.Text, this.txtArtist.VirtualTextBox.Text, instrumentID, typeID, genreID, Chopin.Business.Global.Settings.MaxSearchResults);
			
			// The search is handed to the manager built in the constructor, which was given
			// gridSearch.
			Chopin.Business.App.SearchThread.Search(filter);
		}

		private void cell_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Right)
			{
                Business.Utility.ContextMenu cm = new Business.Utility.ContextMenu();
                // Only Submit Request and Clear list are offered here; the menu has no P2P entry.
                cm.AddItem("&Submit Request", new SmartItemClickEventHandler(mnuDownloadViaOfflineSharing_Click), "download.png", false, "After you submit your request, your request is automatically broadcasted to all the users having the specified sheets. As soon as any of those users gets online, they will be notified by your request and they can choose to upload the requested sheets to the Chopin Network if they wish. As soon as the first user uploads the requested sheets to the Chopin Network, you will be notified and can instantly download the sheet from Chopin Network.");
                cm.AddItem("&Clear list", new SmartItemClickEventHandler(mnuClearList_Click));                
				// The mouse position is relative to the clicked cell, so it is converted to screen
				// coordinates to open the menu at the cursor.
				cm.Show(((Xceed.Grid.Cell)sender).PointToScreen(new System.Drawing.Point(e.X, e.Y)));
			}
		}

		private void mnuClearList_Click(object sender, SmartItemClickEventArgs e)
		{
			// Only the displayed rows are removed; requests already posted are unaffected.
			this.gridSearch.DataRows.Clear();
		}

		private void mnuDownloadViaP2P_Click(object sender, SmartItemClickEventArgs e)
		{
			DownloadViaP2P();
		}

		private void mnuDownloadViaOfflineSharing_Click(object sender, SmartItemClickEventArgs e)
		{
			DownloadViaOfflineSharing();		
		}

		private void tlDownloadViaP2P_Click(object sender, SmartItemClickEventArgs e)
		{
			DownloadViaP2P();
		}

		private void tlDownloadViaOfflineSharing_Click(object sender, SmartItemClickEventArgs e)
		{
			DownloadViaOfflineSharing();
		}

		private void DownloadViaP2P()
		{
		}

		private void DownloadViaOfflineSharing()
		{
			// With no rows selected, nothing is posted and the info form is not shown.
			if (this.gridSearch.SelectedRows.Count > 0)
			{
				foreach (Xceed.Grid.DataRow row in this.gridSearch.SelectedRows)
				{
					// Orange marks a requested row, but this method does not check it, so
					// selecting an orange row again posts another request for it.
					row.ForeColor = Color.Orange;
					// Row.Tag must hold a SheetWrapper put there when the row was filled, or this
					// cast throws.
					Common.SheetWrapper sheet = (Common.SheetWrapper)row.Tag;
					Common.SheetRequest request = new Common.SheetRequest(sheet, Business.Global.Identity.Guid);
					Business.App.PostSheetRequest(request);
				}

				// Show a message box if needed.
				if (Business.Global.Settings.ShowSheetRequestInfoForm)
				{
					// The using block disposes the form once the modal dialog returns.
					using (Forms.SheetRequestInfoForm frm = new Forms.SheetRequestInfoForm())
					{
						frm.ShowDialog();
					}
				}
			}
		}

		/// <summary>
		/// A double-click requests every selected row, not only the row that was clicked.
		/// </summary>
		private void cell_DoubleClick(object sender, EventArgs e)
		{
			DownloadViaOfflineSharing();
		}

		#endregion
	}
}
