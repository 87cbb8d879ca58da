// Stand-in for the host's API: the event the host raises before it shows one of its own dialogs, in
// which an add-in may answer the dialog in the user's place (UIApplication.DialogBoxShowing).
using System;

namespace Autodesk.Revit.UI.Events
{
    public class DialogBoxShowingEventArgs : EventArgs
    {
        /// <summary>The answer an add-in gave in the user's place; none leaves the dialog to the user.</summary>
        public int? OverriddenResult { get; private set; }

        public bool OverrideResult(int resultCode)
        {
            OverriddenResult = resultCode;
            return true;
        }
    }

    /// <summary>A task dialog the host is about to show.</summary>
    public class TaskDialogShowingEventArgs : DialogBoxShowingEventArgs
    {
        public TaskDialogShowingEventArgs(string message) { Message = message; }
        public string Message { get; }
    }
}

namespace Autodesk.Revit.UI
{
    public partial class UIApplication
    {
        public event EventHandler<Events.DialogBoxShowingEventArgs> DialogBoxShowing
        {
            add => State.DialogBoxShowing += value;
            remove => State.DialogBoxShowing -= value;
        }
    }

    internal partial class SessionState
    {
        public EventHandler<Events.DialogBoxShowingEventArgs> DialogBoxShowing;
    }
}
