// Stand-in for the host's API (Autodesk.Revit.DB and its structure/MEP/analysis namespaces): the
// members the host query and conversion library (001 RevitExtensions) calls on elements, family
// instances, views, curves and solids, and the utility classes it uses. Plain in-memory behaviour on
// the stand-in document; what the host computes from real geometry is kept as settable state here.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB.Structure;

namespace Autodesk.Revit.DB
{
    public partial class Element
    {
        /// <summary>The user holding the element in a workshared document; null when nobody does.</summary>
        public string CheckedOutBy { get; set; }
        private readonly Dictionary<ElementId, double> materialAreas = new Dictionary<ElementId, double>();
        private readonly Dictionary<ElementId, double> materialVolumes = new Dictionary<ElementId, double>();
        /// <summary>Material areas/volumes as the stand-in document's builder sets them.</summary>
        public void SetMaterialQuantity(ElementId materialId, double area, double volume) { materialAreas[materialId] = area; materialVolumes[materialId] = volume; }
        public ICollection<ElementId> GetMaterialIds(bool returnPaintMaterials) => materialAreas.Keys.ToList();
        public double GetMaterialArea(ElementId materialId, bool usePaintMaterial) => materialAreas.TryGetValue(materialId, out var a) ? a : 0.0;
        public double GetMaterialVolume(ElementId materialId) => materialVolumes.TryGetValue(materialId, out var v) ? v : 0.0;
        public ParameterSet ParametersMap => Parameters;
        public void ChangeTypeId(ElementId typeId) => TypeId = typeId;
        public ICollection<ElementId> GetGeneratingElementIds(GeometryObject geometryObject) => new List<ElementId> { Id };
        public GeometryObject GetGeometryObjectFromReference(Reference reference)
            => Geometry?.OfType<Solid>().SelectMany(s => s.Faces.Cast<Face>()).FirstOrDefault(f => ReferenceEquals(f.Reference, reference))
            ?? Geometry?.OfType<Solid>().SelectMany(s => s.Faces.Cast<Face>()).FirstOrDefault(f => f.Reference != null && f.Reference.ElementId == reference?.ElementId);
    }

    public partial class HostObject
    {
        /// <summary>The instances hosted by this element (doors, windows, openings, embedded walls).</summary>
        public IList<ElementId> FindInserts(bool addRectOpenings, bool includeShadows, bool includeEmbeddedWalls, bool includeSharedEmbeddedInserts)
            => Document.Elements.OfType<FamilyInstance>().Where(f => f.Host == this).Select(f => f.Id).ToList();
        public Structure.Analytical.AnalyticalModel AnalyticalModel { get; set; }
        public Structure.Analytical.AnalyticalModel GetAnalyticalModel() => AnalyticalModel;
    }

    public partial class HostObjAttributes
    {
        public CompoundStructure CompoundStructure { get; set; }
        public CompoundStructure GetCompoundStructure() => CompoundStructure;
    }

    public enum MaterialFunctionAssignment { None = 0, Structure = 1, Substrate = 2, Insulation = 3, Finish1 = 4, Finish2 = 5, Membrane = 100, StructuralDeck = 200 }

    public class CompoundStructureLayer
    {
        public CompoundStructureLayer(double width, MaterialFunctionAssignment function, ElementId materialId) { Width = width; Function = function; MaterialId = materialId; }
        public double Width { get; set; }
        public MaterialFunctionAssignment Function { get; set; }
        public ElementId MaterialId { get; set; }
        public int LayerId { get; set; }
    }

    public class CompoundStructure
    {
        private readonly List<CompoundStructureLayer> layers = new List<CompoundStructureLayer>();
        public static CompoundStructure CreateSimpleCompoundStructure(IList<CompoundStructureLayer> layers) { var c = new CompoundStructure(); c.layers.AddRange(layers); return c; }
        public IList<CompoundStructureLayer> GetLayers() => layers.ToList();
        public int LayerCount => layers.Count;
        public double GetWidth() => layers.Sum(l => l.Width);
        public double GetLayerWidth(int index) => layers[index].Width;
        public ElementId GetMaterialId(int index) => layers[index].MaterialId;
        public MaterialFunctionAssignment GetLayerFunction(int index) => layers[index].Function;
    }

    public partial class Material
    {
        public Color Color { get; set; } = new Color(127, 127, 127);
        public int Transparency { get; set; }
        public string MaterialClass { get; set; } = string.Empty;
        public ElementId SurfaceForegroundPatternId { get; set; } = ElementId.InvalidElementId;
        public static ElementId Create(Document document, string name) => document.AddElement(new Material(document) { Name = name }).Id;
    }

    public partial class Category
    {
        public bool IsVisibleInUI { get; set; } = true;
        public bool CanAddSubcategory { get; set; } = true;
        /// <summary>The line pattern the category's lines of a style type are drawn in (one for all types here).</summary>
        public ElementId LinePatternId { get; set; } = ElementId.InvalidElementId;
        public ElementId GetLinePatternId(GraphicsStyleType graphicsStyleType) => LinePatternId;
        public Color LineColor { get; set; } = new Color(0, 0, 0);
        public Material Material { get; set; }
        private readonly Dictionary<GraphicsStyleType, int> lineWeights = new Dictionary<GraphicsStyleType, int>();
        public void SetLineWeight(int lineWeight, GraphicsStyleType graphicsStyleType) => lineWeights[graphicsStyleType] = lineWeight;
        public int? GetLineWeight(GraphicsStyleType graphicsStyleType) => lineWeights.TryGetValue(graphicsStyleType, out var w) ? w : (int?)null;
        public CategoryNameMap SubCategories { get; } = new CategoryNameMap();
    }

    public enum GraphicsStyleType { Projection = 1, Cut = 2 }

    public class CategoryNameMap : IEnumerable<Category>
    {
        private readonly Dictionary<string, Category> items = new Dictionary<string, Category>();
        public bool Contains(string name) => items.ContainsKey(name);
        public Category get_Item(string name) => items.TryGetValue(name, out var c) ? c : null;
        internal void Add(Category category) => items[category.Name] = category;
        public int Size => items.Count;
        public IEnumerator<Category> GetEnumerator() => items.Values.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public partial class Categories
    {
        public Category NewSubcategory(Category parentCategory, string name)
        {
            if (parentCategory.SubCategories.Contains(name)) throw new Autodesk.Revit.Exceptions.ArgumentException("The name is already in use.");
            var sub = new Category(parentCategory.BuiltInCategory, name, parentCategory.CategoryType) { Parent = parentCategory };
            parentCategory.SubCategories.Add(sub);
            return sub;
        }
    }

    public partial class Definition
    {
        public BuiltInParameterGroup ParameterGroup { get; set; } = BuiltInParameterGroup.INVALID;
        public ForgeTypeId GetGroupTypeId() => new ForgeTypeId(ParameterGroup.ToString());
    }

    public static class GroupTypeId
    {
        public static ForgeTypeId Graphics => new ForgeTypeId(BuiltInParameterGroup.PG_GRAPHICS.ToString());
    }

    public partial class InternalDefinition
    {
        public ElementId Id { get; set; } = ElementId.InvalidElementId;
    }

    public partial class FamilyInstance
    {
        public bool Mirrored { get; set; }
        public StructuralType StructuralType { get; set; } = StructuralType.NonStructural;
        public StructuralInstanceUsage StructuralUsage { get; set; }
        public ElementId StructuralMaterialId { get; set; } = ElementId.InvalidElementId;
        public StructuralMaterialType StructuralMaterialType => !(Document?.GetElement(StructuralMaterialId) is Material material) ? StructuralMaterialType.Undefined : System.Enum.TryParse(material.MaterialClass, true, out StructuralMaterialType kind) && kind != StructuralMaterialType.Undefined ? kind : StructuralMaterialType.Other;
        public bool IsSlantedColumn { get; set; }
        public Mechanical.Space Space { get; set; }
        public Reference HostFace { get; set; }
        public bool HasSpatialElementCalculationPoint { get; set; }
        public XYZ SpatialElementCalculationPoint { get; set; }
        public XYZ GetSpatialElementCalculationPoint() => SpatialElementCalculationPoint ?? (Location as LocationPoint)?.Point;
        public bool ModifiedGeometry { get; set; }
        public bool HasModifiedGeometry() => ModifiedGeometry;
        /// <summary>The instance's placement in the document (its own transform; nesting is not modelled).</summary>
        public override Transform GetTotalTransform() => GetTransform();
        public Structure.Analytical.AnalyticalModel AnalyticalModel { get; set; }
        public Structure.Analytical.AnalyticalModel GetAnalyticalModel() => AnalyticalModel;
    }

    public partial class FamilySymbol
    {
        public Structure.StructuralSections.StructuralSection StructuralSection { get; set; }
        public Structure.StructuralSections.StructuralSection GetStructuralSection() => StructuralSection;
    }

