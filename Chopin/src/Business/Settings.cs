/*
 * Keeps the user's preferences in memory: the constructor loads them from one per-user registry
 * key, and Save writes them back to that key. The properties only change the in-memory copies, so
 * nothing persists until Save runs, and Save then writes every value, including ones never
 * changed. Both open the key with CreateSubKey, so it exists after either call, even on a first
 * run.
 */
using System;
using System.IO;
using Microsoft.Win32;

namespace Chopin.Business
{
	public class Settings
	{
		/// <summary>
		/// Each field maps to exactly one registry value that the constructor reads; Save writes
		/// each back except _isFirstRun.
		/// </summary>
		protected bool _autoConnect;
		protected bool _autoShare;
		/// <summary>
		/// The three default codes are bytes, so a stored value over 255 makes Convert.ToByte throw
		/// in the constructor.
		/// </summary>
		protected byte _defaultGenre;
		protected byte _defaultInstrument;
		protected byte _defaultSheetType;
		/// <summary>
		/// _defaultSkin and the other strings load through Convert.ToString, so a stored value of
		/// any kind comes back as its text.
		/// </summary>
		protected string _defaultSkin;
		protected string _eMail;
		protected bool _enableSounds;
		protected bool _enableTooltips;
		/// <summary>
		/// The short fields hold values up to 32767; a larger stored number makes Convert.ToInt16
		/// throw when loading.
		/// </summary>
		protected short _inboundSpeed;
		/// <summary>
		/// Loaded as true when the value is absent; Save always stores false, so it reads false on
		/// any run after the first Save.
		/// </summary>
		protected bool _isFirstRun;
		protected bool _launchWhenWindowsStarts;
		protected string _libraryFolder;
		protected byte _maxDownloads;
		protected short _maxSearchResults;
		protected byte _maxUploads;
		protected string _name;
		protected string _nickName;
		protected short _outboundSpeed;
		protected short _port;
		protected string _proxyPassword;
		protected short _proxyPort;
		protected string _proxyServer;
		protected string _proxyUsername;
		/// <summary>
		/// Identifies this peer; stored under the value named PID.
		/// </summary>
		protected Guid _peerID;
		protected string _serialNumber;
		protected bool _showSheetRequestInfoForm;
		protected bool _showTrialExpiredForm;
		protected short _tooltipTiming;
		protected bool _useProxyAuthentication;
		protected bool _useProxyServer;

