// Stand-in for the host's selection API (Autodesk.Revit.UI.Selection): the elements selected in the
// active document and the user's picks. The console host has no mouse: the picks a user would make
// are queued by the host beforehand (HostPicks/HostPoints); with none queued the user cancels, and
// the pick throws OperationCanceledException as it does when the user presses Escape.
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;

namespace Autodesk.Revit.UI.Selection
{
    public enum ObjectType { Nothing = 0, Element = 1, PointOnElement = 2, Edge = 3, Face = 4, LinkedElement = 5, Subelement = 6 }

    public interface ISelectionFilter
    {
        bool AllowElement(Element elem);
        bool AllowReference(Reference reference, XYZ position);
    }

    public class Selection
    {
        private readonly Document document;
        private List<ElementId> selected = new List<ElementId>();

        internal Selection(Document document) { this.document = document; }

        /// <summary>Host side: the references the user will pick next, in order.</summary>
        public Queue<Reference> HostPicks { get; } = new Queue<Reference>();

        /// <summary>Host side: the points the user will pick next, in order.</summary>
        public Queue<XYZ> HostPoints { get; } = new Queue<XYZ>();

        public ICollection<ElementId> GetElementIds() => selected.ToList();

        public void SetElementIds(ICollection<ElementId> elementIds)
        {
            selected = elementIds?.ToList() ?? new List<ElementId>();
            UIApplication.RaiseSelectionChanged(document, selected);
        }

        private static Autodesk.Revit.Exceptions.OperationCanceledException Cancelled() => new Autodesk.Revit.Exceptions.OperationCanceledException("The user aborted the pick operation.");

        private bool Allowed(Reference reference, ISelectionFilter filter)
        {
            if (filter == null) return true;
            Element element = document?.GetElement(reference.ElementId);
            return (element == null || filter.AllowElement(element)) && filter.AllowReference(reference, reference.GlobalPoint);
        }

        public Reference PickObject(ObjectType objectType) => PickObject(objectType, null, null);
        public Reference PickObject(ObjectType objectType, string statusPrompt) => PickObject(objectType, null, statusPrompt);
        public Reference PickObject(ObjectType objectType, ISelectionFilter selectionFilter) => PickObject(objectType, selectionFilter, null);

        public Reference PickObject(ObjectType objectType, ISelectionFilter selectionFilter, string statusPrompt)
        {
            while (HostPicks.Count > 0)
            {
                Reference reference = HostPicks.Dequeue();
                if (Allowed(reference, selectionFilter)) return reference;
            }
            throw Cancelled();
        }

        public IList<Reference> PickObjects(ObjectType objectType) => PickObjects(objectType, null, null);
        public IList<Reference> PickObjects(ObjectType objectType, string statusPrompt) => PickObjects(objectType, null, statusPrompt);
        public IList<Reference> PickObjects(ObjectType objectType, ISelectionFilter selectionFilter) => PickObjects(objectType, selectionFilter, null);

        /// <summary>All queued picks the filter allows; the user finishes the pick with none queued only by cancelling.</summary>
        public IList<Reference> PickObjects(ObjectType objectType, ISelectionFilter selectionFilter, string statusPrompt)
        {
            if (HostPicks.Count == 0) throw Cancelled();
            var picked = new List<Reference>();
            while (HostPicks.Count > 0)
            {
                Reference reference = HostPicks.Dequeue();
                if (Allowed(reference, selectionFilter)) picked.Add(reference);
            }
            return picked;
        }

        public XYZ PickPoint() => PickPoint(null);

        public XYZ PickPoint(string statusPrompt) => HostPoints.Count > 0 ? HostPoints.Dequeue() : throw Cancelled();
    }
}

namespace Autodesk.Revit.UI
{
    public partial class UIDocument
    {
        // One selection per document, as in the host: every UIDocument of a document sees it.
        private static readonly System.Runtime.CompilerServices.ConditionalWeakTable<Document, Selection.Selection> selections = new System.Runtime.CompilerServices.ConditionalWeakTable<Document, Selection.Selection>();

        public Selection.Selection Selection => selections.GetValue(Document, document => new Selection.Selection(document));

        /// <summary>The document's active view; setting it makes the view active (its window opens).</summary>
        public View ActiveView { get => Document.ActiveView; set => Document.ActiveView = value; }

        /// <summary>Zooms to the elements: the console host only selects them.</summary>
        public void ShowElements(ICollection<ElementId> elementIds) => Selection.SetElementIds(elementIds);

        public void ShowElements(ElementId elementId) => ShowElements(new List<ElementId> { elementId });
    }
}
