using System;
using System.IO;
using System.Security.Cryptography;
using System.Threading;

using Xceed.Ftp;
using Chopin.Business.Utility;

namespace  Chopin.Business.Transfers.States.Downloads {
    public class CSDownloadingState : DownloadingState {
        private FtpClient _client;

        public CSDownloadingState(FileDownload download)
            : base(download) {            
            _client = new FtpClient();
            _client.Timeout = 18000;
            // Every progress report from the client updates the grid row.
            _client.FileTransferStatus += new FileTransferStatusEventHandler(_client_FileTransferStatus);
        }
 
        public override void Transfer() {
            // The thread is stored on the download so that Close can abort it.
            _fileDownload.Thread = new Thread(TransferMethod);
            _fileDownload.Thread.Start();
        }

        private void TransferMethod() {
            try {
                // Counts the transfer. On an FtpException or IOException it is taken back together
                // with the thread slot.
                lock (App.DownloadThread)
                    App.DownloadThread.TotalTransfers++;
                base.Transfer();
                _fileDownload.GridDataRow.Update("Connecting...");
                _client.Connect("ftp.sheetexchange.example");
                _fileDownload.GridDataRow.Update("Connected");
                _client.Login("<ftp-user>", "<ftp-password>");
                _fileDownload.GridDataRow.Update("Starting transfer");
                // The remote file name is the MD5 hash of the request ID as text, so both sides
                // can derive it from the ID alone.
                String name = System.Web.Security.FormsAuthentication.HashPasswordForStoringInConfigFile(_fileDownload.Request.ID.ToString(), "MD5");
                // Starts at BytesTransferred and writes to the temp file that base.Transfer opened
                // for appending.
                _client.ReceiveFile(name, _fileDownload.BytesTransferred, _fileDownload.FileStream);
                // The remote file is deleted and the request marked Downloaded only after the whole
                // file has been received.
                _client.DeleteFile(name);
                App.UpdateSheetRequest(_fileDownload.Request.ID, Common.SheetRequestStatus.Downloaded);
                // Adds the file to the byte count that the credit check subtracts.
                Global.Identity.BytesReceived += (int)_fileDownload.Sheet.FileLength;
                _fileDownload.FileStream.Close();
                _fileDownload.Complete();
            } catch (Exception ex) when (ex is FtpException || ex is IOException) {
                // An IOException comes from the temp file, which could not be opened or written.
                lock (App.DownloadThread) {
                    App.DownloadThread.TotalThreads--;
                    App.DownloadThread.TotalTransfers--;
                }
                _fileDownload.Queue("Error: " + ex.Message);
            } finally {
                // Runs on success and on failure alike.
                _client.Disconnect();
            }
        }

        /// <summary>
        /// Funció que determina l'estat de la descàrrega
        /// </summary>
        public override string ToString() {
            return "Downloading";
        }

        /// <summary>
        /// Funció per actualitza la connexió i el progrés de la descàrrega
        /// </summary>
        /// <param name="e">
        /// Paràmetres addicionals de l'event
        /// </param>
        /// <param name="sender">
        /// Paràmetres addicionals de l'event
        /// </param>
        private void _client_FileTransferStatus(object sender, FileTransferStatusEventArgs e) {
            _fileDownload.BytesTransferred = e.BytesTransferred;
            // The parts are not padded, so 5 minutes 7 seconds shows as 0:5:7.
            String time = _fileDownload.TimeRemaining.Hours + ":" + _fileDownload.TimeRemaining.Minutes + ":" + _fileDownload.TimeRemaining.Seconds;
            String fileSize = FileSizeUtility.GetFileSizeString(_fileDownload.BytesTransferred) + "/" + FileSizeUtility.GetFileSizeString(_fileDownload.Sheet.FileLength);
            String speed = String.Format("{0:N1}", _fileDownload.Speed);
            _fileDownload.GridDataRow.Update(_fileDownload.Progress, "Downloading", time, fileSize, speed);
        }
    }
}
