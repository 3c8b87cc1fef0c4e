using System;

using Chopin.UI;
using Chopin.Config;
using Chopin.Common;
using Chopin.Logging;
using Chopin.Transfers;
using Chopin.DataAccess;

using Chopin.Sniff;
using System.Windows.Forms;
using Chopin.Documents;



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
            // Each call builds a fresh connecting state bound to this download.
            _state = new Chopin.Business.Transfers.States.Downloads.ConnectingState(this);
            _state.Connect();
        }

        public override void Download()
        {
            // Replaces _state with a peer-downloading state before Transfer runs, so any earlier
            // state, such as connecting, is dropped.
            _state = new Chopin.Business.Transfers.States.Downloads.P2PDownloadingState(this);
            _state.Transfer();
        }
    }
}
