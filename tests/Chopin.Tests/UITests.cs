/*
 * Runs the real MainForm and its pages and reaches private controls and click handlers through
 * reflection. Modal dialogs are answered by a Windows Forms timer that ticks on the UI thread
 * while their message loop runs. The constructor snapshots every private Settings field and
 * switches some settings off. Dispose closes the started forms, removes sheets the test added,
 * writes the snapshot back and disposes the scope, doing the last two even if an earlier step
 * throws. Tests read _shown for message texts in the order they appeared and _trials for the trial
 * dialogs.
 */
using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using Chopin.Business;
using Chopin.Business.Transfers;
using Chopin.Common;
using Chopin.UI.Controls;
using Chopin.UI.Forms;
using Xceed.Grid;
using Xceed.SmartUI;
using Xceed.SmartUI.Controls.ExplorerTaskPane;
using Xceed.SmartUI.Controls.MenuBar;
using Xceed.SmartUI.Controls.ToolBar;
using Xceed.SmartUI.Controls.TreeView;
using Xunit;

namespace Chopin.Tests
{
	/// <summary>
	/// Drives the main window, its pages and the sheet grids as a user does. Each test starts its
	/// own MainForm; closing it hands the shared pages back before the form is disposed.
	/// </summary>
	[Collection("Global")]
	public class UITests : IDisposable
	{
		/// <summary>
		/// Every reflection lookup here uses these flags, so only non-public instance members are
		/// found.
		/// </summary>
		const BindingFlags Private = BindingFlags.NonPublic | BindingFlags.Instance;
		/// <summary>
		/// The scope is built as a field initializer, before the constructor takes the settings
		/// snapshot.
		/// </summary>
		readonly GlobalScope _scope = new GlobalScope(GlobalScope.StartupFile("Library.xml"), GlobalScope.StartupFile("Library.bak"), GlobalScope.StartupFile("Downloads.dat"), GlobalScope.MarkerPath);
		readonly FieldInfo[] _fields = typeof(Settings).GetFields(Private);
		/// <summary>
		/// Holds each Settings field's value at the same index as _fields, so Dispose can put each
		/// one back.
		/// </summary>
		readonly object[] _settings;
		/// <summary>
		/// Sheets present before the test; Dispose removes every sheet not in this list.
		/// </summary>
		readonly ArrayList _before = new ArrayList(Global.Library.Sheets);
		readonly ArrayList _shown = new ArrayList();
		readonly ArrayList _trials = new ArrayList();
		readonly Timer _timer = new Timer();
		readonly ArrayList _started = new ArrayList();
		/// <summary>
		/// Set by Choose and cleared once the timer has typed the name, so each Choose answers only
		/// one opening of the dialog.
		/// </summary>
		FileDialog _dialog;
		string _dialogFile;

		public UITests()
		{
			_settings = Array.ConvertAll(_fields, f => f.GetValue(Global.Settings));
			// These settings are changed for every test; the snapshot taken just before lets
			// Dispose restore the user's values.
			Global.Settings.AutoConnect = false;
			Global.Settings.AutoShare = false;
			Global.Settings.SerialNumber = "";
			// Answers Yes to each message box and closes the trial dialogs, keeping what they
			// showed; types the file name into an open file dialog.
			_timer.Interval = 50;
			_timer.Tick += delegate
			{
				// Open forms are copied first because closing one changes Application.OpenForms
				// while it is being enumerated.
				foreach (Form form in new ArrayList(Application.OpenForms))
					if (form.GetType().Name == "MessageBoxForm")
					{
						// The text is read from the box's private msgbox_text field before
						// DialogResult is set, which closes the modal box.
						_shown.Add(form.GetType().GetField("msgbox_text", Private).GetValue(form));
						form.DialogResult = DialogResult.Yes;
					}
					else if (form is TrialPeriodForm || form is TrialPeriodExpiredForm)
					{
						_trials.Add(form);
						form.Close();
					}
				// typeof(FileDialog) is named instead of the dialog's runtime type, because
				// GetField does not find private fields declared on a base class. The name is
				// typed only once the button's form is visible, that is, once the dialog is really
				// showing.
				Button ok = _dialog == null ? null : Field<Button>(typeof(FileDialog), _dialog, "openSaveButton");
				if (ok != null && ok.FindForm() != null && ok.FindForm().Visible)
				{
					Field<ComboBox>(typeof(FileDialog), _dialog, "fileNameComboBox").Text = _dialogFile;
					_dialog = null;
					// Clicked after this tick, so the tick can answer a message box the click shows.
					ok.BeginInvoke(new MethodInvoker(ok.PerformClick));
				}
			};
			_timer.Start();
		}

