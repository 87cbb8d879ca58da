// Stand-in for the host's UI session (Autodesk.Revit.UI): the running UI application with its Idling
// pulse, external events that run when the host goes idle, task dialogs written to the console,
// dockable panes and the document events. The stand-in host (stubs/Host) drives it: it opens
// documents, makes the host idle and clicks ribbon items.
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Events;
using Autodesk.Revit.UI.Events;

namespace Autodesk.Revit.ApplicationServices
{
    public partial class ControlledApplication
    {
        /// <summary>The host's UI state of this session, shared by every UIApplication made over it.</summary>
        internal readonly Autodesk.Revit.UI.SessionState UiState = new Autodesk.Revit.UI.SessionState();

        public event EventHandler<DocumentOpenedEventArgs> DocumentOpened;
        public event EventHandler<DocumentCreatedEventArgs> DocumentCreated;
        public event EventHandler<DocumentChangedEventArgs> DocumentChanged;
        public event EventHandler<DocumentClosedEventArgs> DocumentClosed;

        /// <summary>Host side: a document of the session was closed.</summary>
        internal void RaiseDocumentClosed(int documentId) => DocumentClosed?.Invoke(this, new DocumentClosedEventArgs(documentId));

        /// <summary>Host side: a document was opened (or created) in the session.</summary>
        internal void RaiseDocumentOpened(Document document, bool created)
        {
            if (created) DocumentCreated?.Invoke(this, new DocumentCreatedEventArgs(document));
            else DocumentOpened?.Invoke(this, new DocumentOpenedEventArgs(document));
        }

        /// <summary>Host side: a transaction was committed; the deleted and changed elements are worked out for the handlers.</summary>
        internal void RaiseDocumentChanged(Document document, Func<List<ElementId>> deleted, Func<List<ElementId>> modified)
        {
            if (DocumentChanged != null) DocumentChanged.Invoke(this, new DocumentChangedEventArgs(document, deleted(), modified()));
        }
    }
}

namespace Autodesk.Revit.DB.Events
{
    public class RevitAPIEventArgs : EventArgs { }

    public class DocumentOpenedEventArgs : RevitAPIEventArgs
    {
        public DocumentOpenedEventArgs(Document document) { Document = document; }
        public Document Document { get; }
    }

    public class DocumentCreatedEventArgs : RevitAPIEventArgs
    {
        public DocumentCreatedEventArgs(Document document) { Document = document; }
        public Document Document { get; }
    }

    public class DocumentClosedEventArgs : RevitAPIEventArgs
    {
        public DocumentClosedEventArgs(int documentId) { DocumentId = documentId; }
        public int DocumentId { get; }
    }

    public class DocumentChangedEventArgs : RevitAPIEventArgs
    {
        public DocumentChangedEventArgs(Document document, ICollection<ElementId> deleted, ICollection<ElementId> modified) { document0 = document; this.deleted = deleted; this.modified = modified; }
        private readonly Document document0;
        private readonly ICollection<ElementId> deleted;
        private readonly ICollection<ElementId> modified;
        public Document GetDocument() => document0;
        public ICollection<ElementId> GetDeletedElementIds() => deleted;
        public ICollection<ElementId> GetModifiedElementIds() => modified;
    }
}

namespace Autodesk.Revit.UI.Events
{
    public class IdlingEventArgs : EventArgs
    {
        public void SetRaiseWithoutDelay() { }
    }

    public class DockableFrameVisibilityChangedEventArgs : EventArgs
    {
        public DockableFrameVisibilityChangedEventArgs(DockablePaneId paneId, bool shown) { PaneId = paneId; DockableFrameShown = shown; }
        public DockablePaneId PaneId { get; }
        public bool DockableFrameShown { get; }
    }
}

namespace Autodesk.Revit.UI
{
    public enum TaskDialogResult { None = 0, Ok = 1, Cancel = 2, Retry = 4, Yes = 6, No = 7, Close = 8, CommandLink1 = 1001, CommandLink2 = 1002, CommandLink3 = 1003, CommandLink4 = 1004 }

    [Flags]
    public enum TaskDialogCommonButtons { None = 0, Ok = 1, Yes = 2, No = 4, Cancel = 8, Retry = 16, Close = 32 }

    /// <summary>
    /// Task dialogs are written to the console; the stand-in user closes them at once, or, when the
    /// dialog asks, presses Enter on its default button.
    /// </summary>
    public class TaskDialog
    {
        public TaskDialog(string title) { Title = title; }
        public string Title { get; set; }
        public string MainInstruction { get; set; }
        public string MainContent { get; set; }
        public TaskDialogCommonButtons CommonButtons { get; set; }
        public TaskDialogResult DefaultButton { get; set; }

