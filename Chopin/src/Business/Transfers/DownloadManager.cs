/*
 * Manages the download list. It adds sheet downloads as new grid rows, writes the list to
 * Downloads.dat beside the executable with BinaryFormatter, and restores it on startup. The worker
 * thread started by TransferManager runs Start, which calls Invalidate every ten seconds. Abort
 * queues in-progress downloads and writes the list before the base abort closes every transfer, so
 * a later Initialize finds them queued.
 */
using System;
using System.IO;
using System.Collections;
using System.Threading;
using System.Windows.Forms;
using System.Net;
using System.Runtime.Serialization.Formatters.Binary; 

using Chopin.Common;
using Chopin.UI;
using Chopin.UI.Controls;
using Chopin.Business.Transfers.States.Downloads;
using Chopin.Business.Utility;

using Xceed.Grid;

namespace Chopin.Business.Transfers
{
	/// <summary>
	/// Summary description for DownloadManager.
	/// </summary>
	public class DownloadManager : TransferManager
	{
		public DownloadManager(GridControl grid) : base(grid)
		{

		}

		public override void Abort()
		{
			QueueInProgressDownloads();
			Flush();	// b4 closing to make sure system knows of queued downloads
			base.Abort();
		}

		/// <summary>
		/// The grid row is created first because the download object is built with it and reports
		/// its status through it.
		/// </summary>
		public void Add(SheetWrapper sheet)
		{
			GridDataRowWrapper row = new GridDataRowWrapper(_grid, _grid.DataRows.AddNew());
			P2PFileDownload download = new P2PFileDownload(sheet, row);
			this.Add(download);
		}

		public void Flush()
		{
			// The stream is closed also when serializing throws.
			using (FileStream stream = new FileStream(Application.StartupPath + "\\Downloads.dat", FileMode.Create))
			{
				BinaryFormatter formatter = new BinaryFormatter();
				formatter.Serialize(stream, _transfers);
				stream.Flush();
			}
		}

		/// <summary>
		/// Does nothing if the file is missing. Each restored download gets a fresh grid row and a
		/// new state: a paused download is paused again, and every other one is queued, so a
		/// download that was running when saved restarts from the queue.
		/// </summary>
		public void Initialize()
		{
			string fileName = Application.StartupPath + "\\Downloads.dat";
			if (File.Exists(fileName))
			{
				ArrayList transfers;
				using (FileStream stream = new FileStream(fileName, FileMode.Open))
				{
					BinaryFormatter formatter = new BinaryFormatter();
					transfers = (ArrayList) formatter.Deserialize(stream);
				}

				lock (_transfers)
					foreach(FileDownload download in transfers)
					{
						GridDataRowWrapper row = new GridDataRowWrapper(_grid, _grid.DataRows.AddNew());
						download.GridDataRow = row; // bind it to the row...
						row.Tag = download;

						// Deserialising download.State object corrupts the object...
						// this is a fix to get it working...
						if (download.State is Chopin.Business.Transfers.States.Downloads.PausedState)
							download.Pause(false);
						else
							download.Queue("");

						_transfers.Add(download);

						// For example, 1536 bytes done of a 3145728-byte sheet reads "1 KB / 3
						// MB".
						string size = FileSizeUtility.GetFileSizeString(download.BytesTransferred) + " / " + FileSizeUtility.GetFileSizeString(download.Sheet.FileLength);

						download.GridDataRow.Add(download.Sheet.Title, download.Sheet.ArtistName, "");
						download.GridDataRow.Update(download.Progress, download.State.ToString(), "", size, "");
					}

				Invalidate();
			}
		}

		public override void Invalidate()
		{
			// A WebException ends the whole pass silently. The remaining downloads wait for the
			// next call from Start ten seconds later.
			if (Global.IsConnected)
				try
				{
					for (int i = 0; i < _transfers.Count; i++)
					{
						FileDownload download = _transfers[i] as FileDownload;

						if (_totalThreads < Global.Settings.MaxDownloads && download.State is DownloadLocallyQueuedState)
							download.VerifyCredit();
					}
				}
				catch(System.Net.WebException)
				{

				}
		}

		public void QueueInProgressDownloads()
		{
			foreach(FileDownload download in _transfers)
				if (download.State is InProgressState)
					download.Queue("");
		}

		protected override void Start()
		{
			// Never returns on its own, so the thread keeps polling for as long as it runs.
			while(true)
			{
				this.Invalidate();
				Thread.Sleep(TimeSpan.FromSeconds(10));
			}
		}

		// Returns whether or not a sheet already exist in the manager,
		// either completed, downloading, or queued...
		public bool SheetExists(SheetWrapper sheet)
		{
			// Matching is by FileHash only, so the same file under another title still counts as
			// present.
			foreach(FileDownload download in _transfers)
				if (download.Sheet.FileHash == sheet.FileHash)
					return true;

			return false;
		}

		public override float TotalTransferRates
		{
			get
			{
				float total = 0;
				// Only downloads in DownloadingState add to the total, so queued, paused and
				// completed ones count as zero.
				foreach(FileDownload download in _transfers)
					if (download.State is DownloadingState)
						total += download.Speed;

				return total;
			}
		}
	}
}
