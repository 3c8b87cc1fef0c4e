/*
 * An upload tied to a sheet request: the library row is wrapped together with its artist row for
 * the base upload, and Upload hands the work to a new CSUploadingState.
 */
using Chopin.Business.Transfers.States.Uploads;
using Chopin.Common;
using Chopin.UI;

namespace  Chopin.Business.Transfers {
    
    public class CSFileUpload : FileUpload {

        public CSFileUpload(SheetRequest request,  Chopin.Common.dsLibrary.SheetsRow sheet, GridDataRowWrapper gridDataRow)
            : base(new SheetWrapper(sheet.ItemArray, sheet.ArtistsRow.ItemArray), gridDataRow) {
            _request = request;
        }

        /// <summary>
        /// Funció que actualiza els estats segons l'estat de la càrrega
        /// </summary>
        public override void Upload() {
            _state = new CSUploadingState(this);
            _state.Transfer();
        }
    }
}
