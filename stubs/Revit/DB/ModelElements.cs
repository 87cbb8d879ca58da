// Stand-in for the host's API (Autodesk.Revit.DB and its MEP/structure/analysis namespaces): the model
// element kinds, sheets and viewports, curtain grids, parameter groups and the B-rep builder that the
// host query/conversion library (001 RevitExtensions) names. Only the members its callers use; plain
// in-memory behaviour on the stand-in document.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.DB
{
    /// <summary>Parameter groups; the library also casts raw negative codes to it.</summary>
    public enum BuiltInParameterGroup
    {
        INVALID = -1,
        PG_DATA = -5000100, PG_IDENTITY_DATA = -5000103, PG_CONSTRAINTS = -5000119, PG_GEOMETRY = -5000120,
        PG_MATERIALS = -5000121, PG_GRAPHICS = -5000122, PG_TEXT = -5000123, PG_GENERAL = -5000125,
        PG_MECHANICAL = -5000126, PG_ELECTRICAL = -5000127, PG_PLUMBING = -5000128, PG_STRUCTURAL = -5000129,
        PG_PHASING = -5000131, PG_ANALYSIS_RESULTS = -5000133, PG_IFC = -5000140, PG_OTHER = -5000141
    }

    public enum ParameterType { Invalid = 0, Text, Integer, Number, Length, Area, Volume, Angle, URL, Material, YesNo, Currency }

    public enum CheckoutStatus { OwnedByCurrentUser = 0, OwnedByOtherUser = 1, NotOwned = 2 }

    public enum ViewportRotation { None = 0, Clockwise = 1, Counterclockwise = 2 }

    public class CategorySet : IEnumerable<Category>
    {
        private readonly List<Category> items = new List<Category>();
        public bool Insert(Category category) { if (items.Contains(category)) return false; items.Add(category); return true; }
        public bool Contains(Category category) => items.Contains(category);
        public int Size => items.Count;
        public bool IsEmpty => items.Count == 0;
        public IEnumerator<Category> GetEnumerator() => items.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }


    public class AreaScheme : Element
    {
        public AreaScheme(Document document) : base(document) { }
    }

    public class RoofType : HostObjAttributes
    {
        public RoofType(Document document) : base(document) { }
    }


    public class MullionType : FamilySymbol
    {
        public MullionType(Document document) : base(document) { }
    }

    public class Mullion : FamilyInstance
    {
        public Mullion(Document document) : base(document) { }
        public MullionType MullionType => Document?.GetElement(GetTypeId()) as MullionType;
        public Curve LocationCurve => (Location as LocationCurve)?.Curve;
    }

    /// <summary>A curtain grid: its panel cells, grid lines and mullions, kept by the stand-in document's builder.</summary>
    public partial class CurtainGrid
    {
        public List<CurtainCell> Cells { get; } = new List<CurtainCell>();
        public List<ElementId> PanelIds { get; } = new List<ElementId>();
        public List<ElementId> MullionIds { get; } = new List<ElementId>();
        public List<ElementId> UGridLineIds { get; } = new List<ElementId>();
        public List<ElementId> VGridLineIds { get; } = new List<ElementId>();
        public ICollection<CurtainCell> GetCurtainCells() => Cells;
        public ICollection<ElementId> GetPanelIds() => PanelIds;
        public ICollection<ElementId> GetMullionIds() => MullionIds;
        public ICollection<ElementId> GetUGridLineIds() => UGridLineIds;
        public ICollection<ElementId> GetVGridLineIds() => VGridLineIds;
    }

    public class CurtainCell
    {
        public CurveArrArray CurveLoops { get; set; } = new CurveArrArray();
        public CurveArrArray PlanarizedCurveLoops => CurveLoops;
    }

    public class CurtainSystem : CurtainSystemBase
    {
        public CurtainSystem(Document document) : base(document) { }
    }

    public abstract partial class CurveElement : Element
    {
        protected CurveElement(Document document) : base(document) { }
        public Curve GeometryCurve { get => (Location as LocationCurve)?.Curve; set => Location = new LocationCurve(value); }
        public SketchPlane SketchPlane { get; set; }
    }

    public class ModelCurve : CurveElement
    {
        public ModelCurve(Document document) : base(document) { }
    }

    public class DetailCurve : CurveElement
    {
        public DetailCurve(Document document) : base(document) { }
    }

    public class DetailLine : DetailCurve
    {
        public DetailLine(Document document) : base(document) { }
    }

    public class ParameterElement : Element
    {
        public ParameterElement(Document document) : base(document) { }
        public Definition Definition { get; set; }
        public Definition GetDefinition() => Definition;
    }

    public class SelectionFilterElement : Element
    {
        private readonly HashSet<ElementId> ids = new HashSet<ElementId>();
        public SelectionFilterElement(Document document) : base(document) { }
        public ICollection<ElementId> GetElementIds() => ids.ToList();
        public void SetElementIds(ICollection<ElementId> elementIds) { ids.Clear(); foreach (var id in elementIds) ids.Add(id); }
        public void AddSet(ICollection<ElementId> elementIds) { foreach (var id in elementIds) ids.Add(id); }
    }

    public partial class Grid : Element
    {
        public Grid(Document document) : base(document) { }
        public Curve Curve { get => (Location as LocationCurve)?.Curve; set => Location = new LocationCurve(value); }
    }

    public partial class MultiSegmentGrid : Element
    {
        private readonly List<ElementId> gridIds = new List<ElementId>();
        public MultiSegmentGrid(Document document) : base(document) { }
        public ISet<ElementId> GetGridIds() => new HashSet<ElementId>(gridIds);
        public void AddGrid(ElementId id) => gridIds.Add(id);
    }

    public partial class ViewSheet : View
    {
        public ViewSheet(Document document) : base(document) { }
        public string SheetNumber { get; set; } = string.Empty;
        public ISet<ElementId> GetAllViewports() => new HashSet<ElementId>(Document.Elements.OfType<Viewport>().Where(v => v.SheetId == Id).Select(v => v.Id));
        public ISet<ElementId> GetAllPlacedViews() => new HashSet<ElementId>(Document.Elements.OfType<Viewport>().Where(v => v.SheetId == Id).Select(v => v.ViewId));
    }

    public partial class Viewport : Element
    {
        public Viewport(Document document) : base(document) { }
        public ElementId SheetId { get; set; } = ElementId.InvalidElementId;
        public ElementId ViewId { get; set; } = ElementId.InvalidElementId;
        public ViewportRotation Rotation { get; set; }
        public XYZ Center { get; set; } = XYZ.Zero;
        public XYZ GetBoxCenter() => Center;
        public void SetBoxCenter(XYZ center) => Center = center;
    }

    public class ViewOrientation3D
    {
        public ViewOrientation3D(XYZ eyePosition, XYZ upDirection, XYZ forwardDirection) { EyePosition = eyePosition; UpDirection = upDirection; ForwardDirection = forwardDirection; }
        public XYZ EyePosition { get; }
        public XYZ UpDirection { get; }
        public XYZ ForwardDirection { get; }
    }

    public partial class ElevationMarker : Element
    {
        public ElevationMarker(Document document) : base(document) { }
        public int MaximumViewCount => 4;
        public int CurrentViewCount => views.Count(v => v != null);
        private readonly ElementId[] views = new ElementId[4];
        public ElementId GetViewId(int index) => views[index] ?? ElementId.InvalidElementId;
        public bool HasViewAt(int index) => views[index] != null;
        internal void SetView(int index, ElementId id) => views[index] = id;
    }

    /// <summary>Closest points of two curves (Curve.ComputeClosestPoints).</summary>
    public class ClosestPointsPairBetweenTwoCurves
    {
        public XYZ XYZPointOnFirstCurve { get; set; }
        public XYZ XYZPointOnSecondCurve { get; set; }
        public double ParameterOnFirstCurve { get; set; }
        public double ParameterOnSecondCurve { get; set; }
        public double Distance { get; set; }
    }


    public enum BRepType { OpenShell = 0, Solid = 1, Void = 2 }

    public class BRepBuilderGeometryId
    {
        internal BRepBuilderGeometryId(int id) { Id = id; }
        internal int Id { get; }
        public static BRepBuilderGeometryId InvalidGeometryId() => new BRepBuilderGeometryId(-1);
    }

    /// <summary>A face's surface: a plane, or a NURBS surface whose face is kept as the polygon of its loops.</summary>
    public class BRepBuilderSurfaceGeometry
    {
        private BRepBuilderSurfaceGeometry() { }
        public Plane Plane { get; private set; }
        public static BRepBuilderSurfaceGeometry Create(Plane plane, BoundingBoxUV bounds) => new BRepBuilderSurfaceGeometry { Plane = plane };
        public static BRepBuilderSurfaceGeometry CreateNURBSSurface(int degreeU, int degreeV, IList<double> knotsU, IList<double> knotsV,
            IList<XYZ> controlPoints, IList<double> weights, bool bReverseOrientation, BoundingBoxUV surfaceEnvelope) => new BRepBuilderSurfaceGeometry();
    }

    public class BRepBuilderEdgeGeometry
    {
        private BRepBuilderEdgeGeometry(Curve curve) { Curve = curve; }
        public Curve Curve { get; }
        public static BRepBuilderEdgeGeometry Create(Curve curve) => new BRepBuilderEdgeGeometry(curve);
    }

    /// <summary>
    /// Builds a solid face by face: each finished face becomes a planar face over the end points of
    /// its first (outer) loop's edges; inner loops are kept only as edges. The result is available
    /// once Finish is called and at least one face was finished.
    /// </summary>
    public class BRepBuilder
    {
        private readonly List<object> items = new List<object>();
        private readonly Dictionary<int, List<int>> faceLoops = new Dictionary<int, List<int>>();
        private readonly Dictionary<int, List<Curve>> loopEdges = new Dictionary<int, List<Curve>>();
        private readonly List<PlanarFace> faces = new List<PlanarFace>();
        private bool finished;

        public BRepBuilder(BRepType type) { Type = type; }
        public BRepType Type { get; }

        private BRepBuilderGeometryId Add(object item) { items.Add(item); return new BRepBuilderGeometryId(items.Count - 1); }
        public BRepBuilderGeometryId AddFace(BRepBuilderSurfaceGeometry surface, bool bFaceIsReversed) { var id = Add(surface); faceLoops[id.Id] = new List<int>(); return id; }
        public BRepBuilderGeometryId AddLoop(BRepBuilderGeometryId faceId) { var id = Add(faceId); faceLoops[faceId.Id].Add(id.Id); loopEdges[id.Id] = new List<Curve>(); return id; }
        public BRepBuilderGeometryId AddEdge(BRepBuilderEdgeGeometry edge) => Add(edge);
        public BRepBuilderGeometryId AddCoEdge(BRepBuilderGeometryId loopId, BRepBuilderGeometryId edgeId, bool bCoEdgeIsReversed)
        {
            var curve = ((BRepBuilderEdgeGeometry)items[edgeId.Id]).Curve;
            loopEdges[loopId.Id].Add(bCoEdgeIsReversed ? curve.CreateReversed() : curve);
            return Add(edgeId);
        }
        public void FinishLoop(BRepBuilderGeometryId loopId) { }
        public void FinishFace(BRepBuilderGeometryId faceId)
        {
            var loops = faceLoops[faceId.Id];
            if (loops.Count == 0) return;
            var corners = loopEdges[loops[0]].Select(c => c.GetEndPoint(0)).ToList();
            if (corners.Count >= 3) faces.Add(new PlanarFace(corners));
        }
        public BRepBuilderOutcome Finish() { finished = true; return faces.Count > 0 ? BRepBuilderOutcome.Success : BRepBuilderOutcome.Failure; }
        public bool IsResultAvailable() => finished && faces.Count > 0;
        public Solid GetResult() => IsResultAvailable() ? new Solid(faces) : throw new Autodesk.Revit.Exceptions.InvalidOperationException("No result is available.");
    }

    public enum BRepBuilderOutcome { Failure = 0, Success = 1 }
}

