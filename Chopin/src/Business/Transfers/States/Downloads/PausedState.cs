using System;

using Chopin.Business.Utility;

namespace Chopin.Business.Transfers.States.Downloads
{
	[Serializable]
	public class PausedState : DownloadState
	{
		/// <summary>
		/// Runs before the download takes this state, so State is still the one it replaces: a
		/// downloading state held a transfer and a thread slot, the credit check and connecting
		/// states a thread slot.
		/// </summary>
		public PausedState(FileDownload download, bool calledByUser) : base(download)
		{
			_fileDownload.GridDataRow.Update(download.Progress, "Paused", "", "", "");
			if (_fileDownload.State is DownloadingState)
				lock (App.DownloadThread)
					App.DownloadThread.TotalTransfers--;
			if (_fileDownload.State is InProgressState)
			{
				lock (App.DownloadThread)
					App.DownloadThread.TotalThreads--;
				App.DownloadThread.Invalidate();
			}
		}

		public override string ToString()
		{
			return "Paused";
		}
	}
}
