/*
 * Adapts delegates to WPF's ICommand: Execute runs the action, and CanExecute asks the optional
 * predicate, answering true when there is none.
 */
using System;
using System.Windows.Input;

namespace QuanoTec.VxDocEditor
{
    public class RelayCommand : ICommand
    {
        #region Fields

        readonly Action<object> _execute;
        readonly Predicate<object> _canExecute;

        #endregion // Fields

        #region Constructors

        public RelayCommand(Action<object> execute)
            : this(execute, null)
        {
        }

        public RelayCommand(Action<object> execute, Predicate<object> canExecute)
        {
            // Only the action is required; a null predicate is allowed and means the command is
            // always enabled.
            if (execute == null)
                throw new ArgumentNullException("execute");

            _execute = execute;
            _canExecute = canExecute;
        }
        #endregion // Constructors

        #region ICommand Members

        [System.Diagnostics.DebuggerStepThrough]
        public bool CanExecute(object parameter)
        {
            return _canExecute == null ? true : _canExecute(parameter);
        }

        public event EventHandler CanExecuteChanged
        {
            // Subscribers go straight to CommandManager.RequerySuggested, so this class never
            // raises the event itself; WPF raises it on input or focus changes, or when
            // CommandManager.InvalidateRequerySuggested is called.
            add { CommandManager.RequerySuggested += value; }
            remove { CommandManager.RequerySuggested -= value; }
        }

        public void Execute(object parameter)
        {
            _execute(parameter);
        }
        #endregion // ICommand Members
    }
}
