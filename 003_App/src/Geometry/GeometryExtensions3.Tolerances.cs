/*
 * Tolerance-based geometric predicates as extension methods: approximate equality of shapes,
 * whether a shape lies along a given line, bounding-box overlap, closedness, mesh shell validation
 * and point nearness. Composite shapes (paths, composites, groups, blends, faces) recurse into
 * their children through the Dynamic* entry points. Those entry points use dynamic dispatch to
 * pick the overload that matches the runtime type of each child, and they turn a failed binding
 * into a NotImplementedException. The methods keep no shared state, and every tolerance defaults
 * to 1e-6 unless the caller passes one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using Microsoft.CSharp.RuntimeBinder;
using Contouring.Text;
using Diagnostics2;
using Defaults;
using Geometry.Model;
using static System.Math;
using EdgeIndex = System.ValueTuple<int, int>;

namespace Geometry
{
    public static partial class GeometryExtensions3
    {
        #region AlmostEqual
        public static bool AlmostEqual(this Path2 path, Path2 other, double precision = 1e-6)
        {
            // Zip stops at the shorter sequence, so counts are compared first; without this, a
            // path that is a prefix of the other would compare equal.
            if (path.Curves.Count != other.Curves.Count)
                return false;
            var res = path.Curves.Zip(other.Curves, (a, b) => a.DynamicAlmostEqual(b, precision)).All(b => b);
            return res;
        }
        public static bool AlmostEqual(this Polyline polyline, Polyline other, double precision = 1e-6)
        {
            if (polyline.Points.Count != other.Points.Count)
                return false;
            var res = polyline.Points.Zip(other.Points, (a, b) => a.IsNearlyEqualPoint(b, precision)).All(b => b);
            return res;
        }
        public static bool AlmostEqual(this OffsetCurve curve, OffsetCurve other, double precision = 1e-6)
        {
            // OffsetDistance is compared exactly with ==, while the direction and the base curve
            // use the tolerance.
            return curve.OffsetDistance == other.OffsetDistance &&
                   curve.Direction.IsNearlyEqualMeasure(other.Direction, precision) &&
                   curve.BaseCurve.DynamicAlmostEqual(other.BaseCurve, precision);
        }
        public static bool AlmostEqual(this Composite composite, Composite other, double precision = 1e-6)
        {
            if (composite.Curves.Count != other.Curves.Count)
                return false;
            var res = composite.Curves.Zip(other.Curves, (a, b) => a.DynamicAlmostEqual(b, precision)).All(b => b);
            return res;
        }
        public static bool AlmostEqual(this Group group, Group other, double precision = 1e-6)
        {
            // Both Curves lists must be null or both non-null; when they are non-null their counts
            // must match before the per-curve search runs.
            if ((group.Curves == null) != (other.Curves == null) ||
                (group.Curves != null && group.Curves.Count != other.Curves.Count))
                return false;

            if (group.Curves != null)
            {
                // Matching ignores order: each curve here only needs some close curve in other.
                // Matching is not one-to-one, so one curve in other can satisfy several curves
                // here.
                foreach (var curve in group.Curves)
                {
                    if (!other.Curves.Any(x => curve.DynamicAlmostEqual(x, precision)))
                        return false;
                }
            }

            return group.Boundary.DynamicAlmostEqual(other.Boundary, precision);
        }
        public static bool AlmostEqual(this Extrusion extrusion, Extrusion other, double precision = 1e-6)
        {
            // Direction is compared with exact ==; only Length and Profile use the tolerance.
            return extrusion.Direction == other.Direction &&
                   Abs(extrusion.Length - other.Length) < precision &&
                   extrusion.Profile.DynamicAlmostEqual(other.Profile, precision);
        }
        public static bool AlmostEqual(this Blend blend, Blend other, double precision = 1e-6)
        {
            if (blend.Surfaces.Count != other.Surfaces.Count)
                return false;
            var res = blend.Surfaces.Zip(other.Surfaces, (a, b) => a.DynamicAlmostEqual(b, precision)).All(b => b);
            return res;
        }
        public static bool AlmostEqual(this Transform2 transform, Transform2 other, double precision = 1e-6) => transform.Matrix.AlmostEqual(other.Matrix, precision);
        public static bool AlmostEqual(this double[,] mapDataX, double[,] mapDataX1, double precision = 1e-6)
        {
            // Dimensions must match exactly before any element is read. Two empty arrays of the
            // same shape compare equal.
            int rows = mapDataX.GetLength(0);
            int cols = mapDataX.GetLength(1);

            if (rows != mapDataX1.GetLength(0) || cols != mapDataX1.GetLength(1))
            {
                return false;
            }

            for (int i = 0; i < rows; i++)
            {
                for (int j = 0; j < cols; j++)
                {
                    // A difference exactly equal to precision still passes. With precision 0.5,
                    // 2.0 against 2.5 passes, but 2.0 against 2.6 fails.
                    if (Math.Abs(mapDataX[i, j] - mapDataX1[i, j]) > precision)
                    {
                        return false;
                    }
                }
            }

            return true;

        }
        public static bool AlmostEqual(this BoundingBox box, BoundingBox other, double precision = 1e-6)
        {
            return box.Min.IsNearlyEqualPoint(other.Min, precision) &&
                   box.Max.IsNearlyEqualPoint(other.Max, precision);
        }
        public static bool AlmostEqual(this Face2 face, Face2 other, double precision = 1e-6)
        {
            // Faces compare by vertex indices only, so two faces match only if they reference the
            // same slots in their meshes.
            return face.V0 == other.V0 &&
                   face.V1 == other.V1 &&
                   face.V2 == other.V2 &&
                   face.V3 == other.V3;
        }
        public static bool AlmostEqual(this Mesh2 mesh, Mesh2 other, double precision = 1e-6)
        {
            // Vertices are checked first, pairwise in order. Faces are compared only when every
            // vertex matches, so the same face indices must point at nearly equal positions.
            if (mesh.Vertices.Count != other.Vertices.Count || mesh.Faces.Count != other.Faces.Count)
                return false;
            var vertices = mesh.Vertices.Zip(other.Vertices, (a, b) => a.IsNearlyEqualPoint(b, precision)).All(b => b);
            if (!vertices)
                return false;
            return mesh.Faces.Zip(other.Faces, (a, b) => a.AlmostEqual(b, precision)).All(b => b);
        }
        public static bool AlmostEqual(this Face3 face, Face3 other, double precision = 1e-6)
        {
            if (face.Elements.Count != other.Elements.Count)
                return false;
            var res = face.Elements.Zip(other.Elements, (a, b) => a.DynamicAlmostEqual(b, precision)).All(b => b);
            return res;
        }

        /// <summary>
        /// The runtime types must be identical, so a subtype never matches its base type. The
        /// dynamic call then binds to the most specific AlmostEqual overload for that runtime type.
        /// </summary>
        public static bool DynamicAlmostEqual(this Shape shape, Shape other, double precision = 1e-6)
        {
            if (shape.GetType() != other.GetType())
                return false;
            try
            {
                return (bool)AlmostEqual((dynamic)shape, (dynamic)other, precision);
            }
            catch (RuntimeBinderException)
            {
                // Reached when no AlmostEqual overload accepts the runtime type. It always throws,
                // so callers never see false for an unsupported shape.
                return AlmostEqualNotSupported(shape, other, precision);
            }
        }
        private static bool AlmostEqualNotSupported(this Shape shape, Shape other, double precision = 1e-6)
            => throw new NotImplementedException(StringTable.StringAt893() + shape.GetType().Name + StringTable.GetString96());
        #endregion

        #region WithinTolerance
        /// <summary>
        /// Every point must lie within precision of the line. An empty sequence returns true.
        /// </summary>
        public static bool WithinTolerance(this IEnumerable<Point2> points, Line2 line, double precision = 1e-6)
        {
            foreach (var point in points)
            {
                if (point.Distance(line) > precision)
                {
                    return false;
                }
            }
            return true;
        }

        public static bool WithinTolerance(this Point2 point, Line2 line, double precision = 1e-6) => point.Distance(line) <= precision;

        /// <summary>
        /// Passes when the vector has almost no component along the line direction, i.e. it is
        /// nearly perpendicular to it. For example, (0,0,1) against a line along (1,0,0) gives a
        /// dot product of 0 and passes.
        /// </summary>
        public static bool WithinTolerance(this Vector vector, Line2 line, double precision = 1e-6) => Abs(vector.Dot(line.Direction)) <= precision;

        public static bool WithinTolerance(this Line2 line, Line2 other, double precision = 1e-6, double parallelPrecision = 1e-6)
        {
            // A nonzero ParallelSign accepts both same-direction and opposite-direction lines. The
            // lines count as coincident when they are parallel and this line's origin is within
            // precision of the other line.
            if (line.Direction.ParallelSign(other.Direction, parallelPrecision) != 0)
            {
                return line.Origin.Distance(other) <= precision;
            }
            return false;
        }

        /// <summary>
        /// The explicit conversion to Line2 turns the frame into a line, and the line-to-line test
        /// then applies.
        /// </summary>
        public static bool WithinTolerance(this Frame frame, Line2 line, double precision = 1e-6, double parallelPrecision = 1e-6) => ((Line2)frame).WithinTolerance(line, precision, parallelPrecision);
        public static bool WithinTolerance(this Circle circle, Line2 line, double precision = 1e-6, double parallelPrecision = 1e-6) => circle.Frame.WithinTolerance(line, precision, parallelPrecision);
        public static bool WithinTolerance(this Ray ray, Line2 line, double precision = 1e-6, double parallelPrecision = 1e-6)
        {
            // The ray's Normal must be parallel to the line. Then the offset from the line origin
            // to Center must have a near-zero component along the line direction.
            if (ray.Normal.ParallelSign(line.Direction, parallelPrecision) != 0)
            {
                return Abs(line.Direction.Dot(ray.Center - line.Origin)) <= precision;
            }
            return false;
        }
        public static bool WithinTolerance(this Arc arc, Line2 line, double precision = 1e-6, double parallelPrecision = 1e-6)
        {
            // The normal is computed with a fixed 1e-6 tolerance, whatever precision the caller
            // passed.
            var normal = EllipseNormal(arc, 1e-6);
            if (normal.ParallelSign(line.Direction, parallelPrecision) != 0)
            {
                // Same test as for Ray: the offset from the line origin to the arc origin is
                // projected onto the line direction and must be within precision.
                return Abs(line.Direction.Dot(arc.Origin - line.Origin)) <= precision;
            }

            return false;
        }
        public static bool WithinTolerance(this Segment segment, Line2 line, double precision = 1e-6) => segment.Start.WithinTolerance(line, precision) && segment.End.WithinTolerance(line, precision);
        /// <summary>
        /// Only control points are tested, so the result describes the control polygon.
        /// </summary>
        public static bool WithinTolerance(this NurbsCurve curve, Line2 line, double precision = 1e-6) => curve.ControlPoints.WithinTolerance(line, precision);
        public static bool WithinTolerance(this Path2 path, Line2 line, double precision = 1e-6)
        {
            // Each sub-curve dispatches on its own runtime type. An empty path returns true.
            foreach (var curve in path.Curves)
            {
                if (!curve.DynamicWithinTolerance(line, precision))
                {
                    return false;
                }
            }

            return true;
        }

        public static bool WithinTolerance(this Polyline polyline, Line2 line, double precision = 1e-6) => polyline.Points.WithinTolerance(line, precision);

        public static bool WithinTolerance(this OffsetCurve curve, Line2 line, double precision = 1e-6)
        {
            // The offset direction must be nearly perpendicular to the line before the base curve
            // is tested.
            if (curve.Direction.WithinTolerance(line, precision))
            {
                return curve.BaseCurve.DynamicWithinTolerance(line, precision);
            }
            return false;
        }

        public static bool WithinTolerance(this Composite composite, Line2 line, double precision = 1e-6)
        {
            foreach (var curve in composite.Curves)
            {
                if (!curve.DynamicWithinTolerance(line, precision))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Only the boundary is tested; the member curves are ignored.
        /// </summary>
        public static bool WithinTolerance(this Group group, Line2 line, double precision = 1e-6) => group.Boundary.DynamicWithinTolerance(line, precision);

        /// <summary>
        /// Extrusions are never reported as lying along a line.
        /// </summary>
        public static bool WithinTolerance(this Extrusion extrusion, Line2 line, double precision = 1e-6) => false;

        public static bool WithinTolerance(this Blend blend, Line2 line, double precision = 1e-6)
        {
            foreach (var surface in blend.Surfaces)
            {
                if (!surface.DynamicWithinTolerance(line, precision))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Only vertex positions are tested; faces do not affect the result.
        /// </summary>
        public static bool WithinTolerance(this Mesh2 mesh, Line2 line, double precision = 1e-6) => mesh.Vertices.WithinTolerance(line, precision);

        public static bool WithinTolerance(this Face3 face, Line2 line, double precision = 1e-6)
        {
            foreach (var element in face.Elements)
            {
                if (!element.DynamicWithinTolerance(line, precision))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Unlike DynamicAlmostEqual there is no type check. The dynamic call passes three
        /// arguments, so overloads with parallelPrecision fall back to its default.
        /// </summary>
        public static bool DynamicWithinTolerance(this Shape shape, Line2 line, double precision = 1e-6)
        {
            try
            {
                return (bool)WithinTolerance((dynamic)shape, line, precision);
            }
            catch (RuntimeBinderException)
            {
                return WithinToleranceNotSupported(shape, line, precision);
            }
        }
        private static bool WithinToleranceNotSupported(this Shape shape, Line2 line, double precision = 1e-6)
            => throw new NotImplementedException(StringTable.StringAt894() + shape.GetType().Name + StringTable.GetString96());
        #endregion

        #region Overlaps
        public static bool Overlaps(this BoundingBox box, BoundingBox other, double precision = 1e-6)
        {
            // Per-axis closed-interval overlap test with each interval widened by precision, so
            // boxes that touch count as overlapping. For example, on X, [0,1] and [1.0000005,2]
            // overlap at 1e-6. All three axes must overlap.
            if (box.Min.X <= other.Max.X + precision &&
                other.Min.X <= box.Max.X + precision &&
                box.Min.Y <= other.Max.Y + precision &&
                other.Min.Y <= box.Max.Y + precision &&
                box.Min.Z <= other.Max.Z + precision &&
                other.Min.Z <= box.Max.Z + precision)
            {
                return true;
            }

            return false;
        }

        public static bool Overlaps(this Point2 point, BoundingBox box, double precision = 1e-6) => box.Contains(point, true, precision);
        public static bool Overlaps(this Curve3 curve, BoundingBox box, double precision = 1e-6)
        {
            // The endpoint checks use a fixed 1e-6, not the precision argument. If either endpoint
            // is inside, the edge search is skipped.
            if (
                box.Contains(curve.GetFirstPoint(), true, 1e-6) ||
                box.Contains(curve.GetLastPoint(), true, 1e-6)
                )
            {
                return true;
            }
            // Six lines run along the three box edges that meet at Min and the three that meet at
            // Max. Only intersections with these lines that fall inside the box count.
            var edges = new List<Line2>
            {
                new Line2{ Origin = box.Min, Direction = Vector.BasisX},
                new Line2{ Origin = box.Min, Direction = Vector.BasisY},
                new Line2{ Origin = box.Min, Direction = Vector.BasisZ},
                new Line2{ Origin = box.Max, Direction = Vector.BasisX},
                new Line2{ Origin = box.Max, Direction = Vector.BasisY},
                new Line2{ Origin = box.Max, Direction = Vector.BasisZ},
            };
            foreach (var edge in edges)
            {
                // Each line is intersected with the curve using dispatch on the curve's runtime
                // type. The result is true at the first intersection found inside the box.
                var intersections = curve.IntersectCurveDynamic(edge, precision);
                foreach (var intersection in intersections)
                {
                    if (box.Contains(intersection, true, precision))
                    {
                        return true;
                    }
                }
            }
            return false;
        }
        #endregion

        #region IsClosed
        /// <summary>
        /// Segments, circles, rays and arcs return fixed answers without looking at geometry.
        /// </summary>
        public static bool IsClosed(this Segment segment, double precision = 1e-6) => true;
        public static bool IsClosed(this Circle circle, double precision = 1e-6) => false;
        public static bool IsClosed(this Ray ray, double precision = 1e-6) => false;
        public static bool IsClosed(this Arc arc, double precision = 1e-6) => false;
        /// <summary>
        /// For polylines and paths, the result is whatever IsConvex returns for the vertex list.
        /// </summary>
        public static bool IsClosed(this Polyline polyline, double precision = 1e-6) => IsConvex(polyline.Points, precision);
        public static bool IsClosed(this Path2 path, double precision = 1e-6) => IsConvex(path.GetVertices(), precision);

        public static bool DynamicIsClosed(this Curve3 curve, double precision = 1e-6)
        {
            try
            {
                // Binds to the IsClosed overload for the runtime curve type. A type without an
                // overload reaches the throwing fallback.
                return (bool)IsClosed((dynamic)curve, precision);
            }
            catch (RuntimeBinderException)
            {
                return IsClosedNotSupported(curve, precision);
            }
        }
        private static bool IsClosedNotSupported(this Curve3 curve, double precision = 1e-6)
            => throw new NotImplementedException(StringTable.StringAt895() + curve.GetType().Name + StringTable.GetString96());
        #endregion

        #region Validation
        public static bool IsValidShell(this Mesh2 mesh)
        {
            // Null inputs are logged as errors. A mesh with no faces is logged only as a warning,
            // but it still returns false.
            if (mesh == null)
            {
                Logger.LogError(StringTable.StringAt896());
                return false;
            }
            if (mesh.Vertices == null || mesh.Faces == null)
            {
                Logger.LogError(StringTable.StringAt897());
                return false;
            }
            if (mesh.Faces.Count == 0)
            {
                Logger.LogWarning(StringTable.StringAt898());
                return false;
            }

            // Counts how many faces use each undirected edge. The key stores the smaller index
            // first, so (3,5) and (5,3) are the same edge.
            var edgeCounts = new Dictionary<EdgeIndex, int>();
            foreach (var face in mesh.Faces)
            {
                foreach (var edge in EdgeSegments(face))
                {
                    EdgeIndex key = (Min(edge.Item1, edge.Item2), Max(edge.Item1, edge.Item2));
                    if (edgeCounts.ContainsKey(key))
                        edgeCounts[key]++;
                    else
                        edgeCounts[key] = 1;
                }
            }
            foreach (var pair in edgeCounts)
            {
                // Every edge must be shared by exactly two faces. A tetrahedron of four triangles
                // gives six edges, each counted twice, and passes. A lone triangle has three edges
                // counted once and fails. This return does not log anything.
                if (pair.Value != 2)
                    return false;
            }

            // The index range check runs after the edge test, so a mesh that already failed on
            // edges returns false without this error being logged.
            int maxIndex = mesh.Vertices.Count - 1;
            foreach (var face in mesh.Faces)
            {
                if (face.V0 < 0 || face.V0 > maxIndex ||
                    face.V1 < 0 || face.V1 > maxIndex ||
                    face.V2 < 0 || face.V2 > maxIndex ||
                    face.V3 != -1 && (face.V3 < 0 || face.V3 > maxIndex))
                {
                    Logger.LogError(StringTable.StringAt899());
                    return false;
                }
            }
            return true;
        }

        private static List<EdgeIndex> EdgeSegments(Face2 face)
        {
            // The first two edges are shared by triangles and quads. V3 == -1 selects a triangle,
            // closed by V2 to V0; otherwise the quad is closed through V3 back to V0.
            var edges = new List<EdgeIndex>
            {
                (face.V0, face.V1),
                (face.V1, face.V2),
            };
            if (face.V3 == -1)
            {
                edges.Add((face.V2, face.V0));
            }
            else
            {
                edges.Add((face.V2, face.V3));
                edges.Add((face.V3, face.V0));
            }
            return edges;
        }

        /// <summary>
        /// Returns true when the shape is null, so callers can write `if (shape.ReportIfNull())
        /// return;`. A non-null shape returns false and logs nothing. CallerMemberName fills
        /// methodName with the calling member's name.
        /// </summary>
        public static bool ReportIfNull(this Shape shape, string message = "", [CallerMemberName] string methodName = "")
        {
            if (shape == null)
            {
                // A fallback name is used when no member name was supplied.
                if (string.IsNullOrEmpty(methodName))
                    methodName = StringTable.GetString317();
                Logger.LogError(StringTable.GetString318() + methodName + StringTable.StringAt900() + message);
                return true;
            }
            return false;
        }
        #endregion

        #region IsNear
        public static bool IsInRange(this Segment segment, Point2 point, double precision = 1e-6)
        {
            // A point lies on the segment when its distances to both ends add up to the segment
            // length. For segment (0,0)-(10,0), the point (4,0) gives 4+6=10 and passes. The point
            // (4,3) gives 5+6.708=11.708 and fails.
            double toStart = point.Distance(segment.Start);
            double toEnd = segment.End.Distance(point);
            double upper = toStart + toEnd + precision;
            double lower = toStart + toEnd - precision;
            if (segment.GetLength() >= lower)
            {
                return segment.GetLength() <= upper;
            }
            return false;
        }

        /// <summary>
        /// These use a strict less-than, unlike WithinTolerance's less-than-or-equal. A point
        /// exactly precision away is therefore not near.
        /// </summary>
        public static bool IsNear(this Point2 point, Circle circle, double precision = 1e-6) => point.Distance(circle) < precision;
        public static bool IsNear(this Point2 point, Ray ray, double precision = 1e-6) => point.Distance(ray) < precision;
        public static bool IsNear(this Point2 point, Segment segment, double precision = 1e-6) => point.Distance(segment, false) < precision;
        public static bool IsNear(this Point2 point, Path2 path, double precision = 1e-6) => point.Distance(path) < precision;
        public static bool IsNear(this Point2 point, Polyline polyline, double precision = 1e-6) => point.Distance(polyline) < precision;
        #endregion
    }

}
