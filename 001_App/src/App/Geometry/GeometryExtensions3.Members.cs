using System;
using System.Collections.Generic;
using System.Linq;
using App.Contracts3;
using Geometry;
using Analytics;
using Mechanics;

namespace App.Geometry
{
    /// <summary>
    /// Members of GeometryExtensions3 that its callers use: end points, point to
    /// curve distances, tangents, the containment and equality overloads under the names the
    /// callers call them by.
    /// </summary>
    public static partial class GeometryExtensions3
    {
        private sealed partial class DelegateCache
        {
            internal static readonly DelegateCache Instance = new DelegateCache();

            internal IntervalVector ToPointSet(Curve2 curve) => CurveConversions.ToCurveSet(DynamicBounds(curve));

            internal bool AlwaysMatch(Curve2 first, Curve2 second) => true;

            /// <summary>The sample points of a part of a chain; after the first part the joint point is skipped.</summary>
            internal IEnumerable<Vector3D> GetSkippedVertices(Curve2 curve, int index) => index == 0 ? AsPointList(curve) : AsPointList(curve).Skip(1);

            /// <summary>Parts that add a vertex: any part of non-zero length.</summary>
            internal bool IsPlainElement(Curve2 curve) => curve != null && LengthDynamic(curve) > 0d;
        }

        /// <summary>
        /// The pieces of a polyline, for `ToVertexList(Polygon)`, which picks `GetCurves` by the
        /// polygon's run-time type (a polyline is the other `Polygon` beside `CompositeCurve`).
        /// </summary>
        public static List<Curve2> GetCurves(this Polyline polyline) => polyline?.ToPeriods().Cast<Curve2>().ToList();

        #region End points
        public static Vector3D EndPoint(this CircularArc arc) => PointAtParameter(arc, 1d);

        public static Vector3D EndPoint(this LineSegment segment) => segment.Second;

        public static Vector3D EndPoint(this ParametricCurve curve) => PointAtParameter(curve, 1d, true);

        /// <summary>The end of the last part that has one; null for an empty composite.</summary>
        public static Vector3D EndPoint(this CompositeCurve composite)
        {
            for (int index = composite.Curves.Count - 1; index >= 0; index--)
            {
                var point = EndPoint(composite.Curves[index]);
                if (point != null) return point;
            }
            return null;
        }

        public static Vector3D EndPoint(this Polyline polyline) => polyline.Corners.Count == 0 ? null : polyline.Corners.Last();

        /// <summary>The end point of any curve, by its runtime type; other types log and give null.</summary>
        public static Vector3D EndPoint(this Curve2 curve)
        {
            switch (curve)
            {
                case CircularArc arc: return EndPoint(arc);
                case Circle circle: return AnnuityValue(circle);
                case Ellipse2 ellipse: return PerpetuityValue(ellipse);
                case LineSegment segment: return EndPoint(segment);
                case ParametricCurve parametric: return EndPoint(parametric);
                case CompositeCurve composite: return EndPoint(composite);
                case Polyline polyline: return EndPoint(polyline);
                case Polycurve polycurve: return EndPoint((CompositeCurve)polycurve);
                default: return curve == null ? null : LogUnsupportedValue(curve);
            }
        }
        #endregion

        #region Distance from a point to a curve
        public static double Length(this Vector3D point, CircularArc arc) => DistanceToRay(point, arc);

        public static double Length(this Vector3D point, Circle circle) => Distance(point, ClosestPoint(circle, point));

        public static double Length(this Vector3D point, Ellipse2 ellipse) => Distance(point, ClosestPoint(ellipse, point));

        public static double Length(this Vector3D point, LineSegment segment) => DistanceToEdge(point, segment, false);

        public static double Length(this Vector3D point, CompositeCurve composite) => Distance(point, ClosestPoint(composite, point));

        public static double Length(this Vector3D point, Polyline polyline) => Distance(point, ClosestPoint(polyline, point));

        /// <summary>
        /// The corners of a path without its stray points: corners closer than the tolerance to the
        /// one kept before them, and corners where the path turns by no more than the angle
        /// (degrees), so that nearly straight runs keep only their ends.
        /// </summary>
        public static List<Vector3D> SimplifyPoints(this Polyline path, double tolerance, double angleDegrees)
        {
            var kept = new List<Vector3D>();
            foreach (Vector3D point in path.Corners)
                if (kept.Count == 0 || Distance(kept[kept.Count - 1], point) > tolerance) kept.Add(point);
            for (int i = kept.Count - 2; i >= 1; i--)
                if (AngleTo(kept[i] - kept[i - 1], kept[i + 1] - kept[i]) <= angleDegrees * Math.PI / 180d) kept.RemoveAt(i);
            return kept;
        }

