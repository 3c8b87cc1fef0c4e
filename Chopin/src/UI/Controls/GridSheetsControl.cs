/*
 * A user control that lists music sheets in a grid and lets the user open, print, remove, locate,
 * e-mail and share them, or add new ones through dialog forms. Each grid row keeps its SheetsRow
 * in Tag: FillRow writes the cells and the Tag, and every handler reads the sheet back from there.
 * PopulateSheets replaces all rows, AddNewRow and UpdateRow find an existing row by FileHash, and
 * CleanGrid drops rows whose sheet has left its table. The Load handler must run before any row is
 * filled, because it loads the note image and adds the image column that FillRow writes as cell 6.
 * File actions build the path as LibraryFolder plus FileName and show SheetNotFoundError when that
 * file is missing.
 */
namespace Chopin.UI.Controls
{
    using System;
    using System.Windows.Forms;
    using System.Text;
    using System.IO;
    using System.Collections;
    using System.Drawing;
    using System.ComponentModel;
    using System.Data;
    using Xceed.SmartUI;
    using Xceed.SmartUI.UIStyle;
    using Xceed.Grid;
    using Xceed.Grid.Editors;
    using Chopin.Common;
    using Chopin.UI.Forms;
    using SheetsRow = Chopin.Common.dsLibrary.SheetsRow;
    using ArtistsRow = Chopin.Common.dsLibrary.ArtistsRow;

    /// <summary>
    /// Derives from SkinnedControl, which lets ChangeSkin restyle the grid. The designer builds six
    /// columns, and a seventh is added at load time.
    /// </summary>
    public class GridSheetsControl : SkinnedControl
    {
        private Xceed.Grid.GridControl gridSheets;
        private Xceed.Grid.Column colTitle;
        private Xceed.Grid.Column colArtist;
        private Xceed.Grid.Column colFileName;
        private Xceed.Grid.Column colFileSize;
        private Xceed.Grid.Column colDateAdded;
        private Xceed.Grid.Column colShared;
        private Xceed.Grid.DataRow dataRowTemplate1;
        private Xceed.Grid.DataCell celldataRowTemplate1column2;
        private Xceed.Grid.DataCell celldataRowTemplate1column3;
        private Xceed.Grid.DataCell celldataRowTemplate1column4;
        private Xceed.Grid.DataCell celldataRowTemplate1column5;
        private Xceed.Grid.DataCell celldataRowTemplate1column1;
        private Xceed.Grid.DataCell celldataRowTemplate1column11;
        private Xceed.Grid.VisualGridElementStyle dataRowStyle1;
        private Xceed.Grid.ColumnManagerRow columnManagerRow1;
        private Xceed.Grid.ColumnManagerCell cellcolumnManagerRow1column2;
        private Xceed.Grid.ColumnManagerCell cellcolumnManagerRow1column3;
        private Xceed.Grid.ColumnManagerCell cellcolumnManagerRow1column4;
        private Xceed.Grid.ColumnManagerCell cellcolumnManagerRow1column5;
        private Xceed.Grid.ColumnManagerCell cellcolumnManagerRow1column1;
        private Xceed.Grid.ColumnManagerCell cellcolumnManagerRow1column11;
        /// <summary>
        /// Loaded in the Load handler and written into every row's image cell by FillRow; it stays
        /// null until Load has run.
        /// </summary>
        private System.Drawing.Image noteImage = null;
        /// <summary>
        /// One tooltip serves the whole grid. cell_MouseEnter replaces its text for each row the
        /// pointer enters.
        /// </summary>
        private System.Windows.Forms.ToolTip toolTip;
        private System.ComponentModel.IContainer components;

        public GridSheetsControl()
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();

            // The delay is read here and again on every cell_MouseEnter, so a changed setting
            // takes effect without recreating the control.
            toolTip.AutomaticDelay = Business.Global.Settings.TooltipTiming;
            toolTip.ReshowDelay = 300;
        }

