using System.Collections.Generic;
using System.Linq;
using App.Geometry;
using Diagram.Model;
using Geometry;

namespace Routing
{
    /// <summary>
    /// Closure classes of GeometryExtensions members: the lambda-cache selectors of
    /// ToClosedPolyline and GroupByCluster, the corner matches of IsSameShapeDefault and
    /// HasSameVertexSet, the nearest rule hits of FindNearestPoints, the child costs of
    /// ComputePrimaryCost/ComputeSecondaryCost/ComputeTertiaryCost, the proximity tests of
    /// IsReachable(Vector3D, Element2), the edge points of IsReachable(Network2, Element2) (each
    /// through the point overload with the captured element and tolerance) and the row and cell
    /// tests of IsFullyCovered(Vector3D)/IsFullyCovered(LineSegment).
    /// </summary>
    public static partial class GeometryExtensions
    {
        private sealed partial class DelegateCache
        {
            /// <summary>ToClosedPolyline: each segment gives its start point; the first is appended again after.</summary>
            internal Vector3D StartOf(LineSegment segment) => segment.First;

            /// <summary>GroupByCluster: a cell is clustered at its point, Anchor.</summary>
            internal Vector3D AnchorOf(Cell cell) => cell.Anchor;
        }

        /// <summary>IsSameShapeDefault: a corner of one outline lies at some corner of the other.</summary>
        private sealed class NearVertexClosure
        {
            public HashSet<Vector3D> Vertices;

            public bool ContainsNear(Vector3D corner) => Vertices.Any(vertex => GeometryExtensions3.Distance(vertex, corner) <= 1e-6);
        }

        /// <summary>HasSameVertexSet: a corner of one outline lies at some corner of the other.</summary>
        private sealed class DistinctSetContext
        {
            public HashSet<Vector3D> Edges;

            public bool ContainsNearEdge(Vector3D corner) => Edges.Any(vertex => GeometryExtensions3.Distance(vertex, corner) <= 1e-6);
        }

        /// <summary>
        /// FindNearestPoints: the crossings of a rule with the forward (Region) or backward
        /// (OtherRegion) segment from Origin, and their distances from Origin.
        /// </summary>
        private sealed class NeighborQuery
        {
            public Vector3D Origin;
            public Vector3 Options;
            public LineSegment Region;
            public LineSegment OtherRegion;

            public IEnumerable<Vector3D> FindInRegion(Polyline rule) => GeometryExtensions3.IntersectPolyline(rule, Region);

            public IEnumerable<Vector3D> FindInOtherRegion(Polyline rule) => GeometryExtensions3.IntersectPolyline(rule, OtherRegion);

            public double MeasureFromOrigin(Vector3D point) => GeometryExtensions3.Distance(Origin, point);

            public double MeasureToOrigin(Vector3D point) => GeometryExtensions3.Distance(point, Origin);
        }

        /// <summary>ComputePrimaryCost: a top-level node adds the primary cost of each child.</summary>
        private sealed class LengthAccumulator
        {
            public double Total;

            public void AccumulateLength(ElementNode child) => Total = Total + ComputePrimaryCost(child);
        }

        /// <summary>ComputeSecondaryCost: a top-level node adds the secondary cost of each child.</summary>
        private sealed class AreaAccumulator
        {
            public double Total;

            public void AccumulateArea(ElementNode child) => Total = Total + ComputeSecondaryCost(child);
        }

        /// <summary>ComputeTertiaryCost: a top-level node adds the tertiary cost of each child.</summary>
        private sealed class TertiaryAccumulator
        {
            public double Total;

            public void AccumulateVolume(ElementNode child) => Total = Total + ComputeTertiaryCost(child);
        }

        /// <summary>
        /// IsReachable(Vector3D, Element2): the point lies within Tolerance of a thresholded segment,
        /// and each checked point lies within Tolerance of one of the owner's entries.
        /// </summary>
        private sealed class ProximityCheck
        {
            public Vector3D Reference;
            public double Tolerance;
            public List<Polyline> Items;

            public bool IsNearRegion(LineSegment segment) => GeometryExtensions3.DistanceToEdge(Reference, segment) <= Tolerance;

            public bool HasItemNear(Vector3D point) => Items.Any(item => GeometryExtensions3.Length(point, item) <= Tolerance);
        }

        /// <summary>IsReachable(Network2, Element2): each edge point of the network is reachable for the element.</summary>
        private sealed class ModelThresholdCheck
        {
            public Diagram.Model.Element2 Model;
            public double Threshold;

            public bool IsWithinModel(Vector3D point) => IsReachable(point, Model, Threshold);
        }

        /// <summary>IsFullyCovered(Vector3D): the projected point lies in a row's box.</summary>
        private sealed class CoincidenceCheck
        {
            public Vector3D Reference;

            public bool IsCoincident(BoundingBox row) => GeometryExtensions3.Intersects(Reference, row, 1e-06);
        }

        /// <summary>IsFullyCovered(Vector3D), locked table: the points lie inside a cell's outline.</summary>
        private sealed class ListMembership
        {
            public List<Vector3D> Items;

            public bool IsInItems(Polyline cell) => IsInsideRingDefault(cell, Items, true, 1e-06);
        }

        /// <summary>IsFullyCovered(LineSegment): both ends of the segment lie in a row's box.</summary>
        private sealed class PointCoincidence
        {
            public LineSegment Point;

            public bool IsCoincidentPoint(BoundingBox row) => GeometryExtensions3.Intersects(Point.First, row, 1e-06) && GeometryExtensions3.Intersects(Point.Second, row, 1e-06);
        }
    }
}
