using Autodesk.Revit.DB;
using Geometry;

namespace RevitExtensions {
    /// <summary>
    /// Members of ElementConverters that the 2-D export contexts call: a host
    /// box as an own box, its corners converted like every other point (XyzToPointData), and a
    /// segment to a host line and back (= ToCurve / ToCurveData).
    /// </summary>
    public static partial class ElementConverters {

        public static BoundingBox ToBoundsData (this BoundingBoxXYZ box) => box == null ? null : new BoundingBox {
            Min = box.Min.XyzToPointData (), Max = box.Max.XyzToPointData ()
        };

        public static Geometry.LineSegment ToLineSegment (this Line line) => (Geometry.LineSegment) ToCurveData (line);
    }
}
