using System;
using System.Collections.Generic;
using System.Linq;
using App.Core;
using Contouring.Text;
using Diagnostics2;
using Geometry.Items;
using Geometry.Model;

namespace Geometry
{
    public static partial class GeometryExtensions3
    {
        /// <summary>
        /// Returns the largest distance between neighbouring vertices of the polyline, the closing gap included.
        /// </summary>
        /// <param name="crvLoop">The polyline to measure.</param>
        /// <returns>The largest gap.</returns>
        public static double MaxGap(this Polyline crvLoop)
        {
            // Start from the closing gap between the last and first vertex, so a closed loop's
            // return edge is measured too. An empty vertex list throws here.
            List<Point2> polyPnt = GetVertices((Curve2)crvLoop, 1e-6, 1e-6);
            double diameter = Distance(polyPnt.Last(), polyPnt.First());
            // Every neighbouring pair is measured. For vertices (0,0), (3,0), (3,4) the gaps are
            // 3, 4 and a closing 5, so the result is 5.
            for (int ii = 0; ii < polyPnt.Count - 1; ii++)
            {
                double dist = Distance(polyPnt[ii], polyPnt[ii + 1]);
                diameter = (dist > diameter) ? dist : diameter;
            }
            return diameter;
        }

        /// <summary>
        /// Intersects a segment with the triangles of a mesh.
        /// </summary>
        public static List<Point2> Intersect(this Segment segment, Mesh2 mesh, double tolerance = 1e-06)
        {
            List<Point2> hits = new List<Point2>();
            // Quads are split first so every face below can be tested as a single triangle with
            // vertices A, B and C.
            Mesh2 triangles = CurveExtensions2.SplitTriangles(mesh);
            List<Face2> faces = triangles.Faces;
            List<Point2> vertices = triangles.Vertices;
            for (int i = 0; i < faces.Count; i++)
            {
                Point2 v0 = vertices[faces[i].A];
                Point2 v1 = vertices[faces[i].B];
                Point2 v2 = vertices[faces[i].C];
                // The direction is the whole segment, so the hit distance along it is a fraction
                // of the segment's length.
                Vector direction = Evaluate(segment, 1d) - Evaluate(segment, 0d);
                Vector edge1 = v1 - v0;
                Vector edge2 = v2 - v0;
                Vector p = Cross(direction, edge2);
                double det = edge1 * p;
                // A determinant inside ±tolerance means the segment is parallel to the triangle's
                // plane, and that face gives no hit.
                if (!(det > -tolerance && det < tolerance))
                {
                    double invDet = 1d / det;
                    Vector t = Evaluate(segment, 0d) - v0;
                    double u = t * p * invDet;
                    // u and v are barycentric weights. A hit must have u and v at least 0 and u +
                    // v at most 1 to lie inside the triangle.
                    if (!(u < 0d || u > 1d))
                    {
                        Vector q = Cross(t, edge1);
                        double v = direction * q * invDet;
                        // The last term is the distance along the direction. It must be positive
                        // and at most 1, so points off the segment are dropped. The hit point is
                        // rebuilt from the barycentric weights.
                        if (!(v < 0d) && !(u + v > 1d) && edge2 * q * invDet > double.Epsilon && !(edge2 * q * invDet > 1d))
                            hits.Add((1d - u - v) * v0 + u * v1 + v * v2);
                    }
                }
            }
            return hits;
        }

        /// <summary>
        /// Intersects every segment of a polyline with the triangles of a mesh.
        /// </summary>
        public static List<Point2> Intersect(this Polyline polyline, Mesh2 mesh, double tolerance = 1e-06)
        {
            List<Point2> hits = new List<Point2>();
            // Hits come segment by segment in polyline order. A point shared by two segments can
            // be reported twice.
            foreach (Segment segment in Parts(polyline))
                hits.AddRange(Intersect(segment, mesh, tolerance));
            return hits;
        }