    public partial class Curve
    {
        /// <summary>Closest points of the two curves, by sampling then refining on both parameter ranges;
        /// no pair when no sampled point projects onto the other curve.</summary>
        public void ComputeClosestPoints(Curve otherCurve, bool thisCurveIsBound, bool otherCurveIsBound, bool returnAllGlobalMinima, out IList<ClosestPointsPairBetweenTwoCurves> resultList)
        {
            double best = double.MaxValue; XYZ pa = null, pb = null; double ta = 0, tb = 0;
            const int n = 64;
            for (int i = 0; i <= n; i++)
            {
                XYZ a = Evaluate((double)i / n, true);
                var r = otherCurve.Project(a);
                if (r != null && r.Distance < best) { best = r.Distance; pa = a; pb = r.XYZPoint; ta = ComputeRawParameter((double)i / n); tb = r.Parameter; }
            }
            if (pb == null) { resultList = new List<ClosestPointsPairBetweenTwoCurves>(); return; }
            var back = Project(pb);
            if (back.Distance < best) { best = back.Distance; pa = back.XYZPoint; ta = back.Parameter; }
            resultList = new List<ClosestPointsPairBetweenTwoCurves> { new ClosestPointsPairBetweenTwoCurves { XYZPointOnFirstCurve = pa, XYZPointOnSecondCurve = pb, ParameterOnFirstCurve = ta, ParameterOnSecondCurve = tb, Distance = best } };
        }

        /// <summary>Intersection of two curves: points where they meet within tolerance.</summary>
        public SetComparisonResult Intersect(Curve curve, out IntersectionResultArray resultArray)
        {
            resultArray = new IntersectionResultArray();
            ComputeClosestPoints(curve, true, true, false, out var pairs);
            var pair = pairs[0];
            if (pair.Distance > 1e-6) return SetComparisonResult.Disjoint;
            resultArray.Append(new IntersectionResult { XYZPoint = pair.XYZPointOnFirstCurve, Parameter = pair.ParameterOnFirstCurve });
            return SetComparisonResult.Overlap;
        }
    }

    public partial class CurveLoop
    {
        /// <summary>The plane of the loop's points (Newell normal), or null when the loop has fewer than three distinct points.</summary>
        public Plane GetPlane()
        {
            var points = this.SelectMany(c => c.Tessellate()).ToList();
            if (points.Count < 3) return null;
            double x = 0, y = 0, z = 0;
            for (int i = 0; i < points.Count; i++)
            {
                XYZ a = points[i], b = points[(i + 1) % points.Count];
                x += (a.Y - b.Y) * (a.Z + b.Z); y += (a.Z - b.Z) * (a.X + b.X); z += (a.X - b.X) * (a.Y + b.Y);
            }
            var normal = new XYZ(x, y, z);
            return normal.GetLength() < 1e-12 ? null : Plane.CreateByNormalAndOrigin(normal.Normalize(), points[0]);
        }
        public bool HasPlane() => GetPlane() != null;
        /// <summary>True when the loop turns counterclockwise seen from the tip of the normal.</summary>
        public bool IsCounterclockwise(XYZ normal) { var p = GetPlane(); return p != null && p.Normal.DotProduct(normal) > 0; }
    }

    public partial class CurveArrArray
    {
        public bool IsEmpty => Size == 0;
    }

    public partial class Edge
    {
        public Face Face0 { get; set; }
        public Face Face1 { get; set; }
        public Face GetFace(int index) => index == 0 ? Face0 : Face1;
        public ElementId GraphicsStyleId { get; set; } = ElementId.InvalidElementId;
    }

    public class SolidCurveIntersectionOptions
    {
        public SolidCurveIntersectionMode ResultType { get; set; } = SolidCurveIntersectionMode.CurveSegmentsInside;
    }

    public enum SolidCurveIntersectionMode { CurveSegmentsInside = 0, CurveSegmentsOutside = 1 }

    public class SolidCurveIntersection : IEnumerable<Curve>
    {
        private readonly List<Curve> segments;
        internal SolidCurveIntersection(List<Curve> segments) { this.segments = segments; }
        public int SegmentCount => segments.Count;
        public Curve GetCurveSegment(int index) => segments[index];
        public IEnumerator<Curve> GetEnumerator() => segments.GetEnumerator();
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public partial class Solid
    {
        public ElementId GraphicsStyleId { get; set; } = ElementId.InvalidElementId;
        /// <summary>The parts of a line inside (or outside) the solid's bounding box; other curves are sampled.</summary>
        public SolidCurveIntersection IntersectWithCurve(Curve curve, SolidCurveIntersectionOptions options)
        {
            var box = GetBoundingBox();
            bool Inside(XYZ p) => p.X >= box.Min.X - 1e-9 && p.Y >= box.Min.Y - 1e-9 && p.Z >= box.Min.Z - 1e-9 && p.X <= box.Max.X + 1e-9 && p.Y <= box.Max.Y + 1e-9 && p.Z <= box.Max.Z + 1e-9;
            bool wantInside = options == null || options.ResultType == SolidCurveIntersectionMode.CurveSegmentsInside;
            var result = new List<Curve>();
            const int n = 200;
            int start = -1;
            for (int i = 0; i <= n + 1; i++)
            {
                bool keep = i <= n && Inside(curve.Evaluate((double)i / n, true)) == wantInside;
                if (keep && start < 0) start = i;
                if (!keep && start >= 0)
                {
                    int end = i - 1;
                    if (end > start)
                    {
                        XYZ a = curve.Evaluate((double)start / n, true), b = curve.Evaluate((double)end / n, true);
                        if (a.DistanceTo(b) > 1e-9) result.Add(Line.CreateBound(a, b));
                    }
                    start = -1;
                }
            }
            return new SolidCurveIntersection(result);
        }
    }

    public partial class GeometryElement
    {
        public BoundingBoxXYZ GetBoundingBox()
        {
            var boxes = this.OfType<Solid>().Select(s => s.GetBoundingBox()).Where(b => b != null).ToList();
            if (boxes.Count == 0) return null;
            return new BoundingBoxXYZ
            {
                Min = new XYZ(boxes.Min(b => b.Min.X), boxes.Min(b => b.Min.Y), boxes.Min(b => b.Min.Z)),
                Max = new XYZ(boxes.Max(b => b.Max.X), boxes.Max(b => b.Max.Y), boxes.Max(b => b.Max.Z)),
            };
        }
    }

    public partial class GeometryInstance
    {
        public Element Symbol { get; set; }
    }

    public partial class Transform
    {
        /// <summary>True when the basis vectors are orthogonal and of equal length.</summary>
        public bool IsConformal => Math.Abs(BasisX.DotProduct(BasisY)) < 1e-9 && Math.Abs(BasisY.DotProduct(BasisZ)) < 1e-9 && Math.Abs(BasisX.DotProduct(BasisZ)) < 1e-9
            && Math.Abs(BasisX.GetLength() - BasisY.GetLength()) < 1e-9 && Math.Abs(BasisY.GetLength() - BasisZ.GetLength()) < 1e-9;
        public void set_Basis(int index, XYZ basis) { if (index == 0) BasisX = basis; else if (index == 1) BasisY = basis; else BasisZ = basis; }
    }

    public partial class View
    {
        public TemporaryViewModes TemporaryViewModes { get; } = new TemporaryViewModes();
        private ViewCropRegionShapeManager cropManager;
        public ViewCropRegionShapeManager GetCropRegionShapeManager() => cropManager ?? (cropManager = new ViewCropRegionShapeManager(this));
        /// <summary>The reference callouts shown in this view: views of the reference viewer category that the view owns.</summary>
        public IList<ElementId> GetReferenceCallouts() => Document.Elements.Where(e => e is View && e.OwnerViewId == Id && e.Category?.Id?.IntegerValue == (int)BuiltInCategory.OST_ReferenceViewer).Select(e => e.Id).ToList();
        /// <summary>A reference callout of the stand-in is a view: its crop is its own.</summary>
        public static ViewCropRegionShapeManager GetCropRegionShapeManagerForReferenceCallout(Document document, ElementId callout) => (document.GetElement(callout) as View)?.GetCropRegionShapeManager();
    }

    public enum PreviewFamilyVisibilityMode { Off = 0, On = 1, Uncut = 2 }

    public class TemporaryViewModes
    {
        public PreviewFamilyVisibilityMode PreviewFamilyVisibility { get; set; }
    }

