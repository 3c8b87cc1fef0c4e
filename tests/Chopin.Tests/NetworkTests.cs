/*
 * End-to-end network tests. This process acts as one peer through App and Global, and a bare
 * ChopinService proxy with its own Guid acts as the other; both talk to a stub server process,
 * with its FTP store, that is started for each test on the configured URL. Each test runs inside a
 * GlobalScope that moves Library.xml, Library.bak and Downloads.dat aside, and it swaps in new
 * download and upload managers bound to the transfers page grids. Dispose disconnects, aborts
 * those managers, puts the original ones back, kills the server and removes every sheet added
 * during the test.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Chopin.Business;
using Chopin.Business.Search;
using Chopin.Business.Transfers;
using Chopin.Business.Transfers.States.Downloads;
using Chopin.Common;
using Chopin.Service;
using Chopin.UI;
using Chopin.UI.Forms;
using Xceed.Ftp;
using Xceed.Grid;
using Xunit;

namespace Chopin.Tests
{
	/// <summary>
	/// Starts the Chopin server stand-in of this build on the service URL of the test config
	/// (App reads the same setting), its FTP store on port 21; kills it on Dispose.
	/// </summary>
	public class ServerScope : IDisposable
	{
		// Read from the file: once a service proxy is built, appSettings read empty in this domain
		// under Mono (see App's static constructor).
		public static readonly string Url = ConfigurationManager.OpenMappedExeConfiguration(new ExeConfigurationFileMap { ExeConfigFilename = AppDomain.CurrentDomain.SetupInformation.ConfigurationFile }, ConfigurationUserLevel.None).AppSettings.Settings["ChopinServiceUrl"].Value;
		readonly Process _process;

		public ServerScope(ChopinService client)
		{
			// tests/Chopin.Tests/bin/<config>/net48 -> stubs/ChopinServer/bin/<config>/net48
			DirectoryInfo bin = new DirectoryInfo(Path.GetDirectoryName(new Uri(typeof(ServerScope).Assembly.CodeBase).LocalPath));
			// bin.Parent.Name is the configuration folder and bin.Name the framework folder, so
			// the stub is taken from the same kind of build as the tests.
			string folder = Path.Combine(bin.Parent.Parent.Parent.Parent.Parent.FullName, "stubs", "ChopinServer", "bin", bin.Parent.Name, bin.Name);
			// Another FTP server on port 21 (one started by hand) would take the transfers unseen.
			TcpListener ftp = new TcpListener(IPAddress.Loopback, 21);
			// Start throws if port 21 is already taken, so the test fails before the stub starts.
			ftp.Start();
			ftp.Stop();
			// A store left over from an earlier run is deleted, so each test sees only its own
			// uploads.
			if (Directory.Exists(folder + "/FtpStore"))
				Directory.Delete(folder + "/FtpStore", true);
			_process = Process.Start(new ProcessStartInfo("mono", "\"" + folder + "/ChopinServer.exe\" " + Url) { UseShellExecute = false, RedirectStandardOutput = true });
			// Output is redirected and read asynchronously so the stub never blocks on a full
			// pipe.
			_process.BeginOutputReadLine();
			client.Url = Url;
			// Polls GetStatistics every 200 ms until the stub answers. A WebException is swallowed
			// only for 30 seconds; any other error, or a WebException after the deadline, kills
			// the process and is rethrown.
			for (DateTime end = DateTime.Now.AddSeconds(30); ; Thread.Sleep(200))
				try
				{
					client.GetStatistics();
					break;
				}
				catch (WebException) when (DateTime.Now < end)
				{
				}
				catch
				{
					Dispose();
					throw;
				}
		}

		public void Dispose()
		{
			// WaitForExit makes sure the process is gone, freeing port 21 and the URL before the
			// next test starts a server.
			_process.Kill();
			_process.WaitForExit();
		}
	}

	/// <summary>
	/// The network jobs: this process is one peer (Global, App), a plain service proxy with its own
	/// Guid plays the other peer.
	/// </summary>
	[Collection("Global")]
	public class NetworkTests : IDisposable
	{
		const BindingFlags Private = BindingFlags.NonPublic | BindingFlags.Instance;
		readonly GlobalScope _scope = new GlobalScope(GlobalScope.StartupFile("Library.xml"), GlobalScope.StartupFile("Library.bak"), Application.StartupPath + "\\Downloads.dat");
		/// <summary>
		/// The sheets present before the test, compared by reference in Dispose so that only the
		/// ones this test added are removed.
		/// </summary>
		readonly ArrayList _before = new ArrayList(Global.Library.Sheets);
		readonly DownloadManager _downloads = App.DownloadThread;
		readonly UploadManager _uploads = App.UploadThread;
		readonly ChopinService _other = new ChopinService();
		readonly Guid _otherID = Guid.NewGuid();
		readonly ServerScope _server;
		readonly MessageBoxCloser _closer = new MessageBoxCloser();
		readonly MainForm _main = new MainForm();

		public NetworkTests()
		{
			// A finished download hands its completion to the main window's thread, this one, and
			// refreshes the pages, loaded as MainForm_Load shows them.
			Assert.NotEqual(IntPtr.Zero, _main.Handle);
			Global.MainPage = _main;
			Global.LibraryPage.CreateControl();
			Global.SharedSheetsPage.CreateControl();
			try
			{
				// xUnit does not call Dispose when the constructor throws, so the closer and scope
				// that were already built are disposed here.
				_server = new ServerScope(_other);
			}
			catch
			{
				_closer.Dispose();
				_scope.Dispose();
				throw;
			}
			Directory.CreateDirectory(_scope.Folder + "other");
			// As TransfersControl_Load joins them.
			App.DownloadThread = new DownloadManager(Global.TransfersPage.DownloadsGrid);
			App.UploadThread = new UploadManager(Global.TransfersPage.UploadsGrid);
		}

		public void Dispose()
		{
			_closer.Dispose();
			if (Global.IsConnected)
				App.Disconnect();
			// The managers this test created are aborted before the originals are put back.
			App.DownloadThread.Abort();
			App.UploadThread.Abort();
			App.DownloadThread = _downloads;
			App.UploadThread = _uploads;
			_server.Dispose();
			Global.MainPage = null;
			_main.Dispose();
			foreach (dsLibrary.SheetsRow sheet in Global.Library.Sheets)
				if (!_before.Contains(sheet))
					Global.Library.RemoveSheet(sheet, false);
			_scope.Dispose();
		}

		static void Click(Form form, string button)
		{
			form.Show();
			((Button)form.GetType().GetField(button, Private).GetValue(form)).PerformClick();
			// Unlike the Click in FormsTests, this one also closes the form.
			form.Close();
		}

		static void WaitFor(Func<bool> done)
		{
			// Pumps messages every 100 ms until the condition holds or 30 seconds pass; callers
			// assert afterwards, so a timeout shows up as a failed assertion rather than an
			// exception.
			for (DateTime end = DateTime.Now.AddSeconds(30); !done() && DateTime.Now < end; Thread.Sleep(100))
				Application.DoEvents();
		}

		static SearchFilter Filter(Guid peer, string title)
		{
			// The filter is title-only with the user's result limit, and the Guid is the searching
			// peer, whose own sheets the server leaves out.
			return new SearchFilter(peer, title, "", 0, 0, 0, Global.Settings.MaxSearchResults);
		}

		// Keeps the thread that last removed an item.
		class RecordingList : ArrayList
		{
			public int RemovedOn;

			public override void Remove(object obj)
			{
				// In the upload test this list replaces TransferManager's private list, and the
				// test then compares RemovedOn with its own thread.
				RemovedOn = Thread.CurrentThread.ManagedThreadId;
				base.Remove(obj);
			}
		}

		// The status column of the newest row of a transfers grid.
		static object LastStatus(GridControl grid)
		{
			// Column 2 holds the status text, which is compared with strings such as "Completed"
			// and "Paused".
			return grid.DataRows[grid.DataRows.Count - 1].Cells[2].Value;
		}

		dsLibrary.SheetsRow Share(string title)
		{
			Global.Settings.AutoShare = true;
			// A Guid in the content gives every sheet its own hash, so no test collides with files
			// already on the server or in the library.
			File.WriteAllText(_scope.Folder + title + ".pdf", "%PDF-1.4 " + title + " " + Guid.NewGuid());
			return Global.Library.AddSheet(title, "Chopin", "", _scope.Folder + title + ".pdf", 1, 2, 3, "");
		}

		// A sheet of the other peer; FileName holds its path.
		SheetWrapper Other(string title, int padding = 0)
		{
			string path = _scope.Folder + "other/" + title + ".pdf";
			// padding appends dashes to make a large file, so a download runs long enough to be
			// paused.
			File.WriteAllText(path, "%PDF-1.4 " + title + " " + Guid.NewGuid() + new string('-', padding));
			SheetFile file = new SheetFile(path);
			// FileName is set to the local path that Respond uploads from.
			return new SheetWrapper { Title = title, ArtistName = "Chopin", FileHash = file.Hash, FileLength = file.Length, FileName = path, Genre = 1, Instrument = 2, Type = 3 };
		}

		// As MainForm.ConnectToServer.
		void Connect()
		{
			App.Connect();
			Publish();
		}

		// Publishing ends when the server keeps the library's hash.
		void Publish()
		{
			App.PublishSheets();
			// When the server's stored hash for this peer equals the library's hash, the publish
			// has landed.
			WaitFor(() => _other.GetSharedSheetsHash(Global.Identity.Guid) == Global.Library.SharedSheetsHash);
		}

		// The FTP store as the other peer sees it, after sending a file there if one is given.
		static List<string> Store(string path, string name)
		{
			FtpClient ftp = new FtpClient();
			ftp.Connect("ftp.sheet-sharing.example");
			ftp.Login("<ftp-user>", "<ftp-password>");
			if (path != null)
				ftp.SendFile(path, name);
			List<string> items = new List<string>();
			foreach (FtpItemInfo item in ftp.GetFolderContents())
				items.Add(item.Name + " " + item.Size);
			ftp.Disconnect();
			return items;
		}

		// The other peer publishes the sheet, this one asks for it, and the other sends it to the
		// store and accepts.
		void Respond(SheetWrapper other)
		{
			_other.PublishSheets(new SheetWrapper[] { other }, _otherID);
			Connect();
			// The search must find exactly the other peer's sheet before the request is posted.
			App.PostSheetRequest(new SheetRequest(Assert.Single(App.Search(Filter(Global.Identity.Guid, other.Title))), Global.Identity.Guid));
			SheetRequest request = Assert.Single(_other.GetReceivedSheetRequests(_otherID));
			// The file is sent to the store under the name the request carries.
			Store(other.FileName, request.UniqueFileName);
			_other.AddSheetResponse(request.ID, _otherID, SheetResponseStatus.Accepted);
		}

		[Fact]
		public void Connect_PublishesTheSharedSheetsAndCountsThePeerOnline_UntilDisconnect()
		{
			dsLibrary.SheetsRow sheet = Share("Mazurka");
			Connect();
			Assert.True(Global.IsConnected);
			// Searching as the other peer finds the sheet even though the title's case differs.
			SheetWrapper found = Assert.Single(_other.Search(Filter(_otherID, "mazurka")));
			Assert.Equal(sheet.FileHash, found.FileHash);
			Statistics statistics = App.GetStatistics();
			// Only this process connects, and the other peer just calls the service, so one peer
			// is online.
			Assert.Equal(1, statistics.Peers);
			Assert.Equal(Global.Library.SharedSheetsCount, statistics.SharedSheetsCount);

			// A changed library is published again.
			sheet.IsShared = false;
			Global.Library.UpdateSheet(sheet);
			Publish();
			// Unsharing and then publishing again takes the sheet out of the server's search
			// results.
			Assert.Empty(_other.Search(Filter(_otherID, "mazurka")));

			App.Disconnect();
			Assert.False(Global.IsConnected);
			Assert.Equal(0, App.GetStatistics().Peers);
		}

		[Fact]
		public void Search_FindsOnlyOthersSheets_TheRequestReachesThem_AndMyRequestsCountTheAnswers()
		{
			dsLibrary.SheetsRow own = Share("Etude Op. 10");
			SheetWrapper other = Other("Etude Op. 25");
			Connect();
			Guid[] holders = { _otherID, Guid.NewGuid(), Guid.NewGuid() };
			foreach (Guid holder in holders)
				_other.PublishSheets(new SheetWrapper[] { new SheetWrapper(own.ItemArray, own.ArtistsRow.ItemArray), other }, holder);

			SheetWrapper[] found = App.Search(Filter(Global.Identity.Guid, "etude"));
			// This peer's own sheets are filtered out, so each of the three holders yields one
			// result, all for the other sheet.
			Assert.Equal(3, found.Length);
			Assert.All(found, s => Assert.Equal(other.FileHash, s.FileHash));
			App.PostSheetRequest(new SheetRequest(found[0], Global.Identity.Guid));
			SheetRequest received = Assert.Single(_other.GetReceivedSheetRequests(_otherID));
			Assert.Equal(Global.Identity.Guid, received.Peer);
			Assert.Equal("Etude Op. 25", received.Sheet.Title);

			// Two holders respond, one accepting and one rejecting.
			_other.AddSheetResponse(received.ID, holders[0], SheetResponseStatus.Accepted);
			_other.AddSheetResponse(received.ID, holders[1], SheetResponseStatus.Rejected);
			MyRequestsForm form = new MyRequestsForm();
			form.Show();
			Xceed.Grid.DataRow row = Assert.Single(((GridControl)form.GetType().GetField("gridRequests", Private).GetValue(form)).DataRows);
			form.Close();
			// Cells 0 to 4 hold the title, the artist and three counts, and all three counts are 1
			// after one accept and one reject.
			Assert.Equal(new object[] { "Etude Op. 25", "Chopin", 1, 1, 1 }, Array.ConvertAll(new int[] { 0, 1, 2, 3, 4 }, i => row.Cells[i].Value));

			// A search the server does not answer is reported, and the old results go.
			using GridControl grid = new GridControl();
			Assert.NotEqual(IntPtr.Zero, grid.Handle);
			// A leftover row is added so the test can see the failed search clear the grid.
			grid.DataRows.AddNew().EndEdit();
			SearchManager search = new SearchManager(grid);
			// App's private static proxy is pointed at a URL that does not answer, and the finally
			// block restores the server URL for the rest of the test and for Dispose.
			ChopinService service = (ChopinService)typeof(App).GetField("_service", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
			service.Url = "http://127.0.0.1:9/ChopinService.asmx";
			try
			{
				search.Search(Filter(Global.Identity.Guid, "etude"));
				// The search runs in the background, and IsWorking turns false when it gives up.
				WaitFor(() => !search.IsWorking);
			}
			finally
			{
				service.Url = ServerScope.Url;
			}
			Assert.False(search.IsWorking);
			Assert.StartsWith("Could not connect to the Chopin server.", (string)Assert.Single(_closer.Messages));
			Assert.Empty(grid.DataRows);
		}

		[Fact]
		public void ReceivedRequest_UploadsTheSheetOverFtpAndAccepts()
		{
			dsLibrary.SheetsRow sheet = Share("Polonaise");
			Connect();
			// The other peer requests this peer's sheet directly on the server.
			_other.AddSheetRequest(new SheetRequest(Assert.Single(_other.Search(Filter(_otherID, "polonaise"))), _otherID));

			RecordingList transfers = new RecordingList();
			// The manager's private list is replaced with a recording one before any transfer
			// starts.
			typeof(TransferManager).GetField("_transfers", Private).SetValue(App.UploadThread, transfers);
			Click(new ReceivedRequestsForm(new ArrayList(App.GetReceivedSheetRequests())), "btnUpload");
			GridControl grid = Global.TransfersPage.UploadsGrid;
			WaitFor(() => "Completed".Equals(LastStatus(grid)));
			Assert.Equal("Completed", LastStatus(grid));
			Assert.Empty(App.UploadThread.Transfers);
			// The list changed on the main window's thread, where it is read, not the transfer's.
			Assert.Equal(Thread.CurrentThread.ManagedThreadId, transfers.RemovedOn);
			SheetRequest request = Assert.Single(_other.GetRespondedSheetRequests(_otherID));
			Assert.Equal(1, request.AcceptedCount);
			// The store lists the file under the request's unique name, with the sheet's byte
			// length as its size.
			Assert.Contains(request.UniqueFileName + " " + sheet.FileLength, Store(null, null));
			Assert.Empty(App.GetReceivedSheetRequests());
		}

		[Fact]
		public void ReceivedResponse_DownloadsAfterTheCreditCheck_ImportsTheSheetAndClosesTheRequest()
		{
			SheetWrapper other = Other("Ballade");
			Respond(other);

			int thread = 0;
			// Records the thread that raises SheetManipulated when the downloaded sheet is added.
			SheetManipulatedEventHandler added = delegate { thread = Thread.CurrentThread.ManagedThreadId; };
			Global.Library.SheetManipulated += added;
			Click(new ReceivedResponsesForm(new ArrayList(App.GetRespondedSheetRequests())), "btnDownload");
			GridControl grid = Global.TransfersPage.DownloadsGrid;
			WaitFor(() => "Completed".Equals(LastStatus(grid)));
			// The handler is removed before the checks, so later library changes, including
			// Dispose's removals, do not overwrite the recorded thread.
			Global.Library.SheetManipulated -= added;
			Assert.Equal("Completed", LastStatus(grid));
			// The library changed on the main window's thread, not the transfer's.
			Assert.Equal(Thread.CurrentThread.ManagedThreadId, thread);
			dsLibrary.SheetsRow sheet = Global.Library.GetSheet(other.FileHash);
			Assert.Equal("Ballade", sheet.Title);
			Assert.Equal(File.ReadAllText(other.FileName), File.ReadAllText(Global.Settings.LibraryFolder + sheet.FileName));
			Assert.Empty(App.DownloadThread.Transfers);
			Assert.Empty(App.GetRespondedSheetRequests());
			Assert.Empty(App.GetSentSheetRequests());
			// After the import, the request is gone from both the responded and sent lists, and
			// its file is gone from the store.
			Assert.Empty(Store(null, null));
		}

		[Fact]
		public void PausedDownload_StaysPaused_AndResumesToTheWholeFile()
		{
			// 2 << 20 is 2,097,152 dashes, enough that the download is still running when it is
			// paused.
			SheetWrapper other = Other("Fantaisie", 2 << 20);
			Respond(other);
			// Each progress report waits for this thread to update the grid, so the pause comes on the way.
			using GridControl grid = new GridControl();
			Assert.NotEqual(IntPtr.Zero, grid.Handle);
			// This grid belongs to this thread, so each progress report waits until WaitFor pumps
			// messages here.
			FileDownload download = new CSFileDownload(Assert.Single(App.GetRespondedSheetRequests()), new GridDataRowWrapper(grid, grid.DataRows.AddNew()));
			App.DownloadThread.Add(download);

			WaitFor(() => download.BytesTransferred > 0);
			Thread transfer = download.Thread;
			// After Pause is called with true, the transfer's thread exits, which the next wait
			// confirms.
			download.Pause(true);
			WaitFor(() => !transfer.IsAlive);
			Assert.False(transfer.IsAlive);
			Assert.IsType<PausedState>(download.State);
			// The temp file keeps a partial download: at least one byte and at least one byte
			// short of the full length.
			Assert.InRange(new FileInfo(download.TempPath).Length, 1, other.FileLength - 1);

			download.Resume();
			WaitFor(() => download.State is DownloadCompletedState);
			Assert.IsType<DownloadCompletedState>(download.State);
			dsLibrary.SheetsRow sheet = Global.Library.GetSheet(other.FileHash);
			// Equal content after Resume shows that the part fetched before the pause and the rest
			// were joined correctly.
			Assert.Equal(File.ReadAllText(other.FileName), File.ReadAllText(Global.Settings.LibraryFolder + sheet.FileName));
			Assert.Empty(App.GetRespondedSheetRequests());
			Assert.Empty(Store(null, null));
		}

		[Fact]
		public void CancelledDownload_ClosesItsRequest_SoItIsNotOfferedAgain()
		{
			Respond(Other("Berceuse"));
			GridControl grid = Global.TransfersPage.DownloadsGrid;
			FileDownload download = new CSFileDownload(Assert.Single(App.GetRespondedSheetRequests()), new GridDataRowWrapper(grid, grid.DataRows.AddNew()));
			// Cancelling a download that was never started still closes its request on the server.
			download.Cancel();
			Assert.Empty(App.GetRespondedSheetRequests());
		}

		[Fact]
		public void PausedDownload_ComesBackPausedFromDownloadsDat_QueuedOnesQueued()
		{
			GridControl grid = Global.TransfersPage.DownloadsGrid;
			foreach (int id in new int[] { 7, 8 })
			{
				SheetRequest request = new SheetRequest(Other("Scherzo " + id), Global.Identity.Guid);
				request.ID = id;
				// Requests with fixed ids 7 and 8 are queued without being published or answered,
				// since only their saved state matters here.
				App.DownloadThread.Add(new CSFileDownload(request, new GridDataRowWrapper(grid, grid.DataRows.AddNew())));
			}
			((FileDownload)App.DownloadThread.Transfers[0]).Pause(true);
			App.DownloadThread.Abort();

			App.DownloadThread = new DownloadManager(grid);
			// Initialize reloads the saved downloads in their original order.
			App.DownloadThread.Initialize();
			Assert.Equal(2, App.DownloadThread.Transfers.Count);
			FileDownload paused = (FileDownload)App.DownloadThread.Transfers[0];
			Assert.Equal(7, paused.Request.ID);
			Assert.IsType<PausedState>(paused.State);
			Assert.IsType<DownloadLocallyQueuedState>(((FileDownload)App.DownloadThread.Transfers[1]).State);
			// The reloaded rows are the last two in the grid, and the paused one shows "Paused".
			Assert.Equal("Paused", grid.DataRows[grid.DataRows.Count - 2].Cells[2].Value);
		}

		[Fact]
		public void Register_IsRefusedByTheServer_AndStoresNoSerialNumber()
		{
			string serial = Global.Settings.SerialNumber;
			// The serial is emptied first, so any stored value after the attempt could only have
			// come from the refused registration.
			Global.Settings.SerialNumber = "";
			try
			{
				RegistrationForm form = new RegistrationForm();
				foreach (string[] field in new string[][] { new[] { "txtSerialNumber", "CHOPIN-1234" }, new[] { "txtName", "Frederic" }, new[] { "txtEMail", "frederic@example.org" } })
					((TextBox)form.GetType().GetField(field[0], Private).GetValue(form)).Text = field[1];
				Click(form, "btnRegister");

				// The server rejects the serial, and that message is the only one shown.
				Assert.Equal(new object[] { "The serial number was not accepted. Please check it and try again." }, _closer.Messages.ToArray());
				Assert.Equal("", Global.Settings.SerialNumber);
				Assert.Equal("", new Settings().SerialNumber);
			}
			finally
			{
				Global.Settings.SerialNumber = serial;
			}
		}
	}
}
