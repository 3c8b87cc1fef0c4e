/*
 * Tests of Library, the business layer over the typed dsLibrary: adding, updating, removing and
 * finding sheets, sharing, and the Library.xml and Library.bak pair in the program folder. Each
 * test gets a GlobalScope that moves those two files aside and points the library folder at an
 * empty temp folder, and then a new Library whose SheetManipulated events are all recorded in
 * order. Reading through new Library() instances checks what was saved to Library.xml rather than
 * the in-memory rows.
 */
using System;
using System.Collections;
using System.IO;
using Chopin.Business;
using Chopin.Business.Data;
using Chopin.Common;
using Xunit;

namespace Chopin.Tests
{
	[Collection("Global")]
	public class LibraryTests : IDisposable
	{
		/// <summary>
		/// Field initializers run in order, so the two files are moved aside before the Library
		/// below is built.
		/// </summary>
		readonly GlobalScope _scope = new GlobalScope(GlobalScope.StartupFile("Library.xml"), GlobalScope.StartupFile("Library.bak"));
		readonly Library _library = new Library();
		readonly ArrayList _events = new ArrayList();

		public LibraryTests()
		{
			_library.SheetManipulated += delegate(object source, SheetManipulatedEventArgs args) { _events.Add(args); };
		}

		public void Dispose()
		{
			_scope.Dispose();
		}

		dsLibrary.SheetsRow Add(string title, string artist, string description, byte genre)
		{
			string path = _scope.Folder + title + ".pdf";
			File.WriteAllText(path, "%PDF-1.4 " + title);
			// The PDF is written first so the library can hash and measure it; the last four
			// arguments are fixed, and only the genre changes from test to test.
			return _library.AddSheet(title, artist, description, path, genre, 2, 3, "");
		}

		SheetManipulatedEventArgs LastEvent
		{
			get { return (SheetManipulatedEventArgs)_events[_events.Count - 1]; }
		}

		[Fact]
		public void AddUpdateRemove_KeepTheFileAndRaiseTheirActions()
		{
			Global.Settings.AutoShare = false;
			dsLibrary.SheetsRow nocturne = Add("Nocturne", "Chopin", "op. 9", 1);
			Assert.Equal(SheetAction.Added, LastEvent.Action);
			Assert.Same(nocturne, LastEvent.Sheet);
			// SheetData carries the row's values with the artist name appended last, and index 1
			// is the title.
			Assert.Equal("Chopin", LastEvent.SheetData[LastEvent.SheetData.Count - 1]);
			Assert.Equal("Nocturne", LastEvent.SheetData[1]);
			Assert.Equal("Nocturne.pdf", nocturne.FileName);
			Assert.Equal(new SheetFile(_scope.Folder + "Nocturne.pdf").Hash, nocturne.FileHash);
			// 17 is the byte length of "%PDF-1.4 Nocturne": 8, plus 1 for the space, plus 8.
			Assert.Equal(17, nocturne.FileLength);
			Assert.False(nocturne.IsShared);
			Assert.True(DateTime.Now - nocturne.DateAdded < TimeSpan.FromMinutes(1));

			Global.Settings.AutoShare = true;
			dsLibrary.SheetsRow ballade = Add("Ballade", "Chopin", "", 1);
			Assert.True(ballade.IsShared);
			// The same artist name reuses the existing artist row instead of adding another one.
			Assert.Equal(nocturne.Artist, ballade.Artist);
			Assert.Single(_library.Artists);
			// Size sums the file lengths: 17 for Nocturne plus 16 for "%PDF-1.4 Ballade".
			Assert.Equal(33, _library.Size);

			nocturne.Title = "Nocturne in E flat";
			_library.UpdateSheet(nocturne);
			Assert.Equal(SheetAction.Updated, LastEvent.Action);
			// A new Library reads Library.xml, so the update must have been saved, not only kept
			// in memory.
			Assert.Equal("Nocturne in E flat", new Library().GetSheet(nocturne.FileHash).Title);

			_library.RemoveSheet(nocturne, false);
			Assert.Equal(SheetAction.Removed, LastEvent.Action);
			// With false, the row is removed and detached but the PDF stays, and the event still
			// carries the artist name.
			Assert.Equal(System.Data.DataRowState.Detached, nocturne.RowState);
			Assert.Equal("Chopin", LastEvent.SheetData[LastEvent.SheetData.Count - 1]);
			Assert.True(File.Exists(_scope.Folder + "Nocturne.pdf"));

			_library.RemoveSheet(ballade, true);
			// With true, the PDF is deleted as well.
			Assert.False(File.Exists(_scope.Folder + "Ballade.pdf"));
			Assert.Equal(0, new Library().SheetsCount);
			// Two adds, one update and two removes make five events.
			Assert.Equal(5, _events.Count);
		}

