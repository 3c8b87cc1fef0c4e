/*
 * An upload state that counts a thread in the upload manager, marks the upload as started and then
 * runs TransferMethod on a new thread; subclasses override TransferMethod to send the data.
 */
using System;
using System.Threading;

namespace  Chopin.Business.Transfers.States.Uploads {
    public class UploadingState : UploadState {

        public UploadingState(FileUpload upload)
            : base(upload) {
        }

        public override void Transfer() {
            lock (App.UploadThread)
                App.UploadThread.TotalThreads++;
            _fileUpload.GridDataRow.Update("Uploading");
            _fileUpload.StartTime = DateTime.Now;
            _fileUpload.IsTransferring = true;
            _fileUpload.Thread = new Thread(TransferMethod);
            _fileUpload.Thread.Start();
        }

        protected virtual void TransferMethod() {
        }
    }
}