		/// <summary>
		/// Loads what Save writes. Values come back as strings under Mono, so each is converted;
		/// an absent value takes its first-run default.
		/// </summary>
		public Settings()
		{
			// CreateSubKey opens the key, creating it when absent, so reading works on a first run
			// and every GetValue falls back to its default.
			RegistryKey key = Registry.CurrentUser.CreateSubKey(@"Software\Velrator\Chopin");

			// Whatever form Save left a value in, Convert turns it back into the field's type; a
			// bool written as the text True or False parses back here.
			_autoConnect = Convert.ToBoolean(key.GetValue("Auto Connect", false));
			_autoShare = Convert.ToBoolean(key.GetValue("Auto Share", true));
			_defaultGenre = Convert.ToByte(key.GetValue("Default Genre", 0));
			_defaultInstrument = Convert.ToByte(key.GetValue("Default Instrument", 0));
			_defaultSheetType = Convert.ToByte(key.GetValue("Default Sheet Type", 0));
			_defaultSkin = Convert.ToString(key.GetValue("Default Skin", ""));
			_eMail = Convert.ToString(key.GetValue("E-Mail", ""));
			_enableSounds = Convert.ToBoolean(key.GetValue("Enable Sounds", false));
			_enableTooltips = Convert.ToBoolean(key.GetValue("Enable Tooltips", true));
			_isFirstRun = Convert.ToBoolean(key.GetValue("Is First Run", true));
			_launchWhenWindowsStarts = Convert.ToBoolean(key.GetValue("Launch When Windows Starts", false));
			// Callers append file names, so the folder ends with a path separator.
			_libraryFolder = Convert.ToString(key.GetValue("Library Folder", Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "My Sheets") + Path.DirectorySeparatorChar));
			// Creates the library folder if missing, on every load, so callers can write files
			// into it straight away.
			Directory.CreateDirectory(_libraryFolder);
			_maxDownloads = Convert.ToByte(key.GetValue("Max Downloads", 3));
			// Narrowed to a short here, so a stored count above 32767 throws instead of loading.
			_maxSearchResults = Convert.ToInt16(key.GetValue("Max Search Results", 100));
			_maxUploads = Convert.ToByte(key.GetValue("Max Uploads", 3));
			_name = Convert.ToString(key.GetValue("Name", ""));
			_nickName = Convert.ToString(key.GetValue("Nick Name", ""));
			_port = Convert.ToInt16(key.GetValue("Port", 0));
			_proxyPassword = Convert.ToString(key.GetValue("Proxy Password", ""));
			_proxyPort = Convert.ToInt16(key.GetValue("Proxy Port", 0));
			_proxyServer = Convert.ToString(key.GetValue("Proxy Server", ""));
			_proxyUsername = Convert.ToString(key.GetValue("Proxy Username", ""));
			_inboundSpeed = Convert.ToInt16(key.GetValue("Inbound Speed", 0));
			_outboundSpeed = Convert.ToInt16(key.GetValue("Outbound Speed", 0));
			// The default is a fresh Guid, so until Save stores it each load gives a different
			// PeerID; the value is read as text and parsed back into a Guid.
			_peerID = new Guid(Convert.ToString(key.GetValue("PID", Guid.NewGuid())));
			_serialNumber = Convert.ToString(key.GetValue("Serial Number", ""));
			_showSheetRequestInfoForm = Convert.ToBoolean(key.GetValue("Show Sheet Request Info Form", true));
			_showTrialExpiredForm = Convert.ToBoolean(key.GetValue("Show Trial Expired Form", true));
			_tooltipTiming = Convert.ToInt16(key.GetValue("Tooltip Timing", 500));
			_useProxyAuthentication = Convert.ToBoolean(key.GetValue("Use Proxy Authentication", false));
			_useProxyServer = Convert.ToBoolean(key.GetValue("Use Proxy Server", false));
		}

		/// <summary>
		/// Writes every field at once, so callers change settings through the properties first and
		/// then call Save.
		/// </summary>
		public void Save()
		{
			RegistryKey key = Registry.CurrentUser.CreateSubKey(@"Software\Velrator\Chopin");

			key.SetValue("Auto Connect", _autoConnect);
			key.SetValue("Auto Share", _autoShare);
			key.SetValue("Default Genre", _defaultGenre);
			key.SetValue("Default Instrument", _defaultInstrument);
			key.SetValue("Default Sheet Type", _defaultSheetType);
			key.SetValue("Default Skin", _defaultSkin);
			key.SetValue("E-Mail", _eMail);
			key.SetValue("Enable Sounds", _enableSounds);
			key.SetValue("Enable Tooltips", _enableTooltips);
			// Writes false rather than _isFirstRun, so any Save ends the first run whatever
			// IsFirstRun was set to.
			key.SetValue("Is First Run", false);
			key.SetValue("Launch When Windows Starts", _launchWhenWindowsStarts);
			key.SetValue("Library Folder", _libraryFolder);
			key.SetValue("Max Downloads", _maxDownloads);
			key.SetValue("Max Search Results", _maxSearchResults);
			key.SetValue("Max Uploads", _maxUploads);
			key.SetValue("Name", _name);
			key.SetValue("Nick Name", _nickName);
			key.SetValue("Port", _port);
			key.SetValue("Proxy Password", _proxyPassword);
			key.SetValue("Proxy Port", _proxyPort);
			key.SetValue("Proxy Server", _proxyServer);
			key.SetValue("Proxy Username", _proxyUsername);
			key.SetValue("Inbound Speed", _inboundSpeed);
			key.SetValue("Outbound Speed", _outboundSpeed);
			// A Guid is written as its text, which the constructor parses back.
			key.SetValue("PID", _peerID);
			key.SetValue("Serial Number", _serialNumber);
			key.SetValue("Show Sheet Request Info Form", _showSheetRequestInfoForm);
			key.SetValue("Show Trial Expired Form", (_showTrialExpiredForm));
			key.SetValue("Tooltip Timing", _tooltipTiming);
			key.SetValue("Use Proxy Authentication", _useProxyAuthentication);
			key.SetValue("Use Proxy Server", _useProxyServer);
			key.Close();
		}