        public static List<Point2> IntersectShapeDynamic(this Curve3 curve, Mesh2 mesh, double tolerance = 1e-06)
        {
            // The dynamic cast picks the most specific Intersect overload at run time. Any curve
            // type without its own overload reaches the private Curve3 version, which logs and
            // returns null.
            return Intersect((dynamic)curve, mesh);
        }

        private static List<Point2> Intersect(this Curve3 curve, Mesh2 mesh, double tolerance = 1e-06)
        {
            Logger.LogError(StringTable.StringAt919() + curve.GetType().Name + StringTable.GetString96());
            return null;
        }

        public static Vector FaceNormal(this Face2 face, Mesh2 mesh)
        {
            List<Point2> vertices = mesh.Vertices;
            // The face is looked up by equality, so it must belong to this mesh. Otherwise IndexOf
            // gives -1 and the indexer throws.
            Face2 meshFace = mesh.Faces[mesh.Faces.IndexOf(face)];
            Point2 a = vertices[meshFace.A];
            Point2 b = vertices[meshFace.B];
            Point2 c = vertices[meshFace.C];
            Vector normal;
            if (!IsQuad(meshFace))
                normal = Cross(b - a, c - b);
            else
            {
                Point2 d = vertices[meshFace.D];
                // For a quad, cross products at two opposite corners are summed. This averages the
                // normal of a slightly non-planar quad. Triangles use one cross product.
                normal = Cross(a - d, b - a) + Cross(c - b, d - c);
            }
            return CurveExtensions2.Normalize(normal);
        }

        public static List<Vector> FaceNormals(this Mesh2 mesh)
        {
            List<Vector> normals = new List<Vector>(mesh.Faces.Count);
            List<Point2> vertices = mesh.Vertices;
            List<Face2> faces = mesh.Faces;
            for (int i = 0; i < mesh.Faces.Count; i++)
            {
                Point2 a = vertices[faces[i].A];
                Point2 b = vertices[faces[i].B];
                Point2 c = vertices[faces[i].C];
                if (!IsQuad(faces[i]))
                {
                    Vector normal = Cross(b - a, c - b);
                    normals.Add(CurveExtensions2.Normalize(normal));
                }
                else
                {
                    Point2 d = vertices[faces[i].D];
                    Vector normal = Cross(a - d, b - a) + Cross(c - b, d - c);
                    normals.Add(CurveExtensions2.Normalize(normal));
                }
            }
            // ToList hands back a copy rather than the list built here.
            return normals.ToList();
        }

        public static List<Vector> SourceFaceNormals(this MeshSource source) => FaceNormals(CurveExtensions.ToCurveListBundle(source));

        public static Vector PolygonNormal(this Curve2 polygon, double tolerance = 1e-06)
        {
            if (polygon == null)
            {
                Logger.LogError(StringTable.StringAt920());
                return null;
            }
            if (!IsPlanar(polygon, tolerance))
            {
                Logger.LogError(StringTable.StringAt921());
                return null;
            }
            if (!IsClosedCurve(polygon, tolerance))
            {
                Logger.LogError(StringTable.StringAt922());
                return null;
            }
            // The normal is the sum of cross products of neighbouring points taken about their
            // mean. Each pair adds twice the area of its fan triangle, so the result is a
            // cumulative area vector.
            List<Point2> points = SamplePoints(polygon);
            Point2 center = Mean((IEnumerable<Point2>)points);
            Vector normal = new Vector();
            for (int i = 0; i < points.Count - 1; i++)
                normal += Cross(points[i] - center, points[i + 1] - center);
            // A near-zero sum means the points are collinear or cancel out, so there is no usable
            // normal.
            if (Length(normal) < tolerance)
            {
                Logger.LogError(StringTable.StringAt923());
                return null;
            }
            normal = CurveExtensions2.Normalize(normal);
            // The sign is then chosen so that the polygon runs counter-clockwise about the
            // returned normal.
            if (!IsCounterClockwise(polygon, normal, tolerance))
                normal = -normal;
            return normal;
        }

