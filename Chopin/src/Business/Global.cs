/*
 * Holds process-wide state in static fields: the settings, the local peer identity, the connected
 * flag, the library, and the application's pages and forms. The static constructor builds most of
 * them once, before any member is first used. The main form and splash screen stay null until a
 * caller assigns them through their setters.
 */
using System.Runtime.Serialization.Formatters.Binary; 
using System.Web;

using Chopin.Business.Transfers;
using Chopin.Business.Data;
using Chopin.Common;
using Chopin.UI.Controls;
using Chopin.UI.Forms;
using System.Windows.Forms;

namespace Chopin.Business
{
	/// <summary>
	/// Summary description for Global.
	/// </summary>
	public class Global
	{
		static Settings _settings;
		static Peer _identity;
		/// <summary>
		/// Starts false and is only changed through the IsConnected setter.
		/// DownloadManager.Invalidate does nothing while it is false.
		/// </summary>
		static bool _isConnected;
		static Library _library;

		static HomeControl _homePage;
		static LibraryControl _libraryPage;
		static SharedSheetsControl _sharedSheetsPage;
		static SearchControl _searchPage;
		static TransfersControl _transfersPage;
		static MainForm _mainPage;
		static SplashScreenForm _splashScreen;		

		/// <summary>
		/// Each page control is created here with DockStyle.Fill, so it fills whatever container it
		/// is placed in. A page assigned later through its setter is not docked by this class.
		/// </summary>
		static Global()
		{
			_settings = new Settings();
			_identity = new Peer();
			_library = new Library();
			_homePage = new HomeControl();
			_homePage.Dock = DockStyle.Fill;
			_libraryPage = new LibraryControl();
			_libraryPage.Dock = DockStyle.Fill;
			_sharedSheetsPage = new SharedSheetsControl();
			_sharedSheetsPage.Dock = DockStyle.Fill;
			_searchPage = new SearchControl();
			_searchPage.Dock = DockStyle.Fill;
			_transfersPage = new TransfersControl();
			_transfersPage.Dock = DockStyle.Fill;
		}

		public static Peer Identity
		{
			get
			{
				return _identity;
			}
		}

		public static bool IsConnected
		{
			set
			{
				_isConnected = value;
			}

			get
			{
				return _isConnected;
			}
		}

		public static Library Library
		{
			get
			{
				return _library;
			}
		}

		public static Settings Settings
		{
			get
			{
				return _settings;
			}
		}

		public static HomeControl HomePage
		{
			get
			{
				return _homePage;
			}

			set
			{
				_homePage = value;
			}
		}

		public static LibraryControl LibraryPage
		{
			get
			{
				return _libraryPage;
			}

			set
			{
				_libraryPage = value;
			}
		}

		public static SharedSheetsControl SharedSheetsPage
		{
			get
			{
				return _sharedSheetsPage;
			}

			set
			{
				_sharedSheetsPage = value;
			}
		}

		public static SearchControl SearchPage
		{
			get
			{
				return _searchPage;
			}

			set
			{
				_searchPage = value;
			}
		}

		public static TransfersControl TransfersPage
		{
			get
			{
				return _transfersPage;
			}

			set
			{
				_transfersPage = value;
			}
		}

		/// <summary>
		/// Not created by the static constructor, so this reads null until some caller assigns it.
		/// </summary>
		public static MainForm MainPage
		{
			get
			{
				return _mainPage;
			}

			set
			{
				_mainPage = value;
			}
		}

		public static SplashScreenForm SplashScreen
		{
			get
			{
				return _splashScreen;
			}

			set
			{
				_splashScreen = value;
			}
		}
	}
}
