using System.Windows.Forms;
using Chopin.Business.Transfers.States.Uploads;
using Chopin.Business.Utility;
using Chopin.Common;
using Chopin.UI;

namespace  Chopin.Business.Transfers {
    /// <summary>
    /// Base for uploads. The constructor adds the grid row and leaves the upload locally queued.
    /// </summary>
    public abstract class FileUpload : FileTransfer {
        protected UploadState _state;

        /// <summary>
        /// Funció que crea una càrrega de fitxers
        /// </summary>
        /// <param name="gridDataRow">
        /// Fila amb els paràmetres de la càrrega
        /// </param>
        /// <param name="sheet">
        /// Full de partitura que es carrega
        /// </param>
        public FileUpload(SheetWrapper sheet, GridDataRowWrapper gridDataRow)
            : base(sheet, gridDataRow) {
            _gridDataRow.Add(sheet.Title, sheet.ArtistName, FileSizeUtility.GetFileSizeString(sheet.FileLength));
            Queue("");
        }

        /// <summary>
        /// Funció que finalitza una càrrega i en modifica l'estat
        /// </summary>
        public void Complete() {
            // Like every state change here, this closes the previous streams and thread. The
            // completion changes the transfers list, so it runs on the main window's thread, where
            // the list is read.
            Global.MainPage.Invoke(new MethodInvoker(delegate { _state = new UploadCompletedState(this); }));
            Close();
        }

        /// <summary>
        /// Funció que envía una càrrega d'un fitxer
        /// </summary>
        public abstract void Upload();

        /// <summary>
        /// Funció que posa un element en cua en el gestor de càrregues
        /// </summary>
        /// <param name="status">
        /// L'estat en el qual es posa
        /// </param>
        public void Queue(string status) {
            // After the state is replaced, Close releases the transfer's streams and thread.
            _state = new UploadLocallyQueuedState(this, status);
            Close();
        }

        /// <summary>
        /// Funció que determina l'estat de la càrrega
        /// </summary>
        /// <returns>
        /// L'estat segons paràmetre
        /// </returns>
        public UploadState State {
            get {
                return _state;
            }
        }
    }
}
