// Stand-in for the host's API: element creation (the creation document's New* members, the
// application's category sets and bindings), footprint roofs and openings, slab shape edits,
// shared parameter files, structural section kinds, conduits and flexible MEP curves, ellipses,
// the energy analysis model. Called members only; plain in-memory behaviour on the stand-in
// document (a shared parameter file is a small tab-separated text file).
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Autodesk.Revit.DB.Structure;

namespace Autodesk.Revit.Creation
{
    using Autodesk.Revit.DB;

    public partial class Document
    {
        private T Add<T>(T element) where T : Element
        {
            if (!document.IsModifiable) throw new Autodesk.Revit.Exceptions.InvalidOperationException("The document is not modifiable: no transaction is open.");
            return document.AddElement(element);
        }

        private FamilyInstance Instance(FamilySymbol symbol, Location location, ElementId levelId, Element host, StructuralType structuralType, ElementId ownerViewId = null)
        {
            if (symbol == null) throw new Autodesk.Revit.Exceptions.ArgumentNullException(nameof(symbol));
            if (!symbol.IsActive) throw new Autodesk.Revit.Exceptions.ArgumentException("The symbol is not active.");
            return Add(new FamilyInstance(document)
            {
                Symbol = symbol, TypeId = symbol.Id, Category = symbol.Category ?? symbol.Family?.FamilyCategory, Name = symbol.Name,
                Location = location, LevelId = levelId ?? ElementId.InvalidElementId, Host = host, StructuralType = structuralType,
                OwnerViewId = ownerViewId ?? ElementId.InvalidElementId
            });
        }

        /// <summary>An instance at a point on a level: the point's Z is taken as the offset above the level.</summary>
        public FamilyInstance NewFamilyInstance(XYZ location, FamilySymbol symbol, Level level, StructuralType structuralType)
            => Instance(symbol, new LocationPoint(new XYZ(location.X, location.Y, location.Z + (level?.ProjectElevation ?? 0.0))), level?.Id, null, structuralType);

        /// <summary>An instance at a point in a host, on the given level.</summary>
        public FamilyInstance NewFamilyInstance(XYZ location, FamilySymbol symbol, Element host, Level level, StructuralType structuralType)
            => Instance(symbol, new LocationPoint(location), level?.Id ?? host?.LevelId, host, structuralType);

        /// <summary>An instance at a point in a host, on the host's level.</summary>
        public FamilyInstance NewFamilyInstance(XYZ location, FamilySymbol symbol, Element host, StructuralType structuralType)
            => Instance(symbol, new LocationPoint(location), host?.LevelId, host, structuralType);

        /// <summary>An instance along a curve (beams, braces, curve-driven members), on a level.</summary>
        public FamilyInstance NewFamilyInstance(Curve curve, FamilySymbol symbol, Level level, StructuralType structuralType)
            => Instance(symbol, new LocationCurve(curve), level?.Id, null, structuralType);

        /// <summary>An instance on a face or work plane, at a point, its X along the reference direction.</summary>
        public FamilyInstance NewFamilyInstance(Reference reference, XYZ location, XYZ referenceDirection, FamilySymbol symbol)
        {
            var host = document.GetElement(reference);
            var instance = Instance(symbol, new LocationPoint(location), host is Level ? host.Id : host?.LevelId, host is Level ? null : host, StructuralType.NonStructural);
            instance.HostFace = reference;
            if (referenceDirection != null && !referenceDirection.IsZeroLength())
            {
                XYZ x = referenceDirection.Normalize();
                instance.HandOrientation = x;
                instance.FacingOrientation = XYZ.BasisZ.CrossProduct(x).IsZeroLength() ? XYZ.BasisY : XYZ.BasisZ.CrossProduct(x).Normalize();
            }
            return instance;
        }

        /// <summary>An instance on a face or work plane, along a line.</summary>
        public FamilyInstance NewFamilyInstance(Reference reference, Line position, FamilySymbol symbol)
        {
            var host = document.GetElement(reference);
            var instance = Instance(symbol, new LocationCurve(position), host is Level ? host.Id : host?.LevelId, host is Level ? null : host, StructuralType.NonStructural);
            instance.HostFace = reference;
            return instance;
        }

