/*
 * A static gateway between the client and its web service. The static constructor builds the
 * ChopinService proxy, taking its URL from appSettings and its proxy from the settings, picks the
 * JPEG encoder and copies the peer ID into Global.Identity. Most methods then forward one call to
 * that proxy, passing the peer ID or identity from Global. Connect, Refresh and Disconnect keep
 * Global.Identity and Global.IsConnected in step with the service. PublishSheets sends the shared
 * sheets in the background only when the server's hash differs from the library's, and it records
 * the new hash once they are sent.
 */
using System;
using System.Diagnostics;
using System.Drawing.Imaging;
using System.IO;
using System.Net;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Chopin.Business.Search;
using Chopin.Business.Transfers;
using Chopin.Business.Utility;
using Chopin.Common;
using Chopin.Service;
using Chopin.UI.Forms;
using Microsoft.Win32;
using Xceed.SmartUI.UIStyle;
using Image = System.Drawing.Image;

namespace Chopin.Business
{
	/// <summary>
	/// Has only static members; the private constructor stops instances from being made.
	/// </summary>
	public class App
	{
		/// <summary>
		/// These fields hold the managers set through the properties below; the download and upload
		/// states lock on them to change their counters.
		/// </summary>
		private static DownloadManager _downloadThread;
		private static ImageCodecInfo _imageCodecInfo;
		private static ChopinService _service;
		private static SearchManager _searchThread;
		private static UploadManager _uploadThread;

		[DllImport("Winmm.dll")]
		public static extern int sndPlaySound(string sound, uint flag);

		private App()
		{
		}

		/// <summary>
		/// Runs once, before the first use of any App member, so every method finds _service
		/// already built. The order of steps is URL, proxy object, encoder, web proxy and then
		/// Guid.
		/// </summary>
		static App()
		{
			// Read before the proxy is built: under Mono, building it in a domain other than the
			// default one (as a test runner's) swaps the configuration system and appSettings read empty.
			string url = System.Configuration.ConfigurationManager.AppSettings["ChopinServiceUrl"];
			_service = new ChopinService();
			if (url != null)
				_service.Url = url;
			ImageCodecInfo[] imageEncoders = ImageCodecInfo.GetImageEncoders();
			int index = 0;
			// Takes the first encoder whose MIME type is image/jpeg; if none matches,
			// _imageCodecInfo stays null.
			while (index < imageEncoders.Length)
			{
				if (imageEncoders[index].MimeType == "image/jpeg")
				{
					_imageCodecInfo = imageEncoders[index];
					break;
				}
				index++;
			}
			// A proxy is applied only when it is enabled.
			if (Global.Settings.UseProxyServer)
			{
				_service.Proxy = SettingsProxy();
			}
			// Methods that pass Global.Identity.Guid, such as GetCredit and Disconnect, therefore
			// have an ID even before Connect has run.
			Global.Identity.Guid = Global.Settings.PeerID;
		}

		/// <summary>
		/// The proxy the settings name; credentials are attached only when authentication is
		/// enabled as well.
		/// </summary>
		public static WebProxy SettingsProxy()
		{
			WebProxy proxy = new WebProxy(Global.Settings.ProxyServer, Global.Settings.ProxyPort);
			if (Global.Settings.UseProxyAuthentication)
			{
				proxy.Credentials = new NetworkCredential(Global.Settings.ProxyUsername, Global.Settings.ProxyPassword);
			}
			return proxy;
		}

		public static void AddToWindowsStartup()
		{
			// CreateSubKey opens the key or creates it. The value named Chopin under the current
			// user's Run key makes Windows start the program's exe from the startup folder at
			// logon.
			RegistryKey key = Registry.CurrentUser.CreateSubKey(@"Software\Microsoft\Windows\CurrentVersion\Run");
			key.SetValue("Chopin", Application.StartupPath + @"\Chopin.exe");
			key.Close();
		}

		public static void Connect()
		{
			Global.Identity.Guid = Global.Settings.PeerID;
			Global.Identity.IP = IPUtility.GetIPAddress();
			Global.Identity.Port = Global.Settings.Port;
			Global.Identity.NickName = Global.Settings.NickName;
			Global.Identity.Speed = Global.Settings.OutboundSpeed;
			Global.Identity.InvitationNumber = InvitationNumber.GetInvitationNumber();
			// IsConnected is set only after the service call returns, so it keeps its old value if
			// Connect throws.
			_service.Connect(Global.Identity);
			Global.IsConnected = true;
		}

		public static void Disconnect()
		{
			// The flag is cleared before the service call, so it reads false even if that call
			// throws.
			Global.IsConnected = false;
			_service.Disconnect(Global.Identity.Guid);
		}

		public static int GetCredit()
		{
			return _service.GetCredit(Global.Identity.Guid);
		}

		public static Image GetImageFromAssembly(string name)
		{
			// The resource name is prefixed, for example name "open.png" becomes
			// "Chopin.UI.Images.open.png".
			Stream stream = Assembly.GetExecutingAssembly().GetManifestResourceStream("Chopin.UI.Images." + name);
			return Image.FromStream(stream);
		}

		public static SheetRequest[] GetReceivedSheetRequests()
		{
			return _service.GetReceivedSheetRequests(Global.Settings.PeerID);
		}

		public static SheetRequest[] GetRespondedSheetRequests()
		{
			return _service.GetRespondedSheetRequests(Global.Settings.PeerID);
		}

