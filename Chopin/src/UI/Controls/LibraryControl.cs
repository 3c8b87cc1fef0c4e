/*
 * A library browser: a category tree on the left (all sheets, by first title letter, by artist, by
 * genre) sits beside a toolbar and a sheets grid. Load creates the grid, subscribes to the global
 * library's SheetManipulated event, fills the tree with per-category counts and clicks the Library
 * node so all sheets show. Node clicks and the Find tool replace the grid's contents through
 * PopulateSheets, using the clicked node's Tag as the query key, and the add-sheet menu items pass
 * their source type to the grid. When the library reports a change, the grid is patched first and
 * then RefreshTree recounts the tree labels. The grid exists only after Load, so ChangeSkin,
 * Refresh and GridSheets need Load to have run.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using Xceed.Editors;
using Xceed.SmartUI;

using Chopin.Common;
using Chopin.Business;
using Xceed.SmartUI.Controls.TreeView;
using Xceed.SmartUI.UIStyle;
using Xceed.SmartUI.Controls.ToolBar;
using Xceed.SmartUI.Controls.MenuBar;

namespace Chopin.UI.Controls
{
	public class LibraryControl : Chopin.UI.Controls.SkinnedControl
	{
		private System.ComponentModel.IContainer components;
		private Xceed.Editors.WinPanel pnlLeft;
		private Xceed.SmartUI.Controls.TreeView.SmartTreeView treeCategories;
		private System.Windows.Forms.Splitter splitter1;
		private Xceed.SmartUI.Controls.ToolBar.SmartToolBar toolBar;
		private Xceed.SmartUI.Controls.ToolBar.SeparatorTool separatorTool1;
		private Xceed.SmartUI.Controls.ToolBar.Tool tlFind;
		private Xceed.Editors.WinPanel pnlSheets;
		private Xceed.SmartUI.Controls.TreeView.Node nodeSheetsByTitle;
		private Xceed.SmartUI.Controls.TreeView.Node nodeSheetsByArtist;
		private Xceed.SmartUI.Controls.TreeView.Node nodeSheetsByGenre;
		private Xceed.SmartUI.Controls.TreeView.Node nodeLibrary;
		private Xceed.SmartUI.Controls.ToolBar.TextBoxTool txtSearch;
		private System.Windows.Forms.ToolTip toolTip;
		private Xceed.SmartUI.Controls.ToolBar.MenuTool menuTool1;
		private Xceed.SmartUI.Controls.MenuBar.MenuItem mnuAddSheetPDF;
		private Xceed.SmartUI.Controls.MenuBar.MenuItem mnuAddSheetImage;
		private Xceed.SmartUI.Controls.MenuBar.MenuItem mnuAddSheetScanner;
		private Xceed.SmartUI.Controls.MenuBar.MenuItem mnuAddSheetFolder;
		private Xceed.SmartUI.Controls.MenuBar.SeparatorMenuItem separatorMenuItem1;

		/// <summary>
		/// Created in LibraryControl_Load rather than InitializeComponent, so it is null until the
		/// control has loaded.
		/// </summary>
		private GridSheetsControl gridSheets;

		public LibraryControl()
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
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(LibraryControl));
			this.pnlLeft = new Xceed.Editors.WinPanel();
			this.treeCategories = new Xceed.SmartUI.Controls.TreeView.SmartTreeView(this.components);
			this.nodeLibrary = new Xceed.SmartUI.Controls.TreeView.Node("Library");
			this.nodeSheetsByTitle = new Xceed.SmartUI.Controls.TreeView.Node("Sheets By Title");
			this.nodeSheetsByArtist = new Xceed.SmartUI.Controls.TreeView.Node("Sheets By Artist");
			this.nodeSheetsByGenre = new Xceed.SmartUI.Controls.TreeView.Node("Sheets By Genre");
			this.splitter1 = new System.Windows.Forms.Splitter();
			this.toolBar = new Xceed.SmartUI.Controls.ToolBar.SmartToolBar(this.components);
			this.menuTool1 = new Xceed.SmartUI.Controls.ToolBar.MenuTool("Add new sheet");
			this.separatorMenuItem1 = new Xceed.SmartUI.Controls.MenuBar.SeparatorMenuItem();
			this.mnuAddSheetPDF = new Xceed.SmartUI.Controls.MenuBar.MenuItem("From &PDF...");
			this.mnuAddSheetImage = new Xceed.SmartUI.Controls.MenuBar.MenuItem("From &Image(s)...");
			this.mnuAddSheetScanner = new Xceed.SmartUI.Controls.MenuBar.MenuItem("From &Scanner...");
			this.mnuAddSheetFolder = new Xceed.SmartUI.Controls.MenuBar.MenuItem("From &Folder...");
			this.separatorTool1 = new Xceed.SmartUI.Controls.ToolBar.SeparatorTool();
			this.txtSearch = new Xceed.SmartUI.Controls.ToolBar.TextBoxTool("Search");
			this.tlFind = new Xceed.SmartUI.Controls.ToolBar.Tool();
			this.pnlSheets = new Xceed.Editors.WinPanel();
			this.toolTip = new System.Windows.Forms.ToolTip(this.components);
			this.pnlLeft.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.treeCategories)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.toolBar)).BeginInit();
			this.SuspendLayout();
			// 
			// pnlLeft
			// 
			this.pnlLeft.Controls.Add(this.treeCategories);
			this.pnlLeft.Dock = System.Windows.Forms.DockStyle.Left;
			this.pnlLeft.Location = new System.Drawing.Point(0, 0);
			this.pnlLeft.Name = "pnlLeft";
			this.pnlLeft.Size = new System.Drawing.Size(150, 560);
			this.pnlLeft.TabIndex = 9;
			this.pnlLeft.UIStyle = Xceed.UI.UIStyle.XPLunaBlue;
			// 
			// treeCategories
			// 
			this.treeCategories.Dock = System.Windows.Forms.DockStyle.Fill;
			this.treeCategories.HotTracking = true;
			this.treeCategories.Items.AddRange(new object[] {
																												 this.nodeLibrary});
			this.treeCategories.Location = new System.Drawing.Point(0, 0);
			this.treeCategories.Name = "treeCategories";
			this.treeCategories.Size = new System.Drawing.Size(150, 560);
			this.treeCategories.TabIndex = 0;
			this.treeCategories.Text = "Categories";
			// 
			// nodeLibrary
			// 
			this.nodeLibrary.Image = ((System.Drawing.Image)(resources.GetObject("nodeLibrary.Image")));
			this.nodeLibrary.Items.AddRange(new object[] {
																											 this.nodeSheetsByTitle,
																											 this.nodeSheetsByArtist,
																											 this.nodeSheetsByGenre});
			this.nodeLibrary.Text = "Library";
			this.nodeLibrary.ToolTipText = "View all sheets. ";
			this.nodeLibrary.Click += new Xceed.SmartUI.SmartItemClickEventHandler(this.nodeLibrary_Click);
			// 
			// nodeSheetsByTitle
			// 
			this.nodeSheetsByTitle.Expanded = false;
			this.nodeSheetsByTitle.Image = ((System.Drawing.Image)(resources.GetObject("nodeSheetsByTitle.Image")));
			this.nodeSheetsByTitle.Text = "Sheets By Title";
			this.nodeSheetsByTitle.ToolTipText = "View list of sheets categorized by title.";
			// 
			// nodeSheetsByArtist
			// 
			this.nodeSheetsByArtist.Expanded = false;
			this.nodeSheetsByArtist.Image = ((System.Drawing.Image)(resources.GetObject("nodeSheetsByArtist.Image")));
			this.nodeSheetsByArtist.Text = "Sheets By Artist";
			this.nodeSheetsByArtist.ToolTipText = "View list of sheets categorized by artist.";
			// 
			// nodeSheetsByGenre
			// 
			this.nodeSheetsByGenre.Expanded = false;
			this.nodeSheetsByGenre.Image = ((System.Drawing.Image)(resources.GetObject("nodeSheetsByGenre.Image")));
			this.nodeSheetsByGenre.Text = "Sheets By Genre";
			this.nodeSheetsByGenre.ToolTipText = "View list of sheets categorized by genre.";
			// 
			// splitter1
			// 
			this.splitter1.Location = new System.Drawing.Point(150, 0);
			this.splitter1.Name = "splitter1";
			this.splitter1.Size = new System.Drawing.Size(5, 560);
			this.splitter1.TabIndex = 10;
			this.splitter1.TabStop = false;
			// 
			// toolBar
			// 
			this.toolBar.Items.AddRange(new object[] {
																		 this.menuTool1,
																		 this.separatorTool1,
																		 this.txtSearch,
																		 this.tlFind});
			this.toolBar.Location = new System.Drawing.Point(155, 0);
			this.toolBar.Name = "toolBar";
			this.toolBar.Size = new System.Drawing.Size(477, 26);
			this.toolBar.TabIndex = 11;
			this.toolBar.Text = "toolBar";
			// 
			// menuTool1
			// 
			this.menuTool1.Image = ((System.Drawing.Image)(resources.GetObject("menuTool1.Image")));
			this.menuTool1.Items.AddRange(new object[] {
																								 this.separatorMenuItem1,
																								 this.mnuAddSheetPDF,
																								 this.mnuAddSheetImage,
																								 this.mnuAddSheetFolder,
																								 this.mnuAddSheetScanner});
			this.menuTool1.Text = "Add new sheet";
			// 
			// mnuAddSheetPDF
			// 
			this.mnuAddSheetPDF.Image = ((System.Drawing.Image)(resources.GetObject("mnuAddSheetPDF.Image")));
			this.mnuAddSheetPDF.Text = "From &PDF...";
			this.mnuAddSheetPDF.ToolTipText = "Add new sheet from a PDF file.";
			this.mnuAddSheetPDF.Click += new Xceed.SmartUI.SmartItemClickEventHandler(this.mnuAddSheetPDF_Click);
			// 
			// mnuAddSheetImage
			// 
			this.mnuAddSheetImage.Image = ((System.Drawing.Image)(resources.GetObject("mnuAddSheetImage.Image")));
			this.mnuAddSheetImage.Text = "From &Image(s)...";
			this.mnuAddSheetImage.ToolTipText = "Add new sheet from image files (JPEG, PNG, TIFF, ...)";
			this.mnuAddSheetImage.Click += new Xceed.SmartUI.SmartItemClickEventHandler(this.mnuAddSheetImage_Click);
			// 
			// mnuAddSheetScanner
			// 
			this.mnuAddSheetScanner.Image = ((System.Drawing.Image)(resources.GetObject("mnuAddSheetScanner.Image")));
			this.mnuAddSheetScanner.Text = "From &Scanner...";
			this.mnuAddSheetScanner.ToolTipText = "Add new sheet by scanning your paper sheets.";
			this.mnuAddSheetScanner.Click += new Xceed.SmartUI.SmartItemClickEventHandler(this.mnuAddSheetScanner_Click);
			// 
			// mnuAddSheetFolder
			// 
			this.mnuAddSheetFolder.Image = ((System.Drawing.Image)(resources.GetObject("mnuAddSheetFolder.Image")));
			this.mnuAddSheetFolder.Text = "From &Folder...";
			this.mnuAddSheetFolder.ToolTipText = "Add all PDF files stored in a folder to your library by a single a click. ";
			this.mnuAddSheetFolder.Click += new Xceed.SmartUI.SmartItemClickEventHandler(this.mnuAddSheetFolder_Click);
			// 
			// txtSearch
			// 
			this.txtSearch.Text = "Search";
			this.txtSearch.Width = 200;
			this.txtSearch.KeyUp += new System.Windows.Forms.KeyEventHandler(this.txtSearch_KeyUp);
			// 
			// tlFind
			// 
			this.tlFind.AccessibleName = "Find sheets based on the keywords specified.";
			this.tlFind.Image = ((System.Drawing.Image)(resources.GetObject("tlFind.Image")));
			this.tlFind.ToolTipText = "Find any sheets matching the specified criteria in their Title, Artist or Descri" +
				"ption.";
			this.tlFind.Click += new Xceed.SmartUI.SmartItemClickEventHandler(this.tlFind_Click);
			// 
			// pnlSheets
			// 
			this.pnlSheets.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pnlSheets.Location = new System.Drawing.Point(155, 26);
			this.pnlSheets.Name = "pnlSheets";
			this.pnlSheets.Size = new System.Drawing.Size(477, 534);
			this.pnlSheets.TabIndex = 12;
			this.pnlSheets.UIStyle = Xceed.UI.UIStyle.XPLunaBlue;
			//
			// LibraryControl
			//
			this.Controls.Add(this.pnlSheets);
			this.Controls.Add(this.toolBar);
			this.Controls.Add(this.splitter1);
			this.Controls.Add(this.pnlLeft);
			this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(178)));
			this.Name = "LibraryControl";
			this.Size = new System.Drawing.Size(632, 560);
			this.Load += new System.EventHandler(this.LibraryControl_Load);
			this.pnlLeft.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.treeCategories)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.toolBar)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// The grid is docked into pnlSheets before the tree is filled and the Library node
		/// clicked, because nodeLibrary_Click calls PopulateSheets on it.
		/// </summary>
		private void LibraryControl_Load(object sender, System.EventArgs e)
		{
			gridSheets = new GridSheetsControl();
			gridSheets.ShowSharedColumn = false;
			gridSheets.Dock = DockStyle.Fill;
			pnlSheets.Controls.Add(gridSheets);

			// From here on, every add, update or remove in the global library patches the grid and
			// recounts the tree through Library_SheetManipulated.
			Chopin.Business.Global.Library.SheetManipulated += new SheetManipulatedEventHandler(Library_SheetManipulated);

			InitializeTree();
			nodeLibrary.Select();
			nodeLibrary.DoClick();
		}

		/// <summary>
		/// The toolbar takes only two looks: XPLunaBlue passes through, and any other style is
		/// shown as Standard.
		/// </summary>
		public override void ChangeSkin(UIStyle style)
		{
			treeCategories.UIStyle = style;
			toolBar.UIStyle = (style == UIStyle.XPLunaBlue) ? UIStyle.XPLunaBlue : UIStyle.Standard;
			gridSheets.ChangeSkin(style);
		}

		/// <summary>
		/// Adds child nodes without clearing existing ones; it is called once, from Load, and
		/// RefreshTree keeps the counts current afterwards.
		/// </summary>
		private void InitializeTree()
		{
			nodeLibrary.Text = String.Format("Library ({0})", Chopin.Business.Global.Library.SheetsCount);

			// Makes 26 nodes, one per upper-case letter, each labelled like "B (3)" and tagged
			// with the char that RefreshTree, IsSheetInView and nodeTitle_Click read back.
			for (char c = 'A'; c <= 'Z'; c++)
			{
				string text = String.Format("{0} ({1})", c.ToString(), Chopin.Business.Global.Library.GetSheetsByTitleCount(c));
				Node childNode = new Node(text);
				childNode.Tag = c;
				childNode.ToolTipText = String.Format("View sheets starting with {0}", c.ToString());
				childNode.Image = nodeSheetsByTitle.Image;
				childNode.Click += new Xceed.SmartUI.SmartItemClickEventHandler(nodeTitle_Click);
				nodeSheetsByTitle.Items.Add(childNode);
			}

			foreach(dsLibrary.ArtistsRow row in Chopin.Business.Global.Library.Artists)
			{
				string text = String.Format("{0} ({1})", row.Name, Chopin.Business.Global.Library.GetSheetsByArtistCount(row.ID));
				Node childNode = new Node(text);
				// RefreshTree and IsSheetInView unbox this Tag with (short), so it has to stay a
				// boxed short for those casts to succeed.
				childNode.Tag = row.ID;
				childNode.ToolTipText = String.Format("View sheets composed by {0}", row.Name);
				childNode.Image = nodeSheetsByArtist.Image;
				childNode.Click += new Xceed.SmartUI.SmartItemClickEventHandler(nodeArtist_Click);
				nodeSheetsByArtist.Items.Add(childNode);
			}

			foreach (NameValueType nameValue in NameValueType.GetNameValueTypes("Genres"))
			{
				string text = String.Format("{0} ({1})", nameValue.Name, Chopin.Business.Global.Library.GetSheetsByGenreCount(nameValue.ID));
				Node childNode = new Node(text);
				// Unboxed with (byte) in RefreshTree and IsSheetInView, so the stored ID has to be
				// a boxed byte.
				childNode.Tag = nameValue.ID;
				childNode.ToolTipText = String.Format("View {0} sheets", nameValue.Name);
				childNode.Image = nodeSheetsByGenre.Image;
				childNode.Click += new Xceed.SmartUI.SmartItemClickEventHandler(nodeGenre_Click);
				nodeSheetsByGenre.Items.Add(childNode);
			}
		}

		/// <summary>
		/// Recounts every title-letter and genre node, but only the one artist node whose Tag
		/// matches the artist ID at sheetData[2]. The last element of sheetData is the artist name.
		/// </summary>
		public void RefreshTree(ArrayList sheetData)
		{
			nodeLibrary.Text = String.Format("Library ({0})", Chopin.Business.Global.Library.SheetsCount);
			
			// Sheets by Title
			foreach (Node node in nodeSheetsByTitle.Items)
			{
				// Every letter node gets a new count, so the letter a retitled sheet left loses it.
				char letter = (char) node.Tag;
				node.Text = String.Format("{0} ({1})", letter, Chopin.Business.Global.Library.GetSheetsByTitleCount(letter));
			}
			
			// Sheets by Artist
			short artistId = (short) sheetData[2];
			string artist = sheetData[sheetData.Count - 1].ToString();
			bool artistExists = false;
			foreach (Node node in nodeSheetsByArtist.Items)
			{
				if ((short)node.Tag == artistId)
				{
					node.Text = String.Format("{0} ({1})", artist, Chopin.Business.Global.Library.GetSheetsByArtistCount(artistId));
					artistExists = true;
					break;
				}
			}
			// An artist that has no node yet is added with a fixed count of one instead of a count
			// queried from the library.
			if (!artistExists)
			{
				Node childNode = new Node(artist + " (1)");
				childNode.Tag = artistId;
				childNode.ToolTipText = String.Format("View sheets composed by {0}", artist);
				childNode.Image = nodeSheetsByArtist.Image;
				childNode.Click += new Xceed.SmartUI.SmartItemClickEventHandler(nodeArtist_Click);
				nodeSheetsByArtist.Items.Add(childNode);
			}

			// Sheets by Genre
			foreach (Node node in nodeSheetsByGenre.Items)
			{
				// Every genre node gets a new count, so the genre a changed sheet left loses it.
				byte genreId = (byte) node.Tag;
				// Keeps the label up to the first "(" and appends the new count, so "Jazz (4)"
				// becomes "Jazz (5)". A genre name that contains "(" is cut at that point.
				node.Text = node.Text.Substring(0, node.Text.IndexOf("(")) + 
					"(" + Chopin.Business.Global.Library.GetSheetsByGenreCount(genreId)  + ")";
			}
		}

		private void nodeArtist_Click(object sender, Xceed.SmartUI.SmartItemClickEventArgs e)
		{
			// The short Tag goes through ToString and Int32.Parse, so the artist query receives an
			// int.
			gridSheets.PopulateSheets(Chopin.Business.Global.Library.GetSheetsByArtist(Int32.Parse(e.Item.Tag.ToString())));
		}

		private void nodeGenre_Click(object sender, Xceed.SmartUI.SmartItemClickEventArgs e)
		{
			gridSheets.PopulateSheets(Chopin.Business.Global.Library.GetSheetsByGenre(byte.Parse(e.Item.Tag.ToString())));
		}

		private void nodeLibrary_Click(object sender, Xceed.SmartUI.SmartItemClickEventArgs e)
		{
			gridSheets.PopulateSheets(Chopin.Business.Global.Library.Sheets);
		}

		private void nodeTitle_Click(object sender, Xceed.SmartUI.SmartItemClickEventArgs e)
		{
			// The char Tag becomes a one-character string, and letter[0] returns that same char.
			string letter = e.Item.Tag.ToString();
			gridSheets.PopulateSheets(Chopin.Business.Global.Library.GetSheetsByTitle(letter[0]));
		}

		private void mnuAddSheetPDF_Click(object sender, Xceed.SmartUI.SmartItemClickEventArgs e)
		{
			gridSheets.AddSheet(SheetFileType.PDF);
		}

		private void mnuAddSheetImage_Click(object sender, Xceed.SmartUI.SmartItemClickEventArgs e)
		{
			gridSheets.AddSheet(SheetFileType.Image);
		}

		private void mnuAddSheetScanner_Click(object sender, Xceed.SmartUI.SmartItemClickEventArgs e)
		{
			gridSheets.AddSheet(SheetFileType.Scanner);
		}

		private void mnuAddSheetFolder_Click(object sender, Xceed.SmartUI.SmartItemClickEventArgs e)
		{
			gridSheets.AddSheet(SheetFileType.Folder);
		}

		private void tlFind_Click(object sender, Xceed.SmartUI.SmartItemClickEventArgs e)
		{
			// Searches on whatever the search box holds, including its initial "Search" text if
			// the user has not changed it.
			gridSheets.PopulateSheets(Chopin.Business.Global.Library.Find(this.txtSearch.VirtualTextBox.Text));
		}

		/// <summary>
		/// Tells whether the currently selected tree node would list this sheet. It checks the
		/// artist, then the genre, then the title letter, and finally the Library node, stopping at
		/// the first match. Letter matching compares the title's first char exactly, so a title
		/// starting with "b" does not match the 'B' node.
		/// </summary>
		private bool IsSheetInView(dsLibrary.SheetsRow sheet)
		{
			bool inView = false;
			foreach (Node node in nodeSheetsByArtist.Items)
			{
				if ((short)node.Tag == sheet.ArtistsRow.ID && node.Selected)
				{
					inView = true;
					break;
				}
			}

			if (!inView)
			{
				// A sheet stores its genre by name, so the name is turned into the ID held in the
				// genre nodes' Tags.
				byte genreId = NameValueType.GetNameValueType(sheet.Genre, "Genres").ID;
				foreach (Node node in nodeSheetsByGenre.Items)
				{
					if ((byte)node.Tag == genreId && node.Selected)
					{
						inView = true;
						break;
					}
				}
			}

			if (!inView)
			{
				foreach (Node node in nodeSheetsByTitle.Items)
				{
					if ((char)node.Tag == sheet.Title[0] && node.Selected)
					{
						inView = true;
						break;
					}
				}
			}

			if (!inView)
			{
				inView = (nodeLibrary.Selected) ? true : false;
			}

			return inView;
		}

		/// <summary>
		/// Switches the view to all sheets and selects the Library node before refreshing the grid
		/// itself.
		/// </summary>
		public override void Refresh()
		{
			this.nodeLibrary.DoClick();
			this.nodeLibrary.Select();
			this.gridSheets.Refresh();
		}

		/// <summary>
		/// Pressing Enter in the search box runs the same Click handler as pressing the Find tool.
		/// </summary>
		private void txtSearch_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Enter)
			{
				this.tlFind.DoClick();
			}
		}

		/// <summary>
		/// A new sheet gets a grid row only when the current selection would list it, an updated
		/// sheet is updated in place, and a removal clears the grid. Tree counts are refreshed
		/// after every action.
		/// </summary>
		private void Library_SheetManipulated(object source, SheetManipulatedEventArgs args)
		{
			switch (args.Action)
			{
				case SheetAction.Added:
					if (IsSheetInView(args.Sheet))
					{
						gridSheets.AddNewRow(args.Sheet);
					}
					break;
				case SheetAction.Updated:
					gridSheets.UpdateRow(args.Sheet);
					break;
				case SheetAction.Removed:
					gridSheets.CleanGrid();
					break;
			}

			RefreshTree(args.SheetData);
		}

		/// <summary>
		/// Returns null until Load has created the grid.
		/// </summary>
		public GridSheetsControl GridSheets
		{
			get { return gridSheets; }
		}
	}
}
