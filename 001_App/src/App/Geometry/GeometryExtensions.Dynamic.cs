using Geometry;

namespace App.Geometry
{
    /// <summary>
    /// GetOutsideLine, as Analysis.ComputeCircleAngle names it: the plane of an outline (its
    /// Direction the normal that the outline's turning sense is checked against) = FitPlane, as
    /// GetPolylinePose/GetAnyPlaneOfPolyLoop.
    /// </summary>
    public static partial class GeometryExtensions
    {
        public static Pose GetOutsideLine(Polyline polyline, double tolerance = 1e-06) => FitPlane(polyline, tolerance);
    }
}
