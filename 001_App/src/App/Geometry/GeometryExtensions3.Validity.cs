/*
 * Extension predicates that test geometry against a plane (Pose), against a bounding box, and for
 * closedness, point-on-curve, validity and whether curves reduce to line segments. Most families
 * have one overload per concrete type plus a public …Dynamic method that casts to dynamic, so the
 * overload for the argument's runtime type is chosen at run time. A private overload on the base
 * type catches any type without its own overload and throws NotImplementedException naming that
 * type. The looping container overloads recurse through the Dynamic methods, stop at the first
 * failing member, and return true when the container is empty.
 */
using Diagnostics;
using Geometry;
using Resources;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;

namespace App.Geometry
{
    public static partial class GeometryExtensions3
    {
        /// <summary>
        /// The arc is judged entirely by its Frame. This four-argument call binds at compile time
        /// to whichever overload matches the Frame's static type.
        /// </summary>
        public static bool IsCoincident(this CircularArc arc, Pose pose, double ρ = 1e-6, double α = 1e-6) => IsCoincident(arc.Frame, pose, ρ, α);
        /// <summary>
        /// Both directions of the axis count, because CompareDirection returns 1 or -1 for parallel
        /// or anti-parallel axes and 0 otherwise. The dot product is the center's signed offset
        /// from the plane, and it is a true distance only when pose.Normal has unit length.
        /// Example: normal (0,0,1), location at the origin, circle origin (3,4,5e-7) gives 5e-7
        /// &lt;= 1e-6, so the circle passes.
        /// </summary>
        public static bool IsCoincident(this Circle circle, Pose pose, double ρ = 1e-6, double α = 1e-6) => CompareDirection(circle.Axis, pose.Normal, α) != 0 && Math.Abs(Dot(pose.Normal, circle.Origin - pose.Location)) <= ρ;
        /// <summary>
        /// The second clause applies the circle's plane-offset test to the ellipse's Center.
        /// </summary>
        public static bool IsCoincident(this Ellipse2 ellipse, Pose pose, double ρ = 1e-6, double α = 1e-6) => CompareDirection(ComputeEllipseCenter(ellipse, 1e-6), pose.Normal, α) != 0 && Math.Abs(Dot(pose.Normal, ellipse.Center - pose.Location)) <= ρ;

        /// <summary>
        /// A segment lies in the plane when both endpoints do. Each endpoint is tested by the point
        /// overload chosen from its static type.
        /// </summary>
        public static bool IsCoincident(this LineSegment segment, Pose pose, double ρ = 1e-6) => IsCoincident(segment.First, pose, ρ) && IsCoincident(segment.Second, pose, ρ);
        public static bool IsCoincident(this ParametricCurve curve, Pose pose, double ρ = 1e-6) => IsCoincident(curve.Points, pose, ρ);

        /// <summary>
        /// Each child is dispatched on its runtime type, so nested composites recurse. The first
        /// child off the plane ends the loop.
        /// </summary>
        public static bool IsCoincident(this CompositeCurve composite, Pose pose, double ρ = 1e-6)
        {
            foreach (Curve2 v in composite.Curves)
            {
                if (!IsCoincidentDynamic(v, pose, ρ)) return false;
            }
            return true;
        }
        public static bool IsCoincident(this Polyline polyline, Pose pose, double ρ = 1e-6) => IsCoincident(polyline.Corners, pose, ρ);

        /// <summary>
        /// Both the Bias and the Constraint must lie in the plane. The constraint is dispatched
        /// dynamically.
        /// </summary>
        public static bool IsCoincident(this ConstraintSample sample, Pose pose, double ρ = 1e-6) => IsCoincident(sample.Bias, pose, ρ) && IsCoincidentDynamic(sample.Constraint, pose, ρ);
        public static bool IsCoincident(this ConstraintList list, Pose pose, double ρ = 1e-6)
        {
            foreach (Curve2 v in list.Constraints)
            {
                if (!IsCoincidentDynamic(v, pose, ρ)) return false;
            }
            return true;
        }

