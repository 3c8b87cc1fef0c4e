using System;

using Chopin.Business.Utility;
using Chopin.Common;

using Xceed.Ftp;

namespace Chopin.Business.Transfers.States.Uploads
{
	/// <summary>
	/// Upload state that sends a sheet to the server over FTP, then reports the response as
	/// Accepted and completes the upload.
	/// </summary>
	public class CSUploadingState : UploadingState
	{
		FtpClient _client;

		public CSUploadingState(FileUpload upload) : base(upload)
		{
			_client = new FtpClient();
			// The connection gets a long timeout, so a large sheet does not fail in the middle of
			// a transfer.
			_client.Timeout = 7200;
			_client.FileTransferStatus += new FileTransferStatusEventHandler(_client_FileTransferStatus);
		}

		protected override void TransferMethod()
		{
			try
			{
				// Counted before connecting; the catch below undoes this if the FTP work fails.
				lock (App.UploadThread)
					App.UploadThread.TotalTransfers+=1;

				_fileUpload.GridDataRow.Update("Connecting...");
				_client.Connect("ftp.sheet-sharing.example");

				_fileUpload.GridDataRow.Update("Connected");
				_client.Login("<ftp-user>", "<ftp-password>");

				_fileUpload.GridDataRow.Update("Starting transfer");

				// The remote name is the MD5 hex of the request ID, so the same request always
				// maps to the same server file.
				string fileUri = System.Web.Security.FormsAuthentication.HashPasswordForStoringInConfigFile(_fileUpload.Request.ID.ToString(), "MD5");
				// A file with the same name and the same size counts as already uploaded and is
				// not sent again.
				if (!FileExists(fileUri))
					_client.SendFile(Global.Settings.LibraryFolder + _fileUpload.Sheet.FileName, fileUri);

				App.PostSheetResponse(_fileUpload.Request.ID, SheetResponseStatus.Accepted);
				Global.Identity.BytesSent += (int) _fileUpload.Sheet.FileLength;

				_fileUpload.Complete();
			}
			catch(Exception ex) when (ex is FtpException || ex is System.Net.WebException)
			{
				// A WebException comes from the server's answer to the response. Both counters are
				// lowered so the requeued upload is not counted as running.
				lock (App.UploadThread)
				{
					App.UploadThread.TotalTransfers-=1;
					App.UploadThread.TotalThreads-=1;
				}
				_fileUpload.Queue("Error: " + ex.Message);
			}
			finally
			{
				// Runs on success and on failure; other exception types still propagate after the
				// disconnect.
				_client.Disconnect();
			}
		}

		/// <summary>
		/// Raised on the FTP transfer thread; the row update hands the work to the grid's thread.
		/// </summary>
		private void _client_FileTransferStatus(object sender, FileTransferStatusEventArgs e)
		{
			_fileUpload.BytesTransferred = e.BytesTransferred;
			string time = "";
			string fileSize = FileSizeUtility.GetFileSizeString(_fileUpload.BytesTransferred) + "/" + FileSizeUtility.GetFileSizeString(_fileUpload.Sheet.FileLength);
			string speed = String.Format("{0:N1}", _fileUpload.Speed);

			_fileUpload.GridDataRow.Update(_fileUpload.Progress, "Uploading", time, fileSize, speed);
		}

		private bool FileExists(string fileName)
		{
			foreach(FtpItemInfo item in _client.GetFolderContents())
				if (item.Name == fileName && item.Size == _fileUpload.Sheet.FileLength)
					return true;

			return false;
		}
	}
}
