/*
 * Defines a typed DataSet of two tables, Artists and Sheets, joined by the ArtistsSheets relation
 * from Artists.ID to Sheets.Artist. Each table overrides the row-factory hooks, so every row it
 * creates is a SheetsRow or an ArtistsRow. Those row classes wrap the untyped indexer with
 * properties that read and write columns by name. The table accessors and a sheet's ArtistsRow
 * property depend on the constructor having built both tables and the relation.
 */
using System;
using System.Data;

namespace Chopin.Common
{
	/// <summary>
	/// The typed DataSet of the sheet library (Library.xml): the sheets, their artists and the
	/// "ArtistsSheets" relation between them. The column order is the one SheetWrapper reads
	/// from a row's ItemArray.
	/// </summary>
	[Serializable]
	public class dsLibrary : DataSet
	{
		private SheetsDataTable _tableSheets;
		private ArtistsDataTable _tableArtists;

		public dsLibrary()
		{
			DataSetName = "dsLibrary";
			_tableArtists = new ArtistsDataTable();
			_tableSheets = new SheetsDataTable();
			// Tables holds Artists at index 0 and Sheets at index 1. Both must be added before the
			// relation below, which is built from their columns.
			Tables.Add(_tableArtists);
			Tables.Add(_tableSheets);
			// This overload also creates a foreign-key constraint on Sheets.Artist. While
			// constraints are enforced, a sheet whose Artist matches no artist ID is refused, and
			// deleting an artist cascades to its sheets.
			Relations.Add("ArtistsSheets", _tableArtists.IDColumn, _tableSheets.ArtistColumn);
		}

		public SheetsDataTable Sheets
		{
			get {return _tableSheets;}
		}

		public ArtistsDataTable Artists
		{
			get {return _tableArtists;}
		}

		public class SheetsDataTable : DataTable
		{
			public SheetsDataTable() : base("Sheets")
			{
				// Column order fixes the ItemArray indexes: Guid is 0, Title 1, Artist 2, and so
				// on up to DateAdded at 12. Inserting a column shifts every index after it.
				Columns.Add("Guid", typeof(Guid));
				Columns.Add("Title", typeof(string));
				// This is a short to match Artists.ID, because a relation needs parent and child
				// columns of the same type.
				Columns.Add("Artist", typeof(short));
				Columns.Add("Description", typeof(string));
				Columns.Add("FileHash", typeof(string));
				Columns.Add("FileLength", typeof(long));
				Columns.Add("Genre", typeof(byte));
				Columns.Add("Instrument", typeof(byte));
				Columns.Add("Type", typeof(byte));
				Columns.Add("IsShared", typeof(bool));
				Columns.Add("SoundTrack", typeof(string));
				Columns.Add("FileName", typeof(string));
				Columns.Add("DateAdded", typeof(DateTime));
				PrimaryKey = new DataColumn[] {Columns["Guid"]};
			}

			public DataColumn ArtistColumn
			{
				get {return Columns["Artist"];}
			}

			public SheetsRow this[int index]
			{
				get {return (SheetsRow)Rows[index];}
			}

			public SheetsRow NewSheetsRow()
			{
				return (SheetsRow)NewRow();
			}

			public void AddSheetsRow(SheetsRow row)
			{
				Rows.Add(row);
			}

			protected override DataTable CreateInstance()
			{
				return new SheetsDataTable();
			}

			/// <summary>
			/// Every row the table builds, including rows loaded from XML, is made here; the casts
			/// in the indexer and in NewSheetsRow depend on that.
			/// </summary>
			protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
			{
				return new SheetsRow(builder);
			}

			protected override Type GetRowType()
			{
				return typeof(SheetsRow);
			}
		}

		public class ArtistsDataTable : DataTable
		{
			public ArtistsDataTable() : base("Artists")
			{
				DataColumn id = Columns.Add("ID", typeof(short));
				// New artist rows are numbered from the seed, one apart: 1, 2, 3.
				id.AutoIncrement = true;
				id.AutoIncrementSeed = 1;
				Columns.Add("Name", typeof(string));
				PrimaryKey = new DataColumn[] {id};
			}

			public DataColumn IDColumn
			{
				get {return Columns["ID"];}
			}

			public ArtistsRow this[int index]
			{
				get {return (ArtistsRow)Rows[index];}
			}

			public ArtistsRow NewArtistsRow()
			{
				return (ArtistsRow)NewRow();
			}

			public void AddArtistsRow(ArtistsRow row)
			{
				Rows.Add(row);
			}

			protected override DataTable CreateInstance()
			{
				return new ArtistsDataTable();
			}

			protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
			{
				return new ArtistsRow(builder);
			}

			protected override Type GetRowType()
			{
				return typeof(ArtistsRow);
			}
		}

		public class SheetsRow : DataRow
		{
			internal SheetsRow(DataRowBuilder builder) : base(builder)
			{
			}

			public Guid Guid
			{
				get {return (Guid)this["Guid"];}
				set {this["Guid"] = value;}
			}

			public string Title
			{
				// A DBNull cell is not a string, so it reads as an empty string; the value-type
				// getters unbox instead and throw InvalidCastException on DBNull.
				get {return this["Title"] as string ?? "";}
				set {this["Title"] = value;}
			}

			public short Artist
			{
				get {return (short)this["Artist"];}
				set {this["Artist"] = value;}
			}

			public string Description
			{
				get {return this["Description"] as string ?? "";}
				set {this["Description"] = value;}
			}

			public string FileHash
			{
				get {return this["FileHash"] as string ?? "";}
				set {this["FileHash"] = value;}
			}

			public long FileLength
			{
				get {return (long)this["FileLength"];}
				set {this["FileLength"] = value;}
			}

			public byte Genre
			{
				get {return (byte)this["Genre"];}
				set {this["Genre"] = value;}
			}

			public byte Instrument
			{
				get {return (byte)this["Instrument"];}
				set {this["Instrument"] = value;}
			}

			public byte Type
			{
				get {return (byte)this["Type"];}
				set {this["Type"] = value;}
			}

			public bool IsShared
			{
				get {return (bool)this["IsShared"];}
				set {this["IsShared"] = value;}
			}

			public string SoundTrack
			{
				get {return this["SoundTrack"] as string ?? "";}
				set {this["SoundTrack"] = value;}
			}

			public string FileName
			{
				get {return this["FileName"] as string ?? "";}
				set {this["FileName"] = value;}
			}

			public DateTime DateAdded
			{
				get {return (DateTime)this["DateAdded"];}
				set {this["DateAdded"] = value;}
			}

			public ArtistsRow ArtistsRow
			{
				// GetParentRow returns null when no artist has this row's Artist value. The setter
				// copies the parent's ID into Artist and needs the table to belong to a DataSet
				// that holds the relation.
				get {return (ArtistsRow)GetParentRow("ArtistsSheets");}
				set {SetParentRow(value, Table.DataSet.Relations["ArtistsSheets"]);}
			}
		}

		public class ArtistsRow : DataRow
		{
			internal ArtistsRow(DataRowBuilder builder) : base(builder)
			{
			}

			public short ID
			{
				get {return (short)this["ID"];}
				set {this["ID"] = value;}
			}

			public string Name
			{
				get {return this["Name"] as string ?? "";}
				set {this["Name"] = value;}
			}
		}
	}
}
