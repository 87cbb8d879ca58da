// Second names of ElementConverters.ToCurveData (a host curve as an own curve) under which the
// analytical-curve and column-axis readers (ElementExtensions GetAnalyticalCurves, GetColumnSegment)
// call it, and of XyzToPointData (a host point as an own point) under which ElementQueries
// GetOuterCurveLoop calls it; no file held them.
using Autodesk.Revit.DB;
using Geometry;

namespace RevitExtensions
{
    public static partial class ElementConverters
    {
        public static Curve2 ToCurve(this Curve curve) => ToCurveData(curve);

        public static Curve2 ToSurfaceData(this Curve curve) => ToCurveData(curve);

        public static Vector3D ToVector3D(this XYZ point) => XyzToPointData(point);
    }
}
