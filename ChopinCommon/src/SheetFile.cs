using System;
using System.IO;
using System.Security.Cryptography;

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

			// Opened for reading only, so a read-only file or one another reader holds can be hashed.
			FileStream fs = new FileStream(path, FileMode.Open, FileAccess.Read);
			// The hash is taken from the raw bytes, so files that differ in any byte get different
			// hashes. It is the SHA1 digest as an upper-case hexadecimal string.
			_hash = BitConverter.ToString(new SHA1CryptoServiceProvider().ComputeHash(fs)).Replace("-", "");
			// Length is the byte size of the stream.
			_length = fs.Length;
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