        /// <summary>A view-specific instance (annotation, detail component) at a point of the view.</summary>
        public FamilyInstance NewFamilyInstance(XYZ origin, FamilySymbol symbol, View specView)
            => Instance(symbol, new LocationPoint(origin), specView?.GenLevel?.Id, null, StructuralType.NonStructural, specView?.Id);

        /// <summary>A view-specific line-based instance (detail component).</summary>
        public FamilyInstance NewFamilyInstance(Line line, FamilySymbol symbol, View specView)
            => Instance(symbol, new LocationCurve(line), specView?.GenLevel?.Id, null, StructuralType.NonStructural, specView?.Id);

        /// <summary>An opening cut in a floor, roof or ceiling by a closed profile.</summary>
        public Opening NewOpening(Element hostElement, CurveArray profile, bool perpendicularFace)
        {
            if (hostElement == null || profile == null || profile.IsEmpty) throw new Autodesk.Revit.Exceptions.ArgumentException("A host and a profile are needed.");
            var opening = Add(new Opening(document) { Host = hostElement, LevelId = hostElement.LevelId, IsPerpendicularToFace = perpendicularFace });
            foreach (Curve curve in profile) opening.BoundaryCurves.Append(curve);
            return opening;
        }

        /// <summary>A roof over the footprint on the level; one model curve of the roof's sketch per footprint curve.</summary>
        public FootPrintRoof NewFootPrintRoof(CurveArray footPrint, Level level, RoofType roofType, out ModelCurveArray footPrintToModelCurvesMapping)
        {
            if (footPrint == null || footPrint.IsEmpty || level == null || roofType == null) throw new Autodesk.Revit.Exceptions.ArgumentException("A footprint, a level and a roof type are needed.");
            var roof = Add(new FootPrintRoof(document) { TypeId = roofType.Id, LevelId = level.Id, Category = roofType.Category });
            roof.AddParameter("Top Constraint", StorageType.ElementId, ElementId.InvalidElementId, unchecked((BuiltInParameter)(-1001702)));
            var plane = SketchPlane.Create(document, level.Id);
            footPrintToModelCurvesMapping = new ModelCurveArray();
            foreach (Curve curve in footPrint)
                footPrintToModelCurvesMapping.Append(Add(new ModelCurve(document) { GeometryCurve = curve, SketchPlane = plane, OwnerId = roof.Id }));
            return roof;
        }

        /// <summary>A detail line in a view.</summary>
        public DetailCurve NewDetailCurve(View view, Curve geometryCurve)
        {
            if (view == null || geometryCurve == null) throw new Autodesk.Revit.Exceptions.ArgumentNullException(view == null ? nameof(view) : nameof(geometryCurve));
            return Add(new DetailCurve(document) { GeometryCurve = geometryCurve, OwnerViewId = view.Id });
        }

        /// <summary>One detail line in the view per curve of the array.</summary>
        public DetailCurveArray NewDetailCurveArray(View view, CurveArray geometryCurveArray)
        {
            if (view == null || geometryCurveArray == null) throw new Autodesk.Revit.Exceptions.ArgumentNullException(view == null ? nameof(view) : nameof(geometryCurveArray));
            var result = new DetailCurveArray();
            foreach (Curve curve in geometryCurveArray) result.Append(NewDetailCurve(view, curve));
            return result;
        }

        /// <summary>A model line on a work plane; the curve must lie in the plane.</summary>
        public ModelCurve NewModelCurve(Curve curve, SketchPlane sketchPlane)
        {
            if (curve == null || sketchPlane == null) throw new Autodesk.Revit.Exceptions.ArgumentNullException(curve == null ? nameof(curve) : nameof(sketchPlane));
            Plane plane = sketchPlane.GetPlane();
            if (plane != null && curve.Tessellate().Any(p => Math.Abs(plane.Normal.DotProduct(p.Subtract(plane.Origin))) > 1e-6))
                throw new Autodesk.Revit.Exceptions.ArgumentException("The curve is not in the plane of the sketch plane.");
            return Add(new ModelCurve(document) { GeometryCurve = curve, SketchPlane = sketchPlane });
        }