        /// <summary>
        /// Only the Parent is tested; the group's Children are not examined.
        /// </summary>
        public static bool IsCoincident(this ConstraintGroup group, Pose pose, double ρ = 1e-6) => IsCoincidentDynamic(group.Parent, pose, ρ);
        /// <summary>
        /// Always returns false, whatever the pose.
        /// </summary>
        public static bool IsCoincident(this ToggleSample sample, Pose pose, double ρ = 1e-6) => false;
        public static bool IsCoincident(this NodeList list, Pose pose, double ρ = 1e-6)
        {
            foreach (Element2 v in list.Nodes)
            {
                if (!IsCoincidentDynamic(v, pose, ρ)) return false;
            }
            return true;
        }
        public static bool IsCoincident(this PointIndexSet mesh, Pose pose, double ρ = 1e-6) => IsCoincident(mesh.Positions, pose, ρ);
        public static bool IsCoincident(this ShapeGroup group, Pose pose, double ρ = 1e-6)
        {
            foreach (Component v in group.Members)
            {
                if (!IsCoincidentDynamic(v, pose, ρ)) return false;
            }
            return true;
        }

        /// <summary>
        /// The dynamic cast defers overload choice to run time. A type without its own overload
        /// reaches the private fallback below and throws.
        /// </summary>
        public static bool IsCoincidentDynamic(this Component component, Pose pose, double ρ = 1e-6)
        {
            return IsCoincident((dynamic)component, pose, ρ);
        }
        /// <summary>
        /// Fallback for unhandled runtime types. The message includes the runtime type name.
        /// </summary>
        private static bool IsCoincident(this Component component, Pose pose, double ρ = 1e-6) => throw new NotImplementedException(StringTable.CachedString945() + component.GetType().Name + StringTable.Text166());

        /// <summary>
        /// Axis-aligned overlap test: on each axis the two intervals must overlap after widening by
        /// ρ, so touching boxes count. Example: X ranges [0,1] and [1.0000005,2] give 1.0000005
        /// &lt;= 1 + 1e-6, which is true on that axis.
        /// </summary>
        public static bool Intersects(this BoundingBox box, BoundingBox other, double ρ = 1e-6) => box.Min.X <= other.Max.X + ρ && other.Min.X <= box.Max.X + ρ && box.Min.Y <= other.Max.Y + ρ && other.Min.Y <= box.Max.Y + ρ && box.Min.Z <= other.Max.Z + ρ && other.Min.Z <= box.Max.Z + ρ;
        /// <summary>
        /// The true flag is passed to ContainsVertex so that points on the boundary are included.
        /// </summary>
        public static bool Intersects(this Vector3D point, BoundingBox box, double ρ = 1e-6) => ContainsVertex(box, point, true, ρ);
        /// <summary>
        /// Checks the endpoints first, at a fixed 1e-6 rather than ρ. Then it slices the curve with
        /// the six face planes and keeps any crossing point inside the box. This catches curves
        /// that pass through the box while both ends are outside it.
        /// </summary>
        public static bool Intersects(this Curve2 curve, BoundingBox box, double ρ = 1e-6)
        {
            if (ContainsVertex(box, GetValue(curve), true, 1e-6) || ContainsVertex(box, EndPoint(curve), true, 1e-6)) return true;
            // Three planes through Min and three through Max, each with an axis normal, are the
            // planes containing the six box faces.
            var pl = new List<Pose>() { new Pose() { Location = box.Min, Normal = Vector3.UnitX }, new Pose() { Location = box.Min, Normal = Vector3.UnitY }, new Pose() { Location = box.Min, Normal = Vector3.UnitZ }, //Check planes in Min
                                        new Pose() { Location = box.Max, Normal = Vector3.UnitX }, new Pose() { Location = box.Max, Normal = Vector3.UnitY }, new Pose() { Location = box.Max, Normal = Vector3.UnitZ } }; //Check planes in Max
            foreach (Pose plane in pl)
            {
                foreach (Vector3D point in SliceWithPlane(curve, plane, ρ))
                {
                    if (ContainsVertex(box, point, true, ρ)) return true;
                }
            }

            return false;
        }