        public static TaskDialogResult Show(string title, string mainInstruction)
        {
            Console.WriteLine($"[TaskDialog] {title}: {mainInstruction}");
            return TaskDialogResult.Close;
        }

        /// <summary>A dialog with common buttons: the stand-in user closes it.</summary>
        public static TaskDialogResult Show(string title, string mainInstruction, TaskDialogCommonButtons buttons) => Show(title, mainInstruction);

        /// <summary>A dialog with common buttons and a default one: the stand-in user presses Enter on the default.</summary>
        public static TaskDialogResult Show(string title, string mainInstruction, TaskDialogCommonButtons buttons, TaskDialogResult defaultButton)
        {
            Show(title, mainInstruction);
            return defaultButton;
        }

        public TaskDialogResult Show()
        {
            TaskDialogResult closed = Show(Title, string.IsNullOrEmpty(MainContent) ? MainInstruction : MainInstruction + Environment.NewLine + MainContent);
            return DefaultButton != TaskDialogResult.None ? DefaultButton : closed;
        }
    }

    public enum ExternalEventRequest { Accepted = 0, Pending = 1, Denied = 2, TimedOut = 3 }

    public interface IExternalEventHandler
    {
        void Execute(UIApplication app);
        string GetName();
    }

    /// <summary>A request the add-in raises from outside an API context; the host runs its handler on the next idle.</summary>
    public class ExternalEvent : IDisposable
    {
        private readonly IExternalEventHandler handler;
        private bool pending;

        private ExternalEvent(IExternalEventHandler handler) { this.handler = handler; }

        public static ExternalEvent Create(IExternalEventHandler handler)
        {
            var externalEvent = new ExternalEvent(handler);
            UIApplication.Events.Add(externalEvent);
            return externalEvent;
        }

        public bool IsPending => pending;

        public ExternalEventRequest Raise()
        {
            if (pending) return ExternalEventRequest.Pending;
            pending = true;
            return ExternalEventRequest.Accepted;
        }

        internal void Run(UIApplication application)
        {
            if (!pending) return;
            pending = false;
            handler.Execute(application);
        }

        public void Dispose() => UIApplication.Events.Remove(this);
    }

    /// <summary>What the host keeps per session: the Idling handlers, the active document and the panes.</summary>
    internal partial class SessionState
    {
        public EventHandler<IdlingEventArgs> Idling;
        public EventHandler<DockableFrameVisibilityChangedEventArgs> VisibilityChanged;
        public UIDocument ActiveDocument;
        public readonly Dictionary<Guid, DockablePane> Panes = new Dictionary<Guid, DockablePane>();
    }

    public partial class UIApplication
    {
        internal static readonly List<ExternalEvent> Events = new List<ExternalEvent>();

        private readonly SessionState ownState = new SessionState();

        /// <summary>Every UIApplication over the same application sees one session.</summary>
        internal SessionState State => Application?.UiState ?? ownState;

        public event EventHandler<IdlingEventArgs> Idling
        {
            add => State.Idling += value;
            remove => State.Idling -= value;
        }

        public IntPtr MainWindowHandle => IntPtr.Zero;

        internal Dictionary<Guid, DockablePane> Panes => State.Panes;

        public event EventHandler<DockableFrameVisibilityChangedEventArgs> DockableFrameVisibilityChanged
        {
            add => State.VisibilityChanged += value;
            remove => State.VisibilityChanged -= value;
        }

        internal void RaiseVisibilityChanged(DockablePane pane) => State.VisibilityChanged?.Invoke(this, new DockableFrameVisibilityChangedEventArgs(pane.Id, pane.IsShown()));

        public DockablePane GetDockablePane(DockablePaneId id) =>
            id != null && Panes.TryGetValue(id.Guid, out DockablePane pane) ? pane : throw new Autodesk.Revit.Exceptions.InvalidOperationException("The dockable pane is not registered.");

        /// <summary>
        /// Host side: the host has nothing to do. Raised external events run first, then the
        /// Idling handlers (each sees this UI application as sender).
        /// </summary>
        public void RaiseIdling()
        {
            UIDocument.ApplyRequestedViewChanges();
            foreach (ExternalEvent externalEvent in Events.ToList()) externalEvent.Run(this);
            State.Idling?.Invoke(this, new IdlingEventArgs());
        }

        /// <summary>Host side: opens a document and makes it the active one.</summary>
        public UIDocument OpenDocument(Document document, bool created = false)
        {
            ActiveUIDocument = new UIDocument(document);
            Application.RaiseDocumentOpened(document, created);
            return ActiveUIDocument;
        }
    }