        public static Vector ContourNormal(this Surface3 contour, double tolerance = 1e-06)
        {
            if (contour == null)
            {
                Logger.LogError(StringTable.StringAt920());
                return null;
            }
            List<Curve3> curves = new List<Curve3>(Explode((Curve3)contour));
            // Only segments and circles can be sampled below. Any other part type is rejected
            // before the planarity and closure checks.
            if (curves.Any(curve => !(curve is Segment) && !(curve is Circle)))
            {
                Logger.LogError(StringTable.StringAt924());
                return null;
            }
            if (!IsPlanar(contour, tolerance))
            {
                Logger.LogError(StringTable.StringAt921());
                return null;
            }
            if (!IsClosedCurve(contour, tolerance))
            {
                Logger.LogError(StringTable.StringAt922());
                return null;
            }
            if (curves.Count == 0)
                return null;
            // A single closed part, such as a full circle, takes its normal from that primitive
            // directly.
            if (curves.Count == 1)
                return PrimitiveNormal(curves[0], 1e-06);
            List<Point2> points = new List<Point2>();
            foreach (Curve3 curve in curves)
            {
                // Only each segment's end point is taken, since in a connected contour its start
                // is the previous part's end.
                if (curve is Segment segment)
                    points.Add(segment.End);
                else if (curve is Circle circle)
                {
                    // Each circle adds points at parameters 0.25, 0.5, 0.75 and 1.0, enough for
                    // the area sum to follow its bulge.
                    for (int i = 1; i < 5; i++)
                        points.Add(Evaluate(circle, i * 0.25));
                }
            }
            Point2 center = Mean((IEnumerable<Point2>)points);
            Vector normal = new Vector();
            for (int i = 0; i < points.Count - 1; i++)
                normal += Cross(points[i] - center, points[i + 1] - center);
            if (Length(normal) < tolerance)
            {
                Logger.LogError(StringTable.StringAt923());
                return null;
            }
            normal = CurveExtensions2.Normalize(normal);
            if (!IsCounterClockwisePath(contour, normal, tolerance))
                normal = -normal;
            return normal;
        }

        public static Vector CircleNormal(this Ray ray, double tolerance = 1e-06)
        {
            if (ray == null)
            {
                Logger.LogError(StringTable.StringAt920());
                return null;
            }
            return ray.Normal;
        }

        public static Vector EllipseNormal(this Arc arc, double tolerance = 1e-06)
        {
            if (arc == null)
            {
                Logger.LogError(StringTable.StringAt920());
                return null;
            }
            return Cross(arc.XAxis, arc.YAxis);
        }

        public static Vector ArcNormal(this Circle circle, double tolerance = 1e-06)
        {
            if (circle == null)
            {
                Logger.LogError(StringTable.StringAt920());
                return null;
            }
            // A negative span means the circle runs the other way, so the frame normal is reversed
            // to match its direction.
            if (ArcSpan(circle) > 0d)
                return circle.Frame.Normal;
            return CurveExtensions2.Reverse(circle.Frame.Normal);
        }

        public static Vector SolidNormal(this Group group)
        {
            if (group == null)
            {
                Logger.LogError(StringTable.StringAt925());
                return null;
            }
            return PrimitiveNormal(group.Body, 1e-06);
        }

        public static Vector PrimitiveNormal(this Curve3 curve, double tolerance = 1e-06)
        {
            if (curve == null)
            {
                Logger.LogError(StringTable.StringAt920());
                return null;
            }
            switch (curve)
            {
                case Circle circle:
                    return ArcNormal(circle, tolerance);
                case Arc arc:
                    return EllipseNormal(arc, tolerance);
                case Ray ray:
                    return CircleNormal(ray, tolerance);
                case Surface3 contour:
                    return ContourNormal(contour, tolerance);
                case Curve2 polygon:
                    return PolygonNormal(polygon, tolerance);
                default:
                    return PrimitiveNormalFallback(curve, tolerance);
            }
        }