		[Fact]
		public void CountsByTitleArtistAndGenre_AndFindInTitleArtistOrDescription()
		{
			dsLibrary.SheetsRow nocturne = Add("Nocturne", "Chopin", "For piano", 1);
			Add("nachtmusik", "Mozart", "Serenade", 1);
			Add("Prelude", "Chopin", "Raindrop", 4);

			Assert.Equal(3, _library.SheetsCount);
			// Title counts go by first letter without regard to case, so Nocturne and nachtmusik
			// both count for 'N'.
			Assert.Equal(2, _library.GetSheetsByTitleCount('N'));
			Assert.Equal(0, _library.GetSheetsByTitleCount('B'));
			Assert.Equal(2, _library.GetSheetsByArtistCount(nocturne.Artist));
			Assert.Equal(2, _library.GetSheetsByArtist(nocturne.Artist).Length);
			Assert.Equal(2, _library.GetSheetsByGenreCount(1));
			Assert.Equal("Prelude", _library.GetSheetsByGenre(4)[0].Title);

			// Find matches case-insensitive substrings of title, artist or description: "chopin"
			// hits two sheets by artist, "SERENADE" one by description, and "lud" one inside
			// Prelude's title.
			Assert.Equal(2, _library.Find("chopin").Length);
			Assert.Equal("nachtmusik", _library.Find("SERENADE")[0].Title);
			Assert.Equal("Prelude", _library.Find("lud")[0].Title);
			Assert.Empty(_library.Find("Liszt"));
			Assert.Same(nocturne, _library.GetSheet(nocturne.FileHash));
			// An unknown hash gives null instead of throwing.
			Assert.Null(_library.GetSheet("none"));
		}

		[Fact]
		public void ShareAndUnshareAll_ChangeTheSharedSheetsHash()
		{
			Global.Settings.AutoShare = false;
			dsLibrary.SheetsRow nocturne = Add("Nocturne", "Chopin", "", 1);
			Add("Ballade", "Chopin", "", 1);
			// The hash of the empty shared set is kept so it can be compared after everything is
			// unshared.
			string none = _library.SharedSheetsHash;
			Assert.Equal(0, _library.SharedSheetsCount);
			Assert.Equal(2, _library.UnsharedSheets.Length);

			_library.ShareAllSheets();
			Assert.Equal(2, _library.SharedSheets.Length);
			Assert.Empty(_library.UnsharedSheets);
			string all = _library.SharedSheetsHash;
			Assert.NotEqual(none, all);
			Assert.Equal(2, new Library().SharedSheetsCount);

			nocturne.IsShared = false;
			_library.UpdateSheet(nocturne);
			// The hash follows the exact set of shared sheets, so one shared sheet gives a value
			// that differs from both none and all.
			Assert.NotEqual(all, _library.SharedSheetsHash);
			Assert.NotEqual(none, _library.SharedSheetsHash);

			_library.UnshareAllSheets();
			// Unsharing everything brings back the hash from before any sharing, so the hash
			// depends only on which sheets are shared.
			Assert.Equal(none, _library.SharedSheetsHash);
			Assert.Equal(0, new Library().SharedSheetsCount);
		}

		[Fact]
		public void Changes_KeepTheLastFileAsBackup_WhichImportRestores()
		{
			string xml = GlobalScope.StartupFile("Library.xml");
			string bak = GlobalScope.StartupFile("Library.bak");
			// A new library writes its empty file at once, so Export finds one.
			Assert.True(File.Exists(xml));
			Add("Nocturne", "Chopin", "", 1);
			Add("Ballade", "Chopin", "", 1);
			dsLibrary backup = new dsLibrary();
			backup.ReadXml(bak);
			// Each save first copies the previous Library.xml to Library.bak, so after two adds
			// the backup holds the one-sheet library.
			Assert.Equal(1, backup.Sheets.Rows.Count);

			File.WriteAllText(_scope.Folder + "broken.xml", "<dsLibrary><Sheets>");
			// A truncated file throws, and the saved library still holds both sheets.
			Assert.ThrowsAny<Exception>(() => _library.Import(_scope.Folder + "broken.xml"));
			Assert.Equal(2, new Library().SheetsCount);

			// Importing the backup replaces the library with its one sheet; the import is itself a
			// save, so Library.bak now holds the two-sheet library.
			_library.Import(bak);
			Assert.Equal(1, new Library().SheetsCount);
			Assert.Equal("Nocturne", new Library().Sheets[0].Title);
			backup = new dsLibrary();
			backup.ReadXml(bak);
			Assert.Equal(2, backup.Sheets.Rows.Count);
			Assert.True(File.Exists(xml));
		}
	}
}
