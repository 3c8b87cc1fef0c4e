using System;
using System.Collections;
using System.IO;
using System.Web.Security;
using System.Windows.Forms;

using Chopin.Common;

namespace Chopin.Business.Data
{
	/// <summary>
	/// The sheet library, kept in Library.xml in the program's folder. Every change writes the
	/// file again and keeps the previous one as Library.bak.
	/// </summary>
	public class Library
	{
		public event SheetManipulatedEventHandler SheetManipulated;

		private dsLibrary _library;

		/// <summary>
		/// Reads Library.xml; without it the library starts empty and writes its empty file.
		/// </summary>
		public Library()
		{
			_library = new dsLibrary();
			if (File.Exists(FileName))
				_library.ReadXml(FileName);
			else
				_library.WriteXml(FileName);
		}

		/// <summary>
		/// The artist is found by name or created, and the file is expected inside LibraryFolder.
		/// </summary>
		public dsLibrary.SheetsRow AddSheet(string title, string artistName, string description, string path, byte genre, byte instrument, byte type, string soundTrack)
		{
			SheetFile file = new SheetFile(path);
			dsLibrary.ArtistsRow artist = null;
			foreach (dsLibrary.ArtistsRow row in _library.Artists.Rows)
				if (row.Name == artistName)
					artist = row;
			if (artist == null)
			{
				artist = _library.Artists.NewArtistsRow();
				artist.Name = artistName;
				_library.Artists.AddArtistsRow(artist);
			}

			dsLibrary.SheetsRow sheet = _library.Sheets.NewSheetsRow();
			sheet.Guid = Guid.NewGuid();
			sheet.Title = title;
			sheet.Artist = artist.ID;
			sheet.Description = description;
			sheet.FileHash = file.Hash;
			sheet.FileLength = file.Length;
			sheet.Genre = genre;
			sheet.Instrument = instrument;
			sheet.Type = type;
			sheet.IsShared = Global.Settings.AutoShare;
			sheet.SoundTrack = soundTrack;
			sheet.FileName = file.Filename;
			sheet.DateAdded = DateTime.Now;
			_library.Sheets.AddSheetsRow(sheet);
			Save();
			OnSheetManipulated(sheet, GetSheetData(sheet), SheetAction.Added);
			return sheet;
		}

		public void UpdateSheet(dsLibrary.SheetsRow sheet)
		{
			Save();
			OnSheetManipulated(sheet, GetSheetData(sheet), SheetAction.Updated);
		}

		/// <summary>
		/// The row's data is taken before it leaves the table, which leaves the row detached.
		/// </summary>
		public void RemoveSheet(dsLibrary.SheetsRow sheet, bool removeFromDisk)
		{
			ArrayList sheetData = GetSheetData(sheet);
			if (removeFromDisk)
				File.Delete(Global.Settings.LibraryFolder + sheet.FileName);
			_library.Sheets.Rows.Remove(sheet);
			Save();
			OnSheetManipulated(sheet, sheetData, SheetAction.Removed);
		}

		public dsLibrary.SheetsRow GetSheet(string fileHash)
		{
			foreach (dsLibrary.SheetsRow sheet in _library.Sheets.Rows)
				if (sheet.FileHash == fileHash)
					return sheet;
			return null;
		}

		public dsLibrary.SheetsRow[] GetSheetsByTitle(char initial)
		{
			return GetSheets(delegate(dsLibrary.SheetsRow sheet) { return sheet.Title.StartsWith(initial.ToString(), StringComparison.OrdinalIgnoreCase); });
		}

		public int GetSheetsByTitleCount(char initial)
		{
			return GetSheetsByTitle(initial).Length;
		}

		public dsLibrary.SheetsRow[] GetSheetsByArtist(int artist)
		{
			return GetSheets(delegate(dsLibrary.SheetsRow sheet) { return sheet.Artist == artist; });
		}

		public int GetSheetsByArtistCount(short artist)
		{
			return GetSheetsByArtist(artist).Length;
		}

		public dsLibrary.SheetsRow[] GetSheetsByGenre(byte genre)
		{
			return GetSheets(delegate(dsLibrary.SheetsRow sheet) { return sheet.Genre == genre; });
		}

		public int GetSheetsByGenreCount(byte genre)
		{
			return GetSheetsByGenre(genre).Length;
		}

