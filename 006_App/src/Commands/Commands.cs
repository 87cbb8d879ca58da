using System;

namespace Commands
{
    /// <summary>
    /// The settings editor's command: part 001's
    /// <see cref="App.ViewModels.RelayCommand"/>, under the name and namespace this part imports.
    /// </summary>
    public class RelayCommand : App.ViewModels.RelayCommand
    {
        public RelayCommand(Action<object> execute, Predicate<object> canExecute) : base(execute, canExecute) { }

        public RelayCommand(Action execute) : base(execute) { }
    }

    /// <summary>
    /// The external event handler base as <c>TagCommands.TagDialogHandler</c> imports it: the same
    /// class as <see cref="CommandInfrastructure.CommandBase{T}"/>, which <c>TagExportCommand</c> imports.
    /// </summary>
    public abstract class CommandBase<T> : CommandInfrastructure.CommandBase<T>
    {
    }
}
