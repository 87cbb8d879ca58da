// Written from their callers (BuildRoomPlacements, GetBoundaryLoops): a room outline encloses a hole
// loop lying within it (ContainsCurve); a loop's area with the default tolerance when none is given.
namespace App.RebarGeometry
{
    public static partial class ElementExtensions
    {
        public static bool Encloses(this global::Geometry.Polyline outline, global::Geometry.Polyline loop) => App.Geometry.GeometryExtensions3.IsWithinRegion(outline, loop);

        public static double GetArea(this global::Geometry.Polyline loop, double? tolerance) => App.Geometry.GeometryExtensions3.Area(loop, tolerance ?? 1e-06);
    }
}
