// Written from their callers (Analysis/ShapeConversions.ToUnits: an outline split into one record per
// part, read back by ToProfileCurveLoops; Analysis ComputeAngle: the first three vertices make the
// outline's plane): the points a closed outline is split at, and its extracted vertices, are its
// vertices (ToVertexList).
using System.Collections.Generic;
using Geometry;

namespace App.Geometry
{
    public static partial class GeometryExtensions3
    {
        public static List<Vector3D> FindSplitPoints(this Contour contour, double closeTolerance, double pointTolerance) => ToVertexList(contour, closeTolerance, pointTolerance);
        public static List<Vector3D> ExtractVertices(this Contour contour, double closeTolerance, double pointTolerance) => ToVertexList(contour, closeTolerance, pointTolerance);
    }
}