    /// <summary>The crop shape of a view: a loop the view is cropped to (its crop box when none was set).</summary>
    public class ViewCropRegionShapeManager
    {
        private readonly View view;
        private CurveLoop shape;
        internal ViewCropRegionShapeManager(View view) { this.view = view; }
        public bool CanHaveShape => true;
        public bool ShapeSet => shape != null;
        public void SetCropShape(CurveLoop boundary) => shape = boundary;
        public void RemoveCropRegionShape() => shape = null;
        /// <summary>The annotation crop's distances outside the crop, in paper length.</summary>
        public double BottomAnnotationCropOffset { get; set; }
        public double RightAnnotationCropOffset { get; set; }
        public double TopAnnotationCropOffset { get; set; }
        public double LeftAnnotationCropOffset { get; set; }
        /// <summary>The stand-in crop is never split: no region is moved.</summary>
        public XYZ GetSplitRegionOffset(int index) => XYZ.Zero;
        /// <summary>The crop box grown on each side by its annotation offset times the view scale.</summary>
        public CurveLoop GetAnnotationCropShape()
        {
            var box = view.CropBox;
            if (box == null) return null;
            double s = view.Scale;
            XYZ a = new XYZ(box.Min.X - LeftAnnotationCropOffset * s, box.Min.Y - BottomAnnotationCropOffset * s, box.Min.Z), c = new XYZ(box.Max.X + RightAnnotationCropOffset * s, box.Max.Y + TopAnnotationCropOffset * s, box.Min.Z);
            XYZ b = new XYZ(c.X, a.Y, a.Z), d = new XYZ(a.X, c.Y, a.Z);
            return CurveLoop.Create(new List<Curve> { Line.CreateBound(a, b), Line.CreateBound(b, c), Line.CreateBound(c, d), Line.CreateBound(d, a) });
        }
        public IList<CurveLoop> GetCropShape()
        {
            if (shape != null) return new List<CurveLoop> { shape };
            var box = view.CropBox;
            if (box == null) return new List<CurveLoop>();
            XYZ a = box.Min, c = box.Max, b = new XYZ(c.X, a.Y, a.Z), d = new XYZ(a.X, c.Y, a.Z), c0 = new XYZ(c.X, c.Y, a.Z);
            return new List<CurveLoop> { CurveLoop.Create(new List<Curve> { Line.CreateBound(a, b), Line.CreateBound(b, c0), Line.CreateBound(c0, d), Line.CreateBound(d, a) }) };
        }
    }

    public partial class View3D
    {
        public bool IsSectionBoxActive { get; set; }
        private BoundingBoxXYZ sectionBox;
        public BoundingBoxXYZ GetSectionBox() => sectionBox;
        public void SetSectionBox(BoundingBoxXYZ box) { sectionBox = box; IsSectionBoxActive = box != null; }
        public ViewOrientation3D Orientation { get; private set; }
        public void SetOrientation(ViewOrientation3D orientation) { Orientation = orientation; ViewDirection = orientation.ForwardDirection; UpDirection = orientation.UpDirection; Origin = orientation.EyePosition; }
        public static View3D CreatePerspective(Document document, ElementId viewFamilyTypeId) { var v = document.AddElement(new View3D(document) { ViewType = ViewType.ThreeD }); v.IsPerspective = true; return v; }
    }

    public enum PlanViewPlane { TopClipPlane = 0, CutPlane = 1, BottomClipPlane = 2, UnderlayBottom = 3, ViewDepthPlane = 4 }

    /// <summary>The view range of a plan view: a level and an offset for each plane.</summary>
    public class PlanViewRange
    {
        private readonly Dictionary<PlanViewPlane, ElementId> levels = new Dictionary<PlanViewPlane, ElementId>();
        private readonly Dictionary<PlanViewPlane, double> offsets = new Dictionary<PlanViewPlane, double>
        { { PlanViewPlane.TopClipPlane, 7.5 }, { PlanViewPlane.CutPlane, 4.0 }, { PlanViewPlane.BottomClipPlane, 0.0 }, { PlanViewPlane.ViewDepthPlane, 0.0 } };
        public ElementId GetLevelId(PlanViewPlane plane) => levels.TryGetValue(plane, out var id) ? id : ElementId.InvalidElementId;
        public void SetLevelId(PlanViewPlane plane, ElementId levelId) => levels[plane] = levelId;
        public double GetOffset(PlanViewPlane plane) => offsets.TryGetValue(plane, out var o) ? o : 0.0;
        public void SetOffset(PlanViewPlane plane, double offset) => offsets[plane] = offset;
    }

    public partial class ViewPlan
    {
        private PlanViewRange viewRange;
        public PlanViewRange GetViewRange()
        {
            if (viewRange == null) { viewRange = new PlanViewRange(); foreach (PlanViewPlane p in Enum.GetValues(typeof(PlanViewPlane))) viewRange.SetLevelId(p, GenLevel?.Id ?? ElementId.InvalidElementId); }
            return viewRange;
        }
        public void SetViewRange(PlanViewRange range) => viewRange = range;
    }

    public partial class ViewSection
    {
        public static ViewSection CreateSection(Document document, ElementId viewFamilyTypeId, BoundingBoxXYZ sectionBox)
            => document.AddElement(new ViewSection(document) { ViewType = ViewType.Section, CropBox = sectionBox, CropBoxActive = true });
    }

    public partial class ViewSheet
    {
        public bool IsPlaceholder { get; set; }
        public static ViewSheet Create(Document document, ElementId titleBlockTypeId) => document.AddElement(new ViewSheet(document) { ViewType = ViewType.DrawingSheet });
    }

    public partial class Viewport
    {
        public static Viewport Create(Document document, ElementId viewSheetId, ElementId viewId, XYZ point)
            => document.AddElement(new Viewport(document) { SheetId = viewSheetId, ViewId = viewId, Center = point });
    }

    public partial class ElevationMarker
    {
        public static ElevationMarker CreateElevationMarker(Document document, ElementId viewFamilyTypeId, XYZ origin, int initialViewScale)
            => document.AddElement(new ElevationMarker(document) { Location = new LocationPoint(origin) });
        public ViewSection CreateElevation(Document document, ElementId viewPlanId, int index)
        {
            var section = document.AddElement(new ViewSection(document) { ViewType = ViewType.Elevation });
            SetView(index, section.Id);
            return section;
        }
    }

    public partial class Grid
    {
        public static Grid Create(Document document, Line line) => document.AddElement(new Grid(document) { Curve = line });
        public static Grid Create(Document document, Arc arc) => document.AddElement(new Grid(document) { Curve = arc });
    }

    public partial class MultiSegmentGrid
    {
        public static ElementId Create(Document document, ElementId typeId, CurveLoop curveLoop, ElementId sketchPlaneId)
        {
            var multi = document.AddElement(new MultiSegmentGrid(document) { TypeId = typeId });
            foreach (var curve in curveLoop) multi.AddGrid(document.AddElement(new Grid(document) { Curve = curve }).Id);
            return multi.Id;
        }
    }

    public partial class CurveElement
    {
        public Element LineStyle { get; set; }
    }

    public partial class CurtainGrid
    {
        /// <summary>The panel ids, empty rather than failing when the grid has no panels.</summary>
        public ICollection<ElementId> GetPanelIdsSafe() => PanelIds;
    }

    public partial class Wall
    {
        public CurtainGrid CurtainGrid { get; set; }
        public ElementId StackedWallOwnerId { get; set; } = ElementId.InvalidElementId;
        /// <summary>A wall on the level, unconnected at the top: its base and top constraint parameters as the host gives a new wall.</summary>
        public static Wall Create(Document document, IList<Curve> profile, ElementId wallTypeId, ElementId levelId, bool structural)
        {
            var wall = document.AddElement(new Wall(document) { TypeId = wallTypeId, LevelId = levelId, Location = profile.Count > 0 ? new LocationCurve(profile[0]) : null });
            wall.AddParameter("Base Constraint", StorageType.ElementId, levelId, BuiltInParameter.WALL_BASE_CONSTRAINT);
            wall.AddParameter("Base Offset", StorageType.Double, 0.0, BuiltInParameter.WALL_BASE_OFFSET);
            wall.AddParameter("Top Constraint", StorageType.ElementId, ElementId.InvalidElementId, BuiltInParameter.WALL_HEIGHT_TYPE);
            wall.AddParameter("Top Offset", StorageType.Double, 0.0, BuiltInParameter.WALL_TOP_OFFSET);
            wall.AddParameter("Unconnected Height", StorageType.Double, 10.0, BuiltInParameter.WALL_USER_HEIGHT_PARAM);
            return wall;
        }
        public static Wall Create(Document document, Curve curve, ElementId levelId, bool structural)
            => document.AddElement(new Wall(document) { LevelId = levelId, Location = new LocationCurve(curve) });
    }

    public partial class Floor
    {
        public static Floor Create(Document document, IList<CurveLoop> profile, ElementId floorTypeId, ElementId levelId)
            => document.AddElement(new Floor(document) { TypeId = floorTypeId, LevelId = levelId });
    }

    public partial class FilledRegion
    {
        private IList<CurveLoop> boundaries = new List<CurveLoop>();
        public IList<CurveLoop> GetBoundaries() => boundaries;
        public static FilledRegion Create(Document document, ElementId typeId, ElementId viewId, IList<CurveLoop> boundaries)
            => document.AddElement(new FilledRegion(document) { TypeId = typeId, OwnerViewId = viewId, boundaries = boundaries.ToList() });
    }

    public partial class FillPattern
    {
        public List<FillGrid> FillGrids { get; } = new List<FillGrid>();
        public int GridCount => FillGrids.Count;
        public IList<FillGrid> GetFillGrids() => FillGrids;
    }

    public class FillGrid
    {
        public double Angle { get; set; }
        public double Offset { get; set; }
        public double Shift { get; set; }
        public UV Origin { get; set; } = new UV(0, 0);
    }

    public partial class ReferencePlane
    {
        public XYZ Normal => BubbleEnd.Subtract(FreeEnd).CrossProduct(CutVector).Normalize();
        public XYZ BubbleEnd { get; set; } = XYZ.BasisX;
        public XYZ FreeEnd { get; set; } = XYZ.Zero;
        public XYZ CutVector { get; set; } = XYZ.BasisZ;
        public void Flip() => CutVector = CutVector.Negate();
    }