		/// <summary>
		/// Matches the text anywhere in the title, the artist's name or the description, in any
		/// case.
		/// </summary>
		public dsLibrary.SheetsRow[] Find(string text)
		{
			return GetSheets(delegate(dsLibrary.SheetsRow sheet)
			{
				return sheet.Title.IndexOf(text, StringComparison.OrdinalIgnoreCase) >= 0
					|| sheet.ArtistsRow.Name.IndexOf(text, StringComparison.OrdinalIgnoreCase) >= 0
					|| sheet.Description.IndexOf(text, StringComparison.OrdinalIgnoreCase) >= 0;
			});
		}

		public void ShareAllSheets()
		{
			SetShared(true);
		}

		public void UnshareAllSheets()
		{
			SetShared(false);
		}

		/// <summary>
		/// Reads the file as a library, so an invalid file throws and nothing changes. Otherwise it
		/// becomes Library.xml, which the next start reads.
		/// </summary>
		public void Import(string path)
		{
			dsLibrary library = new dsLibrary();
			library.ReadXml(path);
			_library = library;
			Save();
		}

		private void SetShared(bool isShared)
		{
			foreach (dsLibrary.SheetsRow sheet in _library.Sheets.Rows)
				sheet.IsShared = isShared;
			Save();
		}

		private dsLibrary.SheetsRow[] GetSheets(Predicate<dsLibrary.SheetsRow> match)
		{
			ArrayList sheets = new ArrayList();
			foreach (dsLibrary.SheetsRow sheet in _library.Sheets.Rows)
				if (match(sheet))
					sheets.Add(sheet);
			return (dsLibrary.SheetsRow[])sheets.ToArray(typeof(dsLibrary.SheetsRow));
		}

		/// <summary>
		/// The row's values followed by the artist's name, the layout LibraryControl.RefreshTree
		/// reads.
		/// </summary>
		private ArrayList GetSheetData(dsLibrary.SheetsRow sheet)
		{
			ArrayList sheetData = new ArrayList(sheet.ItemArray);
			sheetData.Add(sheet.ArtistsRow.Name);
			return sheetData;
		}

		private void OnSheetManipulated(dsLibrary.SheetsRow sheet, ArrayList sheetData, SheetAction action)
		{
			if (SheetManipulated != null)
				SheetManipulated(this, new SheetManipulatedEventArgs(sheet, sheetData, action));
		}

		private void Save()
		{
			if (File.Exists(FileName))
				File.Copy(FileName, Path.Combine(Application.StartupPath, "Library.bak"), true);
			_library.WriteXml(FileName);
		}

		private static string FileName
		{
			get { return Path.Combine(Application.StartupPath, "Library.xml"); }
		}

		public dsLibrary.SheetsRow[] Sheets
		{
			get { return GetSheets(delegate { return true; }); }
		}

		public dsLibrary.SheetsRow[] SharedSheets
		{
			get { return GetSheets(delegate(dsLibrary.SheetsRow sheet) { return sheet.IsShared; }); }
		}

		public dsLibrary.SheetsRow[] UnsharedSheets
		{
			get { return GetSheets(delegate(dsLibrary.SheetsRow sheet) { return !sheet.IsShared; }); }
		}

		public dsLibrary.ArtistsRow[] Artists
		{
			get
			{
				dsLibrary.ArtistsRow[] artists = new dsLibrary.ArtistsRow[_library.Artists.Rows.Count];
				_library.Artists.Rows.CopyTo(artists, 0);
				return artists;
			}
		}

		public int SheetsCount
		{
			get { return _library.Sheets.Rows.Count; }
		}

		public int SharedSheetsCount
		{
			get { return SharedSheets.Length; }
		}

		/// <summary>
		/// The total length in bytes of the sheets' files.
		/// </summary>
		public long Size
		{
			get
			{
				long size = 0;
				foreach (dsLibrary.SheetsRow sheet in _library.Sheets.Rows)
					size += sheet.FileLength;
				return size;
			}
		}

		/// <summary>
		/// SHA1 of the shared sheets' file hashes in sorted order, so it changes exactly when the
		/// set of shared sheets does.
		/// </summary>
		public string SharedSheetsHash
		{
			get
			{
				ArrayList hashes = new ArrayList();
				foreach (dsLibrary.SheetsRow sheet in SharedSheets)
					hashes.Add(sheet.FileHash);
				hashes.Sort();
				return FormsAuthentication.HashPasswordForStoringInConfigFile(String.Join("|", (string[])hashes.ToArray(typeof(string))), "SHA1");
			}
		}

		/// <summary>
		/// The number of sheets the free version keeps.
		/// </summary>
		public int TrialCapacity
		{
			get { return 50; }
		}
	}
}