		public static SheetRequest[] GetSentSheetRequests()
		{
			return _service.GetSentSheetRequests(Global.Settings.PeerID);
		}

		public static Peer[] GetSources(string fileHash)
		{
			return null;
		}

		public static Statistics GetStatistics()
		{
			return _service.GetStatistics();
		}

		public static VersionPolicy GetVersionPolicy()
		{
			return _service.GetVersionPolicy();
		}

		public static void OpenUrl(string url)
		{
			Process process = new Process();
			// Launches iexplore.exe with the URL as its only argument.
			process.StartInfo = new ProcessStartInfo("iexplore.exe", url);
			process.Start();
		}

		public static void PostSheetRequest(SheetRequest request)
		{
			_service.AddSheetRequest(request);
		}

		public static void PostSheetResponse(int request, SheetResponseStatus response)
		{
			_service.AddSheetResponse(request, Global.Settings.PeerID, response);
		}

		public static void PublishSheets()
		{
			String hash = _service.GetSharedSheetsHash(Global.Identity.Guid);
			// Publishes only when the server's hash and the library's hash differ; the method
			// returns without waiting for the upload.
			if (hash != Global.Library.SharedSheetsHash)
			{
				// BeginInvoke runs BeginPublishSheets on a pool thread, and EndPublishSheets runs
				// when it ends. SharedSheets is read here, on the caller's thread.
				new PublishSheetsEventHandler(BeginPublishSheets).BeginInvoke(Global.Library.SharedSheets, EndPublishSheets, null); 
			}
		}

		private static void BeginPublishSheets(dsLibrary.SheetsRow[] sheets)
		{
			SheetWrapper[] wrapperArray = new SheetWrapper[sheets.Length];
			for (int i = 0; i < sheets.Length; i++)
			{
				// Each wrapper joins the sheet row's values with the values of its artist row.
				wrapperArray[i] = new SheetWrapper(sheets[i].ItemArray, sheets[i].ArtistsRow.ItemArray);
			}
			_service.PublishSheets(wrapperArray, Global.Identity.Guid);
		}

		private static void EndPublishSheets(IAsyncResult ar)
		{
			try
			{
				// Rethrows what the publishing threw.
				((PublishSheetsEventHandler)((System.Runtime.Remoting.Messaging.AsyncResult)ar).AsyncDelegate).EndInvoke(ar);
				// The hash is stored on the server only after EndInvoke returns without an
				// exception.
				_service.UpdatePeerSheetsHash(Global.Identity.Guid, Global.Library.SharedSheetsHash);
			}
			catch (Exception)
			{
				// The server keeps its old hash, so the next PublishSheets call sends the sheets again.
			}
		}

		private static void QueryPeer(Peer peer)
		{
		}

		public static void Refresh()
		{
			Global.Identity.Port = Global.Settings.Port;
			Global.Identity.NickName = Global.Settings.NickName;
			Global.Identity.Speed = Global.Settings.OutboundSpeed;
			// After the service gets the identity, the byte counters start again from zero.
			// CreditVerificationState adds these counters to the credit that the service returns.
			_service.Refresh(Global.Identity);
			Global.Identity.BytesReceived = 0;
			Global.Identity.BytesSent = 0;
		}

		public static bool RegisterMember(string serialNumber, string fullName, string eMail, string whereHeardAboutChopin, string suggestions)
		{
			Version version = new Version(Application.ProductVersion);
			return _service.RegisterMember(serialNumber, fullName, eMail, whereHeardAboutChopin, suggestions, version.Major + "." + version.Minor, Global.Settings.PeerID);
		}

		public static void RemoveFromWindowsStartup()
		{
			RegistryKey key = Registry.CurrentUser.CreateSubKey(@"Software\Microsoft\Windows\CurrentVersion\Run");
			// With false, no exception is thrown when the value is absent.
			key.DeleteValue("Chopin", false);
			key.Close();
		}

		public static SheetWrapper[] Search(SearchFilter filter)
		{
			return _service.Search(filter);
		}

		public static void UpdateSheetRequest(int request, SheetRequestStatus status)
		{
			_service.UpdateSheetRequest(request, status);
		}

		public static SearchManager SearchThread
		{
			get {
				return _searchThread;
			}
			set {
				_searchThread = value;
			}
		}

		public static DownloadManager DownloadThread
		{
			get {
				return _downloadThread;
			}
			set {
				_downloadThread = value;
			}
		}

		public static UploadManager UploadThread
		{
			get {
				return _uploadThread;
			}
			set {
				_uploadThread = value;
			}
		}

		/// <summary>
		/// Null when no image/jpeg encoder was found in the static constructor.
		/// </summary>
		public static ImageCodecInfo ImageCodecInfo
		{
			get {
				return _imageCodecInfo;
			}
		}

		/// <summary>
		/// Write-only: replaces the proxy used by later service calls; SettingsProxy builds one
		/// from the settings.
		/// </summary>
		public static WebProxy Proxy
		{
			set
			{
				_service.Proxy = value;
			}
		}

		/// <summary>
		/// Lets BeginPublishSheets run through BeginInvoke; EndPublishSheets casts AsyncDelegate
		/// back to this type to call EndInvoke.
		/// </summary>
		private delegate void PublishSheetsEventHandler(dsLibrary.SheetsRow[] sheets);
	}
}
