/*
 * The base downloading state: Transfer records the start time and opens the temp file for
 * appending, so new bytes follow those a paused download already wrote; subclasses then receive
 * data into that stream.
 */
using System;
using System.IO;

using System.Net.Sockets;

namespace  Chopin.Business.Transfers.States.Downloads {

    public class DownloadingState : InProgressState {

        public DownloadingState(FileDownload download)
            : base(download) {
        }

        public override void Transfer() {
            _fileDownload.GridDataRow.Update("Downloading");
            _fileDownload.StartTime = DateTime.Now;
            _fileDownload.FileStream = new FileStream(_fileDownload.TempPath, FileMode.Append, FileAccess.Write);
            _fileDownload.IsTransferring = true;
        }
    }
}
