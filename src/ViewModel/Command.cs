/*
 * Wraps a delegate as an ICommand for view bindings. Execute forwards the parameter to the
 * delegate, and availability is a single flag that starts true.
 */
using System;
using System.Windows.Input;

namespace Calculator.ViewModel
{
    public class Command : ICommand
    {
        private bool _canExecute;

        public Command(Action<object> action)
        {
            this.ExecuteDelegate = action;
            _canExecute = true;
        }

        public Action<object> ExecuteDelegate { get; set; }

        public event EventHandler CanExecuteChanged;

        /// <summary>
        /// Raises CanExecuteChanged only when the value actually changes, so bound controls
        /// re-query CanExecute.
        /// </summary>
        public bool CanExecuted
        {
            get { return _canExecute; }
            set
                {
                    if (_canExecute != value)
                    {
                        _canExecute = value;
                        if (CanExecuteChanged != null)
                            CanExecuteChanged(this, EventArgs.Empty);
                    }
                }
        }

        public bool CanExecute(object parameter)
        {
            return _canExecute;
        }

        /// <summary>
        /// A null delegate makes execution a no-op.
        /// </summary>
        public void Execute(object parameter)
        {
            if (ExecuteDelegate != null)
                ExecuteDelegate(parameter);
        }
    }
}
