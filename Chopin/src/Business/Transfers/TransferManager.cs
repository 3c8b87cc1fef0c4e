using System.Threading;
using System.Collections;

using Xceed.Grid;

namespace Chopin.Business.Transfers
{
	/// <summary>
	/// Summary description for TransferManager.
	/// </summary>
	public abstract class TransferManager : BaseManager
	{
		protected ArrayList _transfers = new ArrayList();

		protected int _totalTransfers;

		// Track total threads allocated..
		protected int _totalThreads;

		/// <summary>
		/// The worker thread starts here. Start can therefore run before a derived constructor body
		/// has finished.
		/// </summary>
		public TransferManager(GridControl grid) : base(grid)
		{
			_isWorking = true;
			_thread = new Thread(new ThreadStart(Start));
			_thread.Start();
		}

		/// <summary>
		/// The manager is stopped first, then each transfer is closed.
		/// </summary>
		public override void Abort()
		{
			base.Abort ();
			foreach(FileTransfer transfer in _transfers)
				transfer.Close();
		}

		public void Add(FileTransfer transfer)
		{
			lock (_transfers)
				_transfers.Add(transfer);

			// Called right after adding, so a new transfer can start without waiting for the next
			// polling pass.
			Invalidate();
		}

		public bool RequestExists(int id)
		{
			foreach(FileTransfer transfer in _transfers)
				if (transfer.Request.ID == id)
					return true;

			return false;
		}

		public int TotalThreads
		{
			// Writes take a lock on this. A caller that changes a count by reading and writing it
			// holds that lock across both, so that changes from several threads are not lost.
			set
			{
				lock (this)
					_totalThreads = value;
			}
			get
			{
				return _totalThreads;
			}
		}

		public int TotalTransfers
		{
			set
			{
				lock (this)
					_totalTransfers = value;
			}
			get
			{
				return _totalTransfers;
			}
		}
		public ArrayList Transfers
		{
			get
			{
				return _transfers;
			}
		}

		public abstract void Invalidate();

		protected abstract void Start();

		public abstract float TotalTransferRates
		{
			get;
		}
	}
}
