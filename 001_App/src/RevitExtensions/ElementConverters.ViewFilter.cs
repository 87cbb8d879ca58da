// Members the closures of ElementConverters.Closures.cs read: the record a sheet is matched against, and
// a curve moved as a curve.
using Geometry;

namespace RevitExtensions
{
    public static partial class ElementConverters
    {
        private sealed partial class NonTemplateViewFilter
        {
            /// <summary>The viewport record whose view (Hint) and sheet (Text) are looked up, as ResolveViewport reads them.</summary>
            public Model.Ports.PositionInfo Source;
        }
    }
}

namespace App.Geometry
{
    public static partial class GeometryExtensions2
    {
        /// <summary>A curve moved by the offset keeps its type (SweepContext maps a region's outline with it).</summary>
        public static Curve2 Translate(this Curve2 curve, Vector3 offset) => (Curve2)Translate((Component)curve, offset);
    }
}
