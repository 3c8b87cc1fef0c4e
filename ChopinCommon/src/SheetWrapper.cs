using System;

namespace Chopin.Common
{
	/// <summary>
	/// A wrapper around SheetObject and Artist Object pair of the DataTable
	/// </summary>
	[Serializable]
	public class SheetWrapper
	{
		private object[] _artistData;
		private object[] _sheetData;

		/// <summary>
		/// Constructs an empty SheetWrapper object.
		/// </summary>
		public SheetWrapper()
		{
			// Sized to fit the highest index the properties use: artist 0 to 1, sheet 0 to 11.
			_artistData = new object[2];
			_sheetData = new object[13];
		}

		/// <summary>
		/// Constructs a new object from a sheet array and an artist array.
		/// </summary>
		/// <param name="sheetData">The sheet</param>
		/// <param name="artistData">The artist</param>
		public SheetWrapper(object[] sheetData, object[] artistData)
		{
			// Arrays are kept as given; they must be at least as long as the highest index used,
			// or the properties throw.
			_sheetData = sheetData;
			_artistData = artistData;
		}

		#region Properties
		/// <summary>
		/// Gets or sets the ID of the artist
		/// </summary>
		public short ArtistID
			{
				get 
				{
					if (_artistData[0] !=null)
					{ return (Int16)_artistData[0];}
					return 0;
				}
				set {_artistData[0]=value;}
			}

		/// <summary>
		/// Gets or sets the artists name
		/// </summary>
		public string ArtistName
		{
			get 
			{
				if (_artistData[1] !=null)
				{return _artistData[1].ToString();}
				return "";
			}
			set {_artistData[1]=value;}
		}	
	
		/// <summary>
		/// Gets or sets the description of the sheet.
		/// </summary>
		public string Description
		{
			get
			{
				if (_sheetData[3]!=null)
					return _sheetData[3].ToString();
				return "";
			}
			set {_sheetData[3]=value;}
		}

		/// <summary>
		/// Gets or sets the hashed value of the object.
		/// </summary>
		public string FileHash
		{
			get 
			{
				if (_sheetData[4]!=null)
					return _sheetData[4].ToString();
				return "";
			}
			set {_sheetData[4]=value;}
		}

		/// <summary>
		/// Gets or sets the length of the file.
		/// </summary>
		public long FileLength
		{
			get 
			{
				if (_sheetData[5]!=null)
					return (Int64)_sheetData[5];
				return 0;
			}
			set {_sheetData[5]=value;}
		}

		/// <summary>
		/// Gets or sets the file name
		/// </summary>
		public string FileName
		{
			get 
			{
				if (_sheetData[11]!=null)
					return _sheetData[11].ToString();
				return "";
			}
			set {_sheetData[11]=value;}
		}
		
		/// <summary>
		/// Gets or sets the genre of the sheet.
		/// </summary>
		public byte Genre
		{
			get 
			{
				if (_sheetData[6]!=null)
					return (byte)_sheetData[6];
				return 0;
			}
			set {_sheetData[6]=value;}
		}

		/// <summary>
		/// Gets or sets the ID of the Sheet object.
		/// </summary>
		public Guid Guid
		{
			get 
			{
				if (_sheetData[0]!=null)
					return (Guid)_sheetData[0];
				return Guid.Empty;
			}
			set {_sheetData[0]=value;}
		}

		/// <summary>
		/// Gets or sets the type of the instrument.
		/// </summary>
		public byte Instrument
		{
			get 
			{
				if (_sheetData[7]!=null)
					return (byte)_sheetData[7];
				return 0;
			}
			set {_sheetData[7]=value;}
		}

		/// <summary>
		/// Determines if this sheet will be broadcasted by the neighborhood.
		/// </summary>
		public bool IsShared
		{
			get
			{
				// A missing value counts as not shared.
				return ((_sheetData[9]!=null) &&
					(bool)_sheetData[9]);
			}
			set{_sheetData[9]=value;}
		}

		/// <summary>
		/// Gets or sets the sound track of the sheet.
		/// </summary>
		public string SoundTrack
		{
			get

			{
				if (_sheetData[10]!=null)
					return _sheetData[10].ToString();
				return "";
			}
			set {_sheetData[10]=value;}
		}

		/// <summary>
		/// Gets or sets the title of the sheet.
		/// </summary>
		public string Title
		{
			get 
			{
				if (_sheetData[1]!=null)
					return _sheetData[1].ToString();
				return "";
			}
			set {_sheetData[1]=value;}
		}

		/// <summary>
		/// Gets or sets the type of the sheet.
		/// </summary>
		public byte Type
		{
			get 
			{
				if (_sheetData[8]!=null)
					return (byte)_sheetData[8];
				return 0;
			}
			set {_sheetData[8]=value;}
		}
		#endregion
	}
}