namespace Autodesk.Revit.DB.Structure
{
    public class RebarBarType : ElementType
    {
        public RebarBarType(Document document) : base(document) { }
        public double BarModelDiameter { get; set; }
        public double BarNominalDiameter { get; set; }
    }

    public partial class Rebar : Element
    {
        public Rebar(Document document) : base(document) { }
        public IList<Curve> Curves { get; set; } = new List<Curve>();
        public int NumberOfBarPositions { get; set; } = 1;
        public IList<Curve> GetCenterlineCurves(bool adjustForSelfIntersection, bool suppressHooks, bool suppressBendRadius, MultiplanarOption multiplanarOption, int barPositionIndex) => Curves;
    }

    public enum MultiplanarOption { IncludeOnlyPlanarCurves = 0, IncludeAllMultiplanarCurves = 1 }

    public partial class Truss : Element
    {
        public Truss(Document document) : base(document) { }
    }
}

namespace Autodesk.Revit.DB.Structure.StructuralSections
{
    public enum StructuralSectionShape
    {
        NotDefined = -1, ISectionParameterized = 1, ISectionGeneral = 2, LAngle = 3, CSection = 4, TSection = 5,
        RectangleParameterized = 6, RectangularBar = 7, RoundBar = 8, RectangleHSS = 9, PipeStandard = 10, RoundHSS = 11, ZSection = 12
    }
}

