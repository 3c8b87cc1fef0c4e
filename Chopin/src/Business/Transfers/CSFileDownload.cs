using System;
using Chopin.Business.Transfers.States.Downloads;
using Chopin.Common;
using Chopin.UI;

namespace  Chopin.Business.Transfers {
    [Serializable]
    public class CSFileDownload : FileDownload {

        /// <summary>
        /// The sheet comes from the request, whose ID later names the remote file.
        /// </summary>
        public CSFileDownload(SheetRequest request, GridDataRowWrapper gridDataRow)
            : base(request.Sheet, gridDataRow) {
            _request = request;
        }

        /// <summary>
        /// Funció que actualiza els estats segons l'estat de la descàrrega
        /// </summary> 
        public override void Download() {
            // Replaces the state, and the new state starts its own transfer thread.
            _state = new CSDownloadingState(this);
            _state.Transfer();
        }
    }
}
