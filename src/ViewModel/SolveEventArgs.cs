/*
 * Event data whose Action starts as ActionSolve.None and may be changed by any handler.
 */
using System;

namespace Calculator.ViewModel {
    public class SolveEventArgs : EventArgs {
        private ActionSolve _action;

        public SolveEventArgs() {
            _action = ActionSolve.None;
        }
        public ActionSolve Action {
            get { return _action; }
            set { _action = value; }
        }
    }
}
