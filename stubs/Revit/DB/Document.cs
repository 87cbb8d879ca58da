// Stand-in for the host's document (Autodesk.Revit.DB): an in-memory set of elements with ids,
// transactions that mark the document modifiable, and a collector that filters the elements.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.DB
{
    public partial class Document : IDisposable
    {
        internal readonly Dictionary<long, Element> elements = new Dictionary<long, Element>();
        internal long nextId = 1000;
        internal int openTransactions;

        public Document(string title = "Project1", string pathName = "") { Title = title; PathName = pathName; }

        public string Title { get; set; }
        public string PathName { get; set; }
        public bool IsLinked { get; set; }
        public bool IsFamilyDocument { get; set; }
        public bool IsWorkshared { get; set; }
        public bool IsReadOnly { get; set; }
        public bool IsModifiable => openTransactions > 0;
        public bool IsModified { get; set; }
        public Settings Settings { get; } = new Settings();
        public List<Workset> Worksets { get; } = new List<Workset>();
        public WorksetTable GetWorksetTable() => new WorksetTable(this);
        public bool IsModelInCloud { get; set; }
        /// <summary>The project information element (number, name …) of the stand-in project.</summary>
        public ProjectInfo ProjectInformation { get; set; }
        private readonly Dictionary<ElementId, ElementId> defaultTypes = new Dictionary<ElementId, ElementId>();
        public ElementId GetDefaultFamilyTypeId(ElementId familyCategoryId) => defaultTypes.TryGetValue(familyCategoryId, out ElementId id) ? id : ElementId.InvalidElementId;
        public void SetDefaultFamilyTypeId(ElementId familyCategoryId, ElementId familyTypeId) => defaultTypes[familyCategoryId] = familyTypeId;
        public View ActiveView { get; set; }
        public Autodesk.Revit.ApplicationServices.Application Application { get; set; }

        /// <summary>Every element of the stand-in document, in id order.</summary>
        public IEnumerable<Element> Elements => elements.Values.OrderBy(e => e.Id.Value);

        /// <summary>Puts an element into the stand-in document and gives it the next free id.</summary>
        public T AddElement<T>(T element) where T : Element
        {
            element.Document = this;
            element.Id = new ElementId(nextId++);
            elements[element.Id.Value] = element;
            return element;
        }

        public Element GetElement(ElementId id) => id != null && elements.TryGetValue(id.Value, out var e) ? e : null;
        public Element GetElement(string uniqueId) => elements.Values.FirstOrDefault(e => e.UniqueId == uniqueId);
        public Element GetElement(Reference reference) => reference == null ? null : GetElement(reference.ElementId);

        public ICollection<ElementId> Delete(ElementId id) => Delete(new List<ElementId> { id });

        public ICollection<ElementId> Delete(ICollection<ElementId> ids)
        {
            if (!IsModifiable) throw new Autodesk.Revit.Exceptions.InvalidOperationException("The document is not modifiable: no transaction is open.");
            var deleted = new List<ElementId>();
            foreach (var id in ids)
                if (id != null && elements.Remove(id.Value)) deleted.Add(id);
            return deleted;
        }

        public void Regenerate() { }

        public bool Close(bool saveModified = false) { IsValidObject = false; return true; }

        /// <summary>False once the document is closed.</summary>
        public bool IsValidObject { get; private set; } = true;

        public void Dispose() { }
    }

    public partial class Reference
    {
        public Reference(Element element) { ElementId = element.Id; }
        public Reference(ElementId id) { ElementId = id; }
        public ElementId ElementId { get; }
        public ElementId LinkedElementId { get; set; } = ElementId.InvalidElementId;
        public XYZ GlobalPoint { get; set; }

        /// <summary>The stand-in's stable form: the element id, then ":0:RVTLINK:" and the linked element's id for a reference into a link.</summary>
        public string ConvertToStableRepresentation(Document document) => LinkedElementId == ElementId.InvalidElementId ? ElementId.Value.ToString() : ElementId.Value + ":0:RVTLINK:" + LinkedElementId.Value;

        public static Reference ParseFromStableRepresentation(Document document, string representation)
        {
            var parts = representation.Split(':');
            var reference = new Reference(new ElementId(long.Parse(parts[0])));
            if (parts.Length > 1) reference.LinkedElementId = new ElementId(long.Parse(parts[parts.Length - 1]));
            return reference;
        }
    }

    public enum TransactionStatus { Uninitialized = 0, Started = 1, RolledBack = 2, Committed = 3, Pending = 4, Error = 5, Proceed = 6 }

    /// <summary>How a transaction treats the warnings and errors of its changes.</summary>
    public partial class FailureHandlingOptions
    {
        public bool ClearAfterRollback { get; private set; }
        public bool ForcedModalHandling { get; private set; } = true;
        public FailureHandlingOptions SetClearAfterRollback(bool value) { ClearAfterRollback = value; return this; }
        public FailureHandlingOptions SetForcedModalHandling(bool value) { ForcedModalHandling = value; return this; }
    }

    public class Transaction : IDisposable
    {
        private readonly Document document;
        private TransactionStatus status = TransactionStatus.Uninitialized;
        private DocumentSnapshot snapshot;

        public Transaction(Document document) : this(document, string.Empty) { }
        public Transaction(Document document, string name) { this.document = document; Name = name; }

        public string Name { get; }

        private FailureHandlingOptions failureHandlingOptions = new FailureHandlingOptions();
        public FailureHandlingOptions GetFailureHandlingOptions() => failureHandlingOptions;
        public void SetFailureHandlingOptions(FailureHandlingOptions options) => failureHandlingOptions = options;

        public TransactionStatus Start()
        {
            if (status == TransactionStatus.Started) throw new Autodesk.Revit.Exceptions.InvalidOperationException("The transaction has already been started.");
            snapshot = new DocumentSnapshot(document);
            document.openTransactions++;
            return status = TransactionStatus.Started;
        }

        public TransactionStatus Start(string name) => Start();

        public TransactionStatus Commit()
        {
            if (status != TransactionStatus.Started) throw new Autodesk.Revit.Exceptions.InvalidOperationException("The transaction has not been started.");
            document.openTransactions--;
            document.IsModified = true;
            document.Application?.RaiseDocumentChanged(document, snapshot.Deleted, snapshot.Modified);
            return status = TransactionStatus.Committed;
        }

        public TransactionStatus RollBack()
        {
            if (status != TransactionStatus.Started) throw new Autodesk.Revit.Exceptions.InvalidOperationException("The transaction has not been started.");
            document.openTransactions--;
            snapshot.Restore();
            return status = TransactionStatus.RolledBack;
        }

        public TransactionStatus RollBack(FailureHandlingOptions options) { failureHandlingOptions = options; return RollBack(); }

        public TransactionStatus GetStatus() => status;
        public bool HasStarted() => status == TransactionStatus.Started;
        public bool HasEnded() => status == TransactionStatus.Committed || status == TransactionStatus.RolledBack;

        public void Dispose()
        {
            if (status == TransactionStatus.Started) RollBack();
        }
    }

    public abstract class ElementFilter
    {
        public abstract bool PassesElement(Element element);
        public bool PassesFilter(Element element) => PassesElement(element);
        public bool PassesFilter(Document document, ElementId id) { Element element = document.GetElement(id); return element != null && PassesElement(element); }
    }

    public class ElementCategoryFilter : ElementFilter
    {
        private readonly long category;
        private readonly bool inverted;
        public ElementCategoryFilter(BuiltInCategory category, bool inverted = false) { this.category = (long)category; this.inverted = inverted; }
        public ElementCategoryFilter(ElementId categoryId, bool inverted = false) { category = categoryId.Value; this.inverted = inverted; }
        public override bool PassesElement(Element element) => (element.Category != null && element.Category.Id.Value == category) != inverted;
    }

    public class ElementMulticategoryFilter : ElementFilter
    {
        private readonly HashSet<long> categories;
        private readonly bool inverted;
        public ElementMulticategoryFilter(ICollection<BuiltInCategory> categories, bool inverted = false) { this.categories = new HashSet<long>(categories.Select(c => (long)c)); this.inverted = inverted; }
        public ElementMulticategoryFilter(ICollection<ElementId> categoryIds, bool inverted = false) { categories = new HashSet<long>(categoryIds.Select(c => c.Value)); this.inverted = inverted; }
        public override bool PassesElement(Element element) => (element.Category != null && categories.Contains(element.Category.Id.Value)) != inverted;
    }

    public class ElementClassFilter : ElementFilter
    {
        private readonly Type type;
        private readonly bool inverted;
        public ElementClassFilter(Type type, bool inverted = false) { this.type = type; this.inverted = inverted; }
        public override bool PassesElement(Element element) => type.IsInstanceOfType(element) != inverted;
    }

    public class ElementIsElementTypeFilter : ElementFilter
    {
        private readonly bool inverted;
        public ElementIsElementTypeFilter(bool inverted = false) { this.inverted = inverted; }
        public override bool PassesElement(Element element) => (element is ElementType) != inverted;
    }

    public class LogicalOrFilter : ElementFilter
    {
        private readonly List<ElementFilter> filters;
        public LogicalOrFilter(ElementFilter a, ElementFilter b) { filters = new List<ElementFilter> { a, b }; }
        public LogicalOrFilter(IList<ElementFilter> filters) { this.filters = filters.ToList(); }
        public IList<ElementFilter> GetFilters() => filters;
        public override bool PassesElement(Element element) => filters.Any(f => f.PassesElement(element));
    }

    public class LogicalAndFilter : ElementFilter
    {
        private readonly List<ElementFilter> filters;
        public LogicalAndFilter(ElementFilter a, ElementFilter b) { filters = new List<ElementFilter> { a, b }; }
        public LogicalAndFilter(IList<ElementFilter> filters) { this.filters = filters.ToList(); }
        public IList<ElementFilter> GetFilters() => filters;
        public override bool PassesElement(Element element) => filters.All(f => f.PassesElement(element));
    }

    public class ElementIdSetFilter : ElementFilter
    {
        private readonly HashSet<long> ids;
        public ElementIdSetFilter(ICollection<ElementId> ids) { this.ids = new HashSet<long>(ids.Select(i => i.Value)); }
        public override bool PassesElement(Element element) => ids.Contains(element.Id.Value);
    }

    public class ExclusionFilter : ElementFilter
    {
        private readonly HashSet<long> ids;
        public ExclusionFilter(ICollection<ElementId> ids) { this.ids = new HashSet<long>(ids.Select(i => i.Value)); }
        public override bool PassesElement(Element element) => !ids.Contains(element.Id.Value);
    }

    /// <summary>Collects the stand-in document's elements (optionally those owned by or shown in one view) and narrows them with filters.</summary>
    public partial class FilteredElementCollector : IEnumerable<Element>
    {
        private IEnumerable<Element> items;

        public FilteredElementCollector(Document document) { items = document.Elements; }

        public FilteredElementCollector(Document document, ElementId viewId)
        {
            items = document.Elements.Where(e => !(e is ElementType) && (e.OwnerViewId == ElementId.InvalidElementId || e.OwnerViewId == viewId));
        }

        public FilteredElementCollector(Document document, ICollection<ElementId> elementIds)
        {
            var set = new HashSet<long>(elementIds.Select(i => i.Value));
            items = document.Elements.Where(e => set.Contains(e.Id.Value));
        }

        private FilteredElementCollector Narrow(Func<Element, bool> predicate) { items = items.Where(predicate).ToList(); return this; }

        public FilteredElementCollector OfClass(Type type) => Narrow(e => type.IsInstanceOfType(e));
        public FilteredElementCollector OfCategory(BuiltInCategory category) => Narrow(e => e.Category != null && e.Category.Id.Value == (long)category);
        public FilteredElementCollector OfCategoryId(ElementId categoryId) => Narrow(e => e.Category != null && e.Category.Id == categoryId);
        public FilteredElementCollector WhereElementIsNotElementType() => Narrow(e => !(e is ElementType));
        public FilteredElementCollector WhereElementIsElementType() => Narrow(e => e is ElementType);
        public FilteredElementCollector WherePasses(ElementFilter filter) => Narrow(filter.PassesElement);
        public FilteredElementCollector Excluding(ICollection<ElementId> ids) { var set = new HashSet<long>(ids.Select(i => i.Value)); return Narrow(e => !set.Contains(e.Id.Value)); }

        public FilteredElementCollector UnionWith(FilteredElementCollector other) { items = items.Union(other.items).OrderBy(e => e.Id.Value).ToList(); return this; }
        public FilteredElementCollector IntersectWith(FilteredElementCollector other) { items = items.Intersect(other.items).ToList(); return this; }

        public IList<Element> ToElements() => items.ToList();
        public ICollection<ElementId> ToElementIds() => items.Select(e => e.Id).ToList();
        public Element FirstElement() => items.FirstOrDefault();
        public ElementId FirstElementId() => items.FirstOrDefault()?.Id ?? ElementId.InvalidElementId;
        public int GetElementCount() => items.Count();

        public IEnumerator<Element> GetEnumerator() => items.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }
}