        public static List<Vector> SurfaceFaceNormals(this Shape shape)
        {
            switch (shape)
            {
                case Mesh2 mesh:
                    return FaceNormals(mesh);
                case MeshSource source:
                    return SourceFaceNormals(source);
                default:
                    return SurfaceFaceNormalsFallback(shape);
            }
        }

        private static Vector PrimitiveNormalFallback(this Curve3 curve, double tolerance = 1e-06)
        {
            Logger.LogError(StringTable.StringAt926() + curve.GetType().Name + StringTable.GetString96());
            return null;
        }

        private static List<Vector> SurfaceFaceNormalsFallback(this Shape shape)
        {
            Logger.LogError(StringTable.StringAt927() + shape.GetType().Name + StringTable.GetString96());
            return null;
        }

        public static List<Coordinate> SolidHits(this Group group)
        {
            // A missing group or body gives an empty list, not null.
            if (group == null || group.Body == null)
                return new List<Coordinate>();
            return ((IEnumerable<Coordinate>)Explode(group.Body)).ToList();
        }

        public static double ArcParameter(this Circle circle, Point2 point, double tolerance = 1e-06)
        {
            // -1 marks a point farther than tolerance from the curve. Values from 0 to 1 are
            // positions along it.
            if (SquaredDistance(ClosestPoint(circle, point, 1e-06), point) > tolerance * tolerance)
                return -1d;
            Point2 origin = circle.Frame.Origin;
            Vector normal = circle.Frame.Normal;
            Vector xAxis = circle.Frame.XAxis;
            Vector offset = point - origin;
            double angle = SignedArcAngle(xAxis, offset, normal) - circle.StartAngle;
            // Angles within 1e-6 of 0 or 2π snap to 0, so the start point gives 0 and not a full
            // turn.
            angle = (Math.Abs(angle) < 1e-06 || Math.Abs(angle - 2 * Math.PI) < 1e-06) ? 0d : angle;
            // Example: an offset of π past the start on a span of π/2 gives 2, which is clamped to
            // 1 below.
            double fraction = (Math.Sign(ArcSpan(circle)) * angle + 2 * Math.PI) % (2 * Math.PI) / Math.Abs(ArcSpan(circle));
            if (fraction > 1d)
                return 1d;
            if (fraction < 0d)
                return 0d;
            return fraction;
        }

        public static double CircleParameter(this Ray ray, Point2 point, double tolerance = 1e-06)
        {
            if (SquaredDistance(ClosestPoint(ray, point, 1e-06), point) > tolerance * tolerance)
                return -1d;
            Vector start = StartPoint(ray) - ray.Center;
            Vector offset = point - ray.Center;
            // This is the fraction of a full turn from the start point. The point opposite the
            // start gives 0.5.
            return (SignedArcAngle(start, offset, ray.Normal) + 2 * Math.PI) % (2 * Math.PI) / (2 * Math.PI);
        }

        public static double EllipseParameter(this Arc arc, Point2 point, double tolerance = 1e-06)
        {
            if (ReportIfNull(arc, StringTable.GetString1(), StringTable.StringAt928())
                || ReportIfNull(point, StringTable.GetString1(), StringTable.StringAt928()))
                return double.NaN;
            if (SquaredDistance(ClosestPoint(arc, point, 1e-06), point) > tolerance * tolerance)
                return -1d;
            Vector offset = point - arc.Origin;
            Vector alongX = arc.XAxis * Dot(offset, arc.XAxis) / arc.StartAngle;
            Vector alongY = arc.YAxis * Dot(offset, arc.YAxis) / arc.EndAngle;
            offset = alongX + alongY;
            return (SignedArcAngle(arc.XAxis, offset, EllipseNormal(arc, 1e-06)) + 2 * Math.PI) % (2 * Math.PI) / (2 * Math.PI);
        }

