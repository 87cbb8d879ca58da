/*
 * Extension methods compute angles between vectors, areas and centroids of curves, surfaces and
 * meshes, B-spline basis values, binomial coefficients and bounding boxes. Most Area overloads log
 * an error and return NaN for null input, and several log a warning and return 0 for curves that
 * are not closed. Perimeter dispatches through dynamic to the Area overload matching the runtime
 * type, with the private Area(Shape) overload catching types that have no overload of their own;
 * Blend and Group areas are summed through Perimeter in the same way. NURBS areas come from
 * Centroid, which integrates over quadrature points from ComputeKnotBasis. Binomial fills a shared
 * cache of rows under a lock.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using App.Core;
using Contouring.Text;
using Defaults;
using Diagnostics2;
using Geometry.Model;

namespace Geometry
{
    public static partial class GeometryExtensions3
    {
        private const int MaxIterations = 1000;

        /// <summary>
        /// Returns the angle between the lines carrying the two vectors, in the range 0 to π/2,
        /// because the absolute dot product treats opposite directions as parallel; for example
        /// (1,0,0) and (-1,0,0) give 0, not π.
        /// </summary>
        public static double UnsignedAngle(this Vector first, Vector second)
        {
            double firstLength = Norm(first);
            double secondLength = Norm(second);
            // Either length below 1e-6 would make the cosine meaningless, so the method logs a
            // warning and returns NaN instead of dividing by a near-zero product.
            if (firstLength < 0.000001 || secondLength < 0.000001)
            {
                Logger.LogWarning(StringTable.Text808());
                return double.NaN;
            }
            double cosine = Math.Abs(Dot(first, second)) / (firstLength * secondLength);
            // Rounding can push the ratio slightly above 1 for parallel vectors, and Math.Acos
            // returns NaN outside [-1, 1], so the value is clamped first.
            cosine = Math.Max(-1.0, Math.Min(1.0, cosine));
            return Math.Acos(cosine);
        }

        /// <summary>
        /// Builds a triangle of rows where row i holds the degree-i values at parameter of the i+1
        /// basis functions ending at span, using the left and right knot distances. Worked example:
        /// knots [0,0,1,1], span 1, degree 1, parameter 0.25 gives left[1]=0.25 and right[1]=0.75,
        /// temp=1/(0.75+0.25)=1, so row 1 is [0.75, 0.25]. The caller must pass a span with
        /// span-degree and span+degree inside the knot list.
        /// </summary>
        public static List<List<double>> BlossomCoefficients(this IList<double> knots, int span, int degree, double parameter)
        {
            List<List<double>> rows = new List<List<double>> { new List<double> { 1.0 } };
            double[] left = new double[degree + 1];
            double[] right = new double[degree + 1];
            for (int i = 1; i <= degree; i++)
            {
                List<double> row = new List<double>();
                left[i] = parameter - knots[span + 1 - i];
                right[i] = knots[span + i] - parameter;
                double saved = 0.0;
                for (int j = 0; j < i; j++)
                {
                    // Each entry of the previous row is split between two neighbours in the new
                    // row: its right share goes to position j and its left share is carried in
                    // saved to position j+1.
                    double temp = rows[i - 1][j] / (right[j + 1] + left[i - j]);
                    row.Add(saved + right[j + 1] * temp);
                    saved = left[i - j] * temp;
                }
                row.Add(saved);
                rows.Add(row);
            }
            return rows;
        }

        /// <summary>
        /// Returns the unsigned angle between the vectors in [0, π]. When |dot| is not below the
        /// product of lengths, meaning parallel vectors, a rounding overshoot, or a zero-length
        /// vector where both sides are 0, the method returns 0 or π by the sign of dot instead of
        /// calling Acos.
        /// </summary>
        public static double ArcAngle(this Vector first, Vector second)
        {
            if (first == null || second == null)
            {
                Logger.LogError(StringTable.Text809());
                return 0.0;
            }
            double dot = Dot(first, second);
            double product = Norm(first) * Norm(second);
            if (!(Math.Abs(dot) < product))
            {
                if (!(dot < 0.0))
                {
                    return 0.0;
                }

                return Math.PI;
            }

            return Math.Acos(dot / product);
        }

        /// <summary>
        /// Both vectors are passed through ProjectVectorOntoLine with the axis and normalized, then
        /// the angle from first to second is measured around the axis direction and returned in [0,
        /// 2π). Example: first (1,0,0), second (0,1,0), axis direction (0,0,1) gives atan2(1, 0) =
        /// π/2; swapping them gives -π/2, which is shifted to 3π/2.
        /// </summary>
        public static double DihedralAngle(this Vector first, Vector second, Line2 axis)
        {
            first = CurveExtensions2.Normalize(CurveExtensions2.ProjectVectorOntoLine(first, axis));
            second = CurveExtensions2.Normalize(CurveExtensions2.ProjectVectorOntoLine(second, axis));
            double dot = Dot(first, second);
            Vector normal = CurveExtensions2.Normalize(axis.Direction);
            // The first Atan2 argument is the determinant of first, second and normal, which
            // equals (first × second)·normal and so supplies the signed sine paired with the dot
            // product's cosine.
            double angle = Math.Atan2(first.X * second.Y * normal.Z + second.X * normal.Y * first.Z + normal.X * first.Y * second.Z - first.Z * second.Y * normal.X - second.Z * normal.Y * first.X -
                                    normal.Z * first.Y * second.X, dot);
            if (!(angle >= 0.0))
            {
                return Math.PI * 2.0 + angle;
            }

            return angle;
        }

        /// <summary>
        /// The span is not normalized, so an arc whose end angle is less than its start angle
        /// yields a negative value.
        /// </summary>
        public static double ArcSpan(this Circle circle)
        {
            return circle.EndAngle - circle.StartAngle;
        }

        /// <summary>
        /// Gives ArcAngle a sign: negative when first × second points against normal, positive
        /// otherwise, including when the cross product is perpendicular to normal or zero.
        /// </summary>
        public static double SignedArcAngle(this Vector first, Vector second, Vector normal)
        {
            double angle = first.ArcAngle(second);
            if (Dot(Cross(first, second), normal) < 0.0)
            {
                return 0.0 - angle;
            }

            return angle;
        }

        public static double SignedPolygonAngle(this Segment first, Segment second, Vector normal)
        {
            if (first == null || second == null || normal == null)
            {
                Logger.LogError(StringTable.Text810());
                return 0.0;
            }

            // Direction vectors come from SegmentDirection with a fixed 1e-6 tolerance, and the
            // turn between them is measured by SignedArcAngle about normal.
            Vector firstDirection = SegmentDirection(first, 1E-06);
            Vector secondDirection = SegmentDirection(second, 1E-06);
            return SignedArcAngle(firstDirection, secondDirection, normal);
        }

        /// <summary>
        /// Returns π minus the angle at vertex between the legs to first and last, so a right-angle
        /// corner gives π/2 and three collinear points with vertex between the others give 0. A
        /// zero-length leg makes the division 0/0 and the result NaN.
        /// </summary>
        public static double VertexAngle(this Point2 first, Point2 vertex, Point2 last)
        {
            double dx1 = first.X - vertex.X;
            double dy1 = first.Y - vertex.Y;
            double dz1 = first.Z - vertex.Z;
            double lengthSquared1 = dx1 * dx1 + dy1 * dy1 + dz1 * dz1;
            double dx2 = last.X - vertex.X;
            double dy2 = last.Y - vertex.Y;
            double dz2 = last.Z - vertex.Z;
            double lengthSquared2 = dx2 * dx2 + dy2 * dy2 + dz2 * dz2;
            double productX = dx1 * dx2;
            double productY = dy1 * dy2;
            double productZ = dz1 * dz2;
            // The product of squared lengths is square-rooted once, giving the product of the two
            // leg lengths without taking two separate square roots.
            double angle = Math.Abs(Math.Acos((productX + productY + productZ) / Math.Sqrt(Math.Abs(lengthSquared1 * lengthSquared2))));
            return Math.PI - angle;
        }

        /// <summary>
        /// Calls Area through dynamic, so overload selection happens at run time by the shape's
        /// concrete type; a type with no dedicated overload lands in the private Area(Shape), which
        /// logs an error and returns NaN.
        /// </summary>
        public static double Perimeter(this Shape shape, double tolerance = 1E-06)
        {
            if (shape == null)
            {
                Logger.LogError(StringTable.Text811());
                return double.NaN;
            }

            return (double)Area((dynamic)shape, tolerance);
        }

        public static double Area(this Circle circle, double tolerance = 1E-06)
        {
            if (circle == null)
            {
                Logger.LogError(StringTable.Text811());
                return double.NaN;
            }

            // Only a circle that IsClosed2 accepts counts as a full disc; an open arc logs a
            // warning and contributes 0.
            if (IsClosed2(circle, tolerance))
            {
                return Math.PI * circle.Radius * circle.Radius;
            }

            Logger.LogWarning(StringTable.Text812());
            return 0.0;
        }

        public static double Area(this Ray ray, double tolerance = 1E-06)
        {
            if (ray == null)
            {
                Logger.LogError(StringTable.Text811());
                return double.NaN;
            }

            return Math.PI * ray.Length * ray.Length;
        }

        public static double Area(this Arc arc, double tolerance = 1E-06)
        {
            if (arc == null)
            {
                Logger.LogError(StringTable.Text811());
                return double.NaN;
            }

            // The value is π times the product of the start and end angles as stored on the arc.
            return Math.PI * arc.StartAngle * arc.EndAngle;
        }

        /// <summary>
        /// A segment encloses nothing, so this overload always logs a warning and returns 0, and it
        /// does so even for null input.
        /// </summary>
        public static double Area(this Segment segment, double tolerance = 1E-06)
        {
            Logger.LogWarning(StringTable.Text812());
            return 0.0;
        }

        /// <summary>
        /// Only the area half of the Centroid result is used, so every rejection case in Centroid
        /// (null, open curve, control point on the axis origin) gives NaN here.
        /// </summary>
        public static double Area(this NurbsCurve curve, double tolerance = 1E-06)
        {
            Pair<Point2, double> centroid = Centroid(curve, tolerance);
            return centroid.Second;
        }

        /// <summary>
        /// Computes the enclosed area of a closed chain of entities as a shoelace sum of cross
        /// products about an axis point, corrected for each circular piece by its circular segment.
        /// A lone Ray entity is handed to the Ray overload before the closure test runs.
        /// </summary>
        public static double Area(this Surface3 surface, double tolerance = 1E-06)
        {
            if (surface == null)
            {
                Logger.LogError(StringTable.Text811());
                return double.NaN;
            }

            List<Curve3> entities = ToEntityList(surface);
            if (entities.Count == 1 && entities[0] is Ray)
            {
                return Area(entities[0] as Ray, tolerance);
            }

            if (!IsClosedCurve(surface, tolerance))
            {
                Logger.LogWarning(StringTable.Text812());
                return 0.0;
            }

            Line2 axis = GeometryExtensions2.ToAxisDynamic(surface, tolerance);
            if (axis == null)
            {
                return 0.0;
            }

            Point2 previous = GetFirstPoint(surface);
            double area = 0.0;
            // Any NURBS piece in the chain aborts the whole sum with an error and NaN, because
            // this loop has no way to integrate it.
            foreach (Curve3 item in GetSegments((Curve3)surface))
            {
                if (item is NurbsCurve)
                {
                    Logger.LogError(StringTable.Text813());
                    return double.NaN;
                }

                Point2 current = GetLastPoint(item);
                // Each step adds the signed triangle between the axis origin, the previous end
                // point and the current end point, projected onto the axis direction; summed
                // around the loop, these triangles give the polygon through the piece end points.
                Vector cross = Cross(previous - axis.Origin, current - axis.Origin);
                area += cross * axis.Direction * 0.5;
                if (item is Circle)
                {
                    Circle arc = item as Circle;
                    double radius = arc.Radius;
                    double span = arc.ArcSpan();
                    // The chord triangle misses the area between a circular piece and its chord,
                    // which is (span - sin span)·r²/2. For a half circle of radius 1 the span is
                    // π, so the segment adds π/2.
                    double segmentArea = (span - Math.Sin(span)) * radius * radius * 0.5;
                    // The segment's sign follows whether the arc's frame normal agrees with the
                    // axis direction, so arcs that bulge against the loop's orientation subtract
                    // their segment.
                    if (Dot(arc.Frame.ZAxis, axis.Direction) > 0.0)
                    {
                        area += segmentArea;
                    }
                    else
                    {
                        area -= segmentArea;
                    }
                }

                previous = current;
            }

            // Taking the absolute value makes the result independent of whether the loop runs
            // clockwise or counter-clockwise about the axis.
            return Math.Abs(area);
        }

        public static double Area(this Curve2 curve, double tolerance = 1E-06)
        {
            if (curve == null)
            {
                Logger.LogError(StringTable.Text811());
                return double.NaN;
            }

            if (!IsClosedCurve(curve, tolerance))
            {
                Logger.LogWarning(StringTable.Text812());
                return 0.0;
            }

            // The area is approximated from sampled points rather than the exact curve. Fewer than
            // four samples is treated as too few to enclose area and returns 0.
            List<Point2> list = SamplePoints(curve);
            int count = list.Count;
            if (count < 4)
            {
                return 0.0;
            }

            Line2 axis = GeometryExtensions2.ToAxis(list, tolerance);
            if (axis == null)
            {
                return 0.0;
            }

            double sumX = 0.0;
            double sumY = 0.0;
            double sumZ = 0.0;
            for (int i = 0; i < count; i++)
            {
                // The modulo wraps the last point back to the first so the polygon is closed; with
                // 4 samples, i = 3 pairs with index 0.
                int index = (i + 1) % count;
                Vector cross = Cross(list[i] - axis.Origin, list[index] - axis.Origin);
                sumX += cross.X;
                sumY += cross.Y;
                sumZ += cross.Z;
            }

            // Cross products are summed per component first and projected onto the axis direction
            // once, which equals projecting each term and summing them.
            return Math.Abs(new Vector
            {
                X = sumX,
                Y = sumY,
                Z = sumZ
            } * axis.Direction * 0.5);
        }

        public static double Area(this Mesh2 mesh, double tolerance = 1E-06)
        {
            if (mesh == null)
            {
                Logger.LogError(StringTable.Text811());
                return double.NaN;
            }

            // The mesh is reduced to triangles first so every face has exactly the corners A, B
            // and C; each triangle contributes |ab × ac|, and the total is halved once at the end.
            Mesh2 triangles = CurveExtensions2.SplitTriangles(mesh);
            double area = 0.0;
            List<Face2> faces = triangles.Faces;
            List<Point2> vertices = triangles.Vertices;
            for (int i = 0; i < faces.Count; i++)
            {
                Point2 a = vertices[faces[i].A];
                Point2 b = vertices[faces[i].B];
                Point2 c = vertices[faces[i].C];
                Vector ab = new Vector
                {
                    X = b.X - a.X,
                    Y = b.Y - a.Y,
                    Z = b.Z - a.Z
                };
                Vector ac = new Vector
                {
                    X = c.X - a.X,
                    Y = c.Y - a.Y,
                    Z = c.Z - a.Z
                };
                area += Norm(Cross(ab, ac));
            }

            return area / 2.0;
        }

        public static double Area(this Blend blend, double tolerance = 1E-06)
        {
            if (blend == null)
            {
                Logger.LogError(StringTable.Text811());
                return double.NaN;
            }

            // Each surface goes through Perimeter, which reaches the Area overload for its runtime
            // type, and the results are summed.
            return blend.Surfaces.Sum((Surface surface) => Perimeter(surface, tolerance));
        }

        public static double Area(this Group group, double tolerance = 1E-06)
        {
            if (group == null)
            {
                Logger.LogError(StringTable.Text811());
                return double.NaN;
            }

            // The area of the boundary minus the sum of the hole areas, each found through
            // Perimeter's dynamic dispatch; a null Holes list means no subtraction.
            double area = Perimeter(group.Boundary, tolerance);
            if (group.Holes != null)
            {
                area -= group.Holes.Sum((Curve3 hole) => Perimeter(hole, tolerance));
            }

            return area;
        }

        public static double Area(this Surface2 surface, double tolerance = 1E-06)
        {
            Pair<Point2, double> centroid = Centroid(surface);
            return centroid.Second;
        }

        /// <summary>
        /// Half the parallelogram area spanned by the two vectors, the area of the triangle they
        /// span: (2,0,0) and (0,3,0) give |(0,0,6)|/2 = 3.
        /// </summary>
        public static double Area(this Vector first, Vector second, double tolerance = 1E-06)
        {
            if (first == null || second == null)
            {
                Logger.LogError(StringTable.Text811());
                return double.NaN;
            }

            return Norm(Cross(first, second)) / 2.0;
        }

        /// <summary>
        /// Fallback reached through dynamic dispatch from Perimeter when no public Area overload
        /// matches the shape's concrete type; it logs the type name and returns NaN.
        /// </summary>
        private static double Area(this Shape shape, double tolerance = 1E-06)
        {
            if (shape == null)
            {
                Logger.LogError(StringTable.Text811());
                return double.NaN;
            }

            Logger.LogError(StringTable.Text814() + shape.GetType().Name + StringTable.Text815());
            return double.NaN;
        }

        /// <summary>
        /// Returns the centroid of the region bounded by a closed curve and the absolute enclosed
        /// area, or null and NaN when the input is null, open or has a control point on the axis
        /// origin. The curve is moved into a frame whose Z axis is the fitted axis direction, the
        /// area integrals are taken there, and the centroid is mapped back with the inverse
        /// transform.
        /// </summary>
        public static Pair<Point2, double> Centroid(this NurbsCurve curve, double tolerance = 1E-06)
        {
            if (curve == null)
            {
                Logger.LogError(StringTable.Text816());
                return new Pair<Point2, double>
                {
                    First = null,
                    Second = double.NaN
                };
            }

            if (!IsClosed(curve, tolerance))
            {
                Logger.LogError(StringTable.Text817());
                return new Pair<Point2, double>
                {
                    First = null,
                    Second = double.NaN
                };
            }

            // The axis is fitted to the control points; a control point that coincides with its
            // origin is rejected.
            Line2 axis = GeometryExtensions2.ToAxis(curve.ControlPoints, tolerance);
            if (curve.ControlPoints.Any((Point2 point) => point.IsAlmostEqualTo(axis.Origin, tolerance)))
            {
                Logger.LogError(StringTable.Text818());
                return new Pair<Point2, double>
                {
                    First = null,
                    Second = double.NaN
                };
            }

            Vector xAxis = Vector.XAxis;
            // The helper X axis must not be parallel to the axis direction or the cross product
            // below would vanish, so Y is used instead when the two are within tolerance of
            // parallel.
            if (1.0 - Math.Abs(Dot(xAxis, axis.Direction)) < tolerance)
            {
                xAxis = Vector.YAxis;
            }

            xAxis = Cross(xAxis, axis.Direction);
            Vector yAxis = Cross(axis.Direction, xAxis);
            // The transform maps the frame built on the axis onto a default frame, which puts the
            // axis direction along Z, so only the X and Y terms of the integrands below are
            // needed.
            Transform2 transform = CurveFactory.CreateTransform(new Frame(axis.Origin, xAxis, yAxis, axis.Direction),
                           new Frame());
            curve = CurveExtensions2.Transform(curve, transform);
            Point2 start = curve.ControlPoints[0];
            int index = 1;
            Vector offset;
            do
            {
                offset = curve.ControlPoints[index] - start;
                index++;
            }
            while (LengthSquared(offset) < tolerance * tolerance && index < curve.ControlPoints.Count);
            int gaussKronrodOrderNo = 100;
            double area = 0.0;
            double momentX = 0.0;
            double momentY = 0.0;
            // Quadrature parameters and weights are taken over the knot spans, and
            // EvaluateDerivatives then gives, at each parameter, the curve point in entry 0 and
            // the first derivative in entry 1.
            Pair<List<double>, List<double>> quadrature = ComputeKnotBasis(curve.Knots, GetSpanCount(curve), gaussKronrodOrderNo);
            List<double> parameters = quadrature.First;
            List<double> weights = quadrature.Second;
            List<List<Vector>> derivatives = EvaluateDerivatives(curve, 1, parameters, false);
            for (int i = 0; i < weights.Count; i++)
            {
                List<Vector> derivative = derivatives[i];
                Vector point = derivative[0];
                Vector tangent = derivative[1];
                double weight = weights[i];
                // By Green's theorem the signed area is ½∮(x dy − y dx), and the first moments for
                // the centroid are ½∮x² dy and −½∮y² dx; each quadrature point adds its integrand
                // times its weight.
                area += 0.5 * (point.X * tangent.Y - point.Y * tangent.X) * weight;
                momentX += 0.5 * (point.X * point.X * tangent.Y) * weight;
                momentY += (-0.5) * (point.Y * point.Y * tangent.X) * weight;
            }

            // The moments are divided by the signed area, so the orientation sign cancels, and
            // only the returned area is made positive.
            Point2 centroid = CurveExtensions2.Transform(new Point2
            {
                X = momentX / area,
                Y = momentY / area
            }, CurveExtensions2.Invert(transform));
            return new Pair<Point2, double>
            {
                First = centroid,
                Second = Math.Abs(area)
            };
        }

        /// <summary>
        /// Integrates over an untrimmed surface with a tensor product of quadrature points in U and
        /// V. At each point, the area element is the length of the cross product of the two first
        /// partial derivatives, scaled by both weights. Its sum is the area, and the point-weighted
        /// sum divided by it gives the centroid.
        /// </summary>
        public static Pair<Point2, double> Centroid(this Surface2 surface)
        {
            if (surface == null)
            {
                Logger.LogError(StringTable.Text819());
                return new Pair<Point2, double>
                {
                    First = null,
                    Second = double.NaN
                };
            }

            // Trims would cut away parts of the parameter domain that this integration still
            // covers, so any outer or inner trim is rejected with NaN.
            if (surface.OuterTrims.Count != 0 || surface.InnerTrims.Count != 0)
            {
                Logger.LogError(StringTable.Text820());
                return new Pair<Point2, double>
                {
                    First = null,
                    Second = double.NaN
                };
            }

            int gaussKronrodOrderNo = 100;
            Pair<List<double>, List<double>> quadratureU = ComputeKnotBasis(surface.UKnots, surface.UDegree, gaussKronrodOrderNo);
            Pair<List<double>, List<double>> quadratureV = ComputeKnotBasis(surface.VKnots, surface.VDegree, gaussKronrodOrderNo);
            double area = 0.0;
            Point2 moment = new Point2();
            for (int i = 0; i < quadratureU.First.Count; i++)
            {
                for (int j = 0; j < quadratureV.First.Count; j++)
                {
                    List<List<Vector>> derivatives = SampleSurface(surface, 1, quadratureU.First[i], quadratureV.First[j], false);
                    double weight = Norm(Cross(derivatives[0][1], derivatives[1][0])) * quadratureU.Second[i] * quadratureV.Second[j];
                    moment += derivatives[0][0] * weight;
                    area += weight;
                }
            }

            // A zero total area makes the division yield non-finite coordinates rather than an
            // error.
            return new Pair<Point2, double>
            {
                First = moment / area,
                Second = area
            };
        }

        /// <summary>
        /// Returns the length of the area-weighted sum of unit face normals divided by the total
        /// area, a value from 0 to 1. A flat mesh with consistent orientation gives 1; two equal
        /// triangles with opposite normals cancel to 0. A mesh with no faces gives 0/0, which is
        /// NaN.
        /// </summary>
        public static double MeanTriangleSize(this Mesh2 mesh)
        {
            if (mesh == null)
            {
                Logger.LogError(StringTable.Text821());
                return double.NaN;
            }

            if (mesh.Vertices == null || mesh.Faces == null)
            {
                Logger.LogError(StringTable.Text822());
                return double.NaN;
            }

            Vector weightedNormal = new Vector();
            double totalArea = 0.0;
            List<Point2> vertices = mesh.Vertices;
            List<Face2> faces = mesh.Faces;
            for (int i = 0; i < mesh.Faces.Count; i++)
            {
                Face2 face = faces[i];
                Point2 a = vertices[face.A];
                Point2 b = vertices[face.B];
                Point2 c = vertices[face.C];
                // A D index of -1 marks a triangle; any other face is a quad, handled as triangles
                // a-b-c and a-c-d split along the a–c diagonal.
                if (face.D == -1)
                {
                    Vector normal = CurveExtensions2.Normalize(Cross(b - a, c - a));
                    Vector ab = new Vector
                    {
                        X = b.X - a.X,
                        Y = b.Y - a.Y,
                        Z = b.Z - a.Z
                    };
                    Vector ac = new Vector
                    {
                        X = c.X - a.X,
                        Y = c.Y - a.Y,
                        Z = c.Z - a.Z
                    };
                    double triangleArea = 0.5 * Norm(Cross(ab, ac));
                    weightedNormal += normal * triangleArea;
                    totalArea += triangleArea;
                }
                else
                {
                    Point2 d = vertices[face.D];
                    Vector firstNormal = CurveExtensions2.Normalize(Cross(b - a, c - a));
                    Vector ab = new Vector
                    {
                        X = b.X - a.X,
                        Y = b.Y - a.Y,
                        Z = b.Z - a.Z
                    };
                    Vector ac = new Vector
                    {
                        X = c.X - a.X,
                        Y = c.Y - a.Y,
                        Z = c.Z - a.Z
                    };
                    double firstArea = 0.5 * Norm(Cross(ab, ac));
                    Vector secondNormal = CurveExtensions2.Normalize(Cross(c - a, d - a));
                    Vector ad = new Vector
                    {
                        X = d.X - a.X,
                        Y = d.Y - a.Y,
                        Z = d.Z - a.Z
                    };
                    double secondArea = 0.5 * Norm(Cross(ac, ad));
                    weightedNormal += firstNormal * firstArea + secondNormal * secondArea;
                    totalArea += firstArea + secondArea;
                }
            }

            return Norm(weightedNormal) / totalArea;
        }

        /// <summary>
        /// Averages the points component-wise; an empty sequence gives null. The sequence is
        /// enumerated twice, once by Count and once by the loop.
        /// </summary>
        public static Point2 Mean(this IEnumerable<Point2> points)
        {
            int count = points.Count();
            if (count < 1)
            {
                return null;
            }

            Point2 mean = new Point2
            {
                X = 0.0,
                Y = 0.0,
                Z = 0.0
            };
            foreach (Point2 item in points)
            {
                mean += item;
            }

            mean /= (double)count;
            return mean;
        }

        /// <summary>
        /// Same averaging as the point overload, for vectors; an empty list gives null.
        /// </summary>
        public static Vector Mean(this List<Vector> vectors)
        {
            int count = vectors.Count();
            if (count < 1)
            {
                return null;
            }

            Vector mean = new Vector
            {
                X = 0.0,
                Y = 0.0,
                Z = 0.0
            };
            foreach (Vector item in vectors)
            {
                mean += item;
            }

            mean /= (double)count;
            return mean;
        }

        /// <summary>
        /// Clamps the parameter to [0, 1] and maps it linearly onto the knot domain from
        /// knots[order-1] to knots[Count-order] before evaluating the basis. Example: knots
        /// [0,0,0,1,2,2,2] with order 3 give the domain 0 to 2, so 0.5 becomes 1.0.
        /// </summary>
        public static double InterpolateBasis(this List<double> knots, int index, int order, double parameter)
        {
            parameter = ((parameter < 0.0) ? 0.0 : ((!(parameter > 1.0)) ? parameter : 1.0));
            double start = knots[order - 1];
            double end = knots[knots.Count - order];
            parameter = start + (end - start) * parameter;
            return BasisRecurse(knots, index, order, parameter);
        }

        /// <summary>
        /// Computes the same values as the last row of BlossomCoefficients in a single list updated
        /// in place. Entry j is read before it is overwritten, and the carried saved value supplies
        /// entry j+1, so earlier rows are not needed.
        /// </summary>
        public static List<double> BlossomCoefficientList(this IList<double> knots, int span, int degree, double parameter)
        {
            List<double> list = Enumerable.Repeat(0.0, degree + 1).ToList();
            list[0] = 1.0;
            double[] left = new double[degree + 1];
            double[] right = new double[degree + 1];
            for (int i = 1; i <= degree; i++)
            {
                left[i] = parameter - knots[span + 1 - i];
                right[i] = knots[span + i] - parameter;
                double saved = 0.0;
                for (int j = 0; j < i; j++)
                {
                    double temp = list[j] / (right[j + 1] + left[i - j]);
                    list[j] = saved + right[j + 1] * temp;
                    saved = left[i - j] * temp;
                }

                list[i] = saved;
            }

            return list;
        }

        /// <summary>
        /// Recursive Cox–de Boor evaluation of basis function index at the given degree, combining
        /// two degree-1 lower functions weighted by linear ratios of knot distances. Knot indices
        /// are clamped into the list, so indices past either end read the first or last knot.
        /// </summary>
        private static double BasisRecurse(List<double> knots, int index, int degree, double parameter)
        {
            double result;
            double leftRatio;
            double rightRatio;
            if (degree == 0)
            {
                double start = knots[Math.Max(Math.Min(index, knots.Count - 1), 0)];
                double end = knots[Math.Max(Math.Min(index + 1, knots.Count - 1), 0)];
                // Degree-zero pieces use half-open spans [start, end), which would leave the final
                // knot in no span; at or beyond the last knot the span is closed on the right as
                // (start, end] so the end of the domain still gets a value of 1.
                if (parameter >= knots[knots.Count - 1])
                {
                    int bucket;
                    if (parameter > start && parameter <= end)
                        bucket = 1;
                    else
                        bucket = 0;
                    return bucket;
                }

                int bucket2;
                if (parameter >= start && parameter < end)
                    bucket2 = 1;
                else
                    bucket2 = 0;
                return bucket2;
            }

            result = 0.0;
            leftRatio = BasisRatio(knots, index, degree, parameter);
            // A zero ratio contributes nothing, so the recursive call is skipped, which prunes
            // branches for repeated knots and parameters at a span boundary.
            if (leftRatio != 0.0)
            {
                result += leftRatio * BasisRecurse(knots, index, degree - 1, parameter);
            }

            rightRatio = 1.0 - BasisRatio(knots, index + 1, degree, parameter);
            if (rightRatio != 0.0)
            {
                result += rightRatio * BasisRecurse(knots, index + 1, degree - 1, parameter);
            }

            return result;
        }

        private static double BasisRatio(List<double> knots, int index, int degree, double parameter)
        {
            double start = knots[Math.Max(Math.Min(index, knots.Count - 1), 0)];
            double end = knots[Math.Max(Math.Min(index + degree, knots.Count - 1), 0)];
            // Repeated knots give a zero-length span; returning 0 applies the usual 0/0 = 0 rule
            // instead of dividing by zero.
            if (start == end)
            {
                return 0.0;
            }

            return (parameter - start) / (end - start);
        }

        /// <summary>
        /// Returns C(n, k) from a cached Pascal's triangle, and gives 0 when k is negative or
        /// exceeds n, including any negative n. Rows are appended in order up to n inside the lock,
        /// each from the row before; from row 3 [1,3,3,1], row 4 becomes [1,4,6,4,1]. Entries are
        /// int, so exact results are limited to n up to 33, since C(34,17) is larger than
        /// int.MaxValue.
        /// </summary>
        public static int Binomial(int n, int k)
        {
            if (k < 0)
            {
                return 0;
            }

            if (n < k)
            {
                return 0;
            }

            lock (binomialLock)
            {
                // Starting from the current row count makes the loop grow the cache only as
                // needed; an empty cache first receives row 0 as [1].
                for (int i = BinomialRows.Count; i <= n; i++)
                {
                    int[] array = new int[i + 1];
                    array[0] = 1;
                    array[i] = 1;
                    for (int j = 1; j < i; j++)
                    {
                        array[j] = BinomialRows[i - 1][j - 1] + BinomialRows[i - 1][j];
                    }

                    BinomialRows.Add(array);
                }
            }

            return BinomialRows[n][k];
        }

        public static BoundingBox BoundingBox(this Line2 line)
        {
            if (line == null || line.Direction == null)
            {
                return null;
            }

            // An axis the direction points along exactly gets zero extent at the origin's
            // coordinate, while every other axis gets an unbounded extent.
            double extentX = (line.Direction.Y == 0.0 && line.Direction.Z == 0.0) ? 0.0 : double.MaxValue;
            double extentY = (line.Direction.X == 0.0 && line.Direction.Z == 0.0) ? 0.0 : double.MaxValue;
            double extentZ = (line.Direction.X == 0.0 && line.Direction.Y == 0.0) ? 0.0 : double.MaxValue;
            // Example: origin (2,3,4) with direction (1,0,0) gives Min (2, −MaxValue, −MaxValue)
            // and Max (2, MaxValue, MaxValue). A zero direction gives zero extents on all three
            // axes, so the box collapses to the origin point.
            return new BoundingBox
            {
                Min = new Point2
                {
                    X = extentX == 0.0 ? line.Origin.X : 0.0 - extentX,
                    Y = extentY == 0.0 ? line.Origin.Y : 0.0 - extentY,
                    Z = extentZ == 0.0 ? line.Origin.Z : 0.0 - extentZ
                },
                Max = new Point2
                {
                    X = extentX == 0.0 ? line.Origin.X : extentX,
                    Y = extentY == 0.0 ? line.Origin.Y : extentY,
                    Z = extentZ == 0.0 ? line.Origin.Z : extentZ
                }
            };
        }

        /// <summary>
        /// A point gives a degenerate box with both corners at the point; null input gives null.
        /// </summary>
        public static BoundingBox BoundingBox(this Point2 point)
        {
            if (!(point == null))
            {
                return new BoundingBox
                {
                    Min = point,
                    Max = point
                };
            }

            return null;
        }

        /// <summary>
        /// The vector's components are read as a point position, giving the same degenerate box as
        /// the point overload.
        /// </summary>
        public static BoundingBox BoundingBox(this Vector vector)
        {
            if (vector == null)
            {
                return null;
            }

            Point2 point = new Point2
            {
                X = vector.X,
                Y = vector.Y,
                Z = vector.Z
            };
            return new BoundingBox
            {
                Min = point,
                Max = point
            };
        }
    }
}
