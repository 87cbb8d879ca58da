using System;
using System.Collections.Generic;
using System.Linq;
using App.Geometry;
using Configuration2;
using Diagram.Model;
using Geometry;
using Slicing;
using Curve2 = Diagram.Model.Curve2;
using ShapeGroup = Diagram.Model.ShapeGroup;

namespace Routing
{
    /// <summary>
    /// Members of GeometryExtensions that its callers use: grid points, loop and outline tests,
    /// the routing steps' readings of cells, tags and render options, and the lambda cache.
    /// </summary>
    public static partial class GeometryExtensions
    {
        private sealed partial class DelegateCache
        {
            internal static readonly DelegateCache Instance2 = new DelegateCache();

            /// <summary>The two end points of a label segment.</summary>
            internal IEnumerable<Vector3D> EndPoints(LineSegment segment) => new[] { segment.First, segment.Second };

            /// <summary>Median keeps the values that are numbers (not NaN, not infinite).</summary>
            internal bool IsFinite(double value) => !double.IsNaN(value) && !double.IsInfinity(value);
        }

        /// <summary>The points CollectEdges gathers; AddSegments adds the sample points of a grouped edge.</summary>
        private sealed class EdgeCollector
        {
            public List<Vector3D> Results;

            public void AddSegments(Polyline edge) => Results.AddRange(GeometryExtensions3.SamplePoints(edge));
        }

        /// <summary>A grid point scaled back (the inverse of ToScaledPoint): plane coordinates, Z = 0.</summary>
        public static Vector3D ToVector3D(this IntPoint point, double scale) => new Vector3D { X = point.X / scale, Y = point.Y / scale, Z = 0 };

        /// <summary>
        /// True when a loop reaches beyond what the integer grid (scale 1e6) can hold, so it cannot
        /// be compared as a polygon.
        /// </summary>
        public static bool IsOversized(this Polyline loop)
        {
            double limit = long.MaxValue / 4d / 1000000.0;
            return loop.Corners.Any(point => Math.Abs(point.X) > limit || Math.Abs(point.Y) > limit || Math.Abs(point.Z) > limit);
        }

        private sealed partial class DelegateCache
        {
            /// <summary>PartitionIntoClusters: the first and second plane coordinate of a cell.</summary>
            internal double FirstItem(double[] coordinates) => coordinates[0];

            internal double SecondItem(double[] coordinates) => coordinates[1];

            /// <summary>PartitionIntoClusters drops the clusters that received no cells.</summary>
            internal bool HasItems(List<Cell> cells) => cells.Count > 0;

            /// <summary>CountPenalty: a point outside the drawing's covered area costs 2.</summary>
            internal bool IsNotEmpty(Vector3D point) => !IsFullyCovered(point);

            /// <summary>GenerateStraightCandidates: the bounds of a marker group.</summary>
            internal BoundingBox BoundsOf(ConstraintGroup group) => GeometryExtensions3.BoundsOfMesh(group);

            /// <summary>FindRoutes: a curve's range setting gives its reading (as GenerateSegments(Cell) reads them).</summary>
            internal Reading ReadingOf(RangeSettings range) => range.Context;

            /// <summary>FilterAndLinkRoutes: a straight reading (Kind1, the range GenerateStraightCandidates reads).</summary>
            internal bool IsStraightReading(Reading reading) => reading.Kind == SharedKindP.Kind1;

            /// <summary>FilterAndLinkRoutes, FindRoutes: a stepped/turn reading (Kind2, the range GenerateFallbackSections and CreateRouteAtStep read).</summary>
            internal bool IsTurnReading(Reading reading) => reading.Kind == SharedKindP.Kind2;

            /// <summary>FindRoutes: a range setting other than the direct one (Kind1) lets the stepped search run.</summary>
            internal bool IsNotDirectRange(RangeSettings range) => range.Direction != SharedKindP.Kind1;

            /// <summary>FindRoutes: routes are ordered by their weight plus their distance from the curve's middle (Opacity + Thickness, as BuildCandidate sets them).</summary>
            internal double OrderWeight(Layer route) => route.Opacity + route.Thickness;

