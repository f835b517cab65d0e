/*
 * Event data holding an index and a Cansel flag that starts false and that handlers may set.
 */
using System;

namespace Calculator.ViewModel {
    public class ClearEventArgs : EventArgs {
        private int _index;
        private bool _cansel;

        /// <summary>
        /// The index is fixed when the object is created.
        /// </summary>
        public ClearEventArgs(int Index) {
            _index = Index;
            _cansel = false;
        }
        public int Index {
            get { return _index; }
        }
        public bool Cansel {
            get { return _cansel; }
            set { _cansel = value; }
        }
    }
}
