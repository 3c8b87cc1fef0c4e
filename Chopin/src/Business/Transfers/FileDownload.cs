using System;
using System.IO;
using System.Windows.Forms;
using Chopin.Business.Transfers.States.Downloads;
using Chopin.Business.Utility;
using Chopin.Common;
using Chopin.UI;
using Chopin.Business;

namespace  Chopin.Business.Transfers {
    /// <summary>
    /// A download driven by its state object. Every state change except VerifyCredit is followed by
    /// closing the streams and thread.
    /// </summary>
    [Serializable]
    public abstract class FileDownload : FileTransfer {
        protected Guid _guid;
        protected DownloadState _state;

        public FileDownload(SheetWrapper sheet, GridDataRowWrapper gridDataRow)
            : base(sheet, gridDataRow) {
            _gridDataRow.Add(sheet.Title, sheet.ArtistName, FileSizeUtility.GetFileSizeString(sheet.FileLength));
            // A fresh Guid names the temp file, so each download writes its own file.
            _guid = Guid.NewGuid();
            // Every download starts locally queued with an empty status.
            Queue("");
        }

        public abstract void Download();

        public override void Close() {
            base.Close();
            if (_networkStream != null) {
                _networkStream.Close();
            }
        }

        public void Cancel() {
            _state = new StoppedState(this);
            Close();
            // The temp file is deleted only after Close has released its stream.
            File.Delete(TempPath);
            // The request is closed on the server too, so that it is not offered for download again.
            try {
                App.UpdateSheetRequest(_request.ID, SheetRequestStatus.Canceled);
            } catch (System.Net.WebException) {
            }
        }

        /// <summary>
        /// Funció que finalitza una descàrrega i en modifica l'estat
        /// </summary>
        public void Complete() {
            // The completion changes the library and the pages and may ask a question, so it runs
            // on the main window's thread.
            Global.MainPage.Invoke(new MethodInvoker(delegate { _state = new DownloadCompletedState(this); }));
            Close();
        }

        public void Pause(bool calledByUser) {
            _state = new PausedState(this, calledByUser);
            Close();
        }

        /// <summary>
        /// Funció que posa un element en cua en el gestor de descàrregues
        /// </summary>
        /// <param name="status">
        /// L'estat en el qual es posa
        /// </param>
        public void Queue(string status) {
            _state = new DownloadLocallyQueuedState(this, status);
            Close();
        }

        /// <summary>
        /// Funció que recomença una descàrrega des del punt en que es va pausar
        /// </summary>
        public void Resume() {
            if (File.Exists(TempPath)) {
                // Takes the byte count from the temp file on disk, so the transfer continues from
                // what was actually saved.
                _bytesTransferred = new FileInfo(TempPath).Length;
            }
            // A download starts only while fewer threads run than MaxDownloads allows; otherwise
            // it is queued.
            if (App.DownloadThread.TotalThreads < Global.Settings.MaxDownloads) {
                VerifyCredit();
            } else {
                Queue("Locally Queued");
            }
        }

        /// <summary>
        /// Funció que verifica el crèdit segons l'estat de la descàrrega
        /// </summary>
        public void VerifyCredit() {
            _state = new CreditVerificationState(this);
            _state.VerifyCredit();
        }

        public bool CanCancel {
            get {
                // False only once a download is stopped or completed.
                return !(_state is StoppedState) && !(_state is DownloadCompletedState);
            }
        }

        public bool CanPause {
            get {
                return _state is InProgressState;
            }
        }

        public bool CanResume {
            get {
                return _state is PausedState;
            }
        }

        public Guid Guid {
            get {
                return _guid;
            }
            set {
                _guid = value;
            }
        }

        /// <summary>
        /// Funció que determina l'estat de la descàrrega
        /// </summary>
        /// <returns>
        /// L'estat segons paràmetre
        /// </returns>
        public DownloadState State {
            get {
                return _state;
            }
        }

        /// <summary>
        /// Funció que retorna la ruta del fitxer temporal de la descàrrega
        /// </summary>
        /// <returns>
        /// La ruta del fitxer temporal de la descàrrega
        /// </returns>
        public String TempPath {
            get {
                // For example <startup folder>\Temp\<guid>.pdf; the folder is made when missing.
                Directory.CreateDirectory(Application.StartupPath + "\\Temp");
                return Application.StartupPath + "\\Temp\\" + _guid + ".pdf";
            }
        }
    }
}