            /// <summary>CreateRouteCandidates: a cell with a box and an anchor can be measured and routed.</summary>
            internal bool IsNotZero(Cell cell) => cell.Label != null && cell.Anchor != null;

            /// <summary>Route: a placed tag gives the cell it belongs to (its owner).</summary>
            internal ISharedSettings OwnerOf(ElementNode node) => node.Owner;

            /// <summary>Route(bounds, …): a column tag that, after layout, lies on a placed node.</summary>
            internal bool CrossesPlacedNode(ElementNode node) => Crosses(node, SharedState.Instance.Nodes, false);

            /// <summary>Route(bounds, …): a column candidate is grouped by the number of tags it places.</summary>
            internal int CountChildren(Cell2 candidate) => candidate.Children.Count;

            /// <summary>Route(bounds, …): the group key, the number of tags placed.</summary>
            internal int GroupKey(IGrouping<int, Cell2> group) => group.Key;

            /// <summary>AllSegmentsValid: a reading of the render options is valid.</summary>
            internal bool IsValidReading(Reading reading) => reading.IsValid;
        }

        /// <summary>An outline lies inside another (SplitAtVertex keeps the stops inside each piece), in the document's projection.</summary>
        public static bool IsInside(this Polyline inner, Polyline outer, double tolerance) => outer.IsInsidePolygon(inner, SharedState.Instance.Root.Root.Alignment, tolerance);

        /// <summary>The direction of a curve: a polyline's path direction, else its line direction.</summary>
        public static Vector3 GetPathDirection(this Geometry.Curve2 curve) => curve is Polyline path ? GetPathDirection(path) : GetLineDirection(curve);

        /// <summary>
        /// HasMatchingVertex on a network of end points (IsTerminal): the segment meets an end
        /// corner of the edge or of the edges the network groups with it ("0 端点": ends only).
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

        /// <summary>
        /// CountPenalty: a corner of a candidate outside the segment's box (visible table) or
        /// outside its marker regions (hidden table), the zones GenerateStraightCandidates places in.
        /// </summary>
        private sealed class ToleranceChecks
        {
            public PathSegment Source;

            public bool IsBeyondTolerance(Vector3D point) => !point.Intersects(Source.Brush.Source, 1e-06);

            public bool IsOutsideZone(Vector3D point) => !point.LiesWithinAnyRegion(Source.Markers, 1e-06);
        }

        /// <summary>GenerateStraightCandidates: the grid point being tried.</summary>
        private sealed class EdgeHolder
        {
            public Vector3D Edge;
        }

        /// <summary>GenerateStraightCandidates: a later candidate whose point list is a known group's corners is a repeat.</summary>
        private sealed class PolygonEdgeCheck
        {
            public EdgeHolder Holder;
            public List<Vector3D> Edges;

            public bool IsCoincidentWithAnyEdge(ShapeGroup group) => group.Parent != null && Edges.SequenceEqual(group.Parent.Corners);
        }

        /// <summary>GenerateTurnCandidates: a section that starts at one of the segment's marker curves.</summary>
        private sealed class StartPointMatch
        {
            public Cell2 Context;

            public bool IsAtStartPoint(Geometry.Curve2 curve) => curve == Context.Style.Root.Corners.First();
        }

        /// <summary>
        /// SplitRouteGroups: a cut node is kept when it has more children than the target's
        /// Opacity (strictly), as part 005's SplitGroups keeps a fragment with more entries than
        /// MinimumWeight.
        /// </summary>
        public static bool HasLongPart(this List<ElementNode> children, LineOptions options) => children.Count > options.Opacity;

        /// <summary>
        /// FindRoutes: the placement kind and curve being routed. A reading of another kind than
        /// the placement's (ToCategory); a found route is kept when its distance from the curve's
        /// middle (Thickness) lies within the placement's range setting (IsInRange) or below its
        /// upper bound (IsBelowThreshold); an unset (NaN) bound keeps it.
        /// </summary>
        private sealed class CandidateState
        {
            public SharedKindL Key;
            public Curve2 Range;