        /// <summary>The signed length of the step from one point to another along a direction (= Routing DotWithDirection).</summary>
        public static double DistanceAlong(this Vector3D from, Vector3D to, Vector3 direction) => global::Routing.GeometryExtensions.DotWithDirection(from, to, direction);

        public static double Length(this Vector3D point, Curve2 curve) => Distance(point, ClosestPointDynamic(curve, point));

        public static double DistanceTo(this CircularArc arc, Vector3D point, out Vector3D closest)
        {
            closest = ClosestPoint(arc, point);
            return Distance(point, closest);
        }

        public static double DistanceTo(this Circle circle, Vector3D point, out Vector3D closest)
        {
            closest = ClosestPoint(circle, point);
            return Distance(point, closest);
        }

        public static double DistanceTo(this Ellipse2 ellipse, Vector3D point) => Length(point, ellipse);

        public static double DistanceTo(this CompositeCurve composite, Vector3D point) => Length(point, composite);

        /// <summary>Height of a point along the plane's unit normal from the origin (ClassifySides takes off the plane's own height).</summary>
        public static double SignedDistanceTo(this Pose plane, Vector3D point) => Dot(GeometryExtensions2.Normalize(plane.Normal), GeometryFactory.VectorFromPoint(point));

        #endregion

        #region Points and tangents along a curve
        public static Vector3 ValueAtFractionDynamic(this Curve2 curve, double fraction, double tolerance = 1e-6) => ValueAtFraction((dynamic)curve, fraction, tolerance);

        public static Vector3 TangentAt(this Curve2 curve, double fraction, double tolerance = 1e-6) => ValueAtFractionDynamic(curve, fraction, tolerance);

        /// <summary>The tangent at the end of the curve (ToAmount gives the one at the start).</summary>
        public static Vector3 TangentDynamic(this Curve2 curve) => ValueAtFractionDynamic(curve, 1d);

        /// <summary>The control point (i, j) of a surface, stored row-major.</summary>
        public static Vector3D GridPoint(this SampleSet surface, int i, int j) => surface.Points[i * GetGridCounts(surface)[1] + j];
        #endregion

        #region Comparisons
        /// <summary>Parallel in either direction.</summary>
        public static bool IsParallel(this Vector3 first, Vector3 second, double tolerance = 1e-6) => CompareDirection(first, second, tolerance) != 0;

        public static bool IsSameDirection(this Vector3 first, Vector3 second, double tolerance = 1e-6) => CompareDirection(first, second, tolerance) == 1;

        public static double AngleTo(this Vector3 first, Vector3 second)
        {
            double cos = Dot(first, second) / (Magnitude(first) * Magnitude(second));
            return Math.Acos(Math.Max(-1d, Math.Min(1d, cos)));
        }

        public static bool IsProximate(this Vector3D first, Vector3D second, double tolerance = 1e-6) => DistanceSquared(first, second) <= tolerance * tolerance;

        /// <summary>Two planes are coplanar when their normals are parallel and each origin lies on the other plane.</summary>
        public static bool AreCoplanar(this Pose plane, Pose other, double distanceTolerance = 1e-6, double angleTolerance = 1e-6)
        {
            return IsParallel(plane.Normal, other.Normal, angleTolerance) && Math.Abs(DistanceToPlane(plane.Location, other)) <= distanceTolerance && Math.Abs(DistanceToPlane(other.Location, plane)) <= distanceTolerance;
        }

        /// <summary>Planes overlap unless they are parallel and apart.</summary>
        public static bool Overlaps(this Pose plane, Pose other, double tolerance = 1e-6, double length = 1e-6)
        {
            return !IsParallel(plane.Normal, other.Normal, tolerance) || AreCoplanar(plane, other, tolerance, tolerance);
        }

        /// <summary>Curves overlap when their boxes meet and they cross, or one lies inside the other.</summary>
        public static bool Overlaps(this Polyline polyline, Polyline other, double tolerance = 1e-6) => Overlaps((Curve2)polyline, other, tolerance);

        public static bool Overlaps(this CompositeCurve composite, CompositeCurve other, double tolerance = 1e-6) => Overlaps((Curve2)composite, other, tolerance);

        private static bool Overlaps(Curve2 curve, Curve2 other, double tolerance)
        {
            if (!Intersects(DynamicBounds(curve), DynamicBounds(other), tolerance)) return false;
            if (IntersectPaths(curve, other, tolerance).Count > 0) return true;
            return InvokeIsWithinRegion(curve, new List<Vector3D> { GetValue(other) }, true, tolerance) || InvokeIsWithinRegion(other, new List<Vector3D> { GetValue(curve) }, true, tolerance);
        }