        /// <summary>A reference plane through the bubble and free ends, containing the cut vector.</summary>
        public ReferencePlane NewReferencePlane(XYZ bubbleEnd, XYZ freeEnd, XYZ cutVec, View pView)
        {
            XYZ along = freeEnd.Subtract(bubbleEnd);
            XYZ normal = bubbleEnd.Subtract(freeEnd).CrossProduct(cutVec);
            if (along.IsZeroLength() || normal.IsZeroLength()) throw new Autodesk.Revit.Exceptions.ArgumentException("The ends and the cut vector do not make a plane.");
            var plane = Plane.CreateByOriginAndBasis(bubbleEnd, along.Normalize(), normal.CrossProduct(along).Normalize());
            return Add(new ReferencePlane(document, plane) { OwnerViewId = ElementId.InvalidElementId, BubbleEnd = bubbleEnd, FreeEnd = freeEnd, CutVector = cutVec });
        }

        /// <summary>A union fitting joining two connectors that face each other: an instance between them, connected to both.</summary>
        public FamilyInstance NewUnionFitting(Connector connector1, Connector connector2)
        {
            if (connector1 == null || connector2 == null) throw new Autodesk.Revit.Exceptions.ArgumentNullException(connector1 == null ? nameof(connector1) : nameof(connector2));
            XYZ at = connector1.Origin.Add(connector2.Origin).Divide(2);
            var fitting = Add(new FamilyInstance(document) { Location = new LocationPoint(at), LevelId = connector1.Owner?.LevelId ?? ElementId.InvalidElementId });
            fitting.AddParameter("Type", StorageType.ElementId, ElementId.InvalidElementId, BuiltInParameter.ELEM_TYPE_PARAM);
            XYZ axis = connector2.Origin.Subtract(connector1.Origin);
            if (!axis.IsZeroLength())
            {
                fitting.HandOrientation = axis.Normalize();
                XYZ facing = XYZ.BasisZ.CrossProduct(fitting.HandOrientation);
                fitting.FacingOrientation = facing.IsZeroLength() ? XYZ.BasisY : facing.Normalize();
            }
            foreach (var connector in new[] { connector1, connector2 })
            {
                var own = new Connector(fitting.MEPModel.ConnectorManager, connector.Origin, connector.Domain) { Shape = connector.Shape, Radius = connector.Radius, Width = connector.Width, Height = connector.Height };
                fitting.MEPModel.ConnectorManager.Connectors.Insert(own);
                own.ConnectTo(connector);
            }
            return fitting;
        }

        /// <summary>A linear dimension in a view between the references, along the line.</summary>
        public Dimension NewDimension(View view, Line line, ReferenceArray references)
        {
            if (view == null || line == null || references == null || references.Size < 2) throw new Autodesk.Revit.Exceptions.ArgumentException("A view, a line and two references are needed.");
            var dimension = Add(new Dimension(document) { OwnerViewId = view.Id, Location = new LocationCurve(line) });
            foreach (Reference reference in references) dimension.References.Append(reference);
            return dimension;
        }
    }

    /// <summary>Creates the application's non-element objects: category sets and parameter bindings.</summary>
    public class Application
    {
        public CategorySet NewCategorySet() => new CategorySet();
        public InstanceBinding NewInstanceBinding(CategorySet categorySet) => new InstanceBinding(categorySet);
        public TypeBinding NewTypeBinding(CategorySet categorySet) => new TypeBinding(categorySet);
    }
}

namespace Autodesk.Revit.ApplicationServices
{
    using Autodesk.Revit.DB;

    public partial class Application
    {
        private readonly Autodesk.Revit.Creation.Application create = new Autodesk.Revit.Creation.Application();
        public Autodesk.Revit.Creation.Application Create => create;

        /// <summary>The path of the shared parameter file; empty until set.</summary>
        public string SharedParametersFilename { get; set; } = string.Empty;

        /// <summary>The shared parameter file at SharedParametersFilename, or null when it is not set or does not exist.</summary>
        public DefinitionFile OpenSharedParameterFile()
            => string.IsNullOrWhiteSpace(SharedParametersFilename) || !File.Exists(SharedParametersFilename) ? null : DefinitionFile.Read(SharedParametersFilename);
    }
}

namespace Autodesk.Revit.DB
{
    /// <summary>An opening in a host element, bounded by its profile curves.</summary>
    public class Opening : Element
    {
        public Opening(Document document) : base(document) { }
        public Element Host { get; set; }
        public CurveArray BoundaryCurves { get; } = new CurveArray();
        public bool IsPerpendicularToFace { get; set; }
    }

