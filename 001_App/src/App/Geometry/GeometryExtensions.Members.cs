using System;
using System.Collections.Generic;
using System.Linq;
using Analytics;
using App.Contracts3;
using Geometry;
using Mechanics;

namespace App.Geometry
{
    /// <summary>
    /// Members of GeometryExtensions that its methods use: the lambda cache, the closure classes
    /// of the polygon booleans and the plane fits under the names they are called by.
    /// </summary>
    public static partial class GeometryExtensions
    {
        #region Plane fits under the callers' names

        /// <summary>The plane of a closed polyline: the plane fitted through its corners.</summary>
        public static Pose GetAnyPlaneOfPolyLoop(this Polyline polyline, double tolerance = 1e-6) => FitPlane(polyline.Corners, tolerance);

        /// <summary>The representative point of a cluster: the greatest in X, then Y, then Z order.</summary>
        static Vector3D PointListMax(this List<Vector3D> points) => points.Max();
        #endregion

        #region Pairwise tests under the callers' names

        public static bool Touches(this Curve2 first, Curve2 second, double tolerance = 1e-6) => GeometryExtensions3.Intersects(GeometryExtensions3.DynamicBounds(first), GeometryExtensions3.DynamicBounds(second), tolerance);

        /// <summary>The pieces of a segment between the given points that lie on it.</summary>
        static List<LineSegment> SampleAround(LineSegment segment, List<Vector3D> points) => GeometryExtensions2.SplitAtIntersections(segment, points, 1e-6);

        /// <summary>0 when the segments touch or cross within the squared tolerance, 1 otherwise.</summary>
        static int CompareTouching(this LineSegment segment, LineSegment other, double squaredTolerance)
        {
            double tolerance = Math.Sqrt(squaredTolerance);
            if (GeometryExtensions3.IntersectSegment(segment, other, true, tolerance).Count > 0) return 0;
            bool touches = GeometryExtensions3.DistanceSquaredToEdge(segment.First, other) <= squaredTolerance || GeometryExtensions3.DistanceSquaredToEdge(segment.Second, other) <= squaredTolerance
                || GeometryExtensions3.DistanceSquaredToEdge(other.First, segment) <= squaredTolerance || GeometryExtensions3.DistanceSquaredToEdge(other.Second, segment) <= squaredTolerance;
            return touches ? 0 : 1;
        }

        /// <summary>The segment projected onto a plane.</summary>
        static LineSegment ProjectSegmentOntoPlane(this LineSegment segment, Pose plane) => new LineSegment(GeometryExtensions2.ProjectPointOntoPlane(segment.First, plane), GeometryExtensions2.ProjectPointOntoPlane(segment.Second, plane));

        /// <summary>The transform into the plane of a closed outline (XY of the first edge's frame).</summary>
        static Matrix4x4 BuildTransform(Polyline polyline, double tolerance) => FindFirstCrossing(GeometryExtensions3.ToPeriods(polyline));
        #endregion

        #region Lambda cache
        private sealed class DelegateCache
        {
            internal static readonly DelegateCache DelegateInstance = new DelegateCache();

            internal Vector3D EdgeOrigin(LineSegment segment) => segment.First;
            internal Vector3D EdgeTerminal(LineSegment segment) => segment.Second;
            internal Vector3D EdgeFirstPoint(LineSegment segment) => segment.First;
            internal Vector3D EdgeLastPoint(LineSegment segment) => segment.Second;
            internal Vector3D EdgeFromPoint(LineSegment segment) => segment.First;
            internal Vector3D EdgeToPoint(LineSegment segment) => segment.Second;
            internal Vector3D StartPoint(LineSegment segment) => segment.First;
            internal Vector3D EndPoint(LineSegment segment) => segment.Second;
            internal double FirstItem((double, double) interval) => interval.Item1;
            internal double SecondItem((double, double) interval) => interval.Item2;
            internal double Identity(double value) => value;
            internal double IdentityValue(double value) => value;
            internal IEnumerable<LineSegment> AsEdgeEnumerable(List<LineSegment> segments) => segments;
            internal BoundingBox PolylineBoundsOf(Polyline polyline) => GeometryExtensions3.DynamicBounds(polyline);
            internal BoundingBox ComputeBounds(Polyline polyline) => GeometryExtensions3.DynamicBounds(polyline);
            internal BoundingBox SegmentBounds(Curve2 curve) => GeometryExtensions3.DynamicBounds(curve);
            internal double PointXCoordinate(Vector3D point) => point.X;
            internal double PointYCoordinate(Vector3D point) => point.Y;

