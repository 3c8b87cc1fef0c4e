/*
 * Defines the download states. DownloadState holds the download and offers empty virtual
 * operations that each state overrides as needed. InProgressState marks the states in which
 * FileDownload.CanPause is true. ConnectingState tries each source peer in turn over TCP and
 * starts the download from the first peer that accepts.
 */
using System;

namespace  Chopin.Business.Transfers.States.Downloads {

    [Serializable]
    public abstract class DownloadState : BaseState {

        protected FileDownload _fileDownload;

        public DownloadState(FileDownload fileDownload) {
            _fileDownload = fileDownload;
        }

        public virtual void Cancel() {
        }
        
        public virtual void Connect() {
        }

        public virtual void Pause() {
        }

        public virtual void Queue() {
        }

        public virtual void Resume() {
        }
        
        public virtual void VerifyCredit() {
        }
    }

    [Serializable]
    public abstract class InProgressState : DownloadState {

        public InProgressState(FileDownload download)
            : base(download) {
        }
    }

    [Serializable]
    public class ConnectingState : InProgressState {

        public ConnectingState(FileDownload download)
            : base(download) {
        }

        public override void Connect() {
            _fileDownload.GridDataRow.Update("Connecting...");
            try {
                Chopin.Common.Peer[] sources = App.GetSources(_fileDownload.Sheet.FileHash);
                foreach (Chopin.Common.Peer peer in sources) {
                    System.Net.Sockets.TcpClient tcpClient = new System.Net.Sockets.TcpClient();
                    try {
                        _fileDownload.Peer = peer;
                        // Send and receive waits are limited to 20000 ms, which is 20 seconds, per
                        // peer.
                        tcpClient.SendTimeout = 20000;
                        tcpClient.ReceiveTimeout = 20000;
                        tcpClient.Connect(_fileDownload.Peer.IP, _fileDownload.Peer.Port);
                        System.IO.BinaryReader reader = new System.IO.BinaryReader(tcpClient.GetStream());
                        System.IO.BinaryWriter writer = new System.IO.BinaryWriter(tcpClient.GetStream());
                        // Sends one request-type byte and the file hash, then reads one reply
                        // byte. Only OK is followed by the byte offset already held, so the peer
                        // can send the file from that point.
                        writer.Write((byte)RequestType.Sheet);
                        writer.Write(_fileDownload.Sheet.FileHash);
                        if (reader.ReadByte() == (byte)TransferMessages.OK) {
                            writer.Write(_fileDownload.BytesTransferred);
                            _fileDownload.NetworkStream = tcpClient.GetStream();
                            _fileDownload.Download();
                            tcpClient.Close();
                            return;
                        }
                    } catch (System.Net.Sockets.SocketException ex) {
                        // Socket errors are shown to the user with their error code, and the loop
                        // then tries the next peer.
                        System.Windows.Forms.MessageBox.Show(ex.Message + "\n\n" + ex.ErrorCode.ToString());
                    } catch (System.IO.IOException) {
                        // A peer that does not answer in time or hangs up before its reply is
                        // passed over like one that refuses.
                    } finally {
                        // Each peer's connection is closed, also when it refused or failed.
                        tcpClient.Close();
                    }
                }
                // No peer answered OK, so the download goes back to the queue.
                Queue();
            } catch (System.Net.WebException) {
                Queue();
            }
        }

        /// <summary>
        /// Gives back the thread slot that CreditVerificationState counted before the download is
        /// queued again.
        /// </summary>
        public override void Queue() {
            lock (App.DownloadThread)
                App.DownloadThread.TotalThreads--;
            _fileDownload.Queue("No sources available");
        }

        public override string ToString() {
            return "Connecting";
        }
    }
}
