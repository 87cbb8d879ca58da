// Stand-in for the host's API (Autodesk.Revit.DB): worksets of a document, the workset and
// visible-in-view filters, groups and assemblies.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.DB
{
    public enum WorksetKind { OtherWorkset = 0, UserWorkset = 1, FamilyWorkset = 2, StandardWorkset = 3, ViewWorkset = 4 }

    public class WorksetPreview
    {
        public string Name { get; set; }
    }

    public class Workset : WorksetPreview
    {
        public Workset(WorksetId id, string name, WorksetKind kind = WorksetKind.UserWorkset) { Id = id; Name = name; Kind = kind; }
        public WorksetId Id { get; }
        public WorksetKind Kind { get; }
        public bool IsOpen { get; set; } = true;
    }

    /// <summary>The worksets of a document by id.</summary>
    public partial class WorksetTable
    {
        private readonly Document document;
        internal WorksetTable(Document document) { this.document = document; }
        public Workset GetWorkset(WorksetId id) => document.Worksets.FirstOrDefault(w => w.Id == id);
    }

    /// <summary>The worksets of a document; the document keeps them in <see cref="Document.Worksets"/>.</summary>
    public partial class FilteredWorksetCollector : IEnumerable<Workset>
    {
        private IEnumerable<Workset> items;
        public FilteredWorksetCollector(Document document) { items = document.Worksets; }
        public FilteredWorksetCollector OfKind(WorksetKind kind) { items = items.Where(w => w.Kind == kind).ToList(); return this; }
        public IList<Workset> ToWorksets() => items.ToList();
        public IEnumerator<Workset> GetEnumerator() => items.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public class ElementWorksetFilter : ElementFilter
    {
        private readonly WorksetId worksetId;
        private readonly bool inverted;
        public ElementWorksetFilter(WorksetId worksetId, bool inverted = false) { this.worksetId = worksetId; this.inverted = inverted; }
        public override bool PassesElement(Element element) => (element.WorksetId == worksetId) != inverted;
    }

    /// <summary>Passes the elements that the view shows: model elements and the view's own elements.</summary>
    public class VisibleInViewFilter : ElementFilter
    {
        private readonly ElementId viewId;
        public VisibleInViewFilter(Document document, ElementId viewId) { this.viewId = viewId; }
        public override bool PassesElement(Element element) => !(element is ElementType) && (element.OwnerViewId == ElementId.InvalidElementId || element.OwnerViewId == viewId);
    }

    public class Group : Element
    {
        private readonly List<ElementId> members = new List<ElementId>();
        public Group(Document document) : base(document) { }
        public void AddMember(ElementId id) => members.Add(id);
        public IList<ElementId> GetMemberIds() => members.ToList();
        /// <summary>Deletes the group and gives back its members.</summary>
        public ICollection<ElementId> UngroupMembers() { var ids = members.ToList(); Document?.Delete(Id); return ids; }
    }

    public partial class AssemblyInstance : Element
    {
        private readonly List<ElementId> members = new List<ElementId>();
        public AssemblyInstance(Document document) : base(document) { }
        public void AddMember(ElementId id) => members.Add(id);
        public ICollection<ElementId> GetMemberIds() => members.ToList();
    }
}