    public partial class Reference
    {
        public Reference CreateLinkReference(RevitLinkInstance linkInstance) => this;
        /// <summary>A reference of an element of a linked document as a reference in the host document (the same reference here).</summary>
        public Reference CreateReferenceInLink() => this;
    }

    public partial class ModelPath
    {
        public Guid ProjectGuid { get; set; }
        public Guid ModelGuid { get; set; }
        public Guid GetProjectGUID() => ProjectGuid;
        public Guid GetModelGUID() => ModelGuid;
    }

    public class ExternalFileReference
    {
        private readonly ModelPath path;
        public ExternalFileReference(ModelPath path) { this.path = path; }
        public ModelPath GetPath() => path;
    }

    public partial class RevitLinkType
    {
        public ModelPath LinkPath { get; set; }
        public ExternalFileReference GetExternalFileReference() => new ExternalFileReference(LinkPath);
        public bool IsFromLocalPath() => LinkPath != null;
        /// <summary>A link type held by a linked document (a link nested in a link).</summary>
        public bool IsNestedOverlay() => Document != null && Document.IsLinked;
        /// <summary>The link type this nested link is loaded through (invalid for a top-level link).</summary>
        public ElementId ParentId { get; set; } = ElementId.InvalidElementId;
        public ElementId GetParentId() => ParentId;
        public bool IsNestedLink => GetParentId() != ElementId.InvalidElementId;
    }

    public partial class ProjectInfo
    {
        public string OrganizationDescription { get; set; } = string.Empty;
    }

    public partial class FilteredElementCollector
    {
        public FilteredElementCollector WhereElementIsViewIndependent() => WherePasses(new ElementViewIndependentFilter());
    }

    /// <summary>Passes the elements that belong to no view.</summary>
    public class ElementViewIndependentFilter : ElementFilter
    {
        public override bool PassesElement(Element element) => !element.ViewSpecific;
    }

    public partial class FailureHandlingOptions
    {
        public IFailuresPreprocessor FailuresPreprocessor { get; private set; }
        public FailureHandlingOptions SetFailuresPreprocessor(IFailuresPreprocessor preprocessor) { FailuresPreprocessor = preprocessor; return this; }
    }

    public partial class InsulationLiningBase
    {
        public static ICollection<ElementId> GetInsulationIds(Document document, ElementId elementId)
            => document.Elements.OfType<InsulationLiningBase>().Where(i => i.HostElementId == elementId).Select(i => i.Id).ToList();
    }

    public partial class IndependentTag
    {
        public ICollection<ElementId> GetTaggedLocalElementIds() => GetTaggedLocalElements().Select(e => e.Id).ToList();
    }
}

namespace Autodesk.Revit.DB.Structure
{
    public partial class Truss
    {
        public CurveArray Curves { get; } = new CurveArray();
    }

    public enum StructuralInstanceUsage { Undefined = -1, Wall = 0, Column = 1, Girder = 2, Joist = 3, Purlin = 4, Brace = 5, HorizontalBracing = 6, KickerBracing = 7, Other = 8, TrussChord = 9, TrussWeb = 10 }
}

namespace Autodesk.Revit.DB.Structure.StructuralSections
{
    /// <summary>A structural section of a framing or column type: its shape and overall size.</summary>
    public class StructuralSection
    {
        public StructuralSectionShape StructuralSectionShape { get; set; } = StructuralSectionShape.NotDefined;
        public double Height { get; set; }
        public double Width { get; set; }
    }
}

namespace Autodesk.Revit.DB.Structure.Analytical
{
    public class AnalyticalModel : Structure.AnalyticalModel
    {
        public AnalyticalModel(Document document) : base(document) { }
    }
}

namespace Autodesk.Revit.DB
{
    public static partial class UnitTypeId
    {
        public static ForgeTypeId Amperes { get; } = new ForgeTypeId("autodesk.unit.unit:amperes-1.0.0");
        public static ForgeTypeId Candelas { get; } = new ForgeTypeId("autodesk.unit.unit:candelas-1.0.0");
        public static ForgeTypeId CandelasPerSquareMeter { get; } = new ForgeTypeId("autodesk.unit.unit:candelas-per-square-meter-1.0.0");
        public static ForgeTypeId Celsius { get; } = new ForgeTypeId("autodesk.unit.unit:celsius-1.0.0");
        public static ForgeTypeId CubicMetersPerSecond { get; } = new ForgeTypeId("autodesk.unit.unit:cubic-meters-per-second-1.0.0");
        public static ForgeTypeId Currency { get; } = new ForgeTypeId("autodesk.unit.unit:currency-1.0.0");
        public static ForgeTypeId Fixed { get; } = new ForgeTypeId("autodesk.unit.unit:fixed-1.0.0");
        public static ForgeTypeId Hertz { get; } = new ForgeTypeId("autodesk.unit.unit:hertz-1.0.0");
        public static ForgeTypeId InverseDegreesCelsius { get; } = new ForgeTypeId("autodesk.unit.unit:inverse-degrees-celsius-1.0.0");
        public static ForgeTypeId Joules { get; } = new ForgeTypeId("autodesk.unit.unit:joules-1.0.0");
        public static ForgeTypeId JoulesPerKelvin { get; } = new ForgeTypeId("autodesk.unit.unit:joules-per-kelvin-1.0.0");
        public static ForgeTypeId JoulesPerKilogramDegreeCelsius { get; } = new ForgeTypeId("autodesk.unit.unit:joules-per-kilogram-degree-celsius-1.0.0");
        public static ForgeTypeId Kelvin { get; } = new ForgeTypeId("autodesk.unit.unit:kelvin-1.0.0");
        public static ForgeTypeId KelvinInterval { get; } = new ForgeTypeId("autodesk.unit.unit:kelvin-interval-1.0.0");
        public static ForgeTypeId Kilograms { get; } = new ForgeTypeId("autodesk.unit.unit:kilograms-1.0.0");
        public static ForgeTypeId KilogramsPerCubicMeter { get; } = new ForgeTypeId("autodesk.unit.unit:kilograms-per-cubic-meter-1.0.0");
        public static ForgeTypeId KilogramsPerMeter { get; } = new ForgeTypeId("autodesk.unit.unit:kilograms-per-meter-1.0.0");
        public static ForgeTypeId KilogramsPerSquareMeter { get; } = new ForgeTypeId("autodesk.unit.unit:kilograms-per-square-meter-1.0.0");
        public static ForgeTypeId Lumens { get; } = new ForgeTypeId("autodesk.unit.unit:lumens-1.0.0");
        public static ForgeTypeId LumensPerWatt { get; } = new ForgeTypeId("autodesk.unit.unit:lumens-per-watt-1.0.0");
        public static ForgeTypeId Lux { get; } = new ForgeTypeId("autodesk.unit.unit:lux-1.0.0");
        public static ForgeTypeId MetersPerSecond { get; } = new ForgeTypeId("autodesk.unit.unit:meters-per-second-1.0.0");
        public static ForgeTypeId MetersPerSecondSquared { get; } = new ForgeTypeId("autodesk.unit.unit:meters-per-second-squared-1.0.0");
        public static ForgeTypeId MetersToTheFourthPower { get; } = new ForgeTypeId("autodesk.unit.unit:meters-to-the-fourth-power-1.0.0");
        public static ForgeTypeId MetersToTheSixthPower { get; } = new ForgeTypeId("autodesk.unit.unit:meters-to-the-sixth-power-1.0.0");
        public static ForgeTypeId NewtonMeters { get; } = new ForgeTypeId("autodesk.unit.unit:newton-meters-1.0.0");
        public static ForgeTypeId NewtonMetersPerMeter { get; } = new ForgeTypeId("autodesk.unit.unit:newton-meters-per-meter-1.0.0");
        public static ForgeTypeId Newtons { get; } = new ForgeTypeId("autodesk.unit.unit:newtons-1.0.0");
        public static ForgeTypeId NewtonsPerMeter { get; } = new ForgeTypeId("autodesk.unit.unit:newtons-per-meter-1.0.0");
        public static ForgeTypeId NewtonsPerSquareMeter { get; } = new ForgeTypeId("autodesk.unit.unit:newtons-per-square-meter-1.0.0");
        public static ForgeTypeId OhmMeters { get; } = new ForgeTypeId("autodesk.unit.unit:ohm-meters-1.0.0");
        public static ForgeTypeId PascalSeconds { get; } = new ForgeTypeId("autodesk.unit.unit:pascal-seconds-1.0.0");
        public static ForgeTypeId PascalsPerMeter { get; } = new ForgeTypeId("autodesk.unit.unit:pascals-per-meter-1.0.0");
        public static ForgeTypeId Percentage { get; } = new ForgeTypeId("autodesk.unit.unit:percentage-1.0.0");
        public static ForgeTypeId RadiansPerSecond { get; } = new ForgeTypeId("autodesk.unit.unit:radians-per-second-1.0.0");
        public static ForgeTypeId Seconds { get; } = new ForgeTypeId("autodesk.unit.unit:seconds-1.0.0");
        public static ForgeTypeId SquareMeterKelvinsPerWatt { get; } = new ForgeTypeId("autodesk.unit.unit:square-meter-kelvins-per-watt-1.0.0");
        public static ForgeTypeId SquareMetersPerMeter { get; } = new ForgeTypeId("autodesk.unit.unit:square-meters-per-meter-1.0.0");
        public static ForgeTypeId Volts { get; } = new ForgeTypeId("autodesk.unit.unit:volts-1.0.0");
        public static ForgeTypeId Watts { get; } = new ForgeTypeId("autodesk.unit.unit:watts-1.0.0");
        public static ForgeTypeId WattsPerCubicMeter { get; } = new ForgeTypeId("autodesk.unit.unit:watts-per-cubic-meter-1.0.0");
        public static ForgeTypeId WattsPerMeterKelvin { get; } = new ForgeTypeId("autodesk.unit.unit:watts-per-meter-kelvin-1.0.0");
        public static ForgeTypeId WattsPerSquareMeter { get; } = new ForgeTypeId("autodesk.unit.unit:watts-per-square-meter-1.0.0");
        public static ForgeTypeId WattsPerSquareMeterKelvin { get; } = new ForgeTypeId("autodesk.unit.unit:watts-per-square-meter-kelvin-1.0.0");
    }

