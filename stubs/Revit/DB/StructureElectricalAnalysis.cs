// Stand-in for the host's API (Autodesk.Revit.DB.Structure, .Electrical, .Analysis): only the members the parts call.
namespace Autodesk.Revit.DB.Structure
{
    public enum StructuralType { NonStructural = 0, Beam = 1, Brace = 2, Column = 3, Footing = 4, UnknownFraming = 5 }
}

namespace Autodesk.Revit.DB.Electrical
{
    public partial class Wire : Element
    {
        public Wire(Document document) : base(document) { }
        public WiringType WiringType { get; set; }
        /// <summary>The count of the wire's vertices: its ends and the points it bends at.</summary>
        public int NumberOfVertices { get; set; } = 2;
    }

    public enum WiringType { Chamfer = 0, Arc = 1 }
}

namespace Autodesk.Revit.DB.Analysis
{
    public partial class EnergyAnalysisSurface : Element
    {
        public EnergyAnalysisSurface(Document document) : base(document) { }
    }
}

// Namespaces the parts import and take nothing from (a namespace is seen through its types).
namespace Autodesk.Revit.DB.IFC { internal static class NamespaceMarker { } }
namespace Autodesk.Revit.DB.Lighting { internal static class NamespaceMarker { } }
namespace Autodesk.Revit.DB.Structure.StructuralSections { internal static class NamespaceMarker { } }
