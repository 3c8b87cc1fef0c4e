/*
 * Manages uploads in the grid: Invalidate starts queued uploads while connected, and
 * TotalTransferRates sums active speeds.
 */
using System.Windows.Forms;
using System.Net.Sockets;
using Xceed.Grid;
using Chopin.Business;
using Chopin.Business.Transfers;
using Chopin.Business.Transfers.States.Uploads;

namespace Chopin.Business.Transfers
{
	public class UploadManager : TransferManager
	{
		private TcpListener _listener;

		public UploadManager(GridControl grid) : base(grid)
		{
		}

		public override void Abort()
		{
			base.Abort();
		}

		public override void Invalidate()
		{
			if (Global.IsConnected)
			{
				// A WebException ends the pass, leaving later queued uploads for the next call.
				try
				{
					foreach (FileUpload upload in _transfers)
					{
						// Each queued upload starts only while _totalThreads stays under the
						// MaxUploads setting, checked afresh on every pass.
						if (_totalThreads < Global.Settings.MaxUploads &&
							upload.State is UploadLocallyQueuedState)
						{
							upload.Upload();
						}
					}
				}
				catch (System.Net.WebException)
				{
				}
			}
		}

		protected override void Start()
		{
		}

		public override float TotalTransferRates
		{
			get
			{
				float rate = 0;

				foreach (FileUpload item in _transfers)
				{
					if (item.State is UploadingState)
					{
						rate += item.Speed;
					}
				}

				return rate;
			}
		}
	}
}
