using System;

namespace Chopin.Common
{
	/// <summary>
	/// Describes the current version and whether an upgrade is needed.
	/// </summary>
	[Serializable]
	public class VersionPolicy
	{
		private string _currentVersion;
		/// <summary>
		/// Defaults to false, so a newly constructed policy asks for no upgrade.
		/// </summary>
		private bool _needsUpgrade;

		private string _description;
		/// <summary>
		/// Left null unless set; no value is checked here.
		/// </summary>
		private string _url;

		public VersionPolicy()
		{
		}

		/// <summary>
		/// Gets or sets the version
		/// </summary>
		public string CurrentVersion
		{
			get {return _currentVersion;}
			set {_currentVersion = value;}
		}

		/// <summary>
		/// Determines if an upgrade should be initiated or not
		/// </summary>
		public bool NeedsUpgrade
		{
			get {return _needsUpgrade;}
			set	{_needsUpgrade = value;}
		}

		/// <summary>
		/// Gets or sets the description of the version policy
		/// </summary>
		public string Description
		{
			get {return _description;}
			set {_description = value;}
		}

		/// <summary>
		/// Gets or sets the URL of the new version
		/// </summary>
		public string Url
		{
			get {return _url;}
			set {_url = value;}
		}
	}
}
