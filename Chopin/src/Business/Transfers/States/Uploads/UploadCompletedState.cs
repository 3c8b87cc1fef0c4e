/*
 * Marks an upload as finished: its counts and list entry are released, then its grid row shows
 * Completed with zero progress.
 */
using Chopin.Business.Transfers;

namespace Chopin.Business.Transfers.States.Uploads
{
	public class UploadCompletedState : UploadState
	{
		public UploadCompletedState(FileUpload upload) : base(upload)
		{
			lock (App.UploadThread)
			{
				App.UploadThread.TotalThreads--;
				App.UploadThread.TotalTransfers--;
			}
			App.UploadThread.Transfers.Remove(_fileUpload);
			App.UploadThread.Invalidate();

			_fileUpload.GridDataRow.Update(0, "Completed", "", "", "");
		}

		public override string ToString()
		{
			return "Completed";
		}
	}
}