		public void Dispose()
		{
			try
			{
				// A copy is enumerated because Close removes each form from _started.
				foreach (MainForm main in _started.ToArray())
					Close(main);
				_timer.Dispose();
				foreach (dsLibrary.SheetsRow sheet in Global.Library.Sheets)
					if (!_before.Contains(sheet))
						Global.Library.RemoveSheet(sheet, false);
			}
			finally
			{
				// In finally, so settings and the scope are restored even when closing a form or
				// removing a sheet throws.
				for (int i = 0; i < _fields.Length; i++)
					_fields[i].SetValue(Global.Settings, _settings[i]);
				_scope.Dispose();
			}
		}

		static T Field<T>(Type type, object owner, string name)
		{
			// GetField returns null for an unknown name, so a wrong name fails here with a
			// NullReferenceException.
			return (T)type.GetField(name, Private).GetValue(owner);
		}

		static T Get<T>(object owner, string name)
		{
			return Field<T>(owner.GetType(), owner, name);
		}

		// Runs a handler the program reaches through a menu click.
		static void Click(object owner, string handler)
		{
			// The handler receives the owner as sender and null as its event arguments.
			owner.GetType().GetMethod(handler, Private).Invoke(owner, new object[] { owner, null });
		}

		// The next time the dialog opens, the user picks this file of the test folder.
		void Choose(FileDialog dialog, string file)
		{
			// Opening in the test folder lets the bare file name that the timer types resolve
			// there.
			dialog.InitialDirectory = _scope.Folder;
			_dialog = dialog;
			_dialogFile = file;
		}

		MainForm Start()
		{
			MainForm main = new MainForm();
			_started.Add(main);
			// Show, not ShowDialog, so the test keeps running while the form is up.
			main.Show();
			// The Transfers page makes the transfer managers when it first loads; a test that
			// loaded it may have put back none.
			App.DownloadThread = App.DownloadThread ?? new DownloadManager(new GridControl());
			App.UploadThread = App.UploadThread ?? new UploadManager(new GridControl());
			return main;
		}

		// Closing disposes the children, so the shared pages are taken out first.
		void Close(MainForm main)
		{
			foreach (Control page in new Control[] { Global.HomePage, Global.LibraryPage, Global.SharedSheetsPage, Global.SearchPage, Global.TransfersPage })
				main.Controls.Remove(page);
			main.Close();
			_started.Remove(main);
			// A delegate with the same target and method equals the one the form subscribed, so
			// this unsubscribes it and the closed form gets no more library events.
			Global.Library.SheetManipulated -= (SheetManipulatedEventHandler)Delegate.CreateDelegate(typeof(SheetManipulatedEventHandler), main, "Library_SheetManipulated");
			Global.MainPage = null;
		}

		dsLibrary.SheetsRow Add(string title, string artist, byte genre)
		{
			// Each sheet gets "<title>.pdf" in the test folder holding a minimal PDF header and
			// the title.
			string path = _scope.Folder + title + ".pdf";
			File.WriteAllText(path, "%PDF-1.4 " + title);
			return Global.Library.AddSheet(title, artist, "", path, genre, 1, 1, "");
		}

