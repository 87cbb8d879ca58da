/*
 * Computes a surface's principal curvatures and directions at a (u, v) point, and supplies
 * null-checked vector helpers, curve division by step or count, point side classification against
 * a line, and the covered length of a section cut through a set of curves. Start directions, start
 * points and decomposition are each reached through one public entry point that casts to dynamic,
 * so the runtime picks the overload for the object's actual type. A private overload on the base
 * type catches any type without its own overload; for start direction and start point it logs the
 * type name and returns null. Decompose and the Explode overloads call each other, so nested
 * paths, blends and faces are flattened all the way down.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using App.Core;
using Contouring.Text;
using Diagnostics2;
using Geometry.Model;

namespace Geometry
{
    public static partial class GeometryExtensions3
    {
        public static Quad<double, double, Vector, Vector> PrincipalCurvatures(this Surface2 surface, double u, double v)
        {
            // The code reads entry [i][j] as the derivative taken i times in u and j times in v,
            // up to second order.
            List<List<Vector>> derivatives = SampleSurface(surface, 2, u, v, true);
            Vector duu = derivatives[2][0];
            Vector duv = derivatives[1][1];
            Vector dvv = derivatives[0][2];
            Vector du = derivatives[1][0];
            Vector dv = derivatives[0][1];
            Vector normal = du.Cross(dv).ToUnit();
            // Second fundamental form coefficients: the second derivatives projected on the unit
            // normal; g equals f because the mixed derivative is symmetric.
            double e = duu.Dot(normal);
            double f = duv.Dot(normal);
            double g = f;
            double h = dvv.Dot(normal);
            // a, b, c, d are the (du, dv) coordinates of two orthonormal tangent axes: (a, b) is
            // du scaled to unit length, (c, d) is the part of dv at right angles to du, made unit.
            // For du=(1,0,0), dv=(0,1,0) the angle is π/2, giving a=1, c=0, d=1, so s below equals
            // the raw form.
            double angle = SignedArcAngle(du, dv, normal);
            double a = 1.0 / GetMagnitude(du);
            double b = 0.0;
            double d = 1.0 / (Math.Sin(angle) * GetMagnitude(dv));
            double c = -(Math.Cos(angle) * GetMagnitude(dv)) * d * a;
            // s is the second form rewritten in the orthonormal tangent axes, as Mᵀ·S·M with M's
            // columns (a, b) and (c, d).
            double s11 = e * a * a + f * b * a + g * a * b + h * b * b;
            double s12 = a * e * c + a * f * d + b * g * c + b * h * d;
            double s21 = c * e * a + f * b * c + g * a * d + h * b * d;
            double s22 = e * c * c + f * d * c + g * c * d + h * d * d;
            // The eigenvalues of the 2×2 matrix s are mean ± sqrt(mean² − det). For s11=2, s22=0,
            // s12=s21=0: mean 1, root 1, so curvatures 0 and 2.
            double mean = (s11 + s22) * 0.5;
            double root = Math.Sqrt((s11 + s22) * (s11 + s22) * 0.25 - (s11 * s22 - s12 * s21));
            // A slightly negative radicand yields NaN; treating it as zero makes both curvatures
            // equal the mean.
            if (double.IsNaN(root))
            {
                root = 0.0;
            }
            double minCurvature = mean - root;
            double maxCurvature = mean + root;
            Vector minDirection = new Vector();
            Vector maxDirection = new Vector();
            // (λ − s22, s21) is an eigenvector of s for eigenvalue λ whenever s21 is not
            // negligible; the next branch uses the first row instead.
            if (Math.Abs(s21) > 1E-06)
            {
                minDirection.X = minCurvature - s22;
                minDirection.Y = s21;
                maxDirection.X = maxCurvature - s22;
                maxDirection.Y = s21;
            }
            else if (Math.Abs(s12) > 1E-06)
            {
                minDirection.X = s12;
                minDirection.Y = minCurvature - s11;
                maxDirection.X = s12;
                maxDirection.Y = maxCurvature - s11;
            }
            else if (s11 > s22)
            {
                minDirection.Y = 1.0;
                maxDirection.X = 1.0;
            }
            else
            {
                minDirection.X = 1.0;
                maxDirection.Y = 1.0;
            }
            // The directions are 2D vectors in local tangent coordinates; the frame built from du
            // and dv maps them into model space before they are made unit length.
            Transform2 transform = CurveFactory.CreateTransform(CurveFactory.CreateFrame(new Point2(), du, dv));
            return new Quad<double, double, Vector, Vector>
            {
                First = minCurvature,
                Second = maxCurvature,
                Third = minDirection.TransformBy(transform).ToUnit(),
                Fourth = maxDirection.TransformBy(transform).ToUnit()
            };
        }

        /// <summary>
        /// Null input is logged and yields NaN, which then propagates through any arithmetic that
        /// uses it.
        /// </summary>
        public static double Dot(this Vector first, Vector second)
        {
            if (first == null || second == null)
            {
                Logger.LogError(StringTable.StringAt936());
                return double.NaN;
            }
            return first.X * second.X + first.Y * second.Y + first.Z * second.Z;
        }

        /// <summary>
        /// Null input is logged and yields null instead of a vector.
        /// </summary>
        public static Vector Cross(this Vector first, Vector second)
        {
            if (first == null || second == null)
            {
                Logger.LogError(StringTable.StringAt937());
                return null;
            }
            Vector result = new Vector();
            result.X = first.Y * second.Z - first.Z * second.Y;
            result.Y = first.Z * second.X - first.X * second.Z;
            result.Z = first.X * second.Y - first.Y * second.X;
            return result;
        }

        /// <summary>
        /// Treats the two points as position vectors and returns their cross product.
        /// </summary>
        public static Vector Cross(this Point2 first, Point2 second)
        {
            if (first != null && second != null)
            {
                Vector result = new Vector();
                result.X = first.Y * second.Z - first.Z * second.Y;
                result.Y = first.Z * second.X - first.X * second.Z;
                result.Z = first.X * second.Y - first.Y * second.X;
                return result;
            }
            Logger.LogError(StringTable.StringAt938());
            return null;
        }

        public static Rotation Multiply(this Rotation first, Rotation second)
        {
            if (first != null && second != null)
            {
                return first * second;
            }
            Logger.LogError(StringTable.StringAt939());
            return null;
        }

        /// <summary>
        /// Places points at 0, step, 2·step and so on while the distance stays within the length.
        /// For length 10 and step 3 this gives 0, 3, 6, 9, so the end point is included only when
        /// the accumulated distance lands on the length.
        /// </summary>
        public static List<Point2> Divide(this Curve3 curve, double step)
        {
            if (step <= 0.0)
            {
                throw new ArgumentException(StringTable.StringAt940());
            }
            List<Point2> points = new List<Point2>();
            for (double distance = 0.0; distance <= GetLength(curve); distance += step)
            {
                points.Add(PointAtLength(curve, distance));
            }
            return points;
        }

        /// <summary>
        /// Returns count + 1 points spaced at equal lengths, taking the exact first and last
        /// points. For length 10 and count 4: the start, 2.5, 5, 7.5 and the end.
        /// </summary>
        public static List<Point2> Divide(this Curve3 curve, int count)
        {
            if (count <= 0)
            {
                throw new ArgumentException(StringTable.StringAt941());
            }
            List<Point2> points = new List<Point2>();
            double segmentLength = GetLength(curve) / (double)count;
            points.Add(GetFirstPoint(curve));
            for (int i = 1; i < count; i++)
            {
                points.Add(PointAtLength(curve, (double)i * segmentLength));
            }
            points.Add(GetLastPoint(curve));
            return points;
        }

        public static List<int> SideOf(this Line2 line, List<Point2> points, double tolerance = 1E-06)
        {
            GeometryExtensions3.SideContext context = new GeometryExtensions3.SideContext();
            context.line = line;
            List<double> values = Enumerable.ToList(Enumerable.Select(points, new Func<Point2, double>(context.Evaluate)));
            int[] sides = new int[values.Count];
            // Each evaluated value is shifted by −(normal · origin), then classified against the
            // tolerance band.
            double offset = -line.Normal.Dot(CurveFactory.ToVector(line.Origin));
            for (int i = 0; i < values.Count; i++)
            {
                // Above the tolerance gives 1 and below its negative gives −1. Anything in
                // between, such as 5e-7 with the default tolerance, gives 0.
                if (values[i] + offset > tolerance)
                {
                    sides[i] = 1;
                    continue;
                }
                if (values[i] + offset < 0.0 - tolerance)
                {
                    sides[i] = -1;
                    continue;
                }
                sides[i] = 0;
            }
            return Enumerable.ToList(sides);
        }

        /// <summary>
        /// Projects the vector from one point to the other onto the unit direction. From (0,0,0) to
        /// (3,4,0) along (2,0,0) gives 3.
        /// </summary>
        public static double DistanceAlong(this Point2 from, Point2 to, Vector direction)
        {
            return (to - from).Dot(direction.ToUnit());
        }

        public static IntersectionResult2 SectionAtOffset(this IList<Curve3> curves, double offset, double level, Line2 line, double tolerance = 1E-06)
        {
            List<Point2> hits = new List<Point2>();
            double total = 0.0;
            // The cutter keeps the line's normal but passes through normal × offset, not through
            // the line's own origin.
            Line2 cutter = new Line2
            {
                Origin = CurveFactory.ToPoint(line.Normal * offset),
                Normal = line.Normal
            };
            for (int i = 0; i < curves.Count; i++)
            {
                // A curve whose intersection returns null adds no hits.
                hits.AddRange(curves[i].IntersectCurveDynamic(cutter, tolerance) ?? new List<Point2>());
            }
            hits.RemoveAll(DelegateCache.Instance.ShouldRemove);
            List<double> coordinates = new List<double>();
            for (int j = 0; j < hits.Count; j++)
            {
                // Hits are ordered by the coordinate running along the cutter: Y when the normal
                // lies mostly along X, otherwise X.
                if (Math.Abs(line.Normal.X) > Math.Abs(line.Normal.Y))
                {
                    coordinates.Add(hits[j].Y);
                }
                else
                {
                    coordinates.Add(hits[j].X);
                }
            }
            // Once sorted, consecutive pairs of coordinates bound the covered spans.
            coordinates.Sort();
            // With an odd count, a value equal to its neighbour is dropped so that the coordinate
            // counts once.
            if (coordinates.Count % 2 != 0)
            {
                for (int k = 0; k < coordinates.Count - 1; k++)
                {
                    if (coordinates[k] == coordinates[k + 1])
                    {
                        coordinates.RemoveAt(k + 1);
                    }
                }
            }
            // Spans are summed pairwise, and any unpaired last value is ignored. Coordinates 1, 3,
            // 4, 8 give 2 + 4 = 6.
            for (int l = 0; l < coordinates.Count - 1; l += 2)
            {
                total = total + coordinates[l + 1] - coordinates[l];
            }
            return CurveFactory.CreateIntersectionResult(level, total, offset, coordinates.ToArray());
        }

        public static Vector StartDirectionOf(this Circle circle)
        {
            // Rotates the Y axis by the same start angle that StartPointOf applies to the X axis,
            // giving the direction perpendicular to the start radius.
            return circle.Frame.YAxis.RotateAbout(circle.StartAngle, circle.Frame.ZAxis);
        }

        public static Vector StartDirectionOf(this Ray ray)
        {
            Vector normal = ray.Normal;
            Vector perpendicular;
            // Builds a vector perpendicular to the normal, choosing the components so it does not
            // vanish. For normal (0,0,1) this is (0,1,0), and the cross product below gives
            // (−1,0,0).
            if (!(Math.Abs(normal.Z) < Math.Abs(normal.X)))
            {
                perpendicular = new Vector();
                perpendicular.X = 0.0;
                perpendicular.Y = normal.Z;
                perpendicular.Z = 0.0 - normal.Y;
            }
            else
            {
                perpendicular = new Vector();
                perpendicular.X = normal.Y;
                perpendicular.Y = 0.0 - normal.X;
                perpendicular.Z = 0.0;
            }
            Vector right = perpendicular;
            return ray.Normal.Cross(right).ToUnit();
        }

        public static Vector StartDirectionOf(this Arc arc)
        {
            if (arc == null)
            {
                return null;
            }
            return arc.YAxis;
        }

        public static Vector StartDirectionOf(this Segment segment)
        {
            return segment.SegmentDirection(1E-06);
        }

        /// <summary>
        /// An empty path has no direction; otherwise the first curve is resolved through the
        /// dispatcher.
        /// </summary>
        public static Vector StartDirectionOf(this Path2 path)
        {
            if (path.Curves.Count <= 0)
            {
                return null;
            }
            return path.Curves.First().GetFirstDirection();
        }

        public static Vector StartDirectionOf(this Polyline polyline)
        {
            List<Point2> points = polyline.Points;
            // A polyline needs at least two points to define its first edge.
            if (points.Count < 2)
            {
                return null;
            }
            Point2 first = points[0];
            Point2 second = points[1];
            return new Vector
            {
                X = second.X - first.X,
                Y = second.Y - first.Y,
                Z = second.Z - first.Z
            }.ToUnit();
        }

        public static Vector GetFirstDirection(this Curve3 curve)
        {
            // Dynamic binding selects the overload for the curve's runtime type; types without one
            // fall to the private Curve3 overload.
            dynamic result = StartDirectionOf((dynamic)curve);
            return result;
        }

        private static Vector StartDirectionOf(this Curve3 curve)
        {
            Logger.LogError(StringTable.StringAt942() + curve.GetType().Name + StringTable.GetString96());
            return null;
        }

        public static Point2 StartPointOf(this Circle circle)
        {
            // The start point lies at Radius along the X axis, rotated by the start angle about
            // the frame's Z axis.
            Vector radial = circle.Frame.XAxis * circle.Radius;
            return circle.Frame.Origin + radial.RotateAbout(circle.StartAngle, circle.Frame.ZAxis);
        }

        public static Point2 StartPointOf(this Ray ray)
        {
            // The second axis is used when the normal is within 1e-6 of parallel to the primary
            // axis, which would make their cross product vanish.
            Vector axis = ((1.0 - Math.Abs(ray.Normal.Dot(Vector.PrimaryAxis)) > 1E-06) ? Vector.PrimaryAxis : Vector.SecondaryAxis);
            // The result is the point at distance Length from Center, at right angles to the
            // normal.
            Vector radial = ray.Normal.Cross(axis).ToUnit() * ray.Length;
            return ray.Center + ray.Length * radial.ToUnit();
        }

        public static Point2 StartPointOf(this Arc arc)
        {
            return arc.Origin + arc.StartAngle * arc.XAxis.ToUnit();
        }

        public static Point2 StartPointOf(this Segment segment)
        {
            return segment.Start;
        }

        public static Point2 StartPointOf(this NurbsCurve curve)
        {
            // When ReportIfNull returns true, no point is produced.
            if (ReportIfNull(curve, StringTable.GetString1(), StringTable.StringAt859()))
            {
                return null;
            }
            return PointAtParameter(curve, 0.0, true);
        }

        public static Point2 StartPointOf(this Path2 path)
        {
            // Curves whose start point resolves to null are skipped, so the first curve with a
            // start point wins; an empty path gives null.
            foreach (Curve3 item in path.Curves)
            {
                Point2 point = item.GetFirstPoint();
                if (point != null)
                {
                    return point;
                }
            }
            return null;
        }

        public static Point2 StartPointOf(this Polyline polyline)
        {
            List<Point2> points = polyline.Points;
            if (points.Count == 0)
            {
                return null;
            }
            return points.First();
        }

        public static Point2 GetFirstPoint(this Curve3 curve)
        {
            dynamic result = StartPointOf((dynamic)curve);
            return result;
        }

        private static Point2 StartPointOf(this Curve3 curve)
        {
            Logger.LogError(StringTable.StringAt943() + curve.GetType().Name + StringTable.GetString43());
            return null;
        }

        public static List<Segment> Explode(this Polyline polyline)
        {
            List<Segment> segments = new List<Segment>();
            List<Point2> points = polyline.Points;
            // n points give n − 1 segments joining consecutive points; zero or one point gives
            // none.
            for (int i = 1; i < points.Count; i++)
            {
                segments.Add(new Segment
                {
                    Start = points[i - 1],
                    End = points[i]
                });
            }
            return segments;
        }

        public static List<Curve3> Explode(this Path2 path)
        {
            List<Curve3> parts = new List<Curve3>();
            List<Curve3> curves = path.Curves;
            for (int i = 0; i < curves.Count; i++)
            {
                // Each curve goes back through Decompose, so nested paths are flattened as well.
                parts.AddRange(curves[i].Decompose());
            }
            return parts;
        }

        public static List<Surface> Explode(this Blend blend)
        {
            List<Surface> parts = new List<Surface>();
            List<Surface> surfaces = blend.Surfaces;
            for (int i = 0; i < surfaces.Count; i++)
            {
                parts.AddRange(surfaces[i].Decompose());
            }
            return parts;
        }

        /// <summary>
        /// Produces one mesh per face, each holding only that face's corners renumbered from zero.
        /// A face A=5, B=7, C=9 becomes vertices [v5, v7, v9] with indices 0, 1, 2.
        /// </summary>
        public static List<Mesh2> Explode(this Mesh2 mesh)
        {
            List<Mesh2> parts = new List<Mesh2>();
            List<Face2> faces = mesh.Faces;
            List<Point2> vertices = mesh.Vertices;
            for (int i = 0; i < faces.Count; i++)
            {
                Face2 face = new Face2
                {
                    A = 0,
                    B = 1,
                    C = 2
                };
                List<Point2> corners = new List<Point2>();
                corners.Add(vertices[faces[i].A]);
                corners.Add(vertices[faces[i].B]);
                corners.Add(vertices[faces[i].C]);
                // Only quads get the fourth corner and a D index.
                if (faces[i].IsQuad())
                {
                    corners.Add(vertices[faces[i].D]);
                    face.D = 3;
                }
                parts.Add(new Mesh2
                {
                    Vertices = Enumerable.ToList(corners),
                    Faces = new List<Face2> { face }
                });
            }
            return parts;
        }

        public static List<Shape> Explode(this Face3 face)
        {
            List<Shape> parts = new List<Shape>();
            List<Shape> shapes = face.Shapes;
            for (int i = 0; i < shapes.Count; i++)
            {
                parts.AddRange(shapes[i].Decompose());
            }
            return parts;
        }

        /// <summary>
        /// Dynamic binding routes to the most specific Explode; types without their own overload
        /// come back as a one-item list.
        /// </summary>
        public static IEnumerable<Shape> Decompose(this Shape shape)
        {
            dynamic result = Explode((dynamic)shape);
            return result;
        }

        public static IEnumerable<Curve3> Decompose(this Curve3 curve)
        {
            dynamic result = Explode((dynamic)curve);
            return result;
        }

        public static IEnumerable<Surface> Decompose(this Surface surface)
        {
            dynamic result = Explode((dynamic)surface);
            return result;
        }

        /// <summary>
        /// Base-type fallback: an object with nothing to split is its own single part.
        /// </summary>
        private static IEnumerable<Shape> Explode(this Shape shape)
        {
            return new List<Shape> { shape };
        }

        private static IEnumerable<Curve3> Explode(this Curve3 curve)
        {
            return new List<Curve3> { curve };
        }

        private static IEnumerable<Surface> Explode(this Surface surface)
        {
            return new List<Surface> { surface };
        }
    }
}
