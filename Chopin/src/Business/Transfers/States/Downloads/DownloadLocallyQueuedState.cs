using System;

using Chopin.Business.Utility;


namespace Chopin.Business.Transfers.States.Downloads
{
	[Serializable]
	public class DownloadLocallyQueuedState : DownloadState
	{
		public DownloadLocallyQueuedState(FileDownload download, string status) : base(download)
		{
			// Update the grid's columns to show queued state
			_fileDownload.GridDataRow.Update(status);
		}
		
		public override string ToString()
		{
			return "";
		}
	}
}