        public static double SegmentParameter(this Segment segment, Point2 point, double tolerance = 1e-06)
        {
            if (SquaredDistance(ClosestPoint(segment, point, false), point) > tolerance * tolerance)
                return -1d;
            // The fraction is the straight distance from Start over the length. A point 2 along a
            // segment of length 8 gives 0.25.
            double fraction = Distance(point, segment.Start) / Length(segment);
            // A flipped segment returns the fraction without clamping.
            if (segment.Flipped)
                return fraction;
            if (fraction > 1d)
                return 1d;
            if (fraction < 0d)
                return 0d;
            return fraction;
        }

        public static double CompositeParameter(this Path2 path, Point2 point, double tolerance = 1e-06)
        {
            double toleranceSquared = tolerance * tolerance;
            double covered = 0d;
            foreach (Curve3 part in Parts(path))
            {
                // The first part within tolerance wins, so a point on a shared joint is placed on
                // the earlier part.
                if (SquaredDistance(ProjectPoint(part, point), point) <= toleranceSquared)
                {
                    // The lengths of earlier parts are added to this part's share. With parts of
                    // length 3 and 2 and a point halfway along the second, the result is (3 +
                    // 0.5·2)/5 = 0.8.
                    double fraction = (covered + PrimitiveArcLengthAt(part, point, tolerance) * CurveLength(part)) / CurveLength(path);
                    return fraction > 1d ? 1d : fraction < 0d ? 0d : fraction;
                }
                covered += CurveLength(part);
            }
            // -1 means no part lies within tolerance of the point.
            return -1d;
        }

        public static double MeshParameter(this Polyline polyline, Point2 point, double tolerance = 1e-06)
        {
            double toleranceSquared = tolerance * tolerance;
            double covered = 0d;
            foreach (Segment segment in Parts(polyline))
            {
                // As with paths, the first segment within tolerance decides the result.
                if (SquaredDistance(ClosestPoint(segment, point, false), point) <= toleranceSquared)
                {
                    double fraction = (covered + SegmentParameter(segment, point, tolerance) * Length(segment)) / Length(polyline);
                    return fraction > 1d ? 1d : fraction < 0d ? 0d : fraction;
                }
                covered += Length(segment);
            }
            return -1d;
        }

        public static double PrimitiveArcLengthAt(this Curve3 curve, Point2 point, double tolerance = 1e-06)
        {
            switch (curve)
            {
                case Circle circle:
                    return ArcParameter(circle, point, tolerance);
                case Segment segment:
                    return SegmentParameter(segment, point, tolerance);
                case Arc arc:
                    return EllipseParameter(arc, point, tolerance);
                case Ray ray:
                    return CircleParameter(ray, point, tolerance);
                case Polyline polyline:
                    return MeshParameter(polyline, point, tolerance);
                case Path2 path:
                    return CompositeParameter(path, point, tolerance);
                default:
                    // Unsupported curve types log an error and give NaN.
                    return PrimitiveParameter(curve, point, tolerance);
            }
        }

        private static double PrimitiveParameter(this Curve3 curve, Point2 point, double tolerance = 1e-06)
        {
            Logger.LogError(StringTable.StringAt929() + curve.GetType().Name + StringTable.GetString96());
            return double.NaN;
        }

        public static Line2 ToParametricCurve(this Surface2 surface, double u, double v, double tolerance = 1e-06)
        {
            Pair<Vector, Vector> tangents = PointPairAtParameter(surface, u, v, tolerance);
            // The line passes through the surface point at (u, v) and runs along the cross product
            // of the two tangents there, so it lies along the surface normal.
            return CurveFactory.CreateLine(Evaluate(surface, u, v, true), Cross(tangents.First, tangents.Second));
        }
    }
}