		static GridControl Grid(GridSheetsControl sheets)
		{
			return Get<GridControl>(sheets, "gridSheets");
		}

		static object[] Shown(GridSheetsControl sheets)
		{
			// Each grid row's Tag holds its SheetsRow, so this lists the library rows in grid
			// order.
			return Grid(sheets).DataRows.Select(r => r.Tag).ToArray();
		}

		// A left click on the sheet's cell of the given column, as the user gives it.
		static void Press(GridSheetsControl sheets, dsLibrary.SheetsRow sheet, string column)
		{
			GridControl grid = Grid(sheets);
			Cell cell = grid.DataRows.Single(r => r.Tag == sheet).Cells[column];
			// The point 5,5 inside the cell is mapped through screen coordinates to the grid's
			// client area. The protected OnMouseDown is invoked directly, and no mouse-up follows.
			Point at = grid.PointToClient(cell.PointToScreen(new Point(5, 5)));
			typeof(Control).GetMethod("OnMouseDown", Private).Invoke(grid, new object[] { new MouseEventArgs(MouseButtons.Left, 1, at.X, at.Y, 0) });
		}

		[Fact]
		public void Start_ShowsThePagesTheFiguresTheTitleAndTheTrialDialog()
		{
			// A marker one day old puts the trial in progress, so the first start shows
			// TrialPeriodForm.
			File.WriteAllText(GlobalScope.MarkerPath, DateTime.Now.AddDays(-1).Ticks.ToString());
			Global.Settings.ShowTrialExpiredForm = true;
			Global.Settings.DefaultSkin = "XP Theme";
			Add("Nocturne", "Chopin", 1);
			MainForm main = Start();

			Assert.Same(main, Global.MainPage);
			Assert.Equal("Chopin Express (Unregistered)", main.Text);
			Assert.Equal(new[] { "TrialPeriodForm" }, _trials.Cast<Form>().Select(f => f.GetType().Name));
			Assert.Equal(0, main.Controls.GetChildIndex(Global.LibraryPage));
			Assert.Contains(Global.TransfersPage, main.Controls.Cast<Control>());
			Assert.Equal(Xceed.SmartUI.UIStyle.UIStyle.Office2003, main.explorerBar.UIStyle);
			Task total = Get<Task>(main, "tskTotalSheets");
			Assert.Equal("Total Sheets: " + Global.Library.SheetsCount, total.Text);
			// The count changes for a sheet added after the form is up, so the figure follows
			// library events.
			Add("Ballade", "Chopin", 1);
			Assert.Equal("Total Sheets: " + Global.Library.SheetsCount, total.Text);
			Assert.Equal("Shared Sheets: " + Global.Library.SharedSheetsCount, Get<Task>(main, "tskSharedSheets").Text);

			// Without the installer's marker the trial has ended.
			Close(main);
			File.Delete(GlobalScope.MarkerPath);
			Start();
			// _trials keeps the dialogs from both starts, in order.
			Assert.Equal(new[] { "TrialPeriodForm", "TrialPeriodExpiredForm" }, _trials.Cast<Form>().Select(f => f.GetType().Name));
			// Each dialog is disposed once closed, so that no finalizer lays it out later.
			Assert.All(_trials.Cast<Form>(), f => Assert.True(f.IsDisposed));
		}