    public class FootPrintRoof : RoofBase
    {
        public FootPrintRoof(Document document) : base(document) { }
    }

    public partial class RoofBase
    {
        public RoofType RoofType { get => Document?.GetElement(GetTypeId()) as RoofType; set => TypeId = value?.Id ?? ElementId.InvalidElementId; }
        private SlabShapeEditor slabShapeEditor;
        public SlabShapeEditor SlabShapeEditor => slabShapeEditor ?? (slabShapeEditor = new SlabShapeEditor());
    }

    public partial class Floor
    {
        /// <summary>A floor sloped along the slope arrow (its first end on the floor's level plane, rising by the slope).</summary>
        public static Floor Create(Document document, IList<CurveLoop> profile, ElementId floorTypeId, ElementId levelId, bool isStructural, Line slopeArrow, double slope)
        {
            var floor = Create(document, profile, floorTypeId, levelId);
            floor.IsStructural = isStructural; floor.SlopeArrow = slopeArrow; floor.Slope = slope;
            return floor;
        }
        public bool IsStructural { get; set; }
        public Line SlopeArrow { get; set; }
        public double Slope { get; set; }
    }

    public partial class ViewSection
    {
        /// <summary>A callout of the parent view over the box of the two corner points.</summary>
        public static View CreateCallout(Document document, ElementId parentViewId, ElementId viewFamilyTypeId, XYZ point1, XYZ point2)
        {
            if (!(document.GetElement(parentViewId) is View parent)) throw new Autodesk.Revit.Exceptions.ArgumentException("The parent is not a view.");
            var box = new BoundingBoxXYZ { Min = new XYZ(Math.Min(point1.X, point2.X), Math.Min(point1.Y, point2.Y), Math.Min(point1.Z, point2.Z)), Max = new XYZ(Math.Max(point1.X, point2.X), Math.Max(point1.Y, point2.Y), Math.Max(point1.Z, point2.Z)) };
            return document.AddElement(new ViewSection(document) { ViewType = ViewType.Detail, TypeId = viewFamilyTypeId, CropBox = box, CropBoxActive = true, Scale = parent.Scale, LevelId = parent.LevelId });
        }
    }

    /// <summary>The shape points drawn on a roof or floor.</summary>
    public class SlabShapeEditor
    {
        public List<XYZ> Points { get; } = new List<XYZ>();
        public bool IsEnabled => Points.Count > 0;
        public void ResetSlabShape() => Points.Clear();
        public XYZ DrawPoint(XYZ location) { Points.Add(location); return location; }
    }

    public class ModelCurveArray : IEnumerable
    {
        private readonly List<ModelCurve> items = new List<ModelCurve>();
        public int Size => items.Count;
        public bool IsEmpty => items.Count == 0;
        public void Append(ModelCurve modelCurve) => items.Add(modelCurve);
        public ModelCurve get_Item(int index) => items[index];
        public IEnumerator GetEnumerator() => items.GetEnumerator();
    }

    public class DetailCurveArray : IEnumerable
    {
        private readonly List<DetailCurve> items = new List<DetailCurve>();
        public int Size => items.Count;
        public bool IsEmpty => items.Count == 0;
        public void Append(DetailCurve detailCurve) => items.Add(detailCurve);
        public DetailCurve get_Item(int index) => items[index];
        public IEnumerator GetEnumerator() => items.GetEnumerator();
    }

    public partial class CurveElement
    {
        /// <summary>The element whose sketch the curve belongs to (a footprint roof's outline).</summary>
        public ElementId OwnerId { get; set; } = ElementId.InvalidElementId;
    }

    public partial class Dimension
    {
        public ReferenceArray References { get; } = new ReferenceArray();
    }

    public partial class ReferencePoint
    {
        public void SetCoordinateSystem(Transform coordinateSystem) => Position = coordinateSystem.Origin;
    }

    /// <summary>An ellipse (or part of one) around its centre: the point at angle t is centre + X·rx·cos t + Y·ry·sin t.</summary>
    public class Ellipse : Curve
    {
        private Ellipse() { }
        public XYZ Center { get; private set; }
        public double RadiusX { get; private set; }
        public double RadiusY { get; private set; }
        public XYZ XDirection { get; private set; }
        public XYZ YDirection { get; private set; }
        public XYZ Normal => XDirection.CrossProduct(YDirection);

