// Stand-in for the host's view windows (Autodesk.Revit.UI): the open view windows of a document, their
// zoom, and view changes. A requested view change is deferred as in the host: it takes effect when
// the running API call returns (the stand-in applies it when the host goes idle).
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;

namespace Autodesk.Revit.UI
{
    /// <summary>An open view window.</summary>
    public class UIView
    {
        private readonly Document document;

        internal UIView(Document document, ElementId viewId) { this.document = document; ViewId = viewId; }

        public ElementId ViewId { get; }

        /// <summary>The zoom of the window: the box it shows, the view's crop box after ZoomToFit.</summary>
        public BoundingBoxXYZ ZoomBox { get; private set; }

        /// <summary>Zooms by the factor about the middle of the shown box (below 1 shows more).</summary>
        public void Zoom(double factor)
        {
            if (ZoomBox == null || factor <= 0) return;
            XYZ middle = (ZoomBox.Min + ZoomBox.Max) / 2;
            ZoomBox = new BoundingBoxXYZ { Min = middle + (ZoomBox.Min - middle) / factor, Max = middle + (ZoomBox.Max - middle) / factor };
        }

        /// <summary>Where the window is on the screen; the console host places every view window at one size.</summary>
        public Rectangle GetWindowRectangle() => new Rectangle(0, 0, 1280, 720);

        public void ZoomToFit() => ZoomBox = (document.GetElement(ViewId) as View)?.CropBox;

        public void Close()
        {
            List<UIView> open = UIDocument.WindowsOf(document);
            if (open.Count <= 1) throw new Autodesk.Revit.Exceptions.InvalidOperationException("The last open view window cannot be closed.");
            open.Remove(this);
            if (document.ActiveView?.Id == ViewId) document.ActiveView = document.GetElement(open[0].ViewId) as View;
        }
    }

    public partial class UIDocument
    {
        private static readonly Dictionary<Document, List<UIView>> windows = new Dictionary<Document, List<UIView>>();
        private static readonly Dictionary<Document, View> requested = new Dictionary<Document, View>();

        /// <summary>The open windows of a document; the active view always has one.</summary>
        internal static List<UIView> WindowsOf(Document document)
        {
            if (!windows.TryGetValue(document, out List<UIView> open)) windows[document] = open = new List<UIView>();
            if (document.ActiveView != null && !open.Any(w => w.ViewId == document.ActiveView.Id)) open.Add(new UIView(document, document.ActiveView.Id));
            return open;
        }

        /// <summary>The active view when it is a graphical view (not a schedule).</summary>
        public View ActiveGraphicalView => Document.ActiveView is View view && view.ViewType != ViewType.Schedule ? view : null;

        public IList<UIView> GetOpenUIViews() => WindowsOf(Document).ToList();

        /// <summary>Asks for the view to become active; the change happens after the running API call returns.</summary>
        public void RequestViewChange(View view) => requested[Document] = view;

        /// <summary>Host side: the API call returned; the requested views open and become active.</summary>
        internal static void ApplyRequestedViewChanges()
        {
            foreach (var request in requested.ToList())
            {
                request.Key.ActiveView = request.Value;
                WindowsOf(request.Key);
            }
            requested.Clear();
        }
    }
}