    public static partial class SpecTypeId
    {
        public static ForgeTypeId CableTraySize { get; } = new ForgeTypeId("autodesk.spec.aec.electrical:cable-tray-size-2.0.0");
        public static ForgeTypeId CoolingLoad { get; } = new ForgeTypeId("autodesk.spec.aec.hvac:cooling-load-2.0.0");
        public static ForgeTypeId DuctSize { get; } = new ForgeTypeId("autodesk.spec.aec.hvac:duct-size-2.0.0");
        public static ForgeTypeId HeatingLoad { get; } = new ForgeTypeId("autodesk.spec.aec.hvac:heating-load-2.0.0");
        public static ForgeTypeId PipeSize { get; } = new ForgeTypeId("autodesk.spec.aec.piping:pipe-size-2.0.0");
        public static ForgeTypeId SectionDimension { get; } = new ForgeTypeId("autodesk.spec.aec.structural:section-dimension-2.0.0");
        public static ForgeTypeId WireDiameter { get; } = new ForgeTypeId("autodesk.spec.aec.electrical:wire-diameter-2.0.0");
    }
}

namespace Autodesk.Revit.DB
{
    public static partial class SpecTypeId
    {
        /// <summary>The text specs.</summary>
        public static class String
        {
            public static ForgeTypeId Text { get; } = new ForgeTypeId("autodesk.spec.string:text-2.0.0");
            public static ForgeTypeId MultilineText { get; } = new ForgeTypeId("autodesk.spec.string:multilineText-2.0.0");
            public static ForgeTypeId Url { get; } = new ForgeTypeId("autodesk.spec.string:url-2.0.0");
        }
    }

    public partial class ForgeTypeId
    {
        /// <summary>Same type id up to the version suffix.</summary>
        public bool NameEquals(ForgeTypeId other) => other != null && Strip(TypeId) == Strip(other.TypeId);
        static string Strip(string id) { int i = id?.LastIndexOf('-') ?? -1; return i > 0 ? id.Substring(0, i) : id; }
    }

    public partial class FormatOptions
    {
        /// <summary>The symbols a unit can be shown with; the stand-in knows one unnamed symbol per unit.</summary>
        public static IList<ForgeTypeId> GetValidSymbols(ForgeTypeId unitTypeId) => new List<ForgeTypeId> { new ForgeTypeId(string.Empty), new ForgeTypeId(unitTypeId.TypeId.Replace(".unit.unit:", ".unit.symbol:")) };
    }

    public static partial class LabelUtils
    {
        public static string GetLabelForSymbol(ForgeTypeId symbolTypeId) { string id = symbolTypeId?.TypeId ?? string.Empty; int a = id.IndexOf(':') + 1, b = id.LastIndexOf('-'); return b > a ? id.Substring(a, b - a) : id; }
    }

    public partial class CurveLoop
    {
        /// <summary>Reverses the loop: the curves in reverse order, each reversed.</summary>
        public void Flip()
        {
            var reversed = curves.AsEnumerable().Reverse().Select(c => c.CreateReversed()).ToList();
            curves.Clear();
            curves.AddRange(reversed);
        }
    }

    public class SiteLocation
    {
        public double Elevation { get; set; }
        public double Latitude { get; set; }
        public double Longitude { get; set; }
        public double TimeZone { get; set; }
        public string PlaceName { get; set; } = string.Empty;
        public string WeatherStationName { get; set; } = string.Empty;
    }

    public class ProjectPosition
    {
        public ProjectPosition(double eastWest, double northSouth, double elevation, double angle) { EastWest = eastWest; NorthSouth = northSouth; Elevation = elevation; Angle = angle; }
        public double EastWest { get; }
        public double NorthSouth { get; }
        public double Elevation { get; }
        public double Angle { get; }
    }

    public class ProjectLocation
    {
        public ProjectPosition Position { get; set; } = new ProjectPosition(0, 0, 0, 0);
        public ProjectPosition GetProjectPosition(XYZ point) => Position;
    }

    public class DocumentPreviewSettings
    {
        public ElementId PreviewViewId { get; set; } = ElementId.InvalidElementId;
    }

    /// <summary>The parameter bindings of a document: definition to category binding, with its group.</summary>
    public partial class BindingMap
    {
        private readonly Dictionary<string, Binding> bindings = new Dictionary<string, Binding>();
        public bool Contains(Definition definition) => bindings.ContainsKey(definition.Name);
        public bool Insert(Definition definition, Binding binding, BuiltInParameterGroup group) { if (Contains(definition)) return false; bindings[definition.Name] = binding; definition.ParameterGroup = group; OnBound(definition); return true; }
        public bool ReInsert(Definition definition, Binding binding, BuiltInParameterGroup group) { bindings[definition.Name] = binding; definition.ParameterGroup = group; return true; }
        public Binding this[Definition definition] => bindings.TryGetValue(definition.Name, out var b) ? b : null;
        public int Size => bindings.Count;
    }

    public abstract class Binding { }

    public abstract class ElementBinding : Binding
    {
        protected ElementBinding(CategorySet categories) { Categories = categories; }
        public CategorySet Categories { get; set; }
    }

    public class InstanceBinding : ElementBinding { public InstanceBinding(CategorySet categories) : base(categories) { } }
    public class TypeBinding : ElementBinding { public TypeBinding(CategorySet categories) : base(categories) { } }

    public partial class Document
    {
        public bool IsDetached { get; set; }
        public SiteLocation SiteLocation { get; set; } = new SiteLocation();
        public ProjectLocation ActiveProjectLocation { get; set; } = new ProjectLocation();
        private readonly DocumentPreviewSettings previewSettings = new DocumentPreviewSettings();
        public DocumentPreviewSettings GetDocumentPreviewSettings() => previewSettings;
        private BindingMap parameterBindings;
        public BindingMap ParameterBindings => parameterBindings ?? (parameterBindings = new BindingMap { Document = this });
    }

    public partial class WorksetTable
    {
        public WorksetId ActiveWorksetId { get; set; } = WorksetId.InvalidWorksetId;
        public WorksetId GetActiveWorksetId() => ActiveWorksetId;
    }

    public class WorksetKindFilter
    {
        public WorksetKindFilter(WorksetKind kind, bool inverted = false) { Kind = kind; Inverted = inverted; }
        public WorksetKind Kind { get; }
        public bool Inverted { get; }
        public bool Passes(Workset workset) => (workset.Kind == Kind) != Inverted;
    }

    public partial class FilteredWorksetCollector
    {
        public FilteredWorksetCollector WherePasses(WorksetKindFilter filter) { items = items.Where(filter.Passes).ToList(); return this; }
        public ICollection<WorksetId> ToWorksetIds() => items.Select(w => w.Id).ToList();
    }

    public partial class AssemblyInstance
    {
        public string AssemblyTypeName { get; set; } = string.Empty;
        public static AssemblyInstance Create(Document document, ICollection<ElementId> assemblyMemberIds, ElementId namingCategoryId)
        {
            var assembly = document.AddElement(new AssemblyInstance(document) { Category = Category.GetCategory(document, namingCategoryId) });
            foreach (var id in assemblyMemberIds) assembly.AddMember(id);
            return assembly;
        }
    }

    public static partial class ElementTransformUtils
    {
        /// <summary>Rotates a point-located element about the axis (its location and orientation); a curve-located one moves its curve.</summary>
        public static void RotateElement(Document document, ElementId elementId, Line axis, double angle)
        {
            var element = document.GetElement(elementId);
            var rotation = Transform.CreateRotationAtPoint(axis.Direction, angle, axis.Origin);
            switch (element?.Location)
            {
                case LocationPoint lp:
                    lp.Point = rotation.OfPoint(lp.Point);
                    if (element is FamilyInstance f) { f.FacingOrientation = rotation.OfVector(f.FacingOrientation); f.HandOrientation = rotation.OfVector(f.HandOrientation); }
                    break;
                case LocationCurve lc: lc.Curve = lc.Curve.CreateTransformed(rotation); break;
            }
        }
    }

