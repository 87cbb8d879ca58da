using System.Collections.Generic;
using System.Linq;
using App.Geometry;
using Diagram.Model;
using Geometry;
using ShapeGroup = Diagram.Model.ShapeGroup;

namespace Routing
{
    /// <summary>
    /// Members of GeometryExtensions that the routing code calls and no file held, written from
    /// their calls (issue 5 job 3): the clustering context of
    /// PartitionIntoClusters, and the forms the calls use of members that stand under other names.
    /// </summary>
    public static partial class GeometryExtensions
    {
        /// <summary>An outline lies inside another (SplitAtVertex keeps the stops inside each piece), in the document's projection.</summary>
        public static bool IsInside(this Polyline inner, Polyline outer, double tolerance) => outer.IsInsidePolygon(inner, SharedState.Instance.Root.Root.Alignment, tolerance);

        /// <summary>The direction of a curve: a polyline's path direction, else its line direction.</summary>
        public static Vector3 GetPathDirection(this Geometry.Curve2 curve) => curve is Polyline path ? GetPathDirection(path) : GetLineDirection(curve);

        /// <summary>
        /// HasMatchingVertex on a network of end points (IsTerminal): the segment meets an end
        /// corner of the edge or of the edges the network groups with it ("0 端点": ends only; guess).
        /// </summary>
        public static bool IntersectsAtTerminal(this Polyline edge, LineSegment segment, Network2 network, double tolerance = 1E-06)
        {
            List<Polyline> edges = new List<Polyline> { edge };
            if (network != null && network.EdgeGroups.TryGetValue(edge, out List<Polyline> group)) edges.AddRange(group);
            return edges.Any(item => item.Corners.Count > 0 && (item.Corners.First().IsPointOnSegment(segment, tolerance) || item.Corners.Last().IsPointOnSegment(segment, tolerance)));
        }

        /// <summary>The closed loop of a group's connections (each one's start point, the first again at the end).</summary>
        private static Polyline Loop(List<LineSegment> connections)
        {
            List<Vector3D> corners = connections.Where(connection => connection != null).Select(connection => connection.First).ToList();
            if (corners.Count > 0) corners.Add(corners[0]);
            return new Polyline { Corners = corners };
        }

        /// <summary>
        /// IntersectsOutline: a group connection lies in the node's outline (MatchesTarget), or a
        /// node segment lies in the loop of the group's connections (AnyMatchesSource).
        /// </summary>
        private sealed class PlaneMatchClosure
        {
            public ElementNode Target;
            public ShapeGroup Source;

            public bool MatchesTarget(LineSegment connection) => connection != null && Target.Style.Root != null && Target.Style.Root.ContainsSegment(connection, 1e-6);

            public bool AnyMatchesSource(LineSegment segment) => segment != null && Loop(Source.Connections).ContainsSegment(segment, 1e-6);
        }

        /// <summary>SharesOutlineEdge: a connection of one group lies in the loop of the other's connections.</summary>
        private sealed class RegionContext
        {
            public ShapeGroup First;
            public ShapeGroup Second;

            public bool MatchesFirst(LineSegment connection) => connection != null && Loop(First.Connections).ContainsSegment(connection, 1e-6);

            public bool AnyMatchesSecond(LineSegment connection) => connection != null && Loop(Second.Connections).ContainsSegment(connection, 1e-6);
        }

        /// <summary>HasConflict: a box holds a point (GeometryExtensions3.Intersects of the point and the box).</summary>
        public static bool Intersects(this BoundingBox box, Vector3D point, double tolerance) => GeometryExtensions3.Intersects(point, box, tolerance);

        /// <summary>HasBlockedEdge: a sampled point lies in a blocked box (boundary included) or strictly inside an obstacle outline.</summary>
        public static bool Contains(this BoundingBox box, Vector3D point) => GeometryExtensions3.ContainsVertex(box, point, true, 1e-06);

        public static bool Contains(this Polyline outline, Vector3D point) => GeometryExtensions3.IsWithinRegion(outline, new List<Vector3D> { point }, false, 1e-06);

        /// <summary>HasConflict: a point lies on an edge, or on an edge the network groups with it.</summary>
        public static bool IsCoincident(this Polyline edge, Vector3D point, Network2 network)
        {
            if (GeometryExtensions3.Length(point, edge) <= 1e-06) return true;
            return network != null && network.EdgeGroups.TryGetValue(edge, out List<Polyline> group) && group.Any(item => GeometryExtensions3.Length(point, item) <= 1e-06);
        }

        public static bool IsCoincident(this Vector3D point, Polyline edge, Network2 network) => IsCoincident(edge, point, network);

        /// <summary>HasConflict: the network tested.</summary>
        private sealed class CaptureNone
        {
            public Network2 FaceRef;
        }

        /// <summary>HasConflict on a network of end points: the node's point lies on a selected edge (as the indexed edge is tested otherwise).</summary>
        private sealed class MatchSampleFilter
        {
            public CaptureNone Bounds;
            public Vector3D Anchor;

            public bool IsWithinBounds(Polyline edge) => edge.IsCoincident(Anchor, Bounds.FaceRef);
        }

        private sealed partial class DelegateCache
        {
            /// <summary>PartitionIntoClusters: the first and second plane coordinate of a cell.</summary>
            internal double FirstItem(double[] coordinates) => coordinates[0];

            internal double SecondItem(double[] coordinates) => coordinates[1];

            /// <summary>PartitionIntoClusters drops the clusters that received no cells.</summary>
            internal bool HasItems(List<Cell> cells) => cells.Count > 0;
        }

        /// <summary>
        /// PartitionIntoClusters: each cell's point (Anchor) in the plane coordinates of the
        /// clustering frame (origin and two axes), their means, and the coordinates of a cell by index.
        /// </summary>
        private sealed class ClusterContext
        {
            public Table Options;
            public Vector3 BasisX;
            public Vector3 BasisY;
            public Vector3D Origin;
            public double[][] Coordinates;
            public double MeanX;
            public double MeanY;

            public double[] ToCoordinates(Cell cell) => new[] { DotWithDirection(Origin, cell.Anchor, BasisX), DotWithDirection(Origin, cell.Anchor, BasisY) };

            public double ResidualX(double[] coordinates) => (coordinates[0] - MeanX) * (coordinates[0] - MeanX);

            public double ResidualY(double[] coordinates) => (coordinates[1] - MeanY) * (coordinates[1] - MeanY);

            public double CoordinateXForMin(int index) => Coordinates[index][0];

            public double CoordinateXForMax(int index) => Coordinates[index][0];

            public double CoordinateYForMin(int index) => Coordinates[index][1];

            public double CoordinateYForMax(int index) => Coordinates[index][1];
        }
    }
}
