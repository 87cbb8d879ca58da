// Stand-in for the host's API: the event the host raises before it shows one of its own dialogs, in
// which an add-in may answer the dialog in the user's place (UIApplication.DialogBoxShowing), and the
// event it raises when the user's selection changes (UIApplication.SelectionChanged).
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;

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

    public class SelectionChangedEventArgs : EventArgs
    {
        private readonly List<ElementId> selected;

        public SelectionChangedEventArgs(Document document, IEnumerable<ElementId> selected)
        {
            Document = document;
            this.selected = selected.ToList();
        }

        public Document Document { get; }

        public ISet<ElementId> GetSelectedElements() => new HashSet<ElementId>(selected);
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

        public event EventHandler<Events.SelectionChangedEventArgs> SelectionChanged
        {
            add => State.SelectionChanged += value;
            remove => State.SelectionChanged -= value;
        }

        /// <summary>Host side: the selection of a document changed; its session's handlers hear of it.</summary>
        internal static void RaiseSelectionChanged(Document document, IEnumerable<ElementId> selected)
        {
            if (document.Application == null) return;
            var session = new UIApplication(document.Application);
            session.State.SelectionChanged?.Invoke(session, new Events.SelectionChangedEventArgs(document, selected));
        }
    }

    internal partial class SessionState
    {
        public EventHandler<Events.DialogBoxShowingEventArgs> DialogBoxShowing;
        public EventHandler<Events.SelectionChangedEventArgs> SelectionChanged;
    }
}