    public partial class UIControlledApplication
    {
        private UIApplication session;

        /// <summary>The host's running UI application behind this start-up object.</summary>
        internal UIApplication Session => session ?? (session = new UIApplication(ControlledApplication as Autodesk.Revit.ApplicationServices.Application ?? new Autodesk.Revit.ApplicationServices.Application()));

        /// <summary>The session of the last add-in start-up, which the host's internal services act on.</summary>
        internal static UIControlledApplication Current { get; private set; }

        partial void Started() { Current = this; }

        public event EventHandler<IdlingEventArgs> Idling
        {
            add => Session.Idling += value;
            remove => Session.Idling -= value;
        }

        public event EventHandler<DockableFrameVisibilityChangedEventArgs> DockableFrameVisibilityChanged
        {
            add => Session.DockableFrameVisibilityChanged += value;
            remove => Session.DockableFrameVisibilityChanged -= value;
        }

        public IntPtr MainWindowHandle => IntPtr.Zero;

        /// <summary>The applications the host started from its manifests.</summary>
        public IList<IExternalApplication> LoadedApplications { get; } = new List<IExternalApplication>();

        public void RegisterDockablePane(DockablePaneId id, string title, IDockablePaneProvider provider)
        {
            if (Session.Panes.ContainsKey(id.Guid)) throw new Autodesk.Revit.Exceptions.ArgumentException("A dockable pane with this id is already registered.");
            var data = new DockablePaneProviderData();
            provider.SetupDockablePane(data);
            Session.Panes[id.Guid] = new DockablePane(id, title, data, Session);
        }

        public DockablePane GetDockablePane(DockablePaneId id) => Session.GetDockablePane(id);

        /// <summary>Host side: the UI application the host runs for this add-in.</summary>
        public UIApplication GetUIApplication() => Session;
    }

    public class DockablePaneId
    {
        public DockablePaneId(Guid guid) { Guid = guid; }
        public Guid Guid { get; }
    }

    public enum DockPosition { Top = 56420, Left = 59420, Right = 59422, Bottom = 59423, Tabbed = 59424, Floating = 59425 }

    public class DockablePaneState
    {
        public DockPosition DockPosition { get; set; } = DockPosition.Tabbed;
        public DockablePaneId TabBehind { get; set; }
        public int MinimumWidth { get; set; }
        public int MinimumHeight { get; set; }
    }

    public enum EditorInteractionType { Dismiss = 0, KeepAlive = 1 }

    public class EditorInteraction
    {
        public EditorInteraction() { }
        public EditorInteraction(EditorInteractionType type) { InteractionType = type; }
        public EditorInteractionType InteractionType { get; set; }
    }

    public class DockablePaneProviderData
    {
        // The page is kept as an object so that the stand-in loads without the WPF assemblies.
        private object element;
        public System.Windows.FrameworkElement FrameworkElement { get => (System.Windows.FrameworkElement)element; set => element = value; }
        public object Content => element;
        public DockablePaneState InitialState { get; set; } = new DockablePaneState();
        public EditorInteraction EditorInteraction { get; set; } = new EditorInteraction();
        public bool VisibleByDefault { get; set; } = true;
    }

    public interface IDockablePaneProvider
    {
        void SetupDockablePane(DockablePaneProviderData data);
    }

    public static class DockablePanes
    {
        public static class BuiltInDockablePanes
        {
            public static DockablePaneId ProjectBrowser { get; } = new DockablePaneId(new Guid("b5e2ff2a-5f7c-4a51-9b1d-8f0e6a1c2d01"));
            public static DockablePaneId PropertiesPalette { get; } = new DockablePaneId(new Guid("b5e2ff2a-5f7c-4a51-9b1d-8f0e6a1c2d02"));
        }
    }

    /// <summary>A registered pane: shown or hidden by the add-in and the user.</summary>
    public class DockablePane
    {
        private readonly UIApplication session;
        private bool shown;

        internal DockablePane(DockablePaneId id, string title, DockablePaneProviderData data, UIApplication session)
        {
            Id = id;
            Title = title;
            Data = data;
            this.session = session;
            shown = data.VisibleByDefault;
        }

        public DockablePaneId Id { get; }
        public string Title { get; }
        public DockablePaneProviderData Data { get; }
        public bool IsShown() => shown;
        public string GetTitle() => Title;
        public void Show() => SetShown(true);
        public void Hide() => SetShown(false);

        private void SetShown(bool value)
        {
            if (shown == value) return;
            shown = value;
            session.RaiseVisibilityChanged(this);
        }
    }
}
