using System;
using System.Text;

namespace Chopin.Common
{
	/// <summary>
	/// Describes the criteria of a sheet search.
	/// </summary>
	[Serializable]
	public class SearchFilter
	{
		private Guid _peerID;
		private string _title;
		private string _artist;
		private byte _instrument;
		private byte _type;
		private byte _genre;
		private short _maxResults;

		public SearchFilter()
		{
		}

		/// <summary>
		/// Constructs a new SearchFilter.
		/// </summary>
		/// <param name="title">The title of the search filter. Empty string means don't care.</param>
		/// <param name="artist">The name of the artist to search. Empty string means don't care.</param>
		/// <param name="instrument">The instrument of the element. Zero means don't care.</param>
		/// <param name="type">The type of the element. Zero means don't care.</param>
		/// <param name="genre">The genre of the element. Zero means don't care.</param>
		/// <param name="maxResults">Gets or sets the number of results that will be returned from the search.</param>
		public SearchFilter(Guid peerID, string title, string artist, byte instrument, byte type, byte genre, short maxResults)
		{
			_peerID = peerID;
			_title = title;
			_artist = artist;
			_instrument = instrument;
			_type = type;
			_genre = genre;
			_maxResults = maxResults;
		}

		#region Build SQL Code
		/// <summary>
		/// Constructs the SQL Select Statement
		/// </summary>
		public string GetSQL()
		{
			// Counted for each filter but not read within this method.
			byte numOfFilters = 0;
			//Songs are not shared by the peer that requests the search
			StringBuilder sb = new StringBuilder();
			// MaxResults goes straight into TOP, so it must be positive for the statement to be
			// valid.
			sb.Append("SELECT TOP " + _maxResults + " Sheets.FileHash, Sheets.Title, Artists.[Name], " +
				"Sheets.Instrument, Sheets.Type, Sheets.Genre, Sheets.FileLength " );
			sb.Append("FROM Sheets INNER JOIN Artists ON " +
				"Sheets.Artist = Artists.[ID] INNER JOIN Peers ON Sheets.Peer = Peers.Guid " );
			// This clause always ends in AND, so there is always at least one AND for the trim
			// below to find even when no filter is set.
			sb.Append("WHERE (Sheets.FileHash NOT IN (SELECT FileHash FROM Sheets WHERE Peer = '{"+ _peerID +"}')) AND ");
			// Only the empty string means "don't care"; a null title is not equal to it, so it
			// still adds a clause.
			if (_title != "")
			{
				// Quotes are doubled so the text cannot end the literal; LIKE wildcards in the
				// text still act as wildcards.
				sb.Append("Sheets.Title LIKE '%"+EscapeLiteral(_title)+"%' AND ");
				numOfFilters++;
			}
			if (_artist != "")
			{
				sb.Append("Artists.Name LIKE '%"+EscapeLiteral(_artist)+"%' AND ");
				numOfFilters++;
			}
			if (_instrument != 0)
			{
				// Numeric filters are byte values, so they are appended without quoting.
				sb.Append("Sheets.Instrument = "+_instrument+ " AND ");
				numOfFilters++;
			}
			if (_type !=0)
			{
				sb.Append("Sheets.Type = "+_type+ " AND ");
				numOfFilters++;
			}
			if (_genre != 0)
			{
				sb.Append("Sheets.Genre = "+_genre+ " AND ");
				numOfFilters++;
			}
			//Clean the last "AND" statement
			string sql = sb.ToString();
			// Cuts at the last AND, dropping the trailing connector and its space; with no filters
			// this removes the AND after the peer clause.
			sql = sql.Substring(0, sql.LastIndexOf("AND"));
			
			sql+=" ORDER BY Sheets.FileHash ";

			return sql;
		}

		/// <summary>
		/// Doubles single quotes so the value stays inside its SQL string literal.
		/// </summary>
		private static string EscapeLiteral(string value)
		{
			// A null value passes through unchanged.
			if (value == null)
				return null;
			return value.Replace("'", "''");
		}

		#endregion

		#region Properties
		/// <summary>
		/// Gets or sets the artist name this filter searches for
		/// </summary>
		public string Artist
		{
			get {return _artist;}
			set {_artist=value;}
		}

		/// <summary>
		/// Gets or sets the genre value this filter searches for
		/// </summary>
		public byte Genre
		{
			get {return _genre;}
			set {_genre=value;}
		}

		/// <summary>
		/// Gets or sets the instrument value this filter searches for
		/// </summary>
		public byte Instrument
		{
			get {return _instrument;}
			set {_instrument=value;}
		}

		/// <summary>
		/// Gets or sets the number of maximum results that will be returned from the search
		/// </summary>
		public short MaxResults
		{
			get {return _maxResults;}
			set {_maxResults=value;}
		}

		/// <summary>
		/// Gets or sets the PeerID of this search filter
		/// </summary>
		public Guid PeerID
		{
			get {return _peerID;}
			set {_peerID=value;}
		}

		/// <summary>
		/// Gets or sets the title this filter searches for
		/// </summary>
		public string Title
		{
			get {return _title;}
			set {_title=value;}
		}

		/// <summary>
		/// Gets or sets the type value this filter searches for
		/// </summary>
		public byte Type
		{
			get {return _type;}
			set {_type=value;}
		}

		#endregion
	}
}