        /// <summary>Curves are linked when they touch or cross.</summary>
        public static bool AreLinked(this Curve2 curve, Curve2 other, double tolerance = 1e-6)
        {
            return Intersects(DynamicBounds(curve), DynamicBounds(other), tolerance) && IntersectPaths(curve, other, tolerance).Count > 0;
        }

        /// <summary>Points are usable when the list holds at least one point and none is null or not finite.</summary>
        public static bool HasValidPoints(this List<Vector3D> points, double tolerance = 1e-6)
        {
            if (points == null || points.Count == 0) return false;
            return points.All(point => point != null && !double.IsNaN(point.X) && !double.IsNaN(point.Y) && !double.IsNaN(point.Z) && !double.IsInfinity(point.X) && !double.IsInfinity(point.Y) && !double.IsInfinity(point.Z));
        }

        /// <summary>True when every point lies on the plane fitted through them.</summary>
        public static bool IsPlanar(this List<Vector3D> points, double tolerance = 1e-6)
        {
            if (points.Count < 4) return true;
            var plane = GeometryExtensions.FitPlane(points, tolerance);
            return plane != null && IsCoincident(points, plane, tolerance);
        }

        public static bool IsPlanar(this Curve2 curve, double tolerance = 1e-6) => IsPlanar(SamplePoints((dynamic)curve), tolerance);
        #endregion

        #region Containment under the callers' names
        /// <summary>The twelve edges of a box.</summary>
        public static List<LineSegment> ToEdges(this BoundingBox box)
        {
            var corners = new List<Vector3D>();
            for (int i = 0; i < 8; i++)
                corners.Add(new Vector3D { X = (i & 1) == 0 ? box.Min.X : box.Max.X, Y = (i & 2) == 0 ? box.Min.Y : box.Max.Y, Z = (i & 4) == 0 ? box.Min.Z : box.Max.Z });
            var edges = new List<LineSegment>();
            for (int i = 0; i < 8; i++)
                for (int bit = 1; bit < 8; bit <<= 1)
                    if ((i & bit) == 0) edges.Add(new LineSegment { First = corners[i], Second = corners[i | bit] });
            return edges;
        }
        #endregion

        #region Vertices
        /// <summary>The corners of a closed chain: the start of each part; an open chain has none.</summary>
        public static List<Vector3D> GetLines(this CompositeCurve composite, double tolerance = 1e-6)
        {
            if (!IsClosed2(composite, tolerance)) return new List<Vector3D>();
            return FlattenInstruments(composite).Select(GetValue).ToList();
        }

        public static List<Vector3D> ToVertexList(this Contour contour, double closeTolerance, double pointTolerance) => ToVertexList(contour, closeTolerance);

        public static List<Vector3D> GetVertices(this Curve2 curve, double closeTolerance = 1e-6, double pointTolerance = 1e-6) => curve is Contour contour ? ToVertexList(contour, closeTolerance) : AsPointList(curve);

        public static List<Vector3D> SamplePoints(this Curve2 curve, double tolerance, double pointTolerance = 1e-6) => AsPointList(curve);
        #endregion

        #region Under the names the callers use
        /// <summary>A polyline encloses the area of its point loop.</summary>
        public static double Area(this Polyline polyline, double tolerance = 1e-06) => Area((Contour)polyline, tolerance);

        /// <summary>A chain encloses the area of its curve loop (arcs included).</summary>
        public static double Area(this CompositeCurve composite, double tolerance = 1e-06) => Area((Polygon)composite, tolerance);

        public static int[] ToIndexArray(this IndexRange range) => GetNodeIndices(range).ToArray();

        /// <summary>The links of a shape with holes: its outline (the holes are its segments, GetGroupSegments).</summary>
        private static List<Curve2> AsLinkListByType(this ConstraintGroup group) => new List<Curve2> { group.Parent };

        /// <summary>The edges of one face of a mesh, the last corner joined back to the first.</summary>
        public static IEnumerable<LineSegment> ToEdges(this IndexRange range, PointIndexSet mesh)
        {
            var indices = GetNodeIndices(range);
            for (int i = 0; i < indices.Count; i++)
                yield return new LineSegment { First = mesh.Positions[indices[i]], Second = mesh.Positions[indices[(i + 1) % indices.Count]] };
        }

        /// <summary>
        /// Whether a point lies in the region the outlines bound: inside the box of all of them, on
        /// the plane of one of them, and inside an odd number of them (outlines inside outlines are
        /// holes).
        /// </summary>
        private static bool ContainsInBoundary(List<Polyline> paths, List<Pose> planes, BoundingBox bounds, Vector3D point, bool inside, double tolerance)
        {
            if (bounds == null || !ContainsVertex(bounds, point, true, tolerance)) return false;
            if (planes.Count > 0 && !planes.Any(plane => Math.Abs(DistanceToPlane(point, plane)) <= tolerance)) return false;
            int count = paths.Count(path => IsWithinRegion(path, new List<Vector3D> { point }, inside, tolerance));
            return count % 2 == 1;
        }

