using System.Reflection;
using Chopin.Business;
using Chopin.Business.Transfers;
using Chopin.Business.Transfers.States.Downloads;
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
					FieldInfo state = typeof(FileDownload).GetField("_state", BindingFlags.NonPublic | BindingFlags.Instance);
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
					download.Pause(false);
					Assert.Equal(0, App.DownloadThread.TotalThreads);
					Assert.Equal(0, App.DownloadThread.TotalTransfers);

					// Pausing a paused or queued download (as a restart does) gives nothing back.
					download.Pause(false);
					download.Queue("");
					download.Pause(true);
					Assert.Equal(0, App.DownloadThread.TotalThreads);
					Assert.Equal("Paused", download.State.ToString());
				}
				finally
				{
					App.DownloadThread.Abort();
					App.DownloadThread = running;
				}
			}
		}
	}
}