        public static Curve CreateCurve(XYZ center, double xRadius, double yRadius, XYZ xAxis, XYZ yAxis, double startParameter, double endParameter)
        {
            if (xRadius <= 0 || yRadius <= 0) throw new Autodesk.Revit.Exceptions.ArgumentException("The radii must be positive.");
            return new Ellipse { Center = center, RadiusX = xRadius, RadiusY = yRadius, XDirection = xAxis.Normalize(), YDirection = yAxis.Normalize(), startParameter = startParameter, endParameter = endParameter, IsBound = true };
        }

        public override XYZ EvaluateRaw(double parameter) => Center.Add(XDirection.Multiply(RadiusX * Math.Cos(parameter))).Add(YDirection.Multiply(RadiusY * Math.Sin(parameter)));

        public override double Length
        {
            get
            {
                double s = 0; const int n = 256;
                for (int i = 0; i < n; i++) s += Evaluate((double)i / n, true).DistanceTo(Evaluate((double)(i + 1) / n, true));
                return s;
            }
        }

        public override Curve CreateTransformed(Transform transform)
            => CreateCurve(transform.OfPoint(Center), RadiusX * transform.Scale, RadiusY * transform.Scale, transform.OfVector(XDirection), transform.OfVector(YDirection), startParameter, endParameter);

        public override Curve CreateReversed()
            => CreateCurve(Center, RadiusX, RadiusY, XDirection, YDirection.Negate(), -endParameter, -startParameter);
    }

    #region shared parameter files

    /// <summary>A shared parameter file: groups of external definitions, kept in a tab-separated text file.</summary>
    public class DefinitionFile
    {
        internal const string GroupLine = "GROUP", ParameterLine = "PARAM";
        private DefinitionFile(string filename) { Filename = filename; Groups = new DefinitionGroups(this); }
        public string Filename { get; }
        public DefinitionGroups Groups { get; }

        internal static DefinitionFile Read(string filename)
        {
            var file = new DefinitionFile(filename);
            foreach (var line in File.ReadAllLines(filename))
            {
                var cells = line.Split('\t');
                if (cells[0] == GroupLine && cells.Length > 1) file.Groups.Add(cells[1]);
                else if (cells[0] == ParameterLine && cells.Length > 4 && Guid.TryParse(cells[1], out Guid guid) && Enum.TryParse(cells[3], out ParameterType type))
                    (file.Groups[cells[4]] ?? file.Groups.Add(cells[4])).Definitions.Add(new ExternalDefinition(cells[2], type, guid));
            }
            return file;
        }

        internal void Save()
        {
            var lines = new List<string>();
            foreach (var group in Groups)
            {
                lines.Add(GroupLine + "\t" + group.Name);
                foreach (ExternalDefinition definition in group.Definitions)
                    lines.Add(string.Join("\t", ParameterLine, definition.GUID.ToString(), definition.Name, definition.ParameterType.ToString(), group.Name));
            }
            File.WriteAllLines(Filename, lines);
        }
    }

    public class DefinitionGroups : IEnumerable<DefinitionGroup>
    {
        private readonly DefinitionFile file;
        private readonly List<DefinitionGroup> groups = new List<DefinitionGroup>();
        internal DefinitionGroups(DefinitionFile file) { this.file = file; }
        public DefinitionGroup this[string name] => groups.FirstOrDefault(g => g.Name == name);
        public int Size => groups.Count;
        internal DefinitionGroup Add(string name) { var group = new DefinitionGroup(file, name); groups.Add(group); return group; }

        /// <summary>A new group, written to the file; a name in use is refused.</summary>
        public DefinitionGroup Create(string name)
        {
            if (string.IsNullOrWhiteSpace(name) || this[name] != null) throw new Autodesk.Revit.Exceptions.ArgumentException("The group name is empty or in use.");
            var group = Add(name);
            file.Save();
            return group;
        }

        public IEnumerator<DefinitionGroup> GetEnumerator() => groups.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public class DefinitionGroup
    {
        internal DefinitionGroup(DefinitionFile file, string name) { Name = name; Definitions = new Definitions(file, this); }
        public string Name { get; }
        public Definitions Definitions { get; }
    }