		[Fact]
		public void Browse_TreeCountsFollowTheLibrary_AndANodeFillsTheGrid()
		{
			Start();
			LibraryControl page = Global.LibraryPage;
			page.Refresh();
			string artist = "Artist " + Guid.NewGuid().ToString("N");
			// The N count is taken before the adds, so the node should show it plus two. The
			// artist name is unique, so its node counts exactly 2.
			int byN = Global.Library.GetSheetsByTitleCount('N');
			dsLibrary.SheetsRow nocturne = Add("Nocturne", artist, 1);
			dsLibrary.SheetsRow nachtmusik = Add("Nachtmusik", artist, 1);
			Add("Ballade", "Chopin", 1);
			Assert.Contains(nachtmusik, Shown(page.GridSheets));

			Assert.Equal("Library (" + Global.Library.SheetsCount + ")", Get<Node>(page, "nodeLibrary").Text);
			Node title = Get<Node>(page, "nodeSheetsByTitle").Items.Cast<Node>().Single(n => (char)n.Tag == 'N');
			Assert.Equal("N (" + (byN + 2) + ")", title.Text);
			Node byArtist = Get<Node>(page, "nodeSheetsByArtist").Items.Cast<Node>().Single(n => n.Text.StartsWith(artist));
			Assert.Equal(artist + " (2)", byArtist.Text);
			Node genre = Get<Node>(page, "nodeSheetsByGenre").Items.Cast<Node>().Single(n => (byte)n.Tag == 1);
			Assert.EndsWith("(" + Global.Library.GetSheetsByGenreCount(1) + ")", genre.Text);

			byArtist.DoClick();
			// Sorted by title, since the grid's own row order is not what is checked.
			Assert.Equal(new object[] { nachtmusik, nocturne }, Shown(page.GridSheets).OrderBy(s => ((dsLibrary.SheetsRow)s).Title).ToArray());
			Assert.Contains("Nachtmusik", Grid(page.GridSheets).DataRows.Select(r => r.Cells[0].Value));

			// The Find tool shows its image on the toolbar and lists the sheets that match the box.
			Tool find = Get<Tool>(page, "tlFind");
			Assert.NotNull(find.Image);
			// A lower-case query still finds "Nachtmusik" while leaving out "Nocturne" by the same
			// artist.
			Get<TextBoxTool>(page, "txtSearch").VirtualTextBox.Text = "nachtmusik";
			find.DoClick();
			Assert.Equal(new object[] { nachtmusik }, Shown(page.GridSheets));
		}

		[Fact]
		public void Print_RecordsAJobInTheSpool_AndReportsAMissingFile()
		{
			string spool = _scope.Folder + "spool";
			// Printing writes into the folder named by CHOPIN_PRINT_SPOOL; the earlier value is
			// put back in finally.
			string saved = Environment.GetEnvironmentVariable("CHOPIN_PRINT_SPOOL");
			Environment.SetEnvironmentVariable("CHOPIN_PRINT_SPOOL", spool);
			try
			{
				dsLibrary.SheetsRow sheet = Add("Nocturne", "Chopin", 1);
				Form form = new Form();
				GridSheetsControl sheets = new GridSheetsControl();
				form.Controls.Add(sheets);
				form.Show();
				sheets.PopulateSheets(new dsLibrary.SheetsRow[] { sheet });
				// The press selects the row, so the print handler acts on this sheet.
				Press(sheets, sheet, "Title");
				Click(sheets, "mnuPrint_Click");
				// Sorted by name, the copied PDF comes first and the job details second.
				string[] job = Directory.GetFiles(spool).OrderBy(f => f).ToArray();
				Assert.Equal(2, job.Length);
				Assert.Equal("%PDF-1.4 Nocturne", File.ReadAllText(job[0]));
				Assert.Contains("Copies: 1", File.ReadAllText(job[1]));
				Assert.Empty(_shown);

				// The sheet's FileName is appended to the test folder to reach the file Add wrote.
				File.Delete(_scope.Folder + sheet.FileName);
				Click(sheets, "mnuPrint_Click");
				form.Close();
				// With the file gone, printing shows exactly one message and adds nothing to the
				// spool.
				Assert.StartsWith("Sheet file was not found", (string)Assert.Single(_shown));
				Assert.Equal(2, Directory.GetFiles(spool).Length);
			}
			finally
			{
				Environment.SetEnvironmentVariable("CHOPIN_PRINT_SPOOL", saved);
			}
		}