            public bool IsOtherKey(Reading reading) => reading.Kind != ToCategory(Key);

            public bool IsInRange(Layer route)
            {
                RangeSettings setting = Lookup(Range, Key);
                if (setting == null) return true;
                return !(route.Thickness < setting.MinValue) && !(route.Thickness > setting.MaxValue);
            }

            public bool IsBelowThreshold(Layer route)
            {
                RangeSettings setting = Lookup(Range, Key);
                if (setting == null) return true;
                return !(route.Thickness > setting.MaxValue);
            }
        }

        /// <summary>
        /// ComputeAllRoutes: a chunk of the document's segments is filtered and linked with the
        /// flag given to the call (FilterAndLinkRoutes fills the route cache).
        /// </summary>
        private sealed class FlagBatch
        {
            public bool Flag;

            public void ApplyFlag(List<Segment2> segments) => FilterAndLinkRoutes(segments, Flag);
        }

        /// <summary>
        /// Route: the cells placed by the first candidate; each candidate of the set is given
        /// them as its contents.
        /// </summary>
        private sealed class CandidateSet
        {
            public List<ISharedSettings> Values;

            public void AssignValues(Cell2 candidate) => candidate.Contents = Values;
        }

        /// <summary>
        /// Route(bounds, …): the table the column is laid out on; a cell's leader goes to its anchor
        /// in the table plane (for the cells ordered by angle and for those ordered on the side of
        /// a 90-degree column).
        /// </summary>
        private sealed class ConnectionMapper
        {
            public Table Source;

            public Vector3D SelectPrimary(Cell cell) => GeometryExtensions2.ProjectPointOntoPlane(cell.Anchor, Source.Left);
        }

        /// <summary>Route(bounds, …): the distance from the column start to an anchor along the table's Footer.</summary>
        private sealed class DistanceCheck
        {
            public ConnectionMapper Mapper;
            public Vector3D Point;

            public double MeasureDistance(Vector3D anchor) => System.Math.Abs(DotWithDirection(Point, anchor, Mapper.Source.Footer));
        }

        /// <summary>FindRoutes: the period of the curve that holds the projected point (within 1e-06).</summary>
        private sealed class PointProximity
        {
            public Vector3D Reference;

            public bool IsCloseTo(LineSegment period) => IsPointOnSegment(Reference, period, 1e-06);
        }

        /// <summary>A reading's kind is the asked kind (SharedKindP is no flag set).</summary>
        public static bool Matches(this SharedKindP kind, SharedKindP other) => kind == other;

        /// <summary>ForEachPairInParallel: every pair of an item of the first list with an item of the second, in order.</summary>
        public static IEnumerable<Network2[]> EnumeratePairs(List<Network2> first, List<Network2> second)
        {
            foreach (Network2 a in first)
                foreach (Network2 b in second)
                    yield return new[] { a, b };
        }
    
        /// <summary>
        /// IsFullyCovered(ElementNode, Table): a rule covers the node's outline (Anchor), or the
        /// start or end segment, when their points lie inside the rule's ring within Tolerance. The
        /// point-wise tests (IsNotAnchor, IsNotStartPoint, IsNotEndPoint) take the corners and the
        /// segment ends; the others the sampled polylines.
        /// </summary>
        private sealed class DominanceContext
        {
            public ElementNode Model;
            public Polyline Anchor;
            public double Tolerance;

            public bool IsNotEqualToAnchor(Polyline rule) => !IsInsideRingDefault(rule, Anchor.Corners, true, Tolerance);

            public bool IsNotAnchor(Polyline rule) => !IsInsideRingDefault(rule, Anchor.Corners, true, Tolerance);

            public bool IsNotStartPoint(Polyline rule) => !IsInsideRingDefault(rule, Model.Style.Edge.Points, true, Tolerance);

