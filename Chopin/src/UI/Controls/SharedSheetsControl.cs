/*
 * Shows the library's sheets in a grid under a toolbar, with a drop-down to filter by all, shared
 * or unshared sheets, and buttons to share or unshare every sheet. Load creates the grid,
 * subscribes to the library's sheet events, then clicks the first filter item. Every full reload
 * goes through the click handler of the selected filter item, and Refresh reuses that path.
 * Library events change single rows according to the filter's current text instead of reloading.
 * ChangeSkin and the filter handlers use the grid, so they must run after Load.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using Xceed.SmartUI;
using Xceed.SmartUI.Controls.ToolBar;
using Xceed.SmartUI.UIStyle;

using Chopin.Business;
using static Chopin.Business.Global;
using Chopin.Business.Utility;

namespace Chopin.UI.Controls
{
    public class SharedSheetsControl : SkinnedControl
    {
        #region Class variables
            private SmartToolBar toolbarTop;
            /// <summary>
            /// The selected item's text is compared to literal strings in Library_SheetManipulated,
            /// so renaming an item here would silently stop rows being added for that filter.
            /// </summary>
            private ComboBoxTool ddlShow;
            private Tool tlShareAll;
            private Tool tlUnshareAll;
            private System.ComponentModel.IContainer components;
            private SeparatorTool separatorTool1;
            private SeparatorTool separatorTool2;
            private ComboBoxItem itemAllSheets;
            private ComboBoxItem itemSharedSheets;
            private ComboBoxItem itemUnsharedSheets;
            private Panel pnlSheets;
            /// <summary>
            /// Not created in InitializeComponent but in the Load handler, so it stays null until
            /// the control is loaded.
            /// </summary>
            private GridSheetsControl gridSheets;
        #endregion

        #region Constructor
            /// <summary>
            /// Constructor of class SharedSheetsControl
            /// </summary>
            public SharedSheetsControl()
            {
                InitializeComponent();
            }
        #endregion

        #region Dispose
            /// <summary>
            /// Clean up any resources being used.
            /// </summary>
            protected override void Dispose(bool disposing)
            {
                // The toolbar was built with this container, so disposing the container also
                // releases the toolbar.
                if (disposing && (components != null))
                {
                    components.Dispose();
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
                this.components = new System.ComponentModel.Container();
                System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(SharedSheetsControl));
                this.toolbarTop = new Xceed.SmartUI.Controls.ToolBar.SmartToolBar(this.components);
                this.ddlShow = new Xceed.SmartUI.Controls.ToolBar.ComboBoxTool("Show");
                this.itemAllSheets = new Xceed.SmartUI.Controls.ToolBar.ComboBoxItem("All Sheets");
                this.itemSharedSheets = new Xceed.SmartUI.Controls.ToolBar.ComboBoxItem("Shared Sheets");
                this.itemUnsharedSheets = new Xceed.SmartUI.Controls.ToolBar.ComboBoxItem("Unshared Sheets");
                this.separatorTool1 = new Xceed.SmartUI.Controls.ToolBar.SeparatorTool();
                this.tlShareAll = new Xceed.SmartUI.Controls.ToolBar.Tool("&Share All");
                this.tlUnshareAll = new Xceed.SmartUI.Controls.ToolBar.Tool("&Unshare All");
                this.separatorTool2 = new Xceed.SmartUI.Controls.ToolBar.SeparatorTool();
                this.pnlSheets = new System.Windows.Forms.Panel();
                ((System.ComponentModel.ISupportInitialize)(this.toolbarTop)).BeginInit();
                this.SuspendLayout();
                // 
                // toolbarTop
                // 
                this.toolbarTop.Items.AddRange(new object[] {
                                                                this.ddlShow,
                                                                this.separatorTool1,
                                                                this.tlShareAll,
                                                                this.tlUnshareAll,
                                                                this.separatorTool2});
                this.toolbarTop.Location = new System.Drawing.Point(0, 0);
                this.toolbarTop.Name = "toolbarTop";
                this.toolbarTop.Size = new System.Drawing.Size(696, 26);
                this.toolbarTop.TabIndex = 0;
                this.toolbarTop.Text = "toolbarTop";
                // 
                // ddlShow
                // 
                this.ddlShow.Items.AddRange(new object[] {
                                                                 this.itemAllSheets,
                                                                 this.itemSharedSheets,
                                                                 this.itemUnsharedSheets});
                this.ddlShow.Text = "Show";
                this.ddlShow.ToolTipText = "Filter list of sheets by shared, unshared or all sheets.";
                // 
                // itemAllSheets
                // 
                this.itemAllSheets.Text = "All Sheets";
                this.itemAllSheets.Click += new Xceed.SmartUI.SmartItemClickEventHandler(itemAllSheets_Click);
                // 
                // itemSharedSheets
                // 
                this.itemSharedSheets.Text = "Shared Sheets";
                this.itemSharedSheets.Click += new Xceed.SmartUI.SmartItemClickEventHandler(itemSharedSheets_Click);
                // 
                // itemUnsharedSheets
                // 
                this.itemUnsharedSheets.Text = "Unshared Sheets";
                this.itemUnsharedSheets.Click += new Xceed.SmartUI.SmartItemClickEventHandler(itemUnsharedSheets_Click);
                // 
                // tlShareAll
                // 
                this.tlShareAll.Image = ((System.Drawing.Image)(resources.GetObject("tlShareAll.Image")));
                this.tlShareAll.Text = "&Share All";
                this.tlShareAll.ToolTipText = "Share all the sheets in the library.";
                this.tlShareAll.Click += new Xceed.SmartUI.SmartItemClickEventHandler(tlShareAll_Click);
                // 
                // tlUnshareAll
                // 
                this.tlUnshareAll.Image = ((System.Drawing.Image)(resources.GetObject("tlUnshareAll.Image")));
                this.tlUnshareAll.Text = "&Unshare All";
                this.tlUnshareAll.ToolTipText = "Unshare all the sheets in the library.";
                this.tlUnshareAll.Click += new Xceed.SmartUI.SmartItemClickEventHandler(tlUnshareAll_Click);
                //
                // pnlSheets
                //
                this.pnlSheets.Dock = System.Windows.Forms.DockStyle.Fill;
                this.pnlSheets.Location = new System.Drawing.Point(0, 26);
                this.pnlSheets.Name = "pnlSheets";
                this.pnlSheets.Size = new System.Drawing.Size(696, 470);
                this.pnlSheets.TabIndex = 1;
                this.Controls.Add(this.pnlSheets);
                this.Controls.Add(toolbarTop);
                this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(178)));
                this.Name = "SharedSheetsControl";
                this.Size = new System.Drawing.Size(696, 496);
                this.Load += new System.EventHandler(SharedSheetsControl_Load);
                ((System.ComponentModel.ISupportInitialize)(this.toolbarTop)).EndInit();
                this.ResumeLayout(false);

            }
        #endregion

        #region Events
            /// <summary>
            /// Loads the user control.
            /// </summary>
            /// <param name="sender">Sender of the event</param>
            /// <param name="e">Event sent</param>
            private void SharedSheetsControl_Load(object sender, EventArgs e)
            {
                // Initialize grid
                gridSheets = new GridSheetsControl();
                // The panel fills the area below the toolbar, and the grid fills the panel.
                gridSheets.Dock = DockStyle.Fill;
                // The grid is placed before the first filter item is clicked, because that click
                // populates it.
                pnlSheets.Controls.Add(gridSheets);

                // Subscribe to library events
                Library.SheetManipulated += new SheetManipulatedEventHandler(Library_SheetManipulated);

                // Show all sheets
                ddlShow.Items[0].DoClick();
            }

            /// <summary>
            /// Changes the skin of the control.
            /// </summary>
            /// <param name="style">New skin of the control</param>
            public override void ChangeSkin(UIStyle style)
            {
                // Only Office2000 is passed to the toolbar; any other style falls back to
                // Office2003, while the grid still receives the requested style.
                if (style == UIStyle.Office2000)
                    toolbarTop.UIStyle = style;
                else
                    toolbarTop.UIStyle = UIStyle.Office2003;

                // Throws if called before Load, since the grid does not exist until then.
                gridSheets.ChangeSkin(style);
            }

            /// <summary>
            /// Shares all the sheets in the library.
            /// </summary>
            /// <param name="sender">Sender of the event</param>
            /// <param name="e">Event sent</param>
            private void tlShareAll_Click(object sender, Xceed.SmartUI.SmartItemClickEventArgs e)
            {
                // Share sheets
                Library.ShareAllSheets();
                // The grid rows are updated in place to match the library, and the filtered list
                // is then rebuilt by Refresh.
                gridSheets.ShareAllSheets();

                // Update statistics
                MainPage.explorerBar.Items[2].Items[1].Text = "Shared Sheets: " + Library.SharedSheetsCount;
                // Re-runs the selected filter: for example, with "Unshared Sheets" selected, the
                // list becomes empty once every sheet is shared.
                Refresh();
            }

            /// <summary>
            /// Unshares all the sheets in the library.
            /// </summary>
            /// <param name="sender">Sender of the event</param>
            /// <param name="e">Event sent</param>
            private void tlUnshareAll_Click(object sender, Xceed.SmartUI.SmartItemClickEventArgs e)
            {
                // Nothing changes unless the user answers Yes.
                if (QuestionMessageBox.Show("It is highly recommended to share as many as sheets you have in your library to improve Chopin Network."
                    + " This way not only other users, you will also find any sheets faster and easier. Users who share sheets have also higher priority in downloads and queues."
                    + "\n\nAre you sure you want to unshare all your sheets?", "Confirmation") == DialogResult.Yes)
                {
                    // Unshare sheets
                    Library.UnshareAllSheets();
                    // Marks the rows unshared to match the library before the filtered list is
                    // rebuilt.
                    gridSheets.UnshareAllSheets();

                    // Update statistics
                    MainPage.explorerBar.Items[2].Items[1].Text = "Shared Sheets: 0";
                    // The label was set to 0 directly above instead of reading the count, and this
                    // call rebuilds the list for the current filter.
                    Refresh();
                }
            }

            /// <summary>
            /// Shows all the sheets.
            /// </summary>
            /// <param name="sender">Sender of the event</param>
            /// <param name="e">Event sent</param>
            private void itemAllSheets_Click(object sender, Xceed.SmartUI.SmartItemClickEventArgs e)
            {
                // Each filter item hands its own library collection to the grid, which replaces
                // the listed rows with it.
                gridSheets.PopulateSheets(Library.Sheets);
            }

            /// <summary>
            /// Shows only shared sheets.
            /// </summary>
            /// <param name="sender">Sender of the event</param>
            /// <param name="e">Event sent</param>
            private void itemSharedSheets_Click(object sender, Xceed.SmartUI.SmartItemClickEventArgs e)
            {
                gridSheets.PopulateSheets(Library.SharedSheets);
            }

            /// <summary>
            /// Shows only unshared sheets.
            /// </summary>
            /// <param name="sender">Sender of the event</param>
            /// <param name="e">Event sent</param>
            private void itemUnsharedSheets_Click(object sender, Xceed.SmartUI.SmartItemClickEventArgs e)
            {
                gridSheets.PopulateSheets(Library.UnsharedSheets);
            }

            /// <summary>
            /// Refreshes the control.
            /// </summary>
            public override void Refresh()
            {
                // Populate list of sheets
                ddlShow.SelectedItem.DoClick();
            }

            /// <summary>
            /// Updates sheets in the grid on library manipulation event.
            /// </summary>
            /// <param name="source">Source of the event</param>
            /// <param name="args">Arguments of the event</param>
            private void Library_SheetManipulated(object source, SheetManipulatedEventArgs args)
            {
                // Rows change one at a time here, so the list keeps the current filter without a
                // full reload.
                switch (args.Action)
                {
                    case SheetAction.Added:
                        // A new sheet gets a row only if the current filter would include it: a
                        // shared sheet appears under "All Sheets" or "Shared Sheets", an unshared
                        // one under "All Sheets" or "Unshared Sheets".
                        if (args.Sheet.IsShared)
                        {
                            // These strings must match the item texts set in InitializeComponent
                            // exactly.
                            if (ddlShow.SelectedItem.Text == "All Sheets" || ddlShow.SelectedItem.Text == "Shared Sheets")
                                gridSheets.AddNewRow(args.Sheet);
                        }
                        else
                        {
                            if (ddlShow.SelectedItem.Text == "All Sheets" || ddlShow.SelectedItem.Text == "Unshared Sheets")
                                gridSheets.AddNewRow(args.Sheet);
                        }
                        break;

                    // Updates the sheet's row whatever the filter, so a sheet whose sharing
                    // changes stays listed under the old filter until the next Refresh.
                    case SheetAction.Updated:
                        gridSheets.UpdateRow(args.Sheet);
                        break;

                    // The removed sheet's row is cleared from the grid, and no reload is done.
                    case SheetAction.Removed:
                        // Drops the row of the removed sheet, whose row in the library is now
                        // detached.
                        gridSheets.CleanGrid();
                        break;
                }
            }
        #endregion
    }
}