		[Fact]
		public void RemoveAndDelete_DropTheRowsFromTheOpenGrids()
		{
			MainForm main = Start();
			GridSheetsControl library = Global.LibraryPage.GridSheets;
			Global.LibraryPage.Refresh();
			dsLibrary.SheetsRow nocturne = Add("Nocturne", "Chopin", 1);
			dsLibrary.SheetsRow ballade = Add("Ballade", "Chopin", 1);
			// Refreshed after the adds, so the shared page's grid also holds both rows before they
			// are removed.
			Global.SharedSheetsPage.Refresh();

			Press(library, nocturne, "Title");
			Click(library, "mnuRemoveFromLibrary_Click");
			Press(library, ballade, "Title");
			// Each removal first asks a question, which the timer answers Yes, then reports how
			// many sheets it removed.
			Click(library, "mnuRemoveFromDisk_Click");

			Assert.Equal(new object[] { "Are you sure you want to remove selected sheet(s) from the library?", "1 sheet(s) were removed from library successfully.",
				"Are you sure you want to remove selected sheet(s) from the disk?", "1 sheet(s) were removed from disk successfully." }, _shown.ToArray());
			foreach (GridSheetsControl sheets in new GridSheetsControl[] { library, Get<GridSheetsControl>(Global.SharedSheetsPage, "gridSheets") })
				Assert.Empty(Shown(sheets).Intersect(new object[] { nocturne, ballade }));
			// Removing from the library keeps the file, while removing from disk deletes it.
			Assert.True(File.Exists(_scope.Folder + "Nocturne.pdf"));
			Assert.False(File.Exists(_scope.Folder + "Ballade.pdf"));
			Assert.Equal("Total Sheets: " + Global.Library.SheetsCount, Get<Task>(main, "tskTotalSheets").Text);
		}

		[Fact]
		public void Share_TheTickTheFilterAndShareOrUnshareAll()
		{
			MainForm main = Start();
			SharedSheetsControl page = Global.SharedSheetsPage;
			GridSheetsControl sheets = Get<GridSheetsControl>(page, "gridSheets");
			ComboBoxTool show = Get<ComboBoxTool>(page, "ddlShow");
			dsLibrary.SheetsRow nocturne = Add("Nocturne", "Chopin", 1);
			dsLibrary.SheetsRow ballade = Add("Ballade", "Chopin", 1);
			// Judging by the checks below, items 0, 1 and 2 show all, shared and unshared sheets.
			show.Items[0].DoClick();
			// All Sheets lists a sheet added while it shows, shared or not.
			Assert.Contains(Add("Mazurka", "Chopin", 1), Shown(sheets));

			// The user ticks the Shared cell of the Nocturne row.
			Press(sheets, nocturne, "Shared");
			Assert.True(nocturne.IsShared);
			// A new Library instance reads the stored library, so this shows the tick was saved.
			Assert.True(new Chopin.Business.Data.Library().GetSheet(nocturne.FileHash).IsShared);
			// Saved once, so the backup that Fix restores holds the state before the tick.
			dsLibrary backup = new dsLibrary();
			backup.ReadXml(GlobalScope.StartupFile("Library.bak"));
			Assert.False(backup.Sheets.Rows.Cast<dsLibrary.SheetsRow>().Single(s => s.FileHash == nocturne.FileHash).IsShared);

			show.Items[1].DoClick();
			Assert.Contains(nocturne, Shown(sheets));
			Assert.DoesNotContain(ballade, Shown(sheets));
			show.Items[2].DoClick();
			Assert.Contains(ballade, Shown(sheets));
			Assert.DoesNotContain(nocturne, Shown(sheets));

			Task shared = Get<Task>(main, "tskSharedSheets");
			Get<Tool>(page, "tlShareAll").DoClick();
			Assert.True(ballade.IsShared);
			// The filter still shows unshared sheets, so sharing everything empties the grid.
			Assert.Empty(Shown(sheets));
			Assert.Equal("Shared Sheets: " + Global.Library.SharedSheetsCount, shared.Text);

			Get<Tool>(page, "tlUnshareAll").DoClick();
			// Unsharing everything first shows a warning, and the timer's Yes lets it go on.
			Assert.StartsWith("It is highly recommended to share", (string)Assert.Single(_shown));
			Assert.Equal(0, new Chopin.Business.Data.Library().SharedSheetsCount);
			Assert.Equal("Shared Sheets: 0", shared.Text);
			Assert.Contains(nocturne, Shown(sheets));
			Assert.Contains(ballade, Shown(sheets));
		}

