/*
 * Shows the caller's status text for an upload waiting locally; UploadManager.Invalidate starts
 * uploads in this state.
 */
using Chopin.Business.Transfers;

namespace Chopin.Business.Transfers.States.Uploads
{
	public class UploadLocallyQueuedState : UploadState
	{
		public UploadLocallyQueuedState(FileUpload upload, string status) : base(upload)
		{
			_fileUpload.GridDataRow.Update(status);
		}

		public override string ToString()
		{
			return "";
		}
	}
}
