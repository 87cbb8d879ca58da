using System;
using System.Windows.Input;
using Contouring.Text;

namespace App.Ui
{
    /// <summary>
    /// Command class to make command bindings
    /// </summary>
    public class RelayCommand : ICommand
    {
        readonly Action<object> _executeMethod;
        readonly Action _executeMethod1;
        readonly Predicate<object> _canExecute;

        /// <summary>
        /// Create RelayCommand
        /// </summary>
        /// <param name="execute">Define execue method</param>
        /// <param name="canExecute">Define can execute method</param>
        public RelayCommand(Action<object> execute, Predicate<object> canExecute)
        {
            // Only this constructor rejects a null action; the parameterless one accepts null and
            // then fails when Execute is called.
            if (execute == null)
                throw new NullReferenceException(StringTable.Text597());

            _executeMethod = execute;
            _canExecute = canExecute;
        }

        /// <summary>
        /// Create RelayCommand
        /// </summary>
        /// <param name="execute">Define execute method</param>
        public RelayCommand(Action execute)
        {
            _executeMethod1 = execute;
        }

        /// <summary>
        /// Event is raised when this command can execute status is changed
        /// </summary>
        public event EventHandler CanExecuteChanged
        {
            // Hooking RequerySuggested lets WPF query CanExecute again after input, without this
            // class raising the event itself.
            add { System.Windows.Input.CommandManager.RequerySuggested += value; }
            remove { System.Windows.Input.CommandManager.RequerySuggested -= value; }
        }

        /// <summary>
        /// Checks if command can execute
        /// </summary>
        /// <param name="parameter">passed to the can execute method</param>
        /// <returns>result of the can execute method, or true if there is none</returns>
        public bool CanExecute(object parameter)
        {
            if (_canExecute != null)
                return _canExecute(parameter);
            else
                return true;
        }

        /// <summary>
        /// Executes method
        /// </summary>
        /// <param name="parameter">passed to the execute method that takes a parameter</param>
        public void Execute(object parameter)
        {
            // The parameterless action wins whenever it is set; otherwise the parameter action
            // runs.
            if (_executeMethod1 == null)
                _executeMethod(parameter);
            else
                _executeMethod1();
        }
    }
}
