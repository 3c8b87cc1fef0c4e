/*
 * A download state that checks credit on a new thread before the download goes on, then either
 * pauses the download or moves it forward.
 */
using System;
using System.Threading;
using Chopin.UI.Forms;

namespace  Chopin.Business.Transfers.States.Downloads {

    [Serializable]
    public class CreditVerificationState : InProgressState {

        public CreditVerificationState(FileDownload download)
            : base(download) {
        }

        public override void VerifyCredit() {
            _fileDownload.Thread = new Thread(VerifyCreditMethod);
            _fileDownload.Thread.Start();
        }

        private void VerifyCreditMethod() {
            lock (App.DownloadThread)
                App.DownloadThread.TotalThreads++;
            // For example, a service credit of 1000 with 100 bytes sent and 500 received gives
            // 1000 + 300 − 500 = 800, so a 900-byte sheet is paused.
            int credit = App.GetCredit() + Global.Identity.BytesSent * 3 - Global.Identity.BytesReceived;
            if (credit < _fileDownload.Sheet.FileLength) {
                using (CreditErrorForm form = new CreditErrorForm(_fileDownload.Sheet.Title, _fileDownload.Sheet.ArtistName, credit))
                {
                    form.ShowDialog();
                }
                _fileDownload.Pause(false);
            } else {
                // Peer-to-peer downloads go through P2PFileDownload.Connect; all others call
                // Download directly.
                if (_fileDownload is P2PFileDownload) {
                    (_fileDownload as P2PFileDownload).Connect();
                } else {
                    _fileDownload.Download();
                }
            }
        }

        public override string ToString() {
            return "Verifying Credit";
        }
    }
}