    public class Definitions : IEnumerable<Definition>
    {
        private readonly DefinitionFile file;
        private readonly DefinitionGroup group;
        private readonly List<ExternalDefinition> items = new List<ExternalDefinition>();
        internal Definitions(DefinitionFile file, DefinitionGroup group) { this.file = file; this.group = group; }
        public Definition this[string name] => items.FirstOrDefault(d => d.Name == name);
        public int Size => items.Count;
        internal void Add(ExternalDefinition definition) { definition.OwnerGroup = group; items.Add(definition); }

        /// <summary>A new external definition, written to the file; a name in use is refused.</summary>
        public Definition Create(ExternalDefinitionCreationOptions options)
        {
            if (options == null || string.IsNullOrWhiteSpace(options.Name) || this[options.Name] != null) throw new Autodesk.Revit.Exceptions.ArgumentException("The parameter name is empty or in use.");
            var definition = new ExternalDefinition(options.Name, options.Type, options.GUID == Guid.Empty ? Guid.NewGuid() : options.GUID);
            Add(definition);
            file.Save();
            return definition;
        }

        public IEnumerator<Definition> GetEnumerator() => items.Cast<Definition>().GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public class ExternalDefinitionCreationOptions
    {
        public ExternalDefinitionCreationOptions(string name, ParameterType type) { Name = name; Type = type; }
        public string Name { get; set; }
        public ParameterType Type { get; set; }
        public Guid GUID { get; set; }
    }

    /// <summary>A definition of a shared parameter file, known by its GUID.</summary>
    public class ExternalDefinition : Definition
    {
        internal ExternalDefinition(string name, ParameterType parameterType, Guid guid) : base(name) { ParameterType = parameterType; GUID = guid; }
        public Guid GUID { get; }
        public ParameterType ParameterType { get; }
        public DefinitionGroup OwnerGroup { get; internal set; }
    }

    /// <summary>The element of a shared parameter bound in a document.</summary>
    public class SharedParameterElement : ParameterElement
    {
        public SharedParameterElement(Document document) : base(document) { }
        public Guid GuidValue { get; set; }

        /// <summary>The document's element of the shared parameter with that GUID, or null.</summary>
        public static SharedParameterElement Lookup(Document document, Guid guid)
            => document?.Elements.OfType<SharedParameterElement>().FirstOrDefault(e => e.GuidValue == guid);
    }

    public partial class BindingMap
    {
        /// <summary>Binds in the default group (data).</summary>
        public bool Insert(Definition definition, Binding binding) => Insert(definition, binding, BuiltInParameterGroup.PG_DATA);
        internal Document Document { get; set; }

        /// <summary>A shared parameter bound for the first time gets its element in the document.</summary>
        private void OnBound(Definition definition)
        {
            if (definition is ExternalDefinition external && Document != null && SharedParameterElement.Lookup(Document, external.GUID) == null)
                Document.AddElement(new SharedParameterElement(Document) { Name = external.Name, GuidValue = external.GUID, Definition = external });
        }
    }

    #endregion
}

namespace Autodesk.Revit.DB.Structure
{
    public enum AnalyticalCurveType { RigidLinkHead = 0, RigidLinkTail = 1, ActiveCurves = 2, RawCurves = 3, ApproximatedCurves = 4 }

    /// <summary>The analytical model of an element (a host's boundary, a member's stick): its curves.</summary>
    public class AnalyticalModel : Element
    {
        public AnalyticalModel(Document document) : base(document) { }
        public List<Curve> Curves { get; } = new List<Curve>();
        public IList<Curve> GetCurves(AnalyticalCurveType curveType) => Curves.ToList();
    }

    /// <summary>The analytical stick (line) of a framing member or column: its curves.</summary>
    public class AnalyticalModelStick : Analytical.AnalyticalModel
    {
        public AnalyticalModelStick(Document document) : base(document) { }
    }
}

namespace Autodesk.Revit.DB.Structure.StructuralSections
{
    /// <summary>Sections measured by an overall height and width.</summary>
    public class StructuralSectionRectangular : StructuralSection { }

