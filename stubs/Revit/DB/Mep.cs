// Stand-in for the host's API: what the MEP commands call beside Spatial.cs: transaction groups,
// phases and phase filters, copying and moving elements, plan and 3-D view creation, the creation
// document (spaces, groups), family documents (connector elements, family types), ceilings and
// roofs, area/volume settings. Called members only, working on the in-memory document.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.DB
{
    /// <summary>Several transactions as one: committing keeps them, rolling back restores the document as it was at Start.</summary>
    public class TransactionGroup : IDisposable
    {
        private readonly Document document;
        private DocumentSnapshot snapshot;
        public TransactionGroup(Document document, string name = "") { this.document = document; Name = name; }
        public string Name { get; }
        public TransactionStatus Status { get; private set; } = TransactionStatus.Uninitialized;
        public TransactionStatus Start() { snapshot = new DocumentSnapshot(document); return Status = TransactionStatus.Started; }
        public TransactionStatus Commit() => Status = TransactionStatus.Committed;
        public TransactionStatus Assimilate() => Status = TransactionStatus.Committed;
        public TransactionStatus RollBack() { snapshot?.Restore(); return Status = TransactionStatus.RolledBack; }
        public bool HasStarted() => Status == TransactionStatus.Started;
        public TransactionStatus GetStatus() => Status;
        public void Dispose() { if (Status == TransactionStatus.Started) RollBack(); }
    }

    /// <summary>The phases of a document, in order.</summary>
    public class PhaseArray : IEnumerable<Phase>
    {
        private readonly List<Phase> items;
        public PhaseArray(IEnumerable<Phase> phases) { items = phases.ToList(); }
        public int Size => items.Count;
        public bool IsEmpty => items.Count == 0;
        public Phase this[int index] => items[index];
        public IEnumerator<Phase> GetEnumerator() => items.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public enum ElementOnPhaseStatus { None = 0, Past = 1, Existing = 2, Demolished = 3, New = 4, Temporary = 5, Future = 6 }

    public enum PhaseStatusPresentation { DontShow = 0, ShowByCategory = 1, ShowOverriden = 2 }

    /// <summary>How a view shows elements of each phase status.</summary>
    public class PhaseFilter : Element
    {
        private readonly Dictionary<ElementOnPhaseStatus, PhaseStatusPresentation> presentation = new Dictionary<ElementOnPhaseStatus, PhaseStatusPresentation>();
        public PhaseFilter(Document document) : base(document) { }
        public static PhaseFilter Create(Document document, string name) => document.AddElement(new PhaseFilter(document) { Name = name });
        public void SetPhaseStatusPresentation(ElementOnPhaseStatus status, PhaseStatusPresentation value) => presentation[status] = value;
        public PhaseStatusPresentation GetPhaseStatusPresentation(ElementOnPhaseStatus status) => presentation.TryGetValue(status, out var p) ? p : PhaseStatusPresentation.ShowByCategory;
    }

    public enum ElementTypeGroup { ViewTypeFloorPlan = 0, ViewTypeCeilingPlan = 1, ViewType3D = 2, ViewTypeSection = 3, GridType = 4 }

    public class CopyPasteOptions { }

    public static partial class ElementTransformUtils
    {
        /// <summary>Copies elements into another view's document (here: the same or another stand-in document), moved by the transform; the copies' ids in order.</summary>
        public static ICollection<ElementId> CopyElements(View sourceView, ICollection<ElementId> elementsToCopy, View destinationView, Transform additionalTransform, CopyPasteOptions options)
        {
            var target = destinationView.Document;
            var copies = new List<ElementId>();
            foreach (var id in elementsToCopy)
            {
                var source = sourceView.Document.GetElement(id);
                if (source == null) continue;
                var copy = (Element)Activator.CreateInstance(source.GetType(), target);
                copy.Name = source.Name; copy.Category = source.Category; copy.LevelId = source.LevelId;
                copy.Location = source.Location is LocationPoint lp ? new LocationPoint(additionalTransform == null ? lp.Point : additionalTransform.OfPoint(lp.Point)) : source.Location;
                copies.Add(target.AddElement(copy).Id);
            }
            return copies;
        }

        /// <summary>Moves a point-located element by the vector.</summary>
        public static void MoveElement(Document document, ElementId elementId, XYZ translation)
        {
            var element = document.GetElement(elementId);
            if (element?.Location is LocationPoint lp) lp.Point = lp.Point + translation;
        }
    }

    /// <summary>The document's area and volume computation settings.</summary>
    public class AreaVolumeSettings
    {
        private static readonly System.Runtime.CompilerServices.ConditionalWeakTable<Document, AreaVolumeSettings> settings = new System.Runtime.CompilerServices.ConditionalWeakTable<Document, AreaVolumeSettings>();
        public bool ComputeVolumes { get; set; }
        public static AreaVolumeSettings GetAreaVolumeSettings(Document document) => settings.GetValue(document, d => new AreaVolumeSettings());
    }

    public enum LinkedFileStatus { Invalid = 0, NotFound = 1, Unloaded = 2, Loaded = 3, InClosedWorkset = 4, LocallyUnloaded = 5, Imported = 6 }

    public enum ConnectorType { Invalid = 0, End = 1, Curve = 2, Physical = 3, Reference = 4, Logical = 5, NodeReference = 6, MasterSurface = 7 }

    /// <summary>The MEP side of a connector: whether it is the primary one of its family.</summary>
    public class MEPConnectorInfo
    {
        public bool IsPrimary { get; set; }
        public bool IsSecondary { get; set; }
    }

    /// <summary>A rule of a routing preference group: the part it places.</summary>
    public class RoutingPreferenceRule
    {
        public RoutingPreferenceRule(ElementId partId) { MEPPartId = partId; }
        public ElementId MEPPartId { get; }
    }

    /// <summary>A connector drawn in a family document (its size and whether it is the primary one).</summary>
    public class ConnectorElement : Element
    {
        public ConnectorElement(Document document) : base(document) { }
        public bool IsPrimary { get; set; }
        public ConnectorProfileType Shape { get; set; } = ConnectorProfileType.Round;
        public double Width { get; set; }
        public double Height { get; set; }
        public double Radius { get; set; }
    }

    /// <summary>A type of a family document.</summary>
    public class FamilyType
    {
        public FamilyType(string name) { Name = name; }
        public string Name { get; }
    }

    /// <summary>The family types of a family document and the current one.</summary>
    public class FamilyManager
    {
        public List<FamilyType> TypeList { get; } = new List<FamilyType>();
        public IEnumerable Types => TypeList;
        public FamilyType CurrentType { get; set; }
    }

    public partial class Ceiling : HostObject
    {
        public Ceiling(Document document) : base(document) { }
    }

    public partial class CeilingType : HostObjAttributes
    {
        public CeilingType(Document document) : base(document) { }
    }

    public partial class RoofBase : HostObject
    {
        public RoofBase(Document document) : base(document) { }
    }

    /// <summary>The base of the host's objects; an object that can be changed says so in IsReadOnly.</summary>
    public abstract class APIObject
    {
        public bool IsReadOnly => ReadOnlyState();
        protected virtual bool ReadOnlyState() => false;
    }

    public partial class Document
    {
        /// <summary>The document's phases, in id order.</summary>
        public PhaseArray Phases => new PhaseArray(Elements.OfType<Phase>());

        private Creation.Document create;
        public Creation.Document Create => create ?? (create = new Creation.Document(this));

        /// <summary>The family document of a loadable family (kept with the family; null for an in-place family).</summary>
        public Document EditFamily(Family family) => family == null || family.IsInPlace ? null : family.FamilyDocument ?? (family.FamilyDocument = new Document(family.Name) { IsFamilyDocument = true });

        private FamilyManager familyManager;
        public FamilyManager FamilyManager => IsFamilyDocument ? familyManager ?? (familyManager = new FamilyManager()) : null;

        private readonly Dictionary<ElementTypeGroup, ElementId> defaultElementTypes = new Dictionary<ElementTypeGroup, ElementId>();
        /// <summary>The default type of a group: the one set, else the first view family type of the matching kind.</summary>
        public ElementId GetDefaultElementTypeId(ElementTypeGroup group)
        {
            if (defaultElementTypes.TryGetValue(group, out var id)) return id;
            var family = group == ElementTypeGroup.ViewType3D ? ViewFamily.ThreeDimensional : group == ElementTypeGroup.ViewTypeSection ? ViewFamily.Section : group == ElementTypeGroup.ViewTypeCeilingPlan ? ViewFamily.CeilingPlan : ViewFamily.FloorPlan;
            return Elements.OfType<ViewFamilyType>().FirstOrDefault(t => t.ViewFamily == family)?.Id ?? ElementId.InvalidElementId;
        }
        public void SetDefaultElementTypeId(ElementTypeGroup group, ElementId typeId) => defaultElementTypes[group] = typeId;
    }

    public partial class Parameter : APIObject
    {
        protected override bool ReadOnlyState() => IsReadOnly;
    }
}

namespace Autodesk.Revit.Creation
{
    using Autodesk.Revit.DB;

    /// <summary>Creates elements in a document.</summary>
    public partial class Document
    {
        private readonly Autodesk.Revit.DB.Document document;
        public Document(Autodesk.Revit.DB.Document document) { this.document = document; }

        /// <summary>A space at a point on a level, in a phase; it takes the boundary of the room or space that holds the point, when one does.</summary>
        public DB.Mechanical.Space NewSpace(Level level, Phase phase, UV point)
        {
            var space = document.AddElement(new DB.Mechanical.Space(document) { LevelId = level?.Id ?? ElementId.InvalidElementId });
            var at = new XYZ(point.U, point.V, level?.Elevation ?? 0.0);
            space.Location = new LocationPoint(at);
            // A new space has a name and comments, as every space does.
            space.AddParameter("Name", StorageType.String, "Space", BuiltInParameter.ROOM_NAME);
            space.AddParameter("Comments", StorageType.String, string.Empty, BuiltInParameter.ROOM_COMMENTS);
            return space;
        }

        /// <summary>A room at a point on a level.</summary>
        public DB.Architecture.Room NewRoom(Level level, UV point)
        {
            var room = document.AddElement(new DB.Architecture.Room(document) { LevelId = level?.Id ?? ElementId.InvalidElementId });
            room.Location = new LocationPoint(new XYZ(point.U, point.V, level?.Elevation ?? 0.0));
            return room;
        }

        /// <summary>A group of the elements.</summary>
        public Group NewGroup(ICollection<ElementId> elementIds)
        {
            var group = document.AddElement(new Group(document));
            foreach (var id in elementIds) group.AddMember(id);
            return group;
        }
    }
}
