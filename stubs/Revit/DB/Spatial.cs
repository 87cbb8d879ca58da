// Stand-in for the host's API: rooms, MEP spaces and their boundaries, MEP curves (ducts, pipes)
// with their connectors, systems and insulation, phases. Called members only; a room or space
// holds the boundary loops that the stand-in document's builder gives it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.DB
{
    public enum SpatialElementBoundaryLocation { Finish = 0, Center = 1, CoreBoundary = 2, CoreCenter = 3 }

    public class SpatialElementBoundaryOptions
    {
        public SpatialElementBoundaryLocation SpatialElementBoundaryLocation { get; set; } = SpatialElementBoundaryLocation.Finish;
        public bool StoreFreeBoundaryFaces { get; set; }
    }

    public class BoundarySegment
    {
        private readonly Curve curve;
        public BoundarySegment(Curve curve, ElementId elementId = null) { this.curve = curve; ElementId = elementId ?? ElementId.InvalidElementId; }
        public ElementId ElementId { get; }
        public Curve GetCurve() => curve;
    }

    /// <summary>A room, area or space: number, level, boundary loops (outer first) and a height above its level.</summary>
    public partial class SpatialElement : Element
    {
        public SpatialElement(Document document) : base(document) { }
        public string Number { get; set; } = string.Empty;
        public double UnboundedHeight { get; set; } = 10.0;
        public Level Level => Document?.GetElement(LevelId) as Level;
        public double Area => Math.Abs(Boundary.FirstOrDefault() is IList<BoundarySegment> outer ? SignedArea(outer) : 0.0) - Boundary.Skip(1).Sum(l => Math.Abs(SignedArea(l)));
        public double Volume => Area * UnboundedHeight;
        public List<IList<BoundarySegment>> Boundary { get; } = new List<IList<BoundarySegment>>();

        public IList<IList<BoundarySegment>> GetBoundarySegments(SpatialElementBoundaryOptions options) => Boundary.ToList();

        /// <summary>Inside the outer loop and outside the others (in plan), between the level and the height above it.</summary>
        protected bool Contains(XYZ point)
        {
            if (point == null || Boundary.Count == 0) return false;
            double bottom = Level?.Elevation ?? 0.0;
            if (point.Z < bottom - 1e-9 || point.Z > bottom + UnboundedHeight + 1e-9) return false;
            return Inside(Boundary[0], point) && !Boundary.Skip(1).Any(l => Inside(l, point));
        }

        private static List<XYZ> Corners(IList<BoundarySegment> loop) => loop.Select(s => s.GetCurve().GetEndPoint(0)).ToList();

        private static double SignedArea(IList<BoundarySegment> loop)
        {
            var p = Corners(loop);
            double a = 0;
            for (int i = 0; i < p.Count; i++) { XYZ u = p[i], v = p[(i + 1) % p.Count]; a += u.X * v.Y - v.X * u.Y; }
            return a / 2;
        }

        private static bool Inside(IList<BoundarySegment> loop, XYZ point)
        {
            var p = Corners(loop);
            bool inside = false;
            for (int i = 0, j = p.Count - 1; i < p.Count; j = i++)
                if ((p[i].Y > point.Y) != (p[j].Y > point.Y) && point.X < (p[j].X - p[i].X) * (point.Y - p[i].Y) / (p[j].Y - p[i].Y) + p[i].X)
                    inside = !inside;
            return inside;
        }
    }

    public class Phase : Element
    {
        public Phase(Document document) : base(document) { }
    }

    public enum Domain { DomainUndefined = 0, DomainHvac = 1, DomainElectrical = 2, DomainPiping = 3, DomainCableTrayConduit = 4 }

    public class Connector
    {
        public Connector(ConnectorManager manager, XYZ origin, Domain domain = Domain.DomainUndefined) { ConnectorManager = manager; Origin = origin; Domain = domain; CoordinateSystem = new Transform(Transform.Identity) { Origin = origin }; }
        public ConnectorManager ConnectorManager { get; }
        public Element Owner => ConnectorManager?.Owner;
        public XYZ Origin { get; set; }
        public Domain Domain { get; }
        public int Id { get; set; }
        /// <summary>The connectors this one is joined to.</summary>
        public ConnectorSet AllRefs { get; } = new ConnectorSet();
        public bool IsConnected => AllRefs.Size > 0;
        public ConnectorProfileType Shape { get; set; } = ConnectorProfileType.Round;
        public double Width { get; set; }
        public double Height { get; set; }
        public double Radius { get; set; }
        public double Flow { get; set; }
        /// <summary>The flow assigned to the connector (read in internal units).</summary>
        public double AssignedFlow { get; set; }
        public ConnectorType ConnectorType { get; set; } = ConnectorType.End;
        /// <summary>The connector's frame: origin at the connector, Z along its direction.</summary>
        public Transform CoordinateSystem { get; set; }
        public MEPConnectorInfo Info { get; set; } = new MEPConnectorInfo();
        public MEPConnectorInfo GetMEPConnectorInfo() => Info;
        public bool IsConnectedTo(Connector other) => other != null && AllRefs.Contains(other);
        public void ConnectTo(Connector other)
        {
            if (other == null || AllRefs.Contains(other)) return;
            AllRefs.Insert(other);
            other.AllRefs.Insert(this);
        }
        public void DisconnectFrom(Connector other) { AllRefs.Erase(other); other?.AllRefs.Erase(this); }
        /// <summary>The system the connector belongs to (set by the stand-in builder).</summary>
        public MEPSystem MEPSystem { get; set; }
    }

    public class ConnectorSet : IEnumerable<Connector>
    {
        private readonly List<Connector> items = new List<Connector>();
        public int Size => items.Count;
        public bool IsEmpty => items.Count == 0;
        public void Insert(Connector connector) { if (!items.Contains(connector)) items.Add(connector); }
        public void Erase(Connector connector) => items.Remove(connector);
        public bool Contains(Connector connector) => items.Contains(connector);
        public IEnumerator<Connector> GetEnumerator() => items.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public class ConnectorManager
    {
        public ConnectorManager(Element owner) { Owner = owner; }
        public Element Owner { get; }
        public ConnectorSet Connectors { get; } = new ConnectorSet();
    }

    public class MEPModel
    {
        public MEPModel(Element owner) { ConnectorManager = new ConnectorManager(owner); }
        public ConnectorManager ConnectorManager { get; }
    }

    public enum ConnectorProfileType { Invalid = -1, Round = 0, Rectangular = 1, Oval = 2 }

    public partial class MEPSystem : Element
    {
        public MEPSystem(Document document) : base(document) { }
        /// <summary>The system's sections, in order.</summary>
        public List<Mechanical.MEPSection> Sections { get; } = new List<Mechanical.MEPSection>();
        public int SectionsCount => Sections.Count;
        public Mechanical.MEPSection GetSectionByIndex(int index) { Sections[index].Owner = this; return Sections[index]; }
    }

    /// <summary>A duct or pipe: a curve between two connectors, with its size and reference level.</summary>
    public class MEPCurve : Element
    {
        public MEPCurve(Document document) : base(document) { ConnectorManager = new ConnectorManager(this); }
        public ConnectorManager ConnectorManager { get; }
        public MEPSystem MEPSystem { get; set; }
        public double Diameter { get; set; }
        public double Width { get; set; }
        public double Height { get; set; }
        public Level ReferenceLevel
        {
            get => Document?.GetElement(LevelId) as Level;
            set => LevelId = value?.Id ?? ElementId.InvalidElementId;
        }
    }

    public partial class MEPCurveType : ElementType
    {
        public MEPCurveType(Document document) : base(document) { }
        /// <summary>The routing rules of the type (pipe types: segments and fittings by group).</summary>
        public RoutingPreferenceManager RoutingPreferenceManager { get; } = new RoutingPreferenceManager();
        /// <summary>The profile of the type's curves (ducts: round, rectangular or oval; pipes: round).</summary>
        public ConnectorProfileType Shape { get; set; } = ConnectorProfileType.Round;
    }

    /// <summary>Insulation or lining on a host duct or pipe.</summary>
    public partial class InsulationLiningBase : Element
    {
        public InsulationLiningBase(Document document) : base(document) { }
        public ElementId HostElementId { get; set; } = ElementId.InvalidElementId;
        public double Thickness { get; set; }
    }
}

namespace Autodesk.Revit.DB.Architecture
{
    public class Room : SpatialElement
    {
        public Room(Document document) : base(document) { }
        public bool IsPointInRoom(XYZ point) => Contains(point);
    }
}

namespace Autodesk.Revit.DB.Mechanical
{
    public partial class Space : SpatialElement
    {
        public Space(Document document) : base(document) { }
        /// <summary>The height of the space's base above its level.</summary>
        public double BaseOffset { get; set; }
        public bool IsPointInSpace(XYZ point) => Contains(point);
    }

    public partial class Duct : MEPCurve
    {
        public Duct(Document document) : base(document) { }
        public DuctType DuctType => Document?.GetElement(GetTypeId()) as DuctType;
    }

    public partial class DuctType : MEPCurveType
    {
        public DuctType(Document document) : base(document) { }
    }

    public partial class DuctInsulation : InsulationLiningBase
    {
        public DuctInsulation(Document document) : base(document) { }
    }

    public partial class MechanicalSystem : MEPSystem
    {
        public MechanicalSystem(Document document) : base(document) { }
    }
}

namespace Autodesk.Revit.DB.Plumbing
{
    public partial class Pipe : MEPCurve
    {
        public Pipe(Document document) : base(document) { }
        public PipeType PipeType => Document?.GetElement(GetTypeId()) as PipeType;
    }

    public partial class PipeType : MEPCurveType
    {
        public PipeType(Document document) : base(document) { }
    }

    public partial class PipeInsulation : InsulationLiningBase
    {
        public PipeInsulation(Document document) : base(document) { }
    }

    public partial class PipingSystem : MEPSystem
    {
        public PipingSystem(Document document) : base(document) { }
    }
}

namespace Autodesk.Revit.DB
{
    public enum RoutingPreferenceRuleGroupType { Undefined = -1, Segments = 0, Elbows = 1, Junctions = 2, Crosses = 3, Transitions = 4, Unions = 5, MechanicalJoints = 6, TransitionsRectangularToRound = 7, TransitionsRectangularToOval = 8, TransitionsOvalToRound = 9, Caps = 10 }

    /// <summary>The routing rules of a pipe type: per group, the part (segment or fitting) ids in order.</summary>
    public class RoutingPreferenceManager
    {
        private readonly Dictionary<RoutingPreferenceRuleGroupType, List<ElementId>> rules = new Dictionary<RoutingPreferenceRuleGroupType, List<ElementId>>();
        public void AddRule(RoutingPreferenceRuleGroupType group, ElementId partId)
        {
            if (!rules.TryGetValue(group, out var list)) rules[group] = list = new List<ElementId>();
            list.Add(partId);
        }
        public int GetNumberOfRules(RoutingPreferenceRuleGroupType group) => rules.TryGetValue(group, out var list) ? list.Count : 0;
        public RoutingPreferenceRule GetRule(RoutingPreferenceRuleGroupType group, int index) => rules.TryGetValue(group, out var list) && index >= 0 && index < list.Count ? new RoutingPreferenceRule(list[index]) : null;
    }
}

namespace Autodesk.Revit.DB
{
    public partial class Document
    {
        /// <summary>The room containing the point, of the phase when one is given (its phase parameter holds the phase id).</summary>
        public Architecture.Room GetRoomAtPoint(XYZ point, Phase phase) => Elements.OfType<Architecture.Room>().FirstOrDefault(r => InPhase(r, phase) && r.IsPointInRoom(point));

        /// <summary>The space containing the point, of the phase when one is given.</summary>
        public Mechanical.Space GetSpaceAtPoint(XYZ point, Phase phase) => Elements.OfType<Mechanical.Space>().FirstOrDefault(s => InPhase(s, phase) && s.IsPointInSpace(point));

        private static bool InPhase(SpatialElement element, Phase phase)
        {
            var parameter = phase == null ? null : element.get_Parameter((BuiltInParameter)(-1012113));
            return parameter == null || parameter.AsElementId() == phase.Id;
        }
    }
}
