using System;
using Microsoft.Win32;

namespace Chopin.Business
{
	/// <summary>
	/// User settings persisted under the current user's registry hive.
	/// </summary>
	public class Settings
	{
		protected bool _autoConnect;
		protected bool _autoShare;
		protected byte _defaultGenre;
		protected byte _defaultInstrument;
		protected byte _defaultSheetType;
		protected string _defaultSkin;
		protected string _eMail;
		protected bool _enableSounds;
		protected bool _enableTooltips;
		protected short _inboundSpeed;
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
		protected Guid _peerID;
		protected string _serialNumber;
		protected bool _showSheetRequestInfoForm;
		protected bool _showTrialExpiredForm;
		protected short _tooltipTiming;
		protected bool _useProxyAuthentication;
		protected bool _useProxyServer;

		public void Save()
		{
			// CreateSubKey opens the key if it already exists, so a save overwrites the values in
			// place.
			RegistryKey key = Registry.CurrentUser.CreateSubKey(@"Software\Velrator\Chopin");

			key.SetValue("Auto Connect", (_autoConnect));
			key.SetValue("Auto Share", (_autoShare));
			// Byte and short values are boxed as Int32, so the registry stores them as DWORDs.
			key.SetValue("Default Genre", _defaultGenre);
			key.SetValue("Default Instrument", _defaultInstrument);
			key.SetValue("Default Sheet Type", _defaultSheetType);
			key.SetValue("Default Skin", _defaultSkin);
			key.SetValue("E-Mail", _eMail);
			key.SetValue("Enable Sounds", (_enableSounds));
			key.SetValue("Enable Tooltips", (_enableTooltips));
			// Written as false whatever the current field holds, so any saved run counts as past
			// the first.
			key.SetValue("Is First Run", false);
			key.SetValue("Launch When Windows Starts", (_launchWhenWindowsStarts));
			key.SetValue("Library Folder", _libraryFolder);
			key.SetValue("Max Downloads", _maxDownloads);
			key.SetValue("Max Search Results", _maxSearchResults);
			key.SetValue("Max Uploads", _maxUploads);
			key.SetValue("Name", _name);
			key.SetValue("Nick Name", _nickName);
			key.SetValue("Port", _port);
			// The proxy password is written as given, with no transformation.
			key.SetValue("Proxy Password", _proxyPassword);
			key.SetValue("Proxy Port", _proxyPort);
			key.SetValue("Proxy Server", _proxyServer);
			key.SetValue("Proxy Username", _proxyUsername);
			key.SetValue("Inbound Speed", _inboundSpeed);
			key.SetValue("Outbound Speed", _outboundSpeed);
			// The Guid is stored as its string form; reading it back needs Guid parsing.
			key.SetValue("PID", _peerID);
			key.SetValue("Serial Number", _serialNumber);
			key.SetValue("Show Sheet Request Info Form", (_showSheetRequestInfoForm));
			key.SetValue("Show Trial Expired Form", (_showTrialExpiredForm));
			key.SetValue("Tooltip Timing", (_tooltipTiming));
			key.SetValue("Use Proxy Authentication", (_useProxyAuthentication));
			key.SetValue("Use Proxy Server", (_useProxyServer));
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
		/// Read-only here; nothing in this class assigns the peer id, so it stays Guid.Empty unless
		/// it is set elsewhere.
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
