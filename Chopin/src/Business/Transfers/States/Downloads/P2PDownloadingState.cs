using System;

using Chopin.Business.Utility;

namespace Chopin.Business.Transfers.States.Downloads
{
	/// <summary>
	/// Copies the file from the peer's NetworkStream into the temp file, then completes.
	/// </summary>
	public class P2PDownloadingState : DownloadingState
	{
		public P2PDownloadingState(FileDownload download) : base(download)
		{
		}

		/// <summary>
		/// Runs on the caller's thread: ConnectingState closes the connection when this returns.
		/// </summary>
		public override void Transfer()
		{
			lock (App.DownloadThread)
				App.DownloadThread.TotalTransfers++;
			base.Transfer();
			byte[] buffer = new byte[8192];
			int count;
			while (_fileDownload.BytesTransferred < _fileDownload.Sheet.FileLength && (count = _fileDownload.NetworkStream.Read(buffer, 0, buffer.Length)) > 0)
			{
				_fileDownload.FileStream.Write(buffer, 0, count);
				_fileDownload.BytesTransferred += count;
				String time = _fileDownload.TimeRemaining.Hours + ":" + _fileDownload.TimeRemaining.Minutes + ":" + _fileDownload.TimeRemaining.Seconds;
				String fileSize = FileSizeUtility.GetFileSizeString(_fileDownload.BytesTransferred) + "/" + FileSizeUtility.GetFileSizeString(_fileDownload.Sheet.FileLength);
				_fileDownload.GridDataRow.Update(_fileDownload.Progress, "Downloading", time, fileSize, String.Format("{0:N1}", _fileDownload.Speed));
			}
			Global.Identity.BytesReceived += (int)_fileDownload.Sheet.FileLength;
			_fileDownload.FileStream.Close();
			_fileDownload.Complete();
		}

		public override string ToString()
		{
			return "Downloading";
		}
	}
}