		public bool AutoConnect
		{
			get { return _autoConnect; }
			set { _autoConnect = value; }
		}

		public bool AutoShare
		{
			get { return _autoShare; }
			set { _autoShare = value; }
		}

		public byte DefaultGenre
		{
			get { return _defaultGenre; }
			set { _defaultGenre = value; }
		}

		public byte DefaultInstrument
		{
			get { return _defaultInstrument; }
			set { _defaultInstrument = value; }
		}

		public byte DefaultSheetType
		{
			get { return _defaultSheetType; }
			set { _defaultSheetType = value; }
		}

		public string DefaultSkin
		{
			get { return _defaultSkin; }
			set { _defaultSkin = value; }
		}

		public string EMail
		{
			get { return _eMail; }
			set { _eMail = value; }
		}

		public bool EnableSounds
		{
			get { return _enableSounds; }
			set { _enableSounds = value; }
		}
		
		public bool EnableTooltips
		{
			get { return _enableTooltips; }
			set { _enableTooltips = value; }
		}

		/// <summary>
		/// Setting this changes only the in-memory flag; Save ignores it.
		/// </summary>
		public bool IsFirstRun
		{
			get { return _isFirstRun; }
			set { _isFirstRun = value; }
		}

		public bool LaunchWhenWindowsStarts
		{
			get { return _launchWhenWindowsStarts; }
			set { _launchWhenWindowsStarts = value; }
		}

		/// <summary>
		/// The setter neither creates the folder nor adds a trailing separator; the constructor
		/// creates whatever folder it loads and appends the separator only to its default.
		/// </summary>
		public string LibraryFolder
		{
			get { return _libraryFolder; }
			set { _libraryFolder = value; }
		}

		public byte MaxDownloads
		{
			get { return _maxDownloads; }
			set { _maxDownloads = value; }
		}

		public short MaxSearchResults
		{
			get { return _maxSearchResults; }
			set { _maxSearchResults = value; }
		}

		public byte MaxUploads
		{
			get { return _maxUploads; }
			set { _maxUploads = value; }
		}
		
		public string Name
		{
			get { return _name; }
			set { _name = value; }
		}
		
		public string NickName
		{
			get { return _nickName; }
			set { _nickName = value; }
		}

		public short Port
		{
			get { return _port; }
			set { _port = value; }
		}

		public short InboundSpeed
		{
			get { return _inboundSpeed; }
			set { _inboundSpeed = value; }
		}
		
		public short OutboundSpeed
		{
			get { return _outboundSpeed; }
			set { _outboundSpeed = value; }
		}

		/// <summary>
		/// Read-only; the constructor loads it, or makes a new one on the first run.
		/// </summary>
		public Guid PeerID
		{
			get { return _peerID; }
		}

		public string ProxyPassword
		{
			get { return _proxyPassword; }
			set { _proxyPassword = value; }
		}

		public short ProxyPort
		{
			get { return _proxyPort; }
			set { _proxyPort = value; }
		}
		
		public string ProxyServer
		{
			get { return _proxyServer; }
			set { _proxyServer = value; }
		}
		
		public string ProxyUsername
		{
			get { return _proxyUsername; }
			set { _proxyUsername = value; }
		}
		
		public string SerialNumber
		{
			get { return _serialNumber; }
			set { _serialNumber = value; }
		}

		public bool ShowSheetRequestInfoForm
		{
			get { return _showSheetRequestInfoForm; }
			set { _showSheetRequestInfoForm = value; }
		}

		public bool ShowTrialExpiredForm
		{
			get { return _showTrialExpiredForm; }
			set { _showTrialExpiredForm = value; }
		}

		public short TooltipTiming
		{
			get { return _tooltipTiming; }
			set { _tooltipTiming = value; }
		}
		
		public bool UseProxyAuthentication
		{
			get { return _useProxyAuthentication; }
			set { _useProxyAuthentication = value; }
		}
		
		public bool UseProxyServer
		{
			get { return _useProxyServer; }
			set { _useProxyServer = value; }
		}
	}
}
