/*
 * Base for managers that work on a thread and show it in a grid. It holds the thread, the grid and
 * a working flag, and Abort stops the thread only while that flag is set.
 */
using System.Threading;
using Xceed.Grid;

namespace  Chopin.Business {
    public abstract class BaseManager {
        protected Thread _thread;
        protected GridControl _grid;
        protected bool _isWorking;

        public BaseManager(GridControl grid) {
            _grid = grid;
        }

        public bool IsWorking {
            get {
                return _isWorking;
            }
            set {
                _isWorking = value;
            }
        }

        public virtual void Abort() {
            if (_isWorking) {
                _isWorking = false;
                _thread.Abort();
            }
        }
    }
}