            public bool IsNotEndPoint(Polyline rule) => !IsInsideRingDefault(rule, Model.Style.Connector.Points, true, Tolerance);
        }

        /// <summary>IsFullyCovered(ElementNode, Table): the sampled start segment (Anchor) lies inside a rule.</summary>
        private sealed class ConnectionContext
        {
            public DominanceContext Holder;
            public Polyline Anchor;

            public bool IsNotAnchorMatch(Polyline rule) => !IsInsideRingDefault(rule, Anchor.Corners, true, Holder.Tolerance);
        }

        /// <summary>IsFullyCovered(ElementNode, Table): the sampled end segment (Anchor) lies inside a rule.</summary>
        private sealed class ArcContext
        {
            public DominanceContext Holder;
            public Polyline Anchor;

            public bool IsNotAnchorMatchAlt(Polyline rule) => !IsInsideRingDefault(rule, Anchor.Corners, true, Holder.Tolerance);
        }

        /// <summary>
        /// HasMatchingFace(ISharedSettings): a selected edge of the primary network is the note
        /// (Anchor) itself (IsSameShapeDefault), a label lies inside it (both ends).
        /// </summary>
        private sealed class AnchorEquality
        {
            public Polyline Anchor;

            public bool IsSameAsAnchor(Polyline edge) => IsSameShapeDefault(edge, Anchor);

            public bool IsOnAnchorRegion(LineSegment label) => IsInsideRingDefault(Anchor, label.Points, true, 1e-06);
        }

        /// <summary>
        /// UpdateWireLength keeps the uncovered periods of a wire "allowed by the rules": a period
        /// lies inside one of the table's rule rings (both ends, as IsFullyCovered's rules).
        /// </summary>
        public static bool IsWithin(this LineSegment segment, Table rules) => rules.Rules != null && rules.Rules.Any(rule => IsInsideRingDefault(rule, segment.Points, true, 1e-06));

        /// <summary>IsReachable(PathSegment): each marker point is reachable for the segment (the point overload, as ModelThresholdCheck).</summary>
        private sealed class CurveCollector
        {
            public PathSegment Model;
            public double Threshold;

            public bool IsWithinThreshold(Vector3D point) => IsReachable(point, Model, Threshold);
        }

        /// <summary>
        /// IsExpandable(Network2): the network's state (Context) and whether an edge point lies at a
        /// corner of one of its entries (HasNearbyPoint) or on one of them (HasNearbyEdge), within
        /// 1e-06 (no call shows the tolerance).
        /// </summary>
        private sealed class ExpansionContext
        {
            public BagContainer Context;

            public bool HasNearbyPoint(Vector3D point) => Context.Entries.Any(entry => entry.Corners.Any(corner => GeometryExtensions3.Distance(corner, point) <= 1e-06));

            public bool HasNearbyEdge(Vector3D point) => Context.Entries.Any(entry => GeometryExtensions3.Length(point, entry) <= 1e-06);
        }

        /// <summary>
        /// A sheet meets the points when one of them lies in its outline, on it or inside, and in
        /// none of its holes (the sheet region the anchor may not stand in).
        /// </summary>
        public static bool MeetAAngles(this ShapeGroup group, List<Vector3D> points)
        {
            if (group.Parent == null) return false;
            return points.Any(point => GeometryExtensions3.ContainsAny(group.Parent, new List<Vector3D> { point }, true)
                && !group.Children.Any(hole => GeometryExtensions3.ContainsAny(hole, new List<Vector3D> { point }, false)));
        }

        /// <summary>
        /// A direction meets a segment when the segment runs along it, parallel or opposite within
        /// the angle tolerance; a segment shorter than the tolerance has no direction and is not met
        /// (the cell's Padding, its handle's normal, drops the offset-ring sides along it).
        /// </summary>
        public static bool Intersection(this Vector3 direction, LineSegment segment, double tolerance, double angleTolerance)
        {
            if (GeometryExtensions3.Distance(segment.First, segment.Second) < tolerance) return false;
            return GeometryExtensions3.CompareDirection(direction, GeometryExtensions3.UnitEdgeVector(segment, tolerance), angleTolerance) != 0;
        }

