/*
 * Shows the download as canceled and drops it from the download list.
 */
using System;
using Chopin.Business.Transfers;
using Chopin.Business.Transfers.States.Downloads;

namespace Chopin.Business.Transfers.States.Downloads
{
	[Serializable]
	public class StoppedState : DownloadState
	{
		public StoppedState(FileDownload download) : base(download)
		{
			_fileDownload.GridDataRow.Update(download.Progress, "Canceled", "", "", "");
			// Only a download that was running held a slot, so only then are the counts lowered,
			// under a lock on the download manager, and Invalidate called.
			if (_fileDownload.State is DownloadingState)
			{
				lock (App.DownloadThread)
				{
					App.DownloadThread.TotalTransfers--;
					App.DownloadThread.TotalThreads--;
				}
				App.DownloadThread.Invalidate();
			}

			App.DownloadThread.Transfers.Remove(_fileDownload);
		}

		public override string ToString()
		{
			return "Stopped";
		}
	}
}
