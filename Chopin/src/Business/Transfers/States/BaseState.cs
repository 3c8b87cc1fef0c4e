/*
 * Root of the transfer states; Transfer does nothing unless a subclass overrides it.
 */
using System;

namespace  Chopin.Business.Transfers.States {
    [Serializable]
    public abstract class BaseState {

        public virtual void Transfer() {
        }
    }
}