namespace Autodesk.Revit.DB
{
    /// <summary>Stand-in of the host's MEP segment (base of PipeSegment): its material.</summary>
    public class Segment : Element
    {
        public Segment(Document document) : base(document) { }
        public ElementId MaterialId { get; set; } = ElementId.InvalidElementId;
    }
}

namespace Autodesk.Revit.DB.Plumbing
{
    public partial class PipeSegment : Segment
    {
        public PipeSegment(Document document) : base(document) { }
        public ElementId ScheduleTypeId { get; set; } = ElementId.InvalidElementId;
        public double Roughness { get; set; }
    }
}

namespace Autodesk.Revit.DB.Electrical
{
    public partial class CableTrayType : MEPCurveType
    {
        public CableTrayType(Document document) : base(document) { }
    }

    public partial class CableTray : MEPCurve
    {
        public CableTray(Document document) : base(document) { }
    }

    public class ElectricalSystem : MEPSystem
    {
        public ElectricalSystem(Document document) : base(document) { }
        /// <summary>A circuit run over several networks of wires.</summary>
        public bool IsMultipleNetwork { get; set; }
    }

    /// <summary>The MEP side of an electrical equipment instance.</summary>
    public class ElectricalEquipment : MEPModel
    {
        public ElectricalEquipment(Element owner) : base(owner) { }
    }
}

namespace Autodesk.Revit.DB.Analysis
{
    public partial class EnergyAnalysisOpening : Element
    {
        public EnergyAnalysisOpening(Document document) : base(document) { }
    }

    public partial class EnergyAnalysisSpace : Element
    {
        public EnergyAnalysisSpace(Document document) : base(document) { }
    }

    public partial class EnergyAnalysisDetailModel : Element
    {
        public EnergyAnalysisDetailModel(Document document) : base(document) { }
    }

    public class HVACLoadType : Element
    {
        public HVACLoadType(Document document) : base(document) { }
    }
}

namespace Autodesk.Revit.DB.Architecture
{
    /// <summary>A railing and the ids of its hand rails (as the stand-in document's builder gives them).</summary>
    public class Railing : Element
    {
        public Railing(Document document) : base(document) { }
        public List<ElementId> HandRailIds { get; } = new List<ElementId>();
        public IList<ElementId> GetHandRails() => HandRailIds;
    }
}