            /// <summary>The cosine of the angle between an offset and the X axis; it falls as the angle grows.</summary>
            internal double MeasureRatio(Vector3 offset) => offset.X / GeometryExtensions3.Magnitude(offset);

            internal Tuple<Vector3D, double> WeightedPointOf(Vector3D point, double value) => new Tuple<Vector3D, double>(point, value);
            internal double WeightedValue(Tuple<Vector3D, double> item) => item.Item2;
            internal Vector3D WeightedPointItem(Tuple<Vector3D, double> item) => item.Item1;
            internal bool GroupHasDuplicates(IGrouping<double, Vector3D> group) => group.Count() > 1;
            internal Polyline PolylineFromEdge(LineSegment segment) => new Polyline { Corners = new List<Vector3D> { segment.First, segment.Second } };
            internal Polyline ClonePolyline(Polyline polyline) => new Polyline { Corners = polyline.Corners.ToList() };
            internal decimal PointToDecimal(Vector3D point) => Convert.ToDecimal(point.X);
            internal double DecimalToDouble(decimal value) => Convert.ToDouble(value);

            /// <summary>Orders hits by X, then by Y.</summary>
            internal int CompareIndexedPoints(Tuple<Vector3D, int, int> first, Tuple<Vector3D, int, int> second)
            {
                int byX = first.Item1.X.CompareTo(second.Item1.X);
                return byX != 0 ? byX : first.Item1.Y.CompareTo(second.Item1.Y);
            }

            /// <summary>A cutter that does not close cannot cut a region.</summary>
            internal bool IsNotDegenerate(Polyline cutter) => !GeometryExtensions3.IsClosed2(cutter, 1e-6);

            /// <summary>Curved cutters of these kinds are not supported.</summary>
            internal bool IsLineOrArc(Curve2 curve) => curve is ParametricCurve || curve is Ellipse2;

            internal bool IsNotDegenerateSegment(Curve2 curve) => !GeometryExtensions3.IsClosedLoop(curve, 1e-6);

            /// <summary>Orders outlines by enclosed area.</summary>
            internal int ComparePolylineLength(Polyline first, Polyline second) => GeometryExtensions3.Area((Contour)first).CompareTo(GeometryExtensions3.Area((Contour)second));
        }

        /// <summary>Index lists of faces, cached per value type of the remap.</summary>
        private static class IndexPairCache<T>
        {
            internal static readonly IndexExpander IndexInstance = new IndexExpander();
        }

        private sealed class IndexExpander
        {
            internal IEnumerable<int> ExpandIndex(IndexRange range) => GeometryExtensions3.GetNodeIndices(range);
        }
        #endregion

        #region Closures of the boolean and outline methods
        /// <summary>Drops segments no longer than the squared radius.</summary>
        private sealed class RadiusFilter
        {
            internal double Radius;
            internal double Scale => Radius;
            internal bool IsOutsideRadius(LineSegment segment) => GeometryExtensions3.SquaredSegmentLength(segment) > Radius;
            internal bool IsBeyondRadius(LineSegment segment) => GeometryExtensions3.SquaredSegmentLength(segment) > Radius;
        }

        private sealed class RadiusChecker
        {
            internal double Radius;
            internal bool IsBeyondBound(LineSegment segment) => GeometryExtensions3.SquaredSegmentLength(segment) > Radius;
            internal bool IsOverRadius(LineSegment segment) => GeometryExtensions3.SquaredSegmentLength(segment) > Radius;
        }

        /// <summary>Cleans a merged outline: collinear and coincident corners are removed.</summary>
        private sealed class ScaleCurveFilter
        {
            internal double Scale;
            internal Polyline ScaleSegment(Polyline polyline) => GeometryExtensions2.RemoveCollinearVertices(polyline, Scale, Scale, Scale);
        }