        public static bool IsClosed(this LineSegment segment, double ε = 1e-6) => true;
        public static bool IsClosed(this CircularArc arc, double ε = 1e-6) => false;
        public static bool IsClosed(this Circle circle, double ε = 1e-6) => false;
        public static bool IsClosed(this Ellipse2 ellipse, double ε = 1e-6) => false;
        /// <summary>
        /// Polyline closedness is left to IsSmooth over the corners; the composite overload feeds
        /// IsSmooth with sampled points instead.
        /// </summary>
        public static bool IsClosed(this Polyline polyline, double ε = 1e-6) => IsSmooth(polyline.Corners, ε);
        public static bool IsClosed(this CompositeCurve composite, double ε = 1e-6) => IsSmooth(SamplePoints(composite), ε);

        /// <summary>
        /// Dispatches on the curve's runtime type. Types without an IsClosed overload hit the
        /// throwing fallback.
        /// </summary>
        public static bool IsClosedDynamic(this Curve2 curve, double ε = 1e-6)
        {
            return IsClosed((dynamic)curve, ε);
        }
        private static bool IsClosed(this Curve2 curve, double ε = 1e-6) => throw new NotImplementedException(StringTable.CachedString946() + curve.GetType().Name + StringTable.Text166());

        /// <summary>
        /// Checks that every mesh edge is shared by two faces and cross checks vertex indicies against vertex array.
        /// </summary>
        public static bool IsValidMesh(this PointIndexSet mesh)
        {
            // A null mesh and missing arrays are written to the report, while an empty range list
            // only goes to the log. All three cases return false before any edge work is done.
            if (mesh == null)
            {
                Logger.ToReport(StringTable.CachedString947());
                return false;
            }
            else if (mesh.Positions == null || mesh.Ranges == null)
            {
                Logger.ToReport(StringTable.CachedString948());
                return false;
            }
            else if (mesh.Ranges.Count == 0)
            {
                Logger.ToLog(StringTable.CachedString949());
                return false;
            }

            // Counts how many faces use each undirected edge. Ordering the key as (min,max) makes
            // (7,3) and (3,7) share one entry.
            var edgeUses = new Dictionary<(int, int), int>();
            foreach (var face in mesh.Ranges)
            {
                foreach (var edge in GetTriangleEdges(face))
                {
                    var key = (Math.Min(edge.Item1, edge.Item2), Math.Max(edge.Item1, edge.Item2));
                    if (edgeUses.ContainsKey(key)) edgeUses[key]++;
                    else edgeUses[key] = 1;
                }
            }
            // Every edge must be used exactly twice, by two faces. A boundary edge (count 1) or an
            // edge shared by three faces fails here without logging.
            foreach (var pair in edgeUses)
            {
                if (pair.Value != 2) return false;
            }

            // count is the highest valid position index. The three corner indices must lie in [0,
            // count]. The fourth, TargetOffset, is checked only when it is not -1, which marks a
            // triangle.
            var count = mesh.Positions.Count - 1;
            foreach (var edge in mesh.Ranges)
            {
                if (!(edge.SourceIndex >= 0 && edge.SourceIndex <= count && edge.TargetIndex >= 0 && edge.TargetIndex <= count && edge.SourceOffset >= 0 && edge.SourceOffset <= count)
                    || edge.TargetOffset != -1 && (edge.TargetOffset < 0 || edge.TargetOffset > count))
                {
                    Logger.ToReport(StringTable.CachedString950());
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Returns the face's edges as a closed loop through its corners. Example: corners (0,1,2)
        /// with TargetOffset -1 give (0,1), (1,2), (2,0). With TargetOffset 3 the result is (0,1),
        /// (1,2), (2,3), (3,0).
        /// </summary>
        private static List<(int, int)> GetTriangleEdges(IndexRange face)
        {
            var edges = new List<(int, int)>();
            edges.Add((face.SourceIndex, face.TargetIndex));
            edges.Add((face.TargetIndex, face.SourceOffset));
            if (face.TargetOffset == -1)
            {
                edges.Add((face.SourceOffset, face.SourceIndex));
            }
            else
            {
                edges.Add((face.SourceOffset, face.TargetOffset));
                edges.Add((face.TargetOffset, face.SourceIndex));
            }
            return edges;
        }

        /// <summary>
        /// Return true if Object is null, logging the method that called it.
        /// </summary>
        public static bool ReportIfNull(this Component pt, string callingFunction = "", [CallerMemberName] string methodName = "")
        {
            // methodName is filled by the compiler with the caller's member name unless the caller
            // passes a value. callingFunction adds extra context to the report line.
            if (pt == null)
            {
                // Covers callers that pass an empty methodName explicitly.
                if (string.IsNullOrEmpty(methodName))
                {
                    methodName = StringTable.Text382();
                }
                Logger.ToReport(StringTable.Text383() + methodName + StringTable.CachedString951() + callingFunction);
                return true;
            }
            return false;
        }

        /// <summary>
        /// True when any piece produced by ExpandInstrument matches the cached predicate.
        /// </summary>
        public static bool HasNested(this Curve2 curve) => ExpandInstrument(curve).Any(DelegateCache.Instance.IsParametricCurveB);

        /// <summary>
        /// Uses the triangle inequality: a point is on the segment when its distances to the two
        /// ends sum to the segment length, within ε. Example: segment (0,0,0)-(2,0,0) and point
        /// (1,0,0) give 1+1 = 2, so it is on the segment. Point (1,1,0) gives about 2.83, so it is
        /// not.
        /// </summary>
        public static bool LiesOn(this LineSegment segment, Vector3D point, double ε = 1e-6)
        {
            var toFirst = Distance(point, segment.First);
            var toSecond = Distance(segment.Second, point);
            var upper = toFirst + toSecond + ε;
            var lower = toFirst + toSecond - ε;
            return SegmentLength(segment) >= lower && SegmentLength(segment) <= upper;
        }
        /// <summary>
        /// The remaining overloads compare a distance helper's result strictly below ε, so a
        /// distance exactly equal to ε fails.
        /// </summary>
        public static bool LiesOn(this Vector3D pt, CircularArc pw, double ε = 1e-6) => DistanceToRay(pt, pw) < ε;
        public static bool LiesOn(this Vector3D pt, Circle pt1, double ε = 1e-6) => Length(pt, pt1) < ε;
        public static bool LiesOn(this Vector3D pt, LineSegment pt1, double ε = 1e-6) => DistanceToEdge(pt, pt1, false) < ε;
        public static bool LiesOn(this Vector3D pt, CompositeCurve pt1, double ε = 1e-6) => Length(pt, pt1) < ε;
        public static bool LiesOn(this Vector3D pt, Polyline pt1, double ε = 1e-6) => Length(pt, pt1) < ε;

        /// <summary>
        /// Runtime dispatch on the curve type; unsupported curves reach the throwing fallback.
        /// </summary>
        public static bool LiesOnDynamic(this Vector3D pt, Curve2 region, double ε = 1e-6)
        {
            return LiesOn(pt, (dynamic)region, ε);
        }
        private static bool LiesOn(this Vector3D pt, Curve2 region, double ε = 1e-6) => throw new NotImplementedException(StringTable.CachedString952() + region.GetType().Name + StringTable.Text166());

        public static bool HasNonZeroComponent(this Vector3 vector, double ε = 1e-6)
        {
            // A null vector is reported and yields false.
            if (vector == null)
            {
                Logger.ToReport(StringTable.CachedString953());
                return false;
            }
            return !(CompareDirection(vector, Vector3.UnitX, ε) == 0 && CompareDirection(vector, Vector3.UnitY, ε) == 0) || CompareDirection(vector, Vector3.UnitZ, ε) != 0;
        }

        /// <summary>
        /// Returns 1 if the directions are parallel, -1 if anti-parallel and 0 otherwise.
        /// </summary>
        public static int CompareDirection(this Vector3 pt, Vector3 other, double ε = 1e-6)
        {
            // Both vectors are normalized, so only direction matters. Comparing |dot| with cos(ε)
            // makes ε an angle in radians. With ε = 1e-6 the threshold is about 1 − 5e-13, so the
            // directions must be almost exactly aligned. (1,0,0) against (−1,0,0) gives −1, and
            // perpendicular vectors give 0.
            var A1 = GeometryExtensions2.Normalize(pt);
            var A2 = GeometryExtensions2.Normalize(other);
            var v = Math.Cos(ε);
            var dot = Dot(A1, A2);
            return Math.Abs(dot) >= v ? dot > 0 ? 1 : -1 : 0;
        }

        /// <summary>
        /// Segments are compared by their unit edge vectors, so their position and length do not
        /// matter.
        /// </summary>
        public static int CompareDirection(this LineSegment pt, LineSegment pt1, double ε = 1e-6) => CompareDirection(UnitEdgeVector(pt, 1e-6), UnitEdgeVector(pt1, 1e-6), ε);

        /// <summary>
        /// Each point is tested on its own as a one-element list, and the method returns at the
        /// first hit. An empty list returns false.
        /// </summary>
        public static bool ContainsAny(this Polyline polyline, List<Vector3D> points, bool inclusive = false)
        {
            foreach (var point in points)
            {
                if (IsWithinRegion(polyline, new List<Vector3D>() { point }, inclusive, 1e-6)) return true;
            }
            return false;
        }

        /// <summary>
        /// The loop advances past leading parameters equal to their predecessor. Example:
        /// parameters [0,0,1,…] stop the index at 2. If the run reaches the span count, the chain
        /// is treated as degenerate and the result is false.
        /// </summary>
        public static bool IsOpenChain(this ParametricCurve pl)
        {
            var index = 1;
            while (pl.Parameters[index - 1] == pl.Parameters[index]) index++; //Advance to first distinct point
            return !(index == GetSpanCount(pl)); //All points are identical
        }

        /// <summary>
        /// Ys and Zs are scanned independently. The result is false only when the Ys run reaches
        /// Width and the Zs run reaches Height.
        /// </summary>
        public static bool IsOpenChain(this SampleSet pl)
        {
            var outerIndex = 1;
            var innerIndex = 1;

            while (pl.Ys[outerIndex - 1] == pl.Ys[outerIndex]) outerIndex++; //Advance to first distinct point
            while (pl.Zs[innerIndex - 1] == pl.Zs[innerIndex]) innerIndex++; //Advance to first distinct point

            return outerIndex != pl.Width || !(innerIndex == pl.Height);
        }

        public static bool IsValid(this Vector3D pt, double ε = 1e-6)
        {
            return true; //No further checks
        }
        public static bool IsValid(this Vector3 pt, double ε = 1e-6)
        {
            return true; //No further checks
        }
        public static bool IsValid(this Pose pt, double ε = 1e-6)
        {
            return true; //No further checks
        }
        public static bool IsValid(this LineSegment pt, double ε = 1e-6)
        {
            return true; //No further checks
        }
        public static bool IsValid(this CircularArc pt, double ε = 1e-6)
        {
            return true; //No further checks
        }
        public static bool IsValid(this Circle pt, double ε = 1e-6)
        {
            return true; //No further checks
        }
        public static bool IsValid(this Ellipse2 pt, double ε = 1e-6)
        {
            return true; //No further checks
        }
        /// <summary>
        /// Types that carry explicit points delegate to HasValidPoints. The overloads above return
        /// true without checks.
        /// </summary>
        public static bool IsValid(this ParametricCurve pt, double ε = 1e-6)
        {
            return HasValidPoints(pt.Points, ε);
        }
        public static bool IsValid(this Polyline pt, double ε = 1e-6)
        {
            return HasValidPoints(pt.Corners, ε);
        }
        public static bool IsValid(this CompositeCurve pt, double ε = 1e-6)
        {
            return HasValidPoints(SamplePoints(pt), ε);
        }
        public static bool IsValid(this PointSequence pt, double ε = 1e-6)
        {
            return true; //No further checks
        }
        public static bool IsValid(this Polycurve pt, double ε = 1e-6)
        {
            return true; //No further checks
        }
        public static bool IsValid(this ConstraintGroup e, double ε = 1e-6)
        {
            // The points of the parent and of every child are checked against ε.

            var points = AsPointList(e.Parent);
            foreach (var child in e.Children)
            {
                points.AddRange(AsPointList(child));
            }
            return HasValidPoints(points, ε);
        }
        public static bool IsValid(this ConstraintSample e, double ε = 1e-6)
        {
            // The sample is valid when its bias is negligible or its constraint is closed.
            // Closedness always uses 1e-6, not ε.
            return Magnitude(e.Bias) <= ε || IsClosedDynamic(e.Constraint, 1e-6);
        }
        public static bool IsValid(this ConstraintList e, double ε = 1e-6)
        {
            List<Vector3D> pts = new List<Vector3D>();

            foreach (var curve in e.Constraints)
            {
                pts.AddRange(AsPointList(curve));
            }

            return HasValidPoints(pts, ε);
        }
        public static bool IsValid(this ToggleSample edge, double ε = 1e-6)
        {
            // The sample is valid when the target's length is within ε or the priority is exactly
            // zero.
            return LengthDynamic(edge.Target) <= ε || edge.Priority == 0.0;
        }
        /// <summary>
        /// Each node is validated through runtime dispatch, and the first invalid node ends the
        /// loop.
        /// </summary>
        public static bool IsValid(this NodeList list, double ε = 1e-6)
        {
            foreach (var curve in list.Nodes)
            {
                if (!IsValidDynamic(curve, ε)) return false;
            }
            return true;
        }
        public static bool IsValid(this PointIndexSet pt, double ε = 1e-6)
        {
            return HasValidPoints(pt.Positions, ε);
        }
        public static bool IsValid(this ShapeGroup unit, double ε = 1e-6)
        {
            foreach (var vert in unit.Members)
            {
                if (!IsValidDynamic(vert, ε)) return false;
            }

            return true;
        }

        /// <summary>
        /// Dispatches on the runtime type. Types without an IsValid overload hit the fallback and
        /// throw.
        /// </summary>
        public static bool IsValidDynamic(this Component component, double ε = 1e-6)
        {
            return IsValid((dynamic)component, ε);
        }
        private static bool IsValid(this Component component, double ε = 1e-6) => throw new NotImplementedException(StringTable.CachedString954() + component.GetType().Name + StringTable.Text166());

        /// <summary>
        /// True only when every flattened piece is a LineSegment, so an empty composite returns
        /// true.
        /// </summary>
        public static bool ContainsOnlyPoints(this CompositeCurve composite)
        {
            foreach (var curve in FlattenInstruments(composite))
            {
                if (!(curve is LineSegment)) return false;
            }
            return true;
        }
        public static bool ContainsOnlyPoints(this CircularArc arc) => false;
        public static bool ContainsOnlyPoints(this Circle circle) => false;
        public static bool ContainsOnlyPoints(this Ellipse2 ellipse) => false;
        public static bool ContainsOnlyPoints(this LineSegment segment) => true;
        public static bool ContainsOnlyPoints(this Polyline polyline) => true;

        /// <summary>
        /// Same test as the composite overload, applied to any curve's ExpandInstrument pieces.
        /// </summary>
        public static bool AllLeavesArePoints(this Curve2 e)
        {
            foreach (var curve in ExpandInstrument(e))
            {
                if (!(curve is LineSegment)) return false;
            }
            return true;
        }
        /// <summary>
        /// Reached only by calls whose static argument type is Curve2. It throws with the runtime
        /// type name.
        /// </summary>
        private static bool ContainsOnlyPoints(this Curve2 curve) => throw new NotImplementedException(StringTable.CachedString955() + curve.GetType().Name + StringTable.Text166());

        /// <summary>
        /// Uses the same −1 sentinel as GetTriangleEdges to tell triangles from quads.
        /// </summary>
        public static bool IsQuad(this IndexRange face) => face.TargetOffset != -1;

        /// <summary>
        /// Rejects null and composites where any flattened piece matches IsNotNearOne. Then it
        /// requires exactly four vertices with valid points. The explicit cast throws
        /// InvalidCastException if the runtime object is not a Polygon.
        /// </summary>
        public static bool IsQuad(this CompositeCurve composite)
        {
            if (composite == null) return false;
            if (FlattenInstruments(composite).Any(DelegateCache.Instance.IsNotNearOne)) return false;

            var corners = GetVertices((Polygon)composite, 1e-6, 1e-6);
            if (corners.Count != 4) return false;
            return HasValidPoints(corners, 1e-6);
        }
    }
}