    public partial class MEPSystem
    {
        /// <summary>The elements the system serves: those whose connectors belong to it (set by the stand-in builder).</summary>
        public List<Element> Elements { get; } = new List<Element>();
        /// <summary>The equipment the system starts at.</summary>
        public FamilyInstance BaseEquipment { get; set; }
    }


}

namespace Autodesk.Revit.DB.Mechanical
{
    /// <summary>The MEP side of a mechanical equipment instance.</summary>
    public class MechanicalEquipment : MEPModel
    {
        public MechanicalEquipment(Element owner) : base(owner) { }
    }

    public partial class MechanicalSystem
    {
        /// <summary>The ducts and fittings of the system (here: its elements).</summary>
        public List<Element> DuctNetwork => Elements;
    }

    public partial class Space
    {
        public double DesignCoolingLoad { get; set; }
        public double DesignHeatingLoad { get; set; }
    }

    public partial class DuctType
    {
        public bool IsCircular => Shape == ConnectorProfileType.Round;
    }

    public partial class Duct
    {
        public static Duct Create(Document document, ElementId systemTypeId, ElementId ductTypeId, ElementId levelId, XYZ startPoint, XYZ endPoint)
            => document.AddElement(new Duct(document) { TypeId = ductTypeId, LevelId = levelId, Location = new LocationCurve(Line.CreateBound(startPoint, endPoint)) });
    }

    public partial class DuctInsulation
    {
        public static DuctInsulation Create(Document document, ElementId ductOrContentElementId, ElementId ductInsulationTypeId, double thickness)
            => document.AddElement(new DuctInsulation(document) { HostElementId = ductOrContentElementId, TypeId = ductInsulationTypeId, Thickness = thickness });
    }
}

namespace Autodesk.Revit.DB.Plumbing
{
    public partial class PipingSystem
    {
        /// <summary>The pipes and fittings of the system (here: its elements).</summary>
        public List<Element> PipingNetwork => Elements;
    }

    public partial class PipeType
    {
        public bool IsCircular => Shape == ConnectorProfileType.Round;
    }

    public partial class Pipe
    {
        public PipeSegment PipeSegment => Document?.GetElement(SegmentId) as PipeSegment;
        public ElementId SegmentId { get; set; } = ElementId.InvalidElementId;
        public static Pipe Create(Document document, ElementId systemTypeId, ElementId pipeTypeId, ElementId levelId, XYZ startPoint, XYZ endPoint)
            => document.AddElement(new Pipe(document) { TypeId = pipeTypeId, LevelId = levelId, Location = new LocationCurve(Line.CreateBound(startPoint, endPoint)) });
    }

    public partial class PipeInsulation
    {
        public static PipeInsulation Create(Document document, ElementId pipeOrContentElementId, ElementId pipeInsulationTypeId, double thickness)
            => document.AddElement(new PipeInsulation(document) { HostElementId = pipeOrContentElementId, TypeId = pipeInsulationTypeId, Thickness = thickness });
    }

    public class MEPSize
    {
        public MEPSize(double nominalDiameter, double innerDiameter, double outerDiameter, bool usedInSizeLists, bool usedInSizing)
        { NominalDiameter = nominalDiameter; InnerDiameter = innerDiameter; OuterDiameter = outerDiameter; UsedInSizeLists = usedInSizeLists; UsedInSizing = usedInSizing; }
        public double NominalDiameter { get; }
        public double InnerDiameter { get; }
        public double OuterDiameter { get; }
        public bool UsedInSizeLists { get; }
        public bool UsedInSizing { get; }
    }

    public class PipeScheduleType : Element
    {
        public PipeScheduleType(Document document) : base(document) { }
        public static PipeScheduleType Create(Document document, string name) => document.AddElement(new PipeScheduleType(document) { Name = name });
        public static ElementId GetPipeScheduleId(Document document, string name) => document.Elements.OfType<PipeScheduleType>().FirstOrDefault(t => t.Name == name)?.Id ?? ElementId.InvalidElementId;
    }

    public partial class PipeSegment
    {
        public string Description { get; set; } = string.Empty;
        public List<MEPSize> Sizes { get; } = new List<MEPSize>();
        public static PipeSegment Create(Document document, ElementId materialId, ElementId scheduleId, ICollection<MEPSize> sizeSet)
        {
            var segment = document.AddElement(new PipeSegment(document) { MaterialId = materialId, ScheduleTypeId = scheduleId });
            segment.Sizes.AddRange(sizeSet);
            return segment;
        }
    }
}

namespace Autodesk.Revit.DB.Electrical
{
    public partial class CableTrayType
    {
        public double HorizontalRadius { get; set; }
        public double VerticalRadius { get; set; }
    }

    public partial class CableTray
    {
        public static CableTray Create(Document document, ElementId cableTrayType, XYZ startPoint, XYZ endPoint, ElementId levelId)
            => document.AddElement(new CableTray(document) { TypeId = cableTrayType, LevelId = levelId, Location = new LocationCurve(Line.CreateBound(startPoint, endPoint)) });
    }

    public partial class Wire
    {
        public double Diameter { get; set; }
        /// <summary>The circuit the wire belongs to (set by the stand-in builder).</summary>
        public MEPSystem MEPSystem { get; set; }
    }
}

namespace Autodesk.Revit.DB.Structure
{
    public enum RebarHookOrientation { Right = -1, Left = 1 }

    public class RebarHookType : ElementType
    {
        public RebarHookType(Document document) : base(document) { }
    }

    public partial class Rebar
    {
        private readonly ElementId[] hookTypes = { ElementId.InvalidElementId, ElementId.InvalidElementId };
        private readonly RebarHookOrientation[] hookOrientations = { RebarHookOrientation.Left, RebarHookOrientation.Left };
        public void SetHookTypeId(int end, ElementId hookTypeId) => hookTypes[end] = hookTypeId;
        public ElementId GetHookTypeId(int end) => hookTypes[end];
        public void SetHookOrientation(int end, RebarHookOrientation orientation) => hookOrientations[end] = orientation;
        public RebarHookOrientation GetHookOrientation(int end) => hookOrientations[end];
        public ElementId HostId { get; set; } = ElementId.InvalidElementId;

        /// <summary>A free-form bar along the curves (one bar per curve list), hosted by the host.</summary>
        public static Rebar CreateFreeForm(Document document, RebarBarType barType, Element host, IList<IList<Curve>> curves, out RebarFreeFormValidationResult error)
        {
            error = curves == null || curves.Count == 0 || curves.Any(c => c == null || c.Count == 0) ? RebarFreeFormValidationResult.Failure : RebarFreeFormValidationResult.Success;
            if (error != RebarFreeFormValidationResult.Success) return null;
            var rebar = document.AddElement(new Rebar(document) { TypeId = barType?.Id ?? ElementId.InvalidElementId, HostId = host?.Id ?? ElementId.InvalidElementId, NumberOfBarPositions = curves.Count });
            rebar.Curves = curves.SelectMany(c => c).ToList();
            return rebar;
        }
    }

    public enum RebarFreeFormValidationResult { Success = 0, Failure = 1 }
}

namespace Autodesk.Revit.DB
{
    public enum BooleanOperationsType { Union = 0, Difference = 1, Intersect = 2 }

    public class MEPSystemType : ElementType
    {
        public MEPSystemType(Document document) : base(document) { }
    }

    /// <summary>
    /// Solid booleans of the stand-in: solids are taken by their bounding boxes (the stand-in's solids
    /// are planar-faced boxes and prisms), so an intersection is the overlap box, a union the enclosing
    /// box, a difference the first solid when the second does not cover it; a half-space cut clips the
    /// box when the plane is axis-aligned and otherwise keeps or drops the whole solid by its centroid.
    /// </summary>
    public static class BooleanOperationsUtils
    {
        internal static Solid Box(XYZ min, XYZ max)
        {
            if (min.X >= max.X || min.Y >= max.Y || min.Z >= max.Z) return null;
            var bottom = new List<Curve> { Line.CreateBound(min, new XYZ(max.X, min.Y, min.Z)), Line.CreateBound(new XYZ(max.X, min.Y, min.Z), new XYZ(max.X, max.Y, min.Z)),
                Line.CreateBound(new XYZ(max.X, max.Y, min.Z), new XYZ(min.X, max.Y, min.Z)), Line.CreateBound(new XYZ(min.X, max.Y, min.Z), min) };
            return GeometryCreationUtilities.CreateExtrusionGeometry(new List<CurveLoop> { CurveLoop.Create(bottom) }, XYZ.BasisZ, max.Z - min.Z);
        }

