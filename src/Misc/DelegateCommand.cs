/*
 * Wraps delegates as WPF commands. One form takes a parameterless action with an optional enable
 * test. The other takes a typed action that receives the command parameter and is always enabled.
 */
namespace NeatView.Misc
{
    using System;
    using System.Windows.Input;

    public class DelegateCommand : ICommand
    {
        private readonly Func<bool> _canExecute;
        private readonly Action _command;

        public DelegateCommand(Action command, Func<bool> canExecute = null)
        {
            if (command == null)
            {
                throw new ArgumentNullException();
            }

            _canExecute = canExecute;
            _command = command;
        }

        /// <summary>
        /// Forwards to CommandManager.RequerySuggested, so WPF re-runs CanExecute on its own
        /// requery triggers, such as input and focus changes, rather than on an explicit signal.
        /// </summary>
        public event EventHandler CanExecuteChanged
        {
            add => CommandManager.RequerySuggested += value;
            remove => CommandManager.RequerySuggested -= value;
        }

        /// <summary>
        /// The parameter is ignored; the wrapped action takes none.
        /// </summary>
        public void Execute(object parameter)
        {
            _command.Invoke();
        }

        public bool CanExecute(object parameter)
        {
            if (_canExecute == null)
            {
                return true;
            }

            return _canExecute.Invoke();
        }
    }

    /// <summary>
    /// Command that receives its parameter cast to T; it can always run.
    /// </summary>
    public class DelegateCommand<T> : ICommand
    {
        private readonly Action<T> _command;

        public DelegateCommand(Action<T> command)
        {
            if (command == null)
            {
                throw new ArgumentNullException();
            }

            _command = command;
        }

        // CanExecute never changes, so the event is never raised.
        public event EventHandler CanExecuteChanged
        {
            add { }
            remove { }
        }

        public void Execute(object parameter)
        {
            // The parameter is cast, not converted: a value of another type throws
            // InvalidCastException, and null fails the cast for a value-type T.
            _command.Invoke((T)parameter);
        }

        public bool CanExecute(object parameter)
        {
            return true;
        }
    }
}
