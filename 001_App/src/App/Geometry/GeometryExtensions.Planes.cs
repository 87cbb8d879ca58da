// Members of GeometryExtensions that the host conversions call (RevitUtilities/ElementConverters.cs,
// RevitExtensions/RevitHelpers2.cs) and no file held: the plane fitted through any curve, under the
// names they are called by.
using Geometry;

namespace App.Geometry
{
    public static partial class GeometryExtensions
    {
        public static Pose FitPlane(this Curve2 curve, double tolerance = 1e-6) => FitPlaneDynamic(curve, tolerance);

        public static Pose BestFitPlane(this Curve2 curve, double tolerance = 1e-6) => FitPlaneDynamic(curve, tolerance);
    }
}
