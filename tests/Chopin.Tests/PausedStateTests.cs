/*
 * Tests that a transfer gives back the thread and transfer slots its manager counted for the state
 * it leaves. The pause test swaps App.DownloadThread for a fresh manager over a new grid, so the
 * counters start from values the test sets, and puts the running manager back in finally. It
 * forces states by writing the private _state field, so no network is needed. The upload test
 * relies on a connection that fails, then waits for the upload thread before reading the counters.
 */
using System.IO;
using System.Reflection;
using Chopin.Business;
using Chopin.Business.Transfers;
using Chopin.Business.Transfers.States.Downloads;
using Chopin.Business.Transfers.States.Uploads;
using Chopin.Common;
using Chopin.UI;
using Xceed.Grid;
using Xunit;

namespace Chopin.Tests
{
	[Collection("Global")]
	public class PausedStateTests
	{
		[Fact]
		public void Pause_GivesBackTheSlotsTheReplacedStateHeld()
		{
			using (new GlobalScope(GlobalScope.StartupFile("Downloads.dat")))
			{
				DownloadManager running = App.DownloadThread;
				GridControl grid = new GridControl();
				App.DownloadThread = new DownloadManager(grid);
				try
				{
					SheetWrapper sheet = new SheetWrapper();
					sheet.Title = "Nocturne";
					sheet.FileLength = 1000;
					CSFileDownload download = new CSFileDownload(new SheetRequest(sheet, System.Guid.NewGuid()), new GridDataRowWrapper(grid, grid.DataRows.AddNew()));
					// Writing _state directly places the download in a chosen state without its
					// own transitions, so the counters change only through what Pause gives back.
					FieldInfo state = typeof(FileDownload).GetField("_state", BindingFlags.NonPublic | BindingFlags.Instance);
					// Worked numbers: the downloading state gives back one thread and one
					// transfer, leaving 2-1=1 thread and 1-1=0 transfers. The remaining thread is
					// for the credit check case below.
					App.DownloadThread.TotalThreads = 2;
					App.DownloadThread.TotalTransfers = 1;

					state.SetValue(download, new DownloadingState(download));
					download.Pause(true);
					Assert.IsType<PausedState>(download.State);
					Assert.True(download.CanResume);
					Assert.Equal(1, App.DownloadThread.TotalThreads);
					Assert.Equal(0, App.DownloadThread.TotalTransfers);

					// A failed credit check held only a thread slot.
					state.SetValue(download, new CreditVerificationState(download));
					// From 1 thread and 0 transfers, the credit-check state returns only its
					// thread: 1 becomes 0 and transfers stay 0.
					download.Pause(false);
					Assert.Equal(0, App.DownloadThread.TotalThreads);
					Assert.Equal(0, App.DownloadThread.TotalTransfers);

					// Pausing a paused or queued download (as a restart does) gives nothing back.
					download.Pause(false);
					download.Queue("");
					download.Pause(true);
					Assert.Equal(0, App.DownloadThread.TotalThreads);
					// The state's name is checked along with the counter, so a pause after Queue
					// still ends in the paused state without lowering any count.
					Assert.Equal("Paused", download.State.ToString());
				}
				finally
				{
					// The temporary manager is stopped before the original is put back, in finally
					// so it happens even when an assertion fails.
					App.DownloadThread.Abort();
					App.DownloadThread = running;
				}
			}
		}

		[Fact]
		public void FailedUploadConnection_GivesBackTheSlotsItTook()
		{
			// No FTP server answers here, so the connection fails before the transfer starts.
			using (GlobalScope scope = new GlobalScope(GlobalScope.StartupFile("Library.xml"), GlobalScope.StartupFile("Library.bak")))
			{
				UploadManager running = App.UploadThread;
				GridControl grid = new GridControl();
				App.UploadThread = new UploadManager(grid);
				// The sheet's file is written before AddSheet is given its path; the row is
				// removed again in finally.
				File.WriteAllText(scope.Folder + "Nocturne.pdf", "%PDF-1.4 Nocturne");
				dsLibrary.SheetsRow sheet = Global.Library.AddSheet("Nocturne", "Chopin", "", scope.Folder + "Nocturne.pdf", 1, 1, 1, "");
				try
				{
					SheetRequest request = new SheetRequest(new SheetWrapper(sheet.ItemArray, sheet.ArtistsRow.ItemArray), System.Guid.NewGuid());
					CSFileUpload upload = new CSFileUpload(request, sheet, new GridDataRowWrapper(grid, grid.DataRows.AddNew()));
					upload.Upload();
					// Upload runs on its own thread, and joining it lets the failure finish before
					// the counters are read. The 30-second limit makes the test fail rather than
					// hang.
					Assert.True(upload.Thread.Join(System.TimeSpan.FromSeconds(30)));

					Assert.IsType<UploadLocallyQueuedState>(upload.State);
					Assert.Equal(0, App.UploadThread.TotalThreads);
					Assert.Equal(0, App.UploadThread.TotalTransfers);
				}
				finally
				{
					Global.Library.RemoveSheet(sheet, false);
					App.UploadThread = running;
				}
			}
		}
	}
}