        public static Solid ExecuteBooleanOperation(Solid solid0, Solid solid1, BooleanOperationsType booleanType)
        {
            BoundingBoxXYZ a = solid0.GetBoundingBox(), b = solid1.GetBoundingBox();
            switch (booleanType)
            {
                case BooleanOperationsType.Intersect:
                    return Box(new XYZ(Math.Max(a.Min.X, b.Min.X), Math.Max(a.Min.Y, b.Min.Y), Math.Max(a.Min.Z, b.Min.Z)), new XYZ(Math.Min(a.Max.X, b.Max.X), Math.Min(a.Max.Y, b.Max.Y), Math.Min(a.Max.Z, b.Max.Z)));
                case BooleanOperationsType.Union:
                    return Box(new XYZ(Math.Min(a.Min.X, b.Min.X), Math.Min(a.Min.Y, b.Min.Y), Math.Min(a.Min.Z, b.Min.Z)), new XYZ(Math.Max(a.Max.X, b.Max.X), Math.Max(a.Max.Y, b.Max.Y), Math.Max(a.Max.Z, b.Max.Z)));
                default:
                    if (HostOpenings.TryDifference(solid0, solid1, out Solid difference)) return difference;
                    bool covered = b.Min.X <= a.Min.X && b.Min.Y <= a.Min.Y && b.Min.Z <= a.Min.Z && b.Max.X >= a.Max.X && b.Max.Y >= a.Max.Y && b.Max.Z >= a.Max.Z;
                    return covered ? null : solid0;
            }
        }

        public static void ExecuteBooleanOperationModifyingOriginalSolid(Solid solid0, Solid solid1, BooleanOperationsType booleanType) => solid0.ReplaceWith(ExecuteBooleanOperation(solid0, solid1, booleanType));

        /// <summary>The part of the solid on the side of the plane its normal points to.</summary>
        public static Solid CutWithHalfSpace(Solid solid, Plane plane)
        {
            var box = solid.GetBoundingBox();
            XYZ n = plane.Normal;
            XYZ min = box.Min, max = box.Max;
            if (Math.Abs(Math.Abs(n.X) - 1) < 1e-9) { if (n.X > 0) min = new XYZ(Math.Max(min.X, plane.Origin.X), min.Y, min.Z); else max = new XYZ(Math.Min(max.X, plane.Origin.X), max.Y, max.Z); return Box(min, max); }
            if (Math.Abs(Math.Abs(n.Y) - 1) < 1e-9) { if (n.Y > 0) min = new XYZ(min.X, Math.Max(min.Y, plane.Origin.Y), min.Z); else max = new XYZ(max.X, Math.Min(max.Y, plane.Origin.Y), max.Z); return Box(min, max); }
            if (Math.Abs(Math.Abs(n.Z) - 1) < 1e-9) { if (n.Z > 0) min = new XYZ(min.X, min.Y, Math.Max(min.Z, plane.Origin.Z)); else max = new XYZ(max.X, max.Y, Math.Min(max.Z, plane.Origin.Z)); return Box(min, max); }
            return solid.ComputeCentroid().Subtract(plane.Origin).DotProduct(n) >= 0 ? solid : null;
        }

        public static bool CutWithHalfSpaceModifyingOriginalSolid(Solid solid, Plane plane) { var cut = CutWithHalfSpace(solid, plane); solid.ReplaceWith(cut); return cut != null; }
    }

    public partial class Solid
    {
        /// <summary>Takes the faces of another solid (an emptied solid when null), as the host's in-place booleans change the original.</summary>
        internal void ReplaceWith(Solid other) { if (ReferenceEquals(other, this)) return; faces.Clear(); if (other != null) faces.AddRange(other.faces); }
    }

    /// <summary>Elements whose bounding box meets the outline (or lies inside it).</summary>
    public class BoundingBoxIntersectsFilter : ElementFilter
    {
        private readonly Outline outline;
        public BoundingBoxIntersectsFilter(Outline outline) { this.outline = outline; }
        public override bool PassesElement(Element element) { var b = element.get_BoundingBox(null); return b != null && outline.Intersects(new Outline(b.Min, b.Max), 1e-9); }
    }

    public class BoundingBoxIsInsideFilter : ElementFilter
    {
        private readonly Outline outline;
        public BoundingBoxIsInsideFilter(Outline outline) { this.outline = outline; }
        public override bool PassesElement(Element element) { var b = element.get_BoundingBox(null); return b != null && outline.Contains(b.Min, 1e-9) && outline.Contains(b.Max, 1e-9); }
    }

    /// <summary>Elements whose bounding box meets the solid's bounding box.</summary>
    public class ElementIntersectsSolidFilter : ElementFilter
    {
        private readonly Solid solid;
        public ElementIntersectsSolidFilter(Solid solid) { this.solid = solid; }
        public override bool PassesElement(Element element) { var a = solid.GetBoundingBox(); var b = element.get_BoundingBox(null); return a != null && b != null && new Outline(a.Min, a.Max).Intersects(new Outline(b.Min, b.Max), 1e-9); }
    }

    public class ElementIntersectsElementFilter : ElementFilter
    {
        private readonly Element other;
        public ElementIntersectsElementFilter(Element element) { other = element; }
        public override bool PassesElement(Element element) { if (element == other) return false; var a = other.get_BoundingBox(null); var b = element.get_BoundingBox(null); return a != null && b != null && new Outline(a.Min, a.Max).Intersects(new Outline(b.Min, b.Max), 1e-9); }
    }

    /// <summary>The instances of one family type.</summary>
    public class FamilyInstanceFilter : ElementFilter
    {
        private readonly ElementId symbolId;
        public FamilyInstanceFilter(Document document, ElementId familySymbolId) { symbolId = familySymbolId; }
        public override bool PassesElement(Element element) => element is FamilyInstance f && (f.Symbol?.Id == symbolId || f.GetTypeId() == symbolId);
    }

    public static class HostObjectUtils
    {
        static IList<Reference> Faces(HostObject host, Func<XYZ, bool> side) => (host.Geometry?.OfType<Solid>() ?? Enumerable.Empty<Solid>())
            .SelectMany(s => s.Faces.Cast<Face>()).OfType<PlanarFace>().Where(f => side(f.FaceNormal)).Select(f => f.Reference ?? (f.Reference = new Reference(host))).ToList();
        public static IList<Reference> GetTopFaces(HostObject host) => Faces(host, n => n.Z > 1e-6);
        public static IList<Reference> GetBottomFaces(HostObject host) => Faces(host, n => n.Z < -1e-6);
        public static IList<Reference> GetSideFaces(HostObject host, ShellLayerType side) => Faces(host, n => Math.Abs(n.Z) <= 1e-6);
    }

    public enum ShellLayerType { Exterior = 0, Interior = 1 }

    public static class WorksharingUtils
    {
        /// <summary>An element is owned by nobody unless its CheckedOutBy names a user: the application's user (current) or another.</summary>
        public static CheckoutStatus GetCheckoutStatus(Document document, ElementId elementId) => GetCheckoutStatus(document, elementId, out _);
        public static CheckoutStatus GetCheckoutStatus(Document document, ElementId elementId, out string owner)
        {
            owner = document.GetElement(elementId)?.CheckedOutBy ?? string.Empty;
            if (owner.Length == 0) return CheckoutStatus.NotOwned;
            return owner == document.Application?.Username ? CheckoutStatus.OwnedByCurrentUser : CheckoutStatus.OwnedByOtherUser;
        }
    }

    public static class WallUtils
    {
        private static readonly HashSet<(long, int)> disallowed = new HashSet<(long, int)>();
        public static void DisallowWallJoinAtEnd(Wall wall, int end) => disallowed.Add((wall.Id.Value, end));
        public static void AllowWallJoinAtEnd(Wall wall, int end) => disallowed.Remove((wall.Id.Value, end));
        public static bool IsWallJoinAllowedAtEnd(Wall wall, int end) => !disallowed.Contains((wall.Id.Value, end));
    }

    public static class JoinGeometryUtils
    {
        private static readonly HashSet<(long, long)> joins = new HashSet<(long, long)>();
        public static void JoinGeometry(Document document, Element first, Element second) => joins.Add((first.Id.Value, second.Id.Value));
        public static ICollection<ElementId> GetJoinedElements(Document document, Element element)
            => joins.Where(j => j.Item1 == element.Id.Value || j.Item2 == element.Id.Value).Select(j => new ElementId(j.Item1 == element.Id.Value ? j.Item2 : j.Item1)).ToList();
        public static void UnjoinGeometry(Document document, Element first, Element second) { joins.Remove((first.Id.Value, second.Id.Value)); joins.Remove((second.Id.Value, first.Id.Value)); }
    }

    /// <summary>Adaptive instances: a family instance whose placement points are reference points.</summary>
    public static class AdaptiveComponentInstanceUtils
    {
        private static readonly Dictionary<long, List<ElementId>> points = new Dictionary<long, List<ElementId>>();
        public static FamilyInstance CreateAdaptiveComponentInstance(Document document, FamilySymbol symbol)
        {
            var instance = document.AddElement(new FamilyInstance(document) { Symbol = symbol, TypeId = symbol.Id, Category = symbol.Category });
            points[instance.Id.Value] = new List<ElementId>();
            return instance;
        }
        public static IList<ElementId> GetInstancePlacementPointElementRefIds(FamilyInstance instance) => points.TryGetValue(instance.Id.Value, out var p) ? p : new List<ElementId>();
        public static IList<ElementId> GetInstancePointElementRefIds(FamilyInstance instance) => GetInstancePlacementPointElementRefIds(instance);
        public static bool IsAdaptiveComponentInstance(FamilyInstance instance) => points.ContainsKey(instance.Id.Value);
        public static bool IsAdaptiveFamilySymbol(FamilySymbol symbol) => symbol?.Family?.FamilyPlacementType == FamilyPlacementType.Adaptive;
    }

