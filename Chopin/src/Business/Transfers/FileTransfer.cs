/*
 * Keeps the shared state of one sheet transfer: the sheet, its grid row, the request, the peer,
 * the streams, the worker thread, and the byte count and start time from which progress, speed and
 * time remaining are derived. States and subclasses fill these in through the properties, and
 * Close stops the transfer. Fields marked NonSerialized are left out when a transfer is
 * serialized, so a deserialized one has no streams, thread, peer, grid row or start time.
 */
using System;
using System.IO;
using System.Net.Sockets;
using System.Threading;
using Chopin.Business;
using Chopin.Common;
using Chopin.UI;

namespace  Chopin.Business.Transfers {
    [Serializable]
    public class FileTransfer {
        protected long _bytesTransferred;
        [NonSerialized]
        protected FileStream _fileStream;
        [NonSerialized]
        protected GridDataRowWrapper _gridDataRow;
        protected bool _isTransferring;
        [NonSerialized]
        protected NetworkStream _networkStream;
        [NonSerialized]
        protected Peer _peer;
        protected SheetRequest _request;
        protected SheetWrapper _sheet;
        [NonSerialized]
        protected Thread _thread;
        [NonSerialized]
        protected DateTime _startTime;

        /// <summary>
        /// Funció que crea una transferència de fitxers
        /// </summary>
        /// <param name="gridDataRow">
        /// Fila amb els paràmetres de la transferència
        /// </param>
        /// <param name="sheet">
        /// Full de partitura que es transfereix
        /// </param>
        public FileTransfer(SheetWrapper sheet, GridDataRowWrapper gridDataRow) {
            _sheet = sheet;
            _gridDataRow = gridDataRow;
            // Links the grid row back to this transfer, so code that holds the row can reach it.
            _gridDataRow.Tag = this;
        }


        public Peer Peer {
            get { return _peer; }
            set { _peer = value; }
        }

        /// <summary>
        /// The flag is cleared first, so Speed reads 0 afterwards. When Close runs on the
        /// transfer's own thread, as after Complete in a worker, Abort ends that thread here; later
        /// lines don't run, though finally blocks do. FileDownload.Close also closes the network
        /// stream.
        /// </summary>
        public virtual void Close() {
            _isTransferring = false;
            if (_fileStream != null) {
                _fileStream.Close();
            }
            if (_thread != null) {
                _thread.Abort();
            }
        }

        /// <summary>
        /// Funció que calcula el percentatge de la partitura ja descarregat
        /// </summary>
        /// <returns>
        /// Retorna el percentatge descarregat
        /// </returns>
        public int Progress {
            get {
                // Percentage rounded to a whole number: 512000 of 1024000 bytes gives 0.5 × 100 =
                // 50.
                return (int)Math.Round((double)_bytesTransferred / _sheet.FileLength * 100, 0);
            }
        }

        public SheetWrapper Sheet {
            get {
                return _sheet;
            }
        }

        public GridDataRowWrapper GridDataRow {
            get {
                return _gridDataRow;
            }
            set {
                _gridDataRow = value;
            }
        }

        /// <summary>
        /// Funció que calcula la velocitat de la descàrrega
        /// </summary>
        /// <returns>
        /// El valor de la velocitat
        /// </returns>
        public float Speed {
            get {
                if (_isTransferring) {
                    // Kilobytes per second since StartTime: 204800 bytes after 10 seconds gives
                    // 200 / 10 = 20.
                    return ((float)_bytesTransferred) / 1024 / (float)(DateTime.Now.Subtract(_startTime).TotalSeconds);
                }
                return 0;
            }
        }

        public Thread Thread {
            get {
                return _thread;
            }
            set {
                _thread = value;
            }
        }

        public long BytesTransferred {
            get {
                return _bytesTransferred;
            }
            set {
                _bytesTransferred = value;
            }
        }

        public FileStream FileStream {
            get {
                return _fileStream;
            }
            set {
                _fileStream = value;
            }
        }

        public bool IsTransferring {
            get {
                return _isTransferring;
            }
            set {
                _isTransferring = value;
            }
        }

        public TimeSpan TimeRemaining {
            get {
                if (Speed != 0) {
                    // Remaining kilobytes divided by Speed: 307200 bytes left is 300 KB, and at 20
                    // KB/s that gives 15 seconds. It is zero while Speed is 0, which avoids
                    // dividing by zero.
                    return TimeSpan.FromSeconds((_sheet.FileLength - _bytesTransferred) / 1024 / Speed);
                }
                return TimeSpan.Zero;
            }
        }

        public SheetRequest Request {
            get {
                return _request;
            }
            set {
                _request = value;
            }
        }

        public DateTime StartTime {
            get {
                return _startTime;
            }
            set {
                _startTime = value;
            }
        }
        public NetworkStream NetworkStream {
            get {
                return _networkStream;
            }
            set {
                _networkStream = value;
            }
        }
    }
}