		[Fact]
		public void Pages_AltKeysBringThemToFront_AndViewToolbarHidesTheToolbar()
		{
			MainForm main = Start();
			MethodInfo keyDown = typeof(Control).GetMethod("OnKeyDown", Private);
			Control[] pages = { Global.SharedSheetsPage, Global.SearchPage, Global.TransfersPage };
			for (int i = 0; i < pages.Length; i++)
			{
				// Keys.D3 + i gives Alt+3, Alt+4 and Alt+5 for the three pages in turn.
				keyDown.Invoke(main, new object[] { new KeyEventArgs(Keys.Alt | (Keys.D3 + i)) });
				Assert.Equal(0, main.Controls.GetChildIndex(pages[i]));
			}
			Assert.True(Get<CheckMenuItem>(main, "mnuViewTransfers").Checked);
			Assert.False(Get<CheckMenuItem>(main, "mnuViewLibrary").Checked);

			// The menu bar is read as a ToolStrip, and the View menu is found by its text
			// including the & mnemonic.
			ToolStripMenuItem view = (ToolStripMenuItem)((ToolStrip)Get<SmartMenuBar>(main, "menuBar")).Items.Cast<ToolStripItem>().Single(i => i.Text == "&View");
			view.DropDownItems.Cast<ToolStripItem>().Single(i => i.Text == "Toolbar").PerformClick();
			Assert.False(Get<SmartToolBar>(main, "toolBar").Visible);
		}

		[Fact]
		public void ExportImportFix_CopyTheLibraryToTheChosenFile_AndReportABadFileOrNoBackup()
		{
			Add("Nocturne", "Chopin", 1);
			// This form is never shown or added to _started, so it is disposed directly at the
			// end.
			MainForm main = new MainForm();
			Choose(Get<SaveFileDialog>(main, "saveFileDialog"), "exported.xml");
			Click(main, "mnuLibraryExportSheets_Click");
			Assert.Equal(File.ReadAllText(GlobalScope.StartupFile("Library.xml")), File.ReadAllText(_scope.Folder + "exported.xml"));

			File.WriteAllText(_scope.Folder + "broken.xml", "<dsLibrary><Sheets>");
			Choose(Get<OpenFileDialog>(main, "openFileDialog"), "broken.xml");
			Click(main, "mnuLibraryImport_Click");
			// With the backup file deleted, Fix can only report that no backup exists.
			File.Delete(GlobalScope.StartupFile("Library.bak"));
			Click(main, "mnuLibraryFix_Click");
			main.Dispose();

			Assert.Equal(new object[] { "Library was exported successfully!", "By importing this library file, all the data in your library will be cleared! Are you sure you want to import this library file?",
				"Could not import the library file because an invalid library file was specified!", (string)_shown[3], "No back-up was found..." }, _shown.ToArray());
			Assert.StartsWith("Chopin automatically backs up", (string)_shown[3]);
			// A new Library reading the stored file counts as many sheets as Global.Library, so
			// the refused import changed nothing.
			Assert.Equal(Global.Library.SheetsCount, new Chopin.Business.Data.Library().SheetsCount);
		}
	}
}