    public partial class ReferencePoint : Element
    {
        public ReferencePoint(Document document) : base(document) { }
        public XYZ Position { get => (Location as LocationPoint)?.Point; set => Location = new LocationPoint(value); }
    }

    public class ReferenceArray : IEnumerable<Reference>
    {
        private readonly List<Reference> items = new List<Reference>();
        public void Append(Reference reference) => items.Add(reference);
        public int Size => items.Count;
        public bool IsEmpty => items.Count == 0;
        public Reference get_Item(int index) => items[index];
        public IEnumerator<Reference> GetEnumerator() => items.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public class NurbSpline : Curve
    {
        private IList<XYZ> controlPoints;
        private NurbSpline() { }
        /// <summary>The stand-in evaluates the control polygon (a polyline through the control points).</summary>
        public static Curve CreateCurve(int degree, IList<double> knots, IList<XYZ> controlPoints, IList<double> weights)
        {
            if (controlPoints == null || controlPoints.Count < 2) throw new Autodesk.Revit.Exceptions.ArgumentException("Too few control points.");
            var spline = new NurbSpline { controlPoints = controlPoints.ToList() };
            spline.MakeBound(0, controlPoints.Count - 1);
            return spline;
        }
        public IList<XYZ> CtrlPoints => controlPoints;
        public override XYZ EvaluateRaw(double parameter)
        {
            int i = Math.Max(0, Math.Min(controlPoints.Count - 2, (int)Math.Floor(parameter)));
            double t = parameter - i;
            return controlPoints[i].Add(controlPoints[i + 1].Subtract(controlPoints[i]).Multiply(t));
        }
        public override double Length { get { double s = 0; for (int i = 1; i < controlPoints.Count; i++) s += controlPoints[i].DistanceTo(controlPoints[i - 1]); return s; } }
        public override Curve CreateTransformed(Transform transform) => CreateCurve(3, null, controlPoints.Select(transform.OfPoint).ToList(), null);
        public override Curve CreateReversed() => CreateCurve(3, null, controlPoints.Reverse().ToList(), null);
    }

    public class HermiteSpline : Curve
    {
        private NurbSpline polygon;
        private HermiteSpline() { }
        public static HermiteSpline Create(IList<XYZ> controlPoints, bool periodic)
        {
            var points = controlPoints.ToList();
            if (periodic && points.Count > 0) points.Add(points[0]);
            var spline = new HermiteSpline { polygon = (NurbSpline)NurbSpline.CreateCurve(3, null, points, null) };
            spline.MakeBound(0, points.Count - 1);
            return spline;
        }
        public IList<XYZ> ControlPoints => polygon.CtrlPoints;
        public override XYZ EvaluateRaw(double parameter) => polygon.EvaluateRaw(parameter);
        public override double Length => polygon.Length;
        public override Curve CreateTransformed(Transform transform) => Create(ControlPoints.Select(transform.OfPoint).ToList(), false);
        public override Curve CreateReversed() => Create(ControlPoints.Reverse().ToList(), false);
    }

    public class SpatialElementGeometryCalculator
    {
        public SpatialElementGeometryCalculator(Document document) { Document = document; }
        public SpatialElementGeometryCalculator(Document document, SpatialElementBoundaryOptions options) { Document = document; Options = options; }
        public Document Document { get; }
        public SpatialElementBoundaryOptions Options { get; }
        /// <summary>The element's volume: its outer boundary loop (at its level) raised by its height.</summary>
        public SpatialElementGeometryResults CalculateSpatialElementGeometry(SpatialElement spatialElement)
        {
            var outer = spatialElement.GetBoundarySegments(Options ?? new SpatialElementBoundaryOptions()).FirstOrDefault();
            if (outer == null || outer.Count < 3) return new SpatialElementGeometryResults(null);
            double bottom = spatialElement.Level?.Elevation ?? 0.0;
            var corners = outer.Select(s => s.GetCurve().GetEndPoint(0)).Select(p => new XYZ(p.X, p.Y, bottom)).ToList();
            var loop = CurveLoop.Create(corners.Select((p, i) => (Curve)Line.CreateBound(p, corners[(i + 1) % corners.Count])).ToList());
            return new SpatialElementGeometryResults(GeometryCreationUtilities.CreateExtrusionGeometry(new List<CurveLoop> { loop }, XYZ.BasisZ, spatialElement.UnboundedHeight));
        }
    }

    public class SpatialElementGeometryResults
    {
        private readonly Solid geometry;
        internal SpatialElementGeometryResults(Solid geometry) { this.geometry = geometry; }
        public Solid GetGeometry() => geometry;
    }

    public class DirectShape : Element
    {
        public DirectShape(Document document) : base(document) { }
        public static DirectShape CreateElement(Document document, ElementId categoryId)
            => document.AddElement(new DirectShape(document) { Category = Category.GetCategory(document, categoryId) });
        public void AppendShape(IList<GeometryObject> shape) => Geometry = new GeometryElement((Geometry ?? new GeometryElement(new GeometryObject[0])).Concat(shape));
        public void SetShape(IList<GeometryObject> shape) => Geometry = new GeometryElement(shape);
    }
}

namespace Autodesk.Revit.DB.Structure
{
    public static class StructuralFramingUtils
    {
        private static readonly HashSet<(long, int)> disallowed = new HashSet<(long, int)>();
        public static void DisallowJoinAtEnd(FamilyInstance familyInstance, int end) => disallowed.Add((familyInstance.Id.Value, end));
        public static void AllowJoinAtEnd(FamilyInstance familyInstance, int end) => disallowed.Remove((familyInstance.Id.Value, end));
        public static bool IsJoinAllowedAtEnd(FamilyInstance familyInstance, int end) => !disallowed.Contains((familyInstance.Id.Value, end));
    }
}

namespace Autodesk.Revit.DB.Mechanical
{
    public class MechanicalSystemType : MEPSystemType { public MechanicalSystemType(Document document) : base(document) { } }
    public class DuctInsulationType : ElementType { public DuctInsulationType(Document document) : base(document) { } }
    public class DuctLiningType : ElementType { public DuctLiningType(Document document) : base(document) { } }

    public class DuctLining : InsulationLiningBase
    {
        public DuctLining(Document document) : base(document) { }
        public static DuctLining Create(Document document, ElementId ductOrContentElementId, ElementId ductLiningTypeId, double thickness)
            => document.AddElement(new DuctLining(document) { HostElementId = ductOrContentElementId, TypeId = ductLiningTypeId, Thickness = thickness });
    }

    public static class MechanicalUtils
    {
        /// <summary>Splits the duct at the point: the original keeps the start, the new duct (returned) takes the rest.</summary>
        public static ElementId BreakCurve(Document document, ElementId ductId, XYZ point) => PlumbingUtilsShared.Break(document, ductId, point, d => new Duct(d));
    }
}

namespace Autodesk.Revit.DB.Plumbing
{
    public class PipingSystemType : MEPSystemType { public PipingSystemType(Document document) : base(document) { } }
    public class PipeInsulationType : ElementType { public PipeInsulationType(Document document) : base(document) { } }

    public static class PlumbingUtils
    {
        /// <summary>Splits the pipe at the point: the original keeps the start, the new pipe (returned) takes the rest.</summary>
        public static ElementId BreakCurve(Document document, ElementId pipeId, XYZ point) => Mechanical.PlumbingUtilsShared.Break(document, pipeId, point, d => new Pipe(d));
    }
}

namespace Autodesk.Revit.DB.Mechanical
{
    internal static class PlumbingUtilsShared
    {
        internal static ElementId Break(Document document, ElementId curveId, XYZ point, Func<Document, MEPCurve> create)
        {
            var original = document.GetElement(curveId) as MEPCurve;
            var line = (original?.Location as LocationCurve)?.Curve;
            if (line == null) throw new Autodesk.Revit.Exceptions.ArgumentException("The element is not a curve.");
            XYZ start = line.GetEndPoint(0), end = line.GetEndPoint(1);
            ((LocationCurve)original.Location).Curve = Line.CreateBound(start, point);
            var part = document.AddElement(create(document));
            part.TypeId = original.TypeId; part.LevelId = original.LevelId;
            part.Location = new LocationCurve(Line.CreateBound(point, end));
            // The original keeps its start; its end connector moves to the break, and the new
            // piece takes over what that end was joined to.
            var moved = original.ConnectorManager.Connectors.FirstOrDefault(c => c.Origin.IsAlmostEqualTo(end));
            var far = new Connector(part.ConnectorManager, end, moved?.Domain ?? Domain.DomainUndefined);
            part.ConnectorManager.Connectors.Insert(new Connector(part.ConnectorManager, point, far.Domain));
            part.ConnectorManager.Connectors.Insert(far);
            if (moved != null)
            {
                foreach (var joined in moved.AllRefs.ToList()) { moved.DisconnectFrom(joined); far.ConnectTo(joined); }
                moved.Origin = point;
            }
            return part.Id;
        }
    }
}
