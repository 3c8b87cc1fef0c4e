using System;

namespace Chopin.Common
{
	/// <summary>
	/// All kind of statistical data about <code>Chopin</code>, based on the Chopin Tracker server.
	/// </summary>
	[Serializable]
	public class Statistics
	{
		/// <summary>
		/// These values are set by whoever fills the object; nothing here computes them.
		/// </summary>
		private int _peers;
		/// <summary>
		/// Long counts and sizes allow totals beyond the int range.
		/// </summary>
		private long _sharedSheetsCount;
		private long _sharedSheetsSize;

		public Statistics()
		{
		}

		public int Peers
		{
			get {return _peers;}
			set {_peers = value;}
		}

		public long SharedSheetsCount
		{
			get {return _sharedSheetsCount;}
			set {_sharedSheetsCount = value;}
		}

		public long SharedSheetsSize
		{
			get{return _sharedSheetsSize;}
			set {_sharedSheetsSize = value;}
		}
	}
}