        private sealed class ScaleClosure
        {
            internal double Scale;
            internal Polyline ScaleCurve(Polyline polyline) => GeometryExtensions2.RemoveCollinearVertices(polyline, Scale, Scale, Scale);
        }

        /// <summary>Puts the parts of a merged chain in order.</summary>
        private sealed class CurveScaler
        {
            internal double Scale;
            internal CompositeCurve ScaleCurve(CompositeCurve curve) => GeometryExtensions2.OrderChain(curve, Scale);
            internal CompositeCurve ScaleCurveValue(CompositeCurve curve) => GeometryExtensions2.OrderChain(curve, Scale);
        }

        private sealed class RadiusScaler
        {
            internal double Radius;
            internal CompositeCurve ScaleCurve(CompositeCurve curve) => GeometryExtensions2.OrderChain(curve, Radius);
        }

        /// <summary>Turns parameter intervals along a line back into segments.</summary>
        private sealed class ScaledLinePoints
        {
            internal Vector3D Origin;
            internal Vector3 Step;
            internal LineSegment CreateLinePoint((double left, double right) interval) => new LineSegment { First = Origin + Step * interval.left, Second = Origin + Step * interval.right };
        }

        private sealed class ParametricPointFactory
        {
            internal Vector3D Origin;
            internal Vector3 Step;
            internal LineSegment CreateInterval((double, double) interval) => new LineSegment { First = Origin + Step * interval.Item1, Second = Origin + Step * interval.Item2 };
        }

        private sealed class SquaredToleranceState
        {
            internal double Threshold;
            internal bool IsAboveThreshold(LineSegment segment) => GeometryExtensions3.SquaredSegmentLength(segment) > Threshold;
        }

        private sealed class SegmentFilterState
        {
            internal double Tolerance;
            internal bool IsInverted;
            internal double Threshold;
            internal bool IsAboveLimit(LineSegment segment) => GeometryExtensions3.SquaredSegmentLength(segment) > Threshold;
            internal List<LineSegment> PruneCandidates(List<LineSegment> group) => SliceSegments(group, Tolerance, IsInverted);
        }

        private sealed class CurveSetState
        {
            internal double Tolerance;
            internal bool IsOutsideTolerance(Polyline polyline) => !GeometryExtensions3.IsClosed2(polyline, Tolerance);
        }

        private sealed class CurveListState
        {
            internal List<Polyline> Curves;
            internal double Tolerance;
        }

        private sealed class MergeState
        {
            internal CurveListState Input;
            internal int Index;
        }

        /// <summary>One pass of the fold: each region is intersected with the outline at the state's index.</summary>
        private sealed class MergeStep
        {
            internal MergeState State;
            internal List<Polyline> Pieces;
            internal void AppendSubdivided(Polyline region) => Pieces.AddRange(Intersection(region, State.Input.Curves[State.Index], State.Input.Tolerance));
        }

        private sealed class ScaledCurveInput
        {
            internal List<CompositeCurve> Curves;
            internal double Tolerance;
        }

        private sealed class ScaledCurveState
        {
            internal ScaledCurveInput Input;
            internal int Index;
            internal List<CompositeCurve> ExpandCurve(CompositeCurve region) => Intersection((Curve2)region, Input.Curves[Index], Input.Tolerance) ?? new List<CompositeCurve>();
        }

        /// <summary>Holds the frames of a point ordering around a pivot.</summary>
        private sealed class OffsetPointProcessor
        {
            internal Pose Transform;

            /// <summary>The frame the points are ordered in.</summary>
            internal Frame2 RightBound;

            /// <summary>The frame of the fitted plane, when the points are tilted.</summary>
            internal Frame2 LeftBound;

            internal Vector3D Pivot;

            internal Vector3D ClampToRange(Vector3D point) => GeometryExtensions2.TransformBy(point, GeometryFactory.ChangeFrameMatrix(LeftBound, RightBound));

            internal Vector3D ClampToRangeReversed(Vector3D point) => GeometryExtensions2.TransformBy(point, GeometryFactory.ChangeFrameMatrix(RightBound, LeftBound));

