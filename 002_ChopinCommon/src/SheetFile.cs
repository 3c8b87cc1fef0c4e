using System;
using System.IO;
using System.Web.Security;

namespace Chopin.Common
{
	/// <summary>
	/// A sheet file on disk with its hash and length.
	/// </summary>
	[Serializable]
	public class SheetFile
	{
		#region Declarations
		protected string _path;
		protected string _fileName;
		protected string _hash;
		protected long _length;
		/// <summary>
		/// Static, so it is shared by every instance.
		/// </summary>
		protected static string _libraryFolder;
		#endregion

		public SheetFile()
		{
		}

		/// <summary>
		/// Creates a new SheetFile object, retreiving all values automatically, including HASH
		/// </summary>
		/// <param name="path">The complete path of the file</param>
		public SheetFile(string path)
		{
			_path = path;
			if (!File.Exists(path))
				throw new FileNotFoundException("File not found in the library!", path);

			// The file is read as text with the reader's default encoding, so the hash is taken
			// from the decoded characters, not the raw bytes.
			FileStream fs = new FileStream(path, FileMode.Open);
			StreamReader sr = new StreamReader(fs);
			string rawData = sr.ReadToEnd();
			// The helper returns the SHA1 digest as a hexadecimal string.
			_hash = FormsAuthentication.
				HashPasswordForStoringInConfigFile(rawData, "SHA1");
			// Length is the byte size of the stream, which can differ from the number of
			// characters read.
			_length = fs.Length;
			sr.Close();
			fs.Close();
		}

		#region Properties
		/// <summary>
		/// Returns the filename of the sheet.
		/// </summary>
		public string Filename
		{
			get {return Path.GetFileName(_path);}
		}

		/// <summary>
		/// Gets the fully qualified path of the sheet.
		/// </summary>
		public string FullPath
		{
			get {return _path;}
		}

		/// <summary>
		/// Gets or sets the file hash.
		/// </summary>
		public string Hash
		{
			get {return _hash;}
			set	{_hash = value;	}
		}

		/// <summary>
		/// Gets or sets the file length.
		/// </summary>
		public long Length
		{
			get {return _length;}
			set {_length = value;}
		}
		#endregion
	}
}