        /// <summary>
        /// Disposing the components container also disposes the tooltip, which was created with
        /// that container.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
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
            this.gridSheets = new Xceed.Grid.GridControl();
            this.colTitle = new Xceed.Grid.Column();
            this.colArtist = new Xceed.Grid.Column();
            this.colFileName = new Xceed.Grid.Column();
            this.colFileSize = new Xceed.Grid.Column();
            this.colDateAdded = new Xceed.Grid.Column();
            this.colShared = new Xceed.Grid.Column();
            this.dataRowTemplate1 = new Xceed.Grid.DataRow();
            this.celldataRowTemplate1column2 = new Xceed.Grid.DataCell();
            this.celldataRowTemplate1column3 = new Xceed.Grid.DataCell();
            this.celldataRowTemplate1column4 = new Xceed.Grid.DataCell();
            this.celldataRowTemplate1column5 = new Xceed.Grid.DataCell();
            this.celldataRowTemplate1column1 = new Xceed.Grid.DataCell();
            this.celldataRowTemplate1column11 = new Xceed.Grid.DataCell();
            this.dataRowStyle1 = new Xceed.Grid.VisualGridElementStyle();
            this.columnManagerRow1 = new Xceed.Grid.ColumnManagerRow();
            this.cellcolumnManagerRow1column2 = new Xceed.Grid.ColumnManagerCell();
            this.cellcolumnManagerRow1column3 = new Xceed.Grid.ColumnManagerCell();
            this.cellcolumnManagerRow1column4 = new Xceed.Grid.ColumnManagerCell();
            this.cellcolumnManagerRow1column5 = new Xceed.Grid.ColumnManagerCell();
            this.cellcolumnManagerRow1column1 = new Xceed.Grid.ColumnManagerCell();
            this.cellcolumnManagerRow1column11 = new Xceed.Grid.ColumnManagerCell();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.gridSheets)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataRowTemplate1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.columnManagerRow1)).BeginInit();
            this.SuspendLayout();
            // 
            // gridSheets
            // 
            this.gridSheets.AllowCellNavigation = true;
            this.gridSheets.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.gridSheets.Columns.Add(this.colTitle);
            this.gridSheets.Columns.Add(this.colArtist);
            this.gridSheets.Columns.Add(this.colFileName);
            this.gridSheets.Columns.Add(this.colFileSize);
            this.gridSheets.Columns.Add(this.colDateAdded);
            this.gridSheets.Columns.Add(this.colShared);
            this.gridSheets.DataRowTemplate = this.dataRowTemplate1;
            this.gridSheets.DataRowTemplateStyles.Add(this.dataRowStyle1);
            this.gridSheets.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridSheets.FixedHeaderRows.Add(this.columnManagerRow1);
            this.gridSheets.GridLineBackColor = System.Drawing.Color.Gainsboro;
            this.gridSheets.GridLineColor = System.Drawing.Color.Gainsboro;
            this.gridSheets.GridLineStyle = System.Drawing.Drawing2D.DashStyle.Solid;
            this.gridSheets.Location = new System.Drawing.Point(0, 0);
            this.gridSheets.Name = "gridSheets";
            this.gridSheets.ReadOnly = true;
            this.gridSheets.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
            this.gridSheets.ShowFocusRectangle = false;
            this.gridSheets.ShowTreeLines = true;
            this.gridSheets.SideMargin.Visible = false;
            this.gridSheets.SideMargin.Width = 17;
            this.gridSheets.SingleClickEdit = true;
            this.gridSheets.Size = new System.Drawing.Size(672, 568);
            this.gridSheets.SortedColumns.AddRange(new Xceed.Grid.Column[] {
                                                                               this.colTitle});
            this.gridSheets.TabIndex = 10;
            this.gridSheets.Title = "Sheet";
            this.gridSheets.UIStyle = Xceed.UI.UIStyle.Default;
            // 
            // colTitle
            // 
            this.colTitle.SortDirection = Xceed.Grid.SortDirection.Ascending;
            this.colTitle.VisibleIndex = 1;
            this.colTitle.Width = 198;
            this.colTitle.Initialize("Title", typeof(string));
            // 
            // colArtist
            // 
            this.colArtist.SortDirection = Xceed.Grid.SortDirection.None;
            this.colArtist.VisibleIndex = 2;
            this.colArtist.Width = 138;
            this.colArtist.Initialize("Artist", typeof(string));
            // 
            // colFileName
            // 
            this.colFileName.SortDirection = Xceed.Grid.SortDirection.None;
            this.colFileName.VisibleIndex = 3;
            this.colFileName.Initialize("File Name", typeof(string));
            // 
            // colFileSize
            // 
            this.colFileSize.FormatSpecifier = "N0";
            this.colFileSize.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
            this.colFileSize.SortDirection = Xceed.Grid.SortDirection.None;
            this.colFileSize.VisibleIndex = 4;
            this.colFileSize.Initialize("File Size", typeof(string));
            // 
            // colDateAdded
            // 
            this.colDateAdded.FormatSpecifier = "m";
            this.colDateAdded.VisibleIndex = 5;
            this.colDateAdded.Initialize("Date Added", typeof(System.DateTime));
            // 
            // colShared
            // 
            this.colShared.VisibleIndex = 0;
            this.colShared.Width = 24;
            this.colShared.Initialize("Shared", typeof(bool));
            // 
            // dataRowTemplate1
            // 
            this.dataRowTemplate1.Cells.Add(this.celldataRowTemplate1column2);
            this.dataRowTemplate1.Cells.Add(this.celldataRowTemplate1column3);
            this.dataRowTemplate1.Cells.Add(this.celldataRowTemplate1column4);
            this.dataRowTemplate1.Cells.Add(this.celldataRowTemplate1column5);
            this.dataRowTemplate1.Cells.Add(this.celldataRowTemplate1column1);
            this.dataRowTemplate1.Cells.Add(this.celldataRowTemplate1column11);
            this.celldataRowTemplate1column2.Initialize("Title");
            this.celldataRowTemplate1column3.Initialize("Artist");
            this.celldataRowTemplate1column4.Initialize("File Name");
            this.celldataRowTemplate1column5.Initialize("File Size");
            this.celldataRowTemplate1column1.Initialize("Date Added");
            this.celldataRowTemplate1column11.EditLeft += new Xceed.Grid.EditLeftEventHandler(this.gridSheets_EditLeft);
            this.celldataRowTemplate1column11.Initialize("Shared");
            // 
            // columnManagerRow1
            // 
            this.columnManagerRow1.Cells.Add(this.cellcolumnManagerRow1column2);
            this.columnManagerRow1.Cells.Add(this.cellcolumnManagerRow1column3);
            this.columnManagerRow1.Cells.Add(this.cellcolumnManagerRow1column4);
            this.columnManagerRow1.Cells.Add(this.cellcolumnManagerRow1column5);
            this.columnManagerRow1.Cells.Add(this.cellcolumnManagerRow1column1);
            this.columnManagerRow1.Cells.Add(this.cellcolumnManagerRow1column11);
            this.cellcolumnManagerRow1column2.Initialize("Title");
            this.cellcolumnManagerRow1column3.Initialize("Artist");
            this.cellcolumnManagerRow1column4.Initialize("File Name");
            this.cellcolumnManagerRow1column5.Initialize("File Size");
            this.cellcolumnManagerRow1column1.Initialize("Date Added");
            this.cellcolumnManagerRow1column11.Initialize("Shared");
            // 
            // GridSheetsControl
            // 
            this.Controls.Add(this.gridSheets);
            this.Name = "GridSheetsControl";
            this.Size = new System.Drawing.Size(672, 568);
            this.Load += new System.EventHandler(this.GridSheetsControl_Load);
            ((System.ComponentModel.ISupportInitialize)(this.gridSheets)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataRowTemplate1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.columnManagerRow1)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// Finishes the grid setup that the designer cannot express: the image column, the editable
        /// Shared cell, the grid context menu and the per-cell handlers.
        /// </summary>
        private void GridSheetsControl_Load(object sender, System.EventArgs e)
        {
            // Icons in the first cell
            this.noteImage = Business.App.GetImageFromAssembly("note.png");
            // Because this column is created here, it is added after the six designer columns,
            // which is why FillRow writes the image as cell index 6.
            Xceed.Grid.Column imageColumn = 
                new Xceed.Grid.Column("Image", typeof(System.Drawing.Image));
            imageColumn.VisibleIndex = 0;
            imageColumn.CellViewer = new Xceed.Grid.Editors.GridImageBox();
            imageColumn.Width = 16;
            imageColumn.Title = "";            
            this.gridSheets.Columns.Add(imageColumn);

            // The Shared column is only 24 pixels wide, so its header text is blanked, as is the
            // image column's.
            this.colShared.Title = "";
            this.gridSheets.MouseUp += 
                new System.Windows.Forms.MouseEventHandler(this.gridSheets_MouseUp);
            this.gridSheets.DataRowTemplate.Height = 20;
            // The grid as a whole is ReadOnly. Only the Shared cell is opened for editing, so its
            // checkbox can be toggled; leaving that edit runs gridSheets_EditLeft, which saves the
            // value.
            this.gridSheets.DataRowTemplate.Cells["Shared"].ReadOnly = false;
            this.gridSheets.DataRowTemplate.VerticalAlignment =
                Xceed.Grid.VerticalAlignment.Center;

            // Wire events
            foreach (Xceed.Grid.DataCell c in gridSheets.DataRowTemplate.Cells)
            {
                // The handlers are attached to the template's cells, from which later data rows
                // are made, so each row reacts to hover, right-click, double-click and keys.
                c.MouseEnter += new System.EventHandler(this.cell_MouseEnter);
                c.MouseUp += new System.Windows.Forms.MouseEventHandler(this.cell_MouseUp);
                c.DoubleClick += new System.EventHandler(this.cell_DoubleClick);
                c.KeyUp +=new System.Windows.Forms.KeyEventHandler(this.cell_KeyUp); 
            }
        }

        /// <summary>
        /// Fills the grid with given music sheets.
        /// </summary>
        public void PopulateSheets(dsLibrary.SheetsRow[] sheets)
        {
            // Every existing row is dropped first, so an empty array leaves the grid empty.
            gridSheets.DataRows.Clear();
            foreach (dsLibrary.SheetsRow sheetsRow in sheets)
            {
                Xceed.Grid.DataRow row = this.gridSheets.DataRows.AddNew();
                this.FillRow(row, sheetsRow);
                row.EndEdit();
            }
        } // PopulateSheets

        private void cell_DoubleClick(object sender, System.EventArgs e)
        {
            // Open the sheet
            this.ViewSheet();            
        } // cell_DoubleClick

        /// <summary>
        /// Opens a viewer window for each selected sheet whose file exists. A missing file shows an
        /// error for that sheet only, so two missing files out of three give two messages and one
        /// viewer.
        /// </summary>
        private void ViewSheet()
        {            
            // With more than one row selected the user can cancel. Answering yes opens one viewer
            // per selected sheet. A single selection opens without asking.
            // The selection is copied before the question: under Mono, disabling the form for the
            // dialog refreshes the pages, which refills the grid and clears the selection.
            ArrayList rows = new ArrayList(gridSheets.SelectedRows);
            // Because of the short-circuit, the question is asked only when more than one row is
            // selected.
            if (rows.Count > 1 && Business.Utility.QuestionMessageBox.Show("Do you want to open all the selected sheets together?") == DialogResult.No)
            {
                return;
            }
            dsLibrary.SheetsRow sheet;
            foreach (Xceed.Grid.DataRow row in rows)
            {
                sheet = (dsLibrary.SheetsRow) row.Tag;
                // Rows with no sheet in Tag are skipped silently.
                if (sheet != null)
                {
                    // The path is plain concatenation, so it only resolves when LibraryFolder ends
                    // in a separator: folder "C:\Sheets\" and file "a.pdf" give "C:\Sheets\a.pdf".
                    if (System.IO.File.Exists(Business.Global.Settings.LibraryFolder + sheet.FileName))
                    {
                        new SheetViewerForm(sheet).Show();
                    }
                    else
                    {
                        Business.Utility.ErrorMessageBox.Show(SheetNotFoundError);
                    }                    
                }
            }
        }

        /// <summary>
        /// Builds the tooltip for the row under the pointer. The text is set on the grid control
        /// rather than on the cell, so it is replaced each time the pointer enters a new cell.
        /// </summary>
        private void cell_MouseEnter(object sender, System.EventArgs e)
        {
            // Update tooltip delay values
            toolTip.AutomaticDelay = Business.Global.Settings.TooltipTiming;
            if (Business.Global.Settings.EnableTooltips)
            {
                // The sender is the entered cell; its parent row's Tag holds the sheet that
                // FillRow stored.
                SheetsRow sheet = (SheetsRow) ((Xceed.Grid.DataRow) ((Xceed.Grid.DataCell) sender).ParentRow).Tag;
                
                if (sheet != null)
                {
                    System.Text.StringBuilder tooltip = new System.Text.StringBuilder();
                    if (System.IO.File.Exists(Business.Global.Settings.LibraryFolder + sheet.FileName))
                    {
                        tooltip.Append("Title: " + sheet.Title);
                        // The artist name comes from the parent row reached through the
                        // ArtistsSheets relation, as in FillRow.
                        tooltip.Append("\nArtist: " + ((ArtistsRow) sheet.GetParentRow("ArtistsSheets")).Name);
                        // The stored instrument, type and genre values are turned into display
                        // names by looking them up in their named lists.
                        tooltip.Append("\nInstrument: " + NameValueType.GetNameValueType(sheet.Instrument, "Instruments").Name);
                        tooltip.Append("\nType: " + NameValueType.GetNameValueType(sheet.Type, "SheetTypes").Name);
                        tooltip.Append("\nGenre: " + NameValueType.GetNameValueType(sheet.Genre, "Genres").Name);
                        tooltip.Append("\nShared: " + (sheet.IsShared ? "Yes" : "No"));
                        tooltip.Append("\n\nFile Name: " + sheet.FileName);
                        tooltip.Append(String.Format("\nFile Length: {0} ", Business.Utility.FileSizeUtility.GetFileSizeString(sheet.FileLength)));
                        tooltip.Append("\nDate Added: " + sheet.DateAdded.ToLongDateString());
                        toolTip.SetToolTip(gridSheets, tooltip.ToString());
                    }
                    else
                    {
                        // A missing file replaces the whole tooltip with the not-found message.
                        toolTip.SetToolTip(gridSheets, SheetNotFoundError);
                    }
                }
            }
        }

        /// <summary>
        /// Attached only to the Shared template cell. It copies the checkbox value back into the
        /// sheet and saves the sheet through the library.
        /// </summary>
        private void gridSheets_EditLeft(object sender, Xceed.Grid.EditLeftEventArgs e)
        {
            Xceed.Grid.DataRow row = (Xceed.Grid.DataRow) ((Xceed.Grid.DataCell) sender).ParentRow;
            SheetsRow sheet = (SheetsRow) row.Tag;
            sheet.IsShared = Convert.ToBoolean(((DataCell) sender).Value);
            Business.Global.Library.UpdateSheet(sheet);
        }

        private SheetsRow GetSelectedSheet()
        {
            // Returns the sheet of the row at index 0 of SelectedRows, or null when nothing is
            // selected.
            return gridSheets.SelectedRows.Count > 0 ? (dsLibrary.SheetsRow)((Xceed.Grid.DataRow)this.gridSheets.SelectedRows[0]).Tag : null;            
        } // GetSelectedSheet

        #region Event Handlers
        /// <summary>
        /// A right-click on the grid itself offers only the add-sheet entries, because no
        /// particular row applies.
        /// </summary>
        private void gridSheets_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            // Show context menu if right mouse button were clicked
            if (e.Button == MouseButtons.Right)
            {
                Business.Utility.ContextMenu menu = new Business.Utility.ContextMenu();
                menu.AddPopup("&Add new sheet...", "note_add.png");
                // The last argument, Items[0], nests each add entry under the popup added just
                // above.
                menu.AddItem("From &PDF...", new SmartItemClickEventHandler(mnuAddSheetPDF_Click), "pdf.png", menu.Items[0]);
                menu.AddItem("From &Image(s)...", new SmartItemClickEventHandler(mnuAddSheetImage_Click), "photo_portrait.png", menu.Items[0]);
                menu.AddItem("From &Scanner...", new SmartItemClickEventHandler(mnuAddSheetScanner_Click), "", menu.Items[0]);
                menu.AddItem("From &Folder...", new SmartItemClickEventHandler(mnuAddSheetFolder_Click), "", menu.Items[0]);
                menu.Show(((Control) sender).PointToScreen(new Point(e.X, e.Y)));
            }         
        }

        /// <summary>
        /// A right-click on a row offers the per-sheet actions for the current selection.
        /// </summary>
        private void cell_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            // Show context menu if right mouse button were clicked
            if (e.Button == MouseButtons.Right)
            {
                Business.Utility.ContextMenu menu = new Business.Utility.ContextMenu();
                menu.AddItem("&Edit/View...", new SmartItemClickEventHandler(mnuView_Click), "note_view.png", true);
                menu.AddItem("&Print...", new SmartItemClickEventHandler(mnuPrint_Click), "printer2.png");
                menu.AddItem("&Remove from library", new SmartItemClickEventHandler(this.mnuRemoveFromLibrary_Click), "delete2.png");
                menu.AddItem("&Delete from disk", new SmartItemClickEventHandler(this.mnuRemoveFromDisk_Click), "harddisk_delete.png");
                menu.AddItem("&Locate on disk", new SmartItemClickEventHandler(this.mnuLocate_Click), "cd_into.png");
                menu.AddItem("&Send by E-Mail", new SmartItemClickEventHandler(this.mnuSendByEMail_Click));

                // Items 4 and 5 are Locate and Send by E-Mail, following the AddItem order above.
                // Both act only on SelectedRows[0], so they are disabled when several rows are
                // selected.
                if (gridSheets.SelectedRows.Count > 1)
                {
                    menu.Items[4].Enabled = false;
                    menu.Items[5].Enabled = false;
                }
                
                menu.Show(((VisualGridElement) sender).PointToScreen(new Point(e.X, e.Y)));
            }
        }
        #endregion

        public override void ChangeSkin(UIStyle style)
        {
            // The UltraBlue skin maps to the Office2003 grid style; every other skin gets
            // VisualStudio2005.
            if(style == UIStyle.UltraBlue)
            {
                gridSheets.UIStyle = Xceed.UI.UIStyle.Office2003;
            }
            else
            {
                gridSheets.UIStyle = Xceed.UI.UIStyle.VisualStudio2005;
            }
        }

        /// <summary>
        /// Writes only the grid's Shared cells. This loop does not change the SheetsRow objects in
        /// Tag or call the library.
        /// </summary>
        public void ShareAllSheets()
        {
            foreach (Xceed.Grid.DataRow row in this.gridSheets.DataRows)
            {
                row.Cells["Shared"].Value = true;
            }
        }

        public void UnshareAllSheets()
        {
            foreach (Xceed.Grid.DataRow row in this.gridSheets.DataRows)
            {
                row.Cells["Shared"].Value = false;
            }
        }

        /// <summary>
        /// Shared entry point for the context menu and outside callers. It checks the trial limits
        /// first, then shows the matching modal add form.
        /// </summary>
        public void AddSheet(SheetFileType type)
        {
            // Adding is blocked only when all three conditions hold. For example, with a capacity
            // of 50, an expired and unregistered copy holding 50 sheets is stopped, while one
            // holding 49 continues.
            if (Business.Registration.IsTrialExpired && !Business.Registration.IsRegistered && Business.Global.Library.Sheets.Length >= Business.Global.Library.TrialCapacity)
            {
                if (Business.Utility.QuestionMessageBox.Show("Library size is limited to 50 sheets in Chopin Free. If you are interested in using Chopin and wish to add more sheets in your library, you should upgrade to Chopin Full.\n\nDo you want to learn more about Chopin Full?", "Your library is full!") == DialogResult.Yes)
                {
                    Business.App.OpenUrl("http://www.sheet-project.example/Versions.aspx");
                }
                // After the upgrade question, whatever the answer, nothing is added.
                return;
            }

            switch (type)
            {
                    
                // PDF and Image share one form, which is told the type. An enum value not listed
                // here falls through the switch and does nothing.
                case SheetFileType.PDF:
                case SheetFileType.Image:
                    // The using block disposes the form once the modal ShowDialog returns.
                    using (AddSheetForm addSheetForm = new AddSheetForm(type))
                    {
                        addSheetForm.ShowDialog();
                    }
                    break;
                case SheetFileType.Scanner:                    
                    // Scanner input has its own gate: an expired, unregistered copy is refused
                    // whatever the library size.
                    if (Business.Registration.IsTrialExpired && !Business.Registration.IsRegistered)
                    {
                        if (Business.Utility.QuestionMessageBox.Show("Adding sheets from scanner is only available in Chopin Full.\n\nDo you want to learn more about Chopin Full?") == DialogResult.Yes)
                        {
                            Business.App.OpenUrl("http://www.sheet-project.example/Versions.aspx");
                        }
                        return;
                    }
                    using (AddSheetScannerForm addSheetScannerForm = new AddSheetScannerForm())
                    {
                        addSheetScannerForm.ShowDialog();
                    }
                    break;
                case SheetFileType.Folder:                    
                    using (AddSheetFolderForm addSheetFolderForm = new AddSheetFolderForm())
                    {
                        addSheetFolderForm.ShowDialog();
                    }
                    break;
            }
        }

        #region Context Menus Event Handlers
        /// <summary>
        /// Each add menu handler only forwards its file type to AddSheet, where the checks and
        /// forms live.
        /// </summary>
        private void mnuAddSheetImage_Click(object sender, Xceed.SmartUI.SmartItemClickEventArgs e)
        {
            this.AddSheet(SheetFileType.Image);
        }
        
        private void mnuAddSheetPDF_Click(object sender, Xceed.SmartUI.SmartItemClickEventArgs e)
        {
            this.AddSheet(SheetFileType.PDF);            
        }
        
        private void mnuAddSheetScanner_Click(object sender, Xceed.SmartUI.SmartItemClickEventArgs e)
        {
            this.AddSheet(SheetFileType.Scanner);
        }
        
        private void mnuAddSheetFolder_Click(object sender, Xceed.SmartUI.SmartItemClickEventArgs e)
        {
            this.AddSheet(SheetFileType.Folder);            
        }
        
        /// <summary>
        /// Acts on SelectedRows[0] only; the cell menu disables this entry when several rows are
        /// selected.
        /// </summary>
        private void mnuLocate_Click(object sender, Xceed.SmartUI.SmartItemClickEventArgs e)
        {
            SheetsRow sheet = ((Xceed.Grid.DataRow)this.gridSheets.SelectedRows[0]).Tag as SheetsRow;
            string filePath = Business.Global.Settings.LibraryFolder + sheet.FileName;
            if (System.IO.File.Exists(filePath))
            {
                System.Diagnostics.Process p = new System.Diagnostics.Process();
                // Explorer's "/select," switch opens the folder with the file highlighted. The
                // path is quoted so that spaces in it survive.
                p.StartInfo = new System.Diagnostics.ProcessStartInfo("explorer.exe", "/select,\"" + filePath + "\"");
                p.Start();
            }
            else
            {
                Business.Utility.ErrorMessageBox.Show(SheetNotFoundError);
            }
        }
        
        /// <summary>
        /// Prints each selected sheet that exists on disk, creating a new PDF component instance
        /// for each file.
        /// </summary>
        private void mnuPrint_Click(object sender, Xceed.SmartUI.SmartItemClickEventArgs e)
        {
            // The try wraps the whole loop, so the first exception stops the remaining rows and is
            // shown under "Print Error". A missing file only shows a message and moves on to the
            // next row.
            try
            {
                foreach (Xceed.Grid.DataRow row in gridSheets.SelectedRows)
                {
                    string filePath = Business.Global.Settings.LibraryFolder + (row.Tag as dsLibrary.SheetsRow).FileName;
                    if (System.IO.File.Exists(filePath))
                    {
                        ACPDFCREACTIVEX.PDFCreactiveXClass pdf = new ACPDFCREACTIVEX.PDFCreactiveXClass();
                        pdf.SetLicenseKey("Example Licensee", "YOUR_PDF_LICENSE_KEY");
                        pdf.Open(filePath, null);
                        pdf.Print("", 1);
                    }
                    else
                    {
                        Business.Utility.ErrorMessageBox.Show(SheetNotFoundError);
                    }
                }
            }
            catch (Exception ex)
            {
                Business.Utility.ErrorMessageBox.Show(ex.Message, "Print Error");
            }
        }
        
        /// <summary>
        /// Both menu entries share RemoveSheet; the flag decides whether the file is also deleted
        /// from disk.
        /// </summary>
        private void mnuRemoveFromDisk_Click(object sender, Xceed.SmartUI.SmartItemClickEventArgs e)
        {
            this.RemoveSheet(true);
        }
        
        private void mnuRemoveFromLibrary_Click(object sender, Xceed.SmartUI.SmartItemClickEventArgs e)
        {
            this.RemoveSheet(false);
        }

        /// <summary>
        /// Asks one confirmation for the whole selection, then asks the library to remove each
        /// sheet, deleting the file as well when removeFromDisk is true.
        /// </summary>
        private void RemoveSheet(bool removeFromDisk)
        {
            string fromArea = removeFromDisk ? "disk" : "library";
            string message = "Are you sure you want to remove selected sheet(s) from the " + fromArea + "?";
            // The selection is copied first. RemoveSheet on the library can change the grid while
            // the loop runs, for example through CleanGrid, and that would change SelectedRows
            // during enumeration; under Mono, disabling the form for the question refreshes the
            // pages, which refills the grid and clears the selection.
            ArrayList rows = new ArrayList(gridSheets.SelectedRows);
            if (Business.Utility.QuestionMessageBox.Show(message, "Confirmation") == DialogResult.Yes)
            {
                int removed = 0;
                // Each row has its own try, so one failure does not stop the rest: with three rows
                // where the second throws, the first and third are still removed.
                for (int i = 0; i < rows.Count; ++i)
                {
                    try
                    {
                        SheetsRow sheetRow = (rows[i] as Xceed.Grid.DataRow).Tag as SheetsRow;
                        Business.Global.Library.RemoveSheet(sheetRow, removeFromDisk);
                        removed++;
                    }
                    catch (Exception ex)
                    {
                        Business.Utility.ErrorMessageBox.Show(ex.Message, "Delete Error");
                    }
                }
                // The count leaves out the rows that failed above.
                Business.Utility.InformationMessageBox.Show(removed + " sheet(s) were removed from " + fromArea + " successfully.");                                
            }
        }
        
        /// <summary>
        /// Sends only the sheet in the row at index 0 of SelectedRows, matching the menu rule that
        /// disables this entry for multiple selections.
        /// </summary>
        private void mnuSendByEMail_Click(object sender, Xceed.SmartUI.SmartItemClickEventArgs e)
        {
            SheetsRow sheet = (dsLibrary.SheetsRow) ((Xceed.Grid.DataRow)this.gridSheets.SelectedRows[0]).Tag;
            string filePath = Business.Global.Settings.LibraryFolder + sheet.FileName;
            if (System.IO.File.Exists(filePath))
            {
                using (SendMailForm sendMailForm = new SendMailForm(sheet))
                {
                    sendMailForm.ShowDialog();
                }
            }
            else
            {
                Business.Utility.ErrorMessageBox.Show(SheetNotFoundError);
            }
        }
        
        private void mnuView_Click(object sender, Xceed.SmartUI.SmartItemClickEventArgs e)
        {
            this.ViewSheet();
        }

        #endregion

        #region Public Add/Remove Row Methods

        /// <summary>
        /// FileHash identifies a sheet in the grid, so adding a sheet that is already shown
        /// refreshes its row instead of adding a second one. FillRow's EndEdit commits the new row.
        /// </summary>
        public void AddNewRow(SheetsRow sheet)
        {
            Xceed.Grid.DataRow row = this.GetSheet(sheet.FileHash);
            if (row != null)
            {
                this.FillRow(row, sheet);
            }
            else
            {
                this.FillRow(gridSheets.DataRows.AddNew(), sheet); 
            }
        }

        /// <summary>
        /// A sheet that is not shown in the grid is ignored.
        /// </summary>
        public void UpdateRow(SheetsRow sheet)
        {
            Xceed.Grid.DataRow row = this.GetSheet(sheet.FileHash);
            if (row != null)
            {
                this.FillRow(row, sheet);
            }
        }

        /// <summary>
        /// Removes grid rows whose SheetsRow has been detached from its table, so the grid stays in
        /// step with the library after removals.
        /// </summary>
        public void CleanGrid()
        {
            for (int i = 0; i < this.gridSheets.DataRows.Count; i++)
            {
                SheetsRow sheet = this.gridSheets.DataRows[i].Tag as SheetsRow;
                if (sheet.RowState == DataRowState.Detached)
                {
                    this.gridSheets.DataRows[i].Remove();
                    // Removal shifts later rows down by one, so the index is stepped back to
                    // recheck the same position: with rows 0 to 2, removing row 1 moves the old
                    // row 2 to index 1, which is checked next.
                    i--;
                }
            }
        }

        /// <summary>
        /// Linear scan that returns the first row whose sheet has the given hash, or null when none
        /// matches.
        /// </summary>
        private Xceed.Grid.DataRow GetSheet(string fileHash)
        {
            foreach (Xceed.Grid.DataRow r in this.gridSheets.DataRows)
            {
                if (((dsLibrary.SheetsRow) r.Tag).FileHash == fileHash)
                {
                    return r;
                }
            }
            return null;
        }

        /// <summary>
        /// Cell indexes follow the order in which the columns were added: Title, Artist, File Name,
        /// File Size, Date Added and Shared from the designer, then the image column from Load.
        /// </summary>
        private void FillRow(Xceed.Grid.DataRow row, SheetsRow sheet)
        {
            row.Cells[0].Value = sheet.Title;
            row.Cells[1].Value = ((ArtistsRow) sheet.GetParentRow("ArtistsSheets")).Name;
            row.Cells[2].Value = sheet.FileName;
            row.Cells[3].Value = Business.Utility.FileSizeUtility.GetFileSizeString(sheet.FileLength);
            row.Cells[4].Value = sheet.DateAdded;
            row.Cells[5].Value = sheet.IsShared;
            row.Cells[6].Value = this.noteImage;
            // Every handler recovers the sheet from this Tag, so it must be set before the row is
            // used.
            row.Tag = sheet;
            row.EndEdit();            
        } 
        #endregion

        /// <summary>
        /// Delete removes from the library, Shift+Delete also deletes the file, Enter opens the
        /// selection, and Ctrl+A selects every row.
        /// </summary>
        private void cell_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Delete)
            {
                this.RemoveSheet(e.Shift);
            }
            else if (e.KeyCode == Keys.Enter)
            {
                this.ViewSheet();
            }
            else if (e.KeyCode == Keys.A && e.Control == true)
            {
                foreach (Xceed.Grid.DataRow r in this.gridSheets.DataRows)
                {
                    r.IsSelected = true;
                }                
            }                 
        }

        /// <summary>
        /// Builds the not-found message on each access. The view, tooltip, locate, print and e-mail
        /// paths all share it.
        /// </summary>
        private string SheetNotFoundError
        {
            get
            {
                System.Text.StringBuilder sb = new System.Text.StringBuilder();
                sb.Append("Sheet file was not found in My Sheets folder!\n");
                sb.Append("\nIt is highly recommended not to delete or move files stored in ");
                sb.Append("\nMy Sheets folder unless removing them from library first.");
                return sb.ToString();
            }
        }

        /// <summary>
        /// Write-only switch that shows or hides the Shared column, found by its name.
        /// </summary>
        public bool ShowSharedColumn
        {
            set
            {
                this.gridSheets.Columns["Shared"].Visible = value;
            }
        }
    } // GridSheetsControl
} // Chopin.UI.Controls
