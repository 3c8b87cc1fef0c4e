/*
 * Unit tests for the Chopin.Common types. Each test builds its inputs in memory or in a temp file
 * and checks one type on its own: name/value lookups, file hashing and length, the SQL a search
 * filter builds, peer scores, and the XML round trip of the library DataSet. No test reads
 * program-wide state or depends on another test.
 */
using System;
using System.Collections;
using System.IO;
using Chopin.Common;
using Xunit;

namespace Chopin.Tests
{
	public class CommonTests
	{
		[Fact]
		public void NameValueTypes_LookUpSortAndMissUnknownIds()
		{
			Assert.Equal("Classical", NameValueType.GetNameValueType(1, "Genres").Name);
			// An id with no entry gives a NameValueType whose Name is null, not an exception.
			Assert.Null(NameValueType.GetNameValueType(200, "Instruments").Name);

			ArrayList types = NameValueType.GetNameValueTypes("SheetTypes");
			Assert.NotEmpty(types);
			// Every adjacent pair must compare in order, so the whole list is sorted ascending by
			// Name.
			for (int i = 1; i < types.Count; i++)
				Assert.True(String.Compare(((NameValueType)types[i - 1]).Name, ((NameValueType)types[i]).Name) <= 0);
		}

		[Fact]
		public void SheetFile_HashesAndMeasuresTheFile()
		{
			string path = Path.GetTempFileName();
			File.WriteAllText(path, "%PDF-1.4 sheet");
			SheetFile file = new SheetFile(path);
			// The file is deleted right after construction, so the length and hash checked below
			// must have been read by the constructor.
			File.Delete(path);

			// 14 is the byte count of the ASCII text written above: "%PDF-1.4" is 8, the space 1
			// and "sheet" 5.
			Assert.Equal(14, file.Length);
			// A 14-byte file still gives a 40-character hash, so the hash has a fixed length and
			// is not the content itself.
			Assert.Equal(40, file.Hash.Length);
			Assert.Throws<FileNotFoundException>(() => new SheetFile(path));

			// Binary files that differ in bytes no text encoding reads get different hashes, and a
			// file another reader holds open can be hashed.
			File.WriteAllBytes(path, new byte[] { 0x25, 0x50, 0x44, 0x46, 0xFE });
			string first = new SheetFile(path).Hash;
			File.WriteAllBytes(path, new byte[] { 0x25, 0x50, 0x44, 0x46, 0xFF });
			// This reader lets others only read, so the hash below can be computed only if
			// SheetFile opens the file without asking for write access.
			using (new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.Read))
				Assert.NotEqual(first, new SheetFile(path).Hash);
			File.Delete(path);
		}

		[Fact]
		public void SearchFilter_BuildsOneClausePerCriterion()
		{
			Guid peer = Guid.NewGuid();
			// Empty strings and zero ids add no criterion, so only the clause that leaves out the
			// searching peer's own sheets remains, and the last argument becomes the TOP count.
			string none = new SearchFilter(peer, "", "", 0, 0, 0, 10).GetSQL();
			Assert.StartsWith("SELECT TOP 10 ", none);
			Assert.Contains("WHERE (Sheets.FileHash NOT IN (SELECT FileHash FROM Sheets WHERE Peer = '{" + peer + "}'))  ORDER BY Sheets.FileHash", none);

			string all = new SearchFilter(peer, "O'Neil", "Bach", 3, 4, 5, 10).GetSQL();
			// The apostrophe is doubled for SQL, and text criteria are wrapped in % so they match
			// a substring.
			Assert.Contains("Sheets.Title LIKE '%O''Neil%' AND ", all);
			Assert.Contains("Artists.Name LIKE '%Bach%' AND ", all);
			// The three numeric arguments map in order to Instrument, Type and Genre, and all
			// criteria are joined by AND, with the last one followed by the ORDER BY.
			Assert.Contains("Sheets.Instrument = 3 AND ", all);
			Assert.Contains("Sheets.Type = 4 AND ", all);
			Assert.Contains("Sheets.Genre = 5  ORDER BY", all);
		}

		[Fact]
		public void Peer_AvailabilityAndPerformance()
		{
			Peer peer = new Peer();
			// The peer's counters are at their defaults and the status is built with a first
			// argument of 0, so both scores come out as Double.MaxValue.
			peer.Status = new PeerStatus(0, 400, 2);
			Assert.Equal(Double.MaxValue, peer.Availability);
			Assert.Equal(Double.MaxValue, peer.Performance);

			peer.TimeOnline = 100;
			peer.BytesSent = 2000;
			peer.Speed = 50;
			peer.TimeOffline = 10;
			peer.DisconnectsCount = 4;
			// With non-zero counters and a first status argument of 50, both scores become finite
			// and exact.
			peer.Status = new PeerStatus(50, 400, 2);
			Assert.Equal(250000, peer.Availability);
			Assert.Equal(4, peer.Performance);
		}

		[Fact]
		public void Library_RoundTripsThroughXmlWithTheRelation()
		{
			dsLibrary library = new dsLibrary();
			dsLibrary.ArtistsRow artist = library.Artists.NewArtistsRow();
			artist.Name = "Chopin";
			library.Artists.AddArtistsRow(artist);
			dsLibrary.SheetsRow sheet = library.Sheets.NewSheetsRow();
			sheet.Guid = Guid.NewGuid();
			sheet.Title = "Nocturne";
			// Setting ArtistsRow fills the sheet's key from the artist row, and the relation
			// checks after the reload depend on that key.
			sheet.ArtistsRow = artist;
			sheet.FileLength = 42;
			sheet.Genre = 3;
			sheet.IsShared = true;
			sheet.DateAdded = new DateTime(2020, 1, 2);
			library.Sheets.AddSheetsRow(sheet);

			string path = Path.GetTempFileName();
			// The rows are written as plain XML and read into a new typed dsLibrary, whose own
			// schema rebuilds the ArtistsSheets relation.
			library.WriteXml(path);
			dsLibrary read = new dsLibrary();
			read.ReadXml(path);
			File.Delete(path);

			dsLibrary.SheetsRow copy = read.Sheets[0];
			Assert.Equal("Chopin", copy.ArtistsRow.Name);
			Assert.Equal("Chopin", ((dsLibrary.ArtistsRow)copy.GetParentRow("ArtistsSheets")).Name);
			// ItemArray equality compares every column, so the Guid, DateTime, number and flag
			// values must all survive the round trip.
			Assert.Equal(sheet.ItemArray, copy.ItemArray);
			// SheetWrapper is built from the raw item arrays of a sheet row and its artist row,
			// the same form the network tests use to publish sheets.
			SheetWrapper wrapper = new SheetWrapper(copy.ItemArray, copy.ArtistsRow.ItemArray);
			Assert.Equal("Nocturne", wrapper.Title);
			Assert.Equal(42, wrapper.FileLength);
			Assert.Equal(3, wrapper.Genre);
			Assert.True(wrapper.IsShared);
		}
	}
}