        /// <summary>
        /// ApplyLateralLimit: the tag moved by the offset (its head, outline, sides and box, as
        /// ShiftRoute moves them), then its leader set again from the end it tags through its bend
        /// (SetRouteEndpoints): the points moved, the line set.
        /// </summary>
        public static void XYZsSetLine(this Frame2 style, Vector3 offset, FlagOptions options)
        {
            var node = new ElementNode { Style = style };
            PathExtensions.ShiftRoute(node, options.Render.AllowableAngleDeviation, offset, null, true);
            PathExtensions.SetRouteEndpoints(node, null, style.End, null);
        }

        /// <summary>BuildRoutesAlongSegment: a block setting of the placement's kind (ToCategory, as Lookup maps it).</summary>
        private sealed class KindEquality
        {
            public SharedKindL Kind;

            public bool HasKind(RangeSettings setting) => setting.Direction == ToCategory(Kind);
        }

        /// <summary>
        /// HasMatchingFace(ElementNode), as HasMatchingFace(ISharedSettings) matches a network: a note
        /// is the node's outline, or holds it, or holds its start (Region1) or end (Region2) segment.
        /// </summary>
        private sealed class IntersectionMatcher
        {
            public ElementNode Model;
            public LineSegment Region1;
            public LineSegment Region2;

            public bool IsSameAsStart(Polyline note) => Model.Style.Root != null && IsSameShapeDefault(note, Model.Style.Root);

            public bool IsOnBoundary(Polyline note) => Model.Style.Root != null && IsInsideRingDefault(note, Model.Style.Root.Corners, true, 1e-06);

            public bool IsInFirstRegion(Polyline note) => IsInsideRingDefault(note, Region1.Points, true, 1e-06);

            public bool IsInSecondRegion(Polyline note) => IsInsideRingDefault(note, Region2.Points, true, 1e-06);
        }

        /// <summary>
        /// FindClosestIntersection: the line from the node's head along a table direction meets the
        /// region (the ray); points that meet it are kept and measured from the reference (the hit).
        /// </summary>
        private sealed class ClosestIntersectionFinder
        {
            public ElementNode Model;
            public LineSegment Region;
            public Vector3D Reference;

            public Vector3D ProjectToRegion(Vector3 direction) => Model.Style.Start == null ? null
                : GeometryExtensions3.IntersectionPoint(new LineSegment { First = Model.Style.Start, Second = Model.Style.Start + direction, IsClosed = true }, Region, false, 1e-06, 1e-06);

            public bool IsValidDistance(Vector3D point) => point != null;

            public double MeasureDistanceToReference(Vector3D point) => GeometryExtensions3.Distance(point, Reference);
        }

        /// <summary>
        /// Where a segment stands against a height: 1 when it lies wholly above it (by more than the
        /// tolerance), -1 when wholly below, 0 when it reaches it.
        /// </summary>
        public static int Classify(this LineSegment segment, double elevation, double tolerance) => ClassifyHeights(new[] { segment.First.Z, segment.Second.Z }, elevation, tolerance);

        /// <summary>Where a polyline stands against a height, as for a segment, over its corners.</summary>
        public static int Classify(this Polyline polyline, double elevation, double tolerance) => ClassifyHeights(polyline.Corners.Select(corner => corner.Z).ToList(), elevation, tolerance);

        private static int ClassifyHeights(IList<double> heights, double elevation, double tolerance)
        {
            if (heights.Count == 0) return 0;
            if (heights.Min() - elevation > tolerance) return 1;
            if (elevation - heights.Max() > tolerance) return -1;
            return 0;
        }

        /// <summary>ScheduleNodePairs: merges each chunk of connection/network pairs at the tolerance.</summary>
        private sealed class GroupScaler
        {
            public double Tolerance;

            public void ScaleGroups(List<Network2[]> pairs) => pairs.MergeWirePairs(Tolerance);
        }
    }
}
