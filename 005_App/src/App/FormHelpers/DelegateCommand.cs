using System;
using System.Windows.Input;
using App.Strings;


namespace App.FormHelpers
{
    /// <summary>
    /// ICommand built from delegates; the parameterless action wins over the parameter action when
    /// both are set.
    /// </summary>
    public class DelegateCommand : ICommand
    {
        /// <summary>
        /// Command which command behavior is defined when created.
        /// </summary>
        private readonly Action<object> _executeWithParam;

        /// <summary>
        /// Command which behavior is defined when created but without passing any param
        /// </summary>
        private readonly Action _executeWithoutParam;

        /// <summary>
        /// Judge if command can be executed or not.
        /// </summary>
        private readonly Predicate<object> _canExcute;

        public DelegateCommand(Action<object> executeWithParam, Predicate<object> canExecute)
        {
            // Rejects a null action here so Execute cannot call through a null delegate on this
            // path.
            _ = executeWithParam ?? throw new NullReferenceException(StringTable.CachedString664());

            _executeWithParam = executeWithParam;
            _canExcute = canExecute;
        }

        /// <summary>
        /// If command can be executed, behavior simply ignored any param and call command without param 
        /// </summary>
        /// <param name="executeWithoutParam"></param>
        public DelegateCommand(Action executeWithoutParam)
        {
            // No predicate is stored, so CanExecute is always true for commands built this way.
            _executeWithoutParam = executeWithoutParam;
        }

        public event EventHandler CanExecuteChanged
        {
            // Forwards to CommandManager.RequerySuggested, so WPF re-queries CanExecute on its own
            // triggers; no explicit raise method exists.
            add => CommandManager.RequerySuggested += value;
            remove => CommandManager.RequerySuggested -= value;
        }

        public bool CanExecute(object parameter)
        {
            // A null predicate means the command can always run.
            return _canExcute == null || _canExcute(parameter);
        }

        public void Execute(object parameter)
        {
            if (_executeWithoutParam == null)
            {
                _executeWithParam(parameter);
            }
            else
            {
                _executeWithoutParam();
            }
        }
    }
}