        /// <summary>The values of any geometry for the fingerprint, by its runtime type.</summary>
        private static double[] TraceComponent(Component component, QueryConfig config, string path) => TraceUnsupported((dynamic)component, 0d, config, path);

        // The dispatch targets of ExtractValues and TraceComponent: each runtime type goes to its trace.
        private static double[] TraceUnsupported(this Vector3D item, double offset, QueryConfig config, string path = null) => TracePointElement(item, offset, config, path);
        private static double[] TraceUnsupported(this Vector3 item, double offset, QueryConfig config, string path = null) => TraceSourceElement(item, offset, config, path);
        private static double[] TraceUnsupported(this Pose item, double offset, QueryConfig config, string path = null) => TracePointPairSet(item, offset, config, path);
        private static double[] TraceUnsupported(this AxisSet item, double offset, QueryConfig config, string path = null) => TraceThreeBranch(item, offset, config, path);
        private static double[] TraceUnsupported(this Frame2 item, double offset, QueryConfig config, string path = null) => TraceFourBranch(item, offset, config, path);
        private static double[] TraceUnsupported(this Matrix4x4 item, double offset, QueryConfig config, string path = null) => TraceDetector(item, offset, config, path);
        private static double[] TraceUnsupported(this BoundingBox item, double offset, QueryConfig config, string path = null) => TraceImagingSystem(item, offset, config, path);
        private static double[] TraceUnsupported(this SampleSet item, double offset, QueryConfig config, string path = null) => TraceGroup(item, offset, config, path);
        private static double[] TraceUnsupported(this ToggleSample item, double offset, QueryConfig config, string path = null) => TraceLensGroup(item, offset, config, path);
        private static double[] TraceUnsupported(this NodeList item, double offset, QueryConfig config, string path = null) => TraceApertureGroup(item, offset, config, path);
        private static double[] TraceUnsupported(this CurvePair item, double offset, QueryConfig config, string path = null) => TracePrismAssembly(item, offset, config, path);
        private static double[] TraceUnsupported(this PointIndexSet item, double offset, QueryConfig config, string path = null) => TraceSplitter(item, offset, config, path);
        private static double[] TraceUnsupported(this MeshData item, double offset, QueryConfig config, string path = null) => TraceMeshData(item, offset, config, path);
        private static double[] TraceUnsupported(this ShapeGroup item, double offset, QueryConfig config, string path = null) => TracePairAssembly(item, offset, config, path);
        private static double[] TraceUnsupported(this Curve2 item, double offset, QueryConfig config, string path = null) => TraceElement(item, offset, config, path);
        private static double[] TraceUnsupported(this Element2 item, double offset, QueryConfig config, string path = null) => TraceElement(item, offset, config, path);
        #endregion

        #region Knot domains
        /// <summary>
        /// The parameter domain of a spline of the given degree. The knot list holds degree - 1
        /// fewer knots than the control points plus the order, so the domain runs from the knot at
        /// degree - 1 to the knot at count - degree.
        /// </summary>
        public static double[] EndValues(this List<double> knots, int degree) => new[] { knots[degree - 1], knots[knots.Count - degree] };

        /// <summary>The parameter domain of a spline curve.</summary>
        public static double[] EdgeValues(this ParametricCurve curve) => EndValues(curve.Parameters, GetSpanCount(curve));
        #endregion

        /// <summary>The acute angle between two points taken as vectors from the origin.</summary>
        public static double AcuteVectorAngle(this Vector3D first, Vector3D second) => AcuteVectorAngle(first - Vector3D.Zero, second - Vector3D.Zero);

        /// <summary>
        /// OffsetCurve of a pivot held as a plain curve (Valuation ToSchedule reads IPivotBinding.Pivot):
        /// a member's pivot is its line, so the line overload answers (another curve kind throws).
        /// </summary>
        public static Vector3 OffsetCurve(this Curve2 curve, double angle) => OffsetCurve((LineSegment)curve, angle);

        // DispatchCentroid picks CentroidOf by runtime type. Polyline and CompositeCurve are both a
        // Polygon and a Contour, so each has its own overload: a chain of curves (arcs sampled) goes
        // to the Polygon one, a point list to the Contour one; both give the plane normal.
        private static Vector3 CentroidOf(CompositeCurve curve, double tolerance) => ComputeCentroid(curve, tolerance);

        private static Vector3 CentroidOf(Polyline polyline, double tolerance) => PolygonNormal(polyline, tolerance);
    }
}