    public class StructuralSectionConcreteRectangle : StructuralSectionRectangular { }
    public class StructuralSectionRectangularBar : StructuralSectionRectangular { }
    public class StructuralSectionRectangleParameterized : StructuralSectionRectangular { }

    public class StructuralSectionConcreteT : StructuralSectionRectangular
    {
        public double CantileverHeight { get; set; }
        public double CantileverLength { get; set; }
    }

    public class StructuralSectionIWelded : StructuralSectionRectangular
    {
        public double TopFlangeWidth { get; set; }
        public double BottomFlangeWidth { get; set; }
        public double TopFlangeThickness { get; set; }
        public double BottomFlangeThickness { get; set; }
        public double WebThickness { get; set; }
    }

    /// <summary>Rolled sections: web and flange thicknesses, web fillet.</summary>
    public class StructuralSectionHotRolled : StructuralSectionRectangular
    {
        public double WebThickness { get; set; }
        public double FlangeThickness { get; set; }
        public double WebFillet { get; set; }
    }

    public class StructuralSectionGeneralI : StructuralSectionHotRolled { public double FlangeFillet { get; set; } }
    public class StructuralSectionIWideFlange : StructuralSectionGeneralI { }
    public class StructuralSectionIParallelFlange : StructuralSectionGeneralI { }
    public class StructuralSectionISplitParallelFlange : StructuralSectionGeneralI { }
    public class StructuralSectionGeneralT : StructuralSectionHotRolled { public double FlangeFillet { get; set; } }
    public class StructuralSectionStructuralTees : StructuralSectionGeneralT { }
    public class StructuralSectionLAngle : StructuralSectionHotRolled { public double FlangeFillet { get; set; } }
    public class StructuralSectionCParallelFlange : StructuralSectionHotRolled { public double FlangeFillet { get; set; } }

    /// <summary>Cold-formed sections: one nominal wall thickness, inner fillet.</summary>
    public class StructuralSectionColdFormed : StructuralSectionRectangular
    {
        public double WallNominalThickness { get; set; }
        public double InnerFillet { get; set; }
    }

    public class StructuralSectionLProfile : StructuralSectionColdFormed { }
    public class StructuralSectionCProfile : StructuralSectionColdFormed { }
    public class StructuralSectionGeneralLZ : StructuralSectionColdFormed { public double BottomFlangeLength { get; set; } }
    public class StructuralSectionZProfile : StructuralSectionGeneralLZ { }
    public class StructuralSectionRectangleHSS : StructuralSectionColdFormed { public double OuterFillet { get; set; } }

    /// <summary>Round sections: diameter, and the wall of hollow ones.</summary>
    public class StructuralSectionRound : StructuralSection { public double Diameter { get; set; } }
    public class StructuralSectionGeneralR : StructuralSectionRound { public double WallNominalThickness { get; set; } }
    public class StructuralSectionPipeStandard : StructuralSectionGeneralR { }
    public class StructuralSectionRoundHSS : StructuralSectionGeneralR { }
}

namespace Autodesk.Revit.DB.Electrical
{
    public class ConduitType : MEPCurveType
    {
        public ConduitType(Document document) : base(document) { }
    }

    public class Conduit : MEPCurve
    {
        public Conduit(Document document) : base(document) { }
        public static Conduit Create(Document document, ElementId conduitType, XYZ startPoint, XYZ endPoint, ElementId levelId)
            => document.AddElement(new Conduit(document) { TypeId = conduitType, LevelId = levelId, Location = new LocationCurve(Line.CreateBound(startPoint, endPoint)) });
    }
}

namespace Autodesk.Revit.DB.Mechanical
{
    public class FlexDuctType : MEPCurveType { public FlexDuctType(Document document) : base(document) { } }
    public class FlexDuct : MEPCurve { public FlexDuct(Document document) : base(document) { } }
}

namespace Autodesk.Revit.DB.Plumbing
{
    public class FlexPipeType : MEPCurveType { public FlexPipeType(Document document) : base(document) { } }
    public class FlexPipe : MEPCurve { public FlexPipe(Document document) : base(document) { } }
}

namespace Autodesk.Revit.Exceptions
{
    public class ArgumentNullException : ArgumentException
    {
        public ArgumentNullException(string parameterName) : base("The argument is null: " + parameterName) { }
    }
}
