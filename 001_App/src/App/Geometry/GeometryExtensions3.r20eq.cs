// Written from its caller (App.RebarGeometry BuildRoomPlacements: a room's outer loop, its near-duplicate
// corners dropped before it is closed again): the loop's corners without the repeated closing corner
// (ToVertexList).
using System.Collections.Generic;
using Geometry;

namespace App.Geometry
{
    public static partial class GeometryExtensions3
    {
        public static List<Vector3D> RemoveNearDuplicates(this Contour contour, double closeTolerance, double pointTolerance) => ToVertexList(contour, closeTolerance, pointTolerance);
    }
}