            internal Vector3 OffsetFromPivot(Vector3D point) => point - Pivot;

            internal double ComputeRatio(Vector3D point) => DelegateCache.DelegateInstance.MeasureRatio(point - Pivot);

            /// <summary>Of points on one ray from the pivot, the farthest.</summary>
            internal Vector3D PickBest(IGrouping<double, Vector3D> group) => group.OrderByDescending(point => GeometryExtensions3.DistanceSquared(point, Pivot)).First();
        }

        /// <summary>Pairs each point with its projection onto the anchor segment's line.</summary>
        private sealed class MirrorPairer
        {
            internal LineSegment Anchor;
            internal Tuple<Vector3D, Vector3D> PairWithProjection(Vector3D point) => new Tuple<Vector3D, Vector3D>(point, GeometryExtensions3.ClosestPoint(Anchor, point, true));
        }

        /// <summary>State of clipping an outline with boundary segments.</summary>
        private sealed class SegmentFilterContext
        {
            internal double Tolerance;
            internal Polyline Curve;
            internal List<LineSegment> Intervals;
            internal Matrix4x4 Transform;
            internal List<Vector3D> Knots;
            internal List<LineSegment> Candidates;

            /// <summary>A segment is covered when both of its ends lie inside the outline or on it.</summary>
            internal bool IsCovered(LineSegment segment) => GeometryExtensions3.IsWithinRegion(Curve, new List<Vector3D> { segment.First, segment.Second }, true, Tolerance);

            /// <summary>The pieces of a segment between its crossings with the outline.</summary>
            internal IEnumerable<LineSegment> SubdivideInterval(LineSegment segment) => GeometryExtensions2.SplitAtIntersections(segment, GeometryExtensions3.IntersectPolyline(Curve, segment, true, Tolerance), Tolerance);

            /// <summary>A piece is kept when its midpoint lies strictly inside the outline.</summary>
            internal bool ContainsMidpoint(LineSegment segment) => GeometryExtensions3.IsWithinRegion(Curve, new List<Vector3D> { GeometryExtensions3.PointAtParameter(segment, 0.5) }, false, Tolerance);

            internal IEnumerable<LineSegment> SplitByKnots(LineSegment segment) => GeometryExtensions2.SplitAtIntersections(segment, Knots, Tolerance);

            internal IEnumerable<LineSegment> ExpandNeighbors(LineSegment segment) => GeometryExtensions2.SplitAtIntersections(segment, Knots, Tolerance);

            internal bool IsCandidate(LineSegment segment) => Candidates.Contains(segment);
        }

        private sealed class SampleWindow
        {
            internal double Tolerance;
            internal List<Vector3D> Knots;
            internal IEnumerable<LineSegment> SplitWithKnots(LineSegment segment) => GeometryExtensions2.SplitAtIntersections(segment, Knots, Tolerance);
        }

        /// <summary>Copies an outline so that rounding its corners leaves the caller's outline as it was.</summary>
        private sealed class ScaledPointTransform
        {
            internal double Scale;
            internal Polyline ScaleCurveUniform(Polyline polyline) => new Polyline { Corners = polyline.Corners.Select(point => new Vector3D { X = point.X, Y = point.Y, Z = point.Z }).ToList() };
        }

        /// <summary>Decides whether a shape goes with the holes or the outlines.</summary>
        private sealed class ToleranceFilter
        {
            internal double Tolerance;
            internal bool IsOutsideLimit(Polyline polyline) => polyline == null || !GeometryExtensions3.IsClosed2(polyline, Tolerance);
            internal int CompareByMetric(Polyline first, Polyline second) => DelegateCache.DelegateInstance.ComparePolylineLength(first, second);
        }

        private sealed class ToleranceFilterPoints
        {
            internal double Tolerance;
            internal bool IsOutsideBound(Curve2 curve) => curve == null || !GeometryExtensions3.IsClosedLoop(curve, Tolerance);
            internal int CompareByMetric(Curve2 first, Curve2 second) => GeometryExtensions3.LoopArea(first, Tolerance).CompareTo(GeometryExtensions3.LoopArea(second, Tolerance));
        }
        #endregion
    }
}
