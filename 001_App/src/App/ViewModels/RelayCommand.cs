/*
 * Adapts delegates to ICommand: Execute runs either a parameterless action or one that takes the
 * parameter, and CanExecute checks an optional predicate. Re-query notifications are passed to
 * CommandManager.RequerySuggested.
 */
using System;
using System.Windows.Input;
using Resources;

namespace App.ViewModels {

    /// <summary>
    /// Класс-делегат к командам <see cref="ICommand"/>
    /// пример использования - `button.Command = new RelayCommand(function1, function2);`
    /// </summary>
    public class RelayCommand : ICommand {
        readonly Action<object> _execute;
        readonly Action _executeWithoutParameter;

        readonly Predicate<object> _canExecute;

        /// <summary>
        /// A null execute throws here; a null canExecute leaves the command always executable.
        /// </summary>
        public RelayCommand(Action<object> execute, Predicate<object> canExecute) {
            if (execute == null) throw new NullReferenceException(StringTable.GetCachedText650());
            _execute = execute;
            _canExecute = canExecute;
        }

        /// <summary>
        /// This form has no predicate, so CanExecute always returns true, and Execute ignores its
        /// parameter.
        /// </summary>
        public RelayCommand(Action execute) {
            _executeWithoutParameter = execute;
        }

        public event EventHandler CanExecuteChanged {
            add { CommandManager.RequerySuggested += value; }
            remove { CommandManager.RequerySuggested -= value; }
        }

        public bool CanExecute(object parameter) {
            return _canExecute == null || _canExecute(parameter);
        }

        public void Execute(object parameter) {
            if (_executeWithoutParameter == null) _execute(parameter);
            else _executeWithoutParameter();
        }
    }
}
