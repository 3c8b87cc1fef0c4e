/*
 * A download driven by state objects: Connect starts a connecting state, and Download swaps in a
 * peer-to-peer downloading state and starts the transfer.
 */
using System;

using Chopin.UI;
using Chopin.Common;

using System.Windows.Forms;



namespace Chopin.Business.Transfers
{
    [Serializable]
    public class P2PFileDownload : FileDownload
    {
        public P2PFileDownload(SheetWrapper sheet, GridDataRowWrapper gridDataRow)
            : base(sheet, gridDataRow)
        {

        }

        public  void Connect()
        {
            _state = new Chopin.Business.Transfers.States.Downloads.ConnectingState(this);
            _state.Connect();
        }

        public override void Download()
        {
            // A new state replaces whatever _state held before, including the connecting one.
            _state = new Chopin.Business.Transfers.States.Downloads.P2PDownloadingState(this);
            _state.Transfer();
        }
    }
}
