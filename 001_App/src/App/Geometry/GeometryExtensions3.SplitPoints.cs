// Written from its callers (Analysis/ShapeConversions.ToUnits: an outline split into one record per
// part, read back by ToProfileCurveLoops): the points a closed outline is split at are its vertices.
using System.Collections.Generic;
using Geometry;

namespace App.Geometry
{
    public static partial class GeometryExtensions3
    {
        public static List<Vector3D> FindSplitPoints(this Contour contour, double closeTolerance, double pointTolerance) => ToVertexList(contour, closeTolerance, pointTolerance);
    }
}
