/*
 * Event data for a numeric value change, holding the sender's name and the old and new values.
 */
using System;

namespace Calculator.ViewModel {
    public class UpDownEventArgs : EventArgs {
        private uint _oldVal;
        private uint _newVal;
        private string _NameSender;

        public UpDownEventArgs(string NameSender, uint OldValue, uint NewValue) {
            _oldVal = OldValue;
            _newVal = NewValue;
            _NameSender = NameSender;
        }
        public uint OldValue {
            get { return _oldVal; }
        }
        public string NameSender {
            get { return _NameSender; }
        }
        /// <summary>
        /// Only NewValue can be changed after construction, so a handler can replace it while
        /// OldValue stays as given.
        /// </summary>
        public uint NewValue {
            get { return _newVal; }
            set { _newVal = value; }
        }
    }
}
