// Stand-in for the host's API: the element subclasses the host query library (001 RevitExtensions)
// lists by base class (curve elements, hosted sweeps, annotation and tag types, panels, trusses,
// curtain system, panel and group types; the surface base of planes).
// Names only, each on its base class; no behaviour beyond the base.
namespace Autodesk.Revit.DB
{
    public class CurveByPoints : CurveElement { public CurveByPoints(Document document) : base(document) { } }
    public class SymbolicCurve : CurveElement { public SymbolicCurve(Document document) : base(document) { } }
    public class DetailArc : DetailCurve { public DetailArc(Document document) : base(document) { } }
    public class DetailEllipse : DetailCurve { public DetailEllipse(Document document) : base(document) { } }
    public class DetailNurbSpline : DetailCurve { public DetailNurbSpline(Document document) : base(document) { } }
    public class ModelArc : ModelCurve { public ModelArc(Document document) : base(document) { } }
    public class ModelEllipse : ModelCurve { public ModelEllipse(Document document) : base(document) { } }
    public class ModelHermiteSpline : ModelCurve { public ModelHermiteSpline(Document document) : base(document) { } }
    public class ModelLine : ModelCurve { public ModelLine(Document document) : base(document) { } }
    public class ModelNurbSpline : ModelCurve { public ModelNurbSpline(Document document) : base(document) { } }
    public class CombinableElement : Element { public CombinableElement(Document document) : base(document) { } }
    public class AnnotationSymbol : FamilyInstance { public AnnotationSymbol(Document document) : base(document) { } }
    public class Panel : FamilyInstance
    {
        public Panel(Document document) : base(document) { }
        /// <summary>The wall the panel stands in (its host), or null.</summary>
        public ElementId FindHostPanel() => (Host as Wall)?.Id;
    }
    public class AnnotationSymbolType : FamilySymbol { public AnnotationSymbolType(Document document) : base(document) { } }
    public class AreaTagType : FamilySymbol { public AreaTagType(Document document) : base(document) { } }
    public class SlabEdge : HostedSweep { public SlabEdge(Document document) : base(document) { } }
    public class CurtainSystemType : ElementType { public CurtainSystemType(Document document) : base(document) { } }
    public class PanelType : FamilySymbol { public PanelType(Document document) : base(document) { } }
    public class GroupType : ElementType { public GroupType(Document document) : base(document) { } }

    /// <summary>The base of the host's surfaces: projection of a point onto the surface.</summary>
    public abstract class Surface : GeometryObject
    {
        public abstract void Project(XYZ point, out UV uv, out double distance);
    }

    public static partial class LabelUtils
    {
        public static string GetLabelFor(ParameterType parameterType) => parameterType.ToString();
        public static string GetLabelFor(BuiltInParameterGroup parameterGroup) => parameterGroup.ToString();
    }
}

namespace Autodesk.Revit.DB.Architecture
{
    public class Fascia : HostedSweep { public Fascia(Document document) : base(document) { } }
    public class Gutter : HostedSweep { public Gutter(Document document) : base(document) { } }
}

namespace Autodesk.Revit.DB.Structure
{
    public class AreaReinforcementCurve : CurveElement { public AreaReinforcementCurve(Document document) : base(document) { } }
    public class TrussType : FamilySymbol { public TrussType(Document document) : base(document) { } }
}
