// Missing members written from their callers: conversions of ElementBuilders that the element
// filters (ElementFiltering/FilterConverters.cs) call and that no ElementBuilders file holds.
using Autodesk.Revit.DB;
using Geometry;

namespace RevitExtensions
{
    public static partial class ElementBuilders
    {
        /// <summary>The host id of a stored id number.</summary>
        public static ElementId ToElementId(long id) => new ElementId(id);

        /// <summary>A point of 005's geometry as a host point (same coordinates).</summary>
        public static XYZ ToXyz(Point2 point) => new XYZ(point.X, point.Y, point.Z);
    }
}
