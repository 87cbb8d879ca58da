/*
 * Works out geometric relations between curves and point sets: the closest point pair between two
 * curves, grouping of closed curves into outer boundaries with their holes, eigenvalues and
 * eigenvectors of symmetric 3x3 matrices, evenly spread unit directions on a sphere, and principal
 * or normal axes of point sets and curve types. The grouping methods sort curves by length, label
 * each by how deeply it is nested, then pass outers and holes to AssignToRepresentatives. The
 * eigenvector routine builds on the eigenvalue routine, which builds its characteristic cubic and
 * hands it to SolveCubic. The axis overloads funnel curve types into the point-list overload or
 * into the curve's own frame data.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using App.Core;
using Geometry.Model;
using Diagnostics2;
using Contouring.Text;

namespace Geometry
{
    public static partial class GeometryExtensions2
    {
        /// <summary>
        /// Returns the closest points between two curves, with First on the first curve and Second
        /// on the second.
        /// </summary>
        public static Pair<Point2, Point2> NormalizeTransform(this Curve3 first, Curve3 second, double tolerance = 1.0E-06)
        {
            // Casting both curves to dynamic picks the Closest overload from their runtime types;
            // a pair of types with no such overload fails at runtime.
            Pair<Point2, Point2> pair = Closest((dynamic)first, (dynamic)second);
            // Puts the pair in argument order: First must lie on the first curve, and otherwise the two points
            // are swapped so that First is always the point on the first curve.
            if (GeometryExtensions3.IsOnCurve(pair.First, first, 1E-06))
            {
                return pair;
            }
            return new Pair<Point2, Point2>
            {
                First = pair.Second,
                Second = pair.First
            };
        }

        /// <summary>
        /// Logs an error naming the runtime types of both curves and returns null.
        /// </summary>
        private static Pair<Point2, Point2> xaa6194387aa075b7(this Curve3 first, Curve3 second, double tolerance = 1.0E-06)
        {
            Logger.LogError(StringTable.Text654() + first.GetType().Name + StringTable.Text655() + second.GetType().Name + StringTable.GetString96());
            return null;
        }

        /// <summary>
        /// Groups closed polylines into lists of one outer outline followed by the holes it holds.
        /// Empty input or any open outline logs an error and returns an empty result. The caller's
        /// list is sorted in place.
        /// </summary>
        public static List<List<Polyline>> GroupByProximity3(this List<Polyline> z, double tolerance = 1.0E-06)
        {
            if (z == null || z.Count == 0)
            {
                Logger.LogError(StringTable.Text656());
                return new List<List<Polyline>>();
            }
            if (z.Any((Polyline x) => !CurveExtensions2.IsClosed(x.Outline, tolerance)))
            {
                Logger.LogError(StringTable.Text657());
                return new List<List<Polyline>>();
            }
            // Sorting ascending and then reversing puts the longest outlines first, so a possible
            // container has already been placed when a shorter outline is tested against it.
            z.Sort((Polyline x, Polyline y) => x.Outline.Length.CompareTo(y.Outline.Length));
            z.Reverse();
            List<Tuple<Polyline, bool>> list = new List<Tuple<Polyline, bool>>();
            foreach (Polyline item in z)
            {
                bool flag = false;
                // Scanning from the most recently placed outline back finds the shortest enclosing
                // one; the new outline gets the opposite flag, so nesting depth alternates between
                // outer and hole.
                for (int num = list.Count - 1; num >= 0; num--)
                {
                    if (list[num].Item1.Contains(item.Outline, true, tolerance))
                    {
                        list.Add(new Tuple<Polyline, bool>(item, !list[num].Item2));
                        flag = true;
                        break;
                    }
                }
                if (!flag)
                {
                    // An outline inside nothing starts a new outer. Example with A containing B
                    // containing C: A is true, B false, C true, giving outers A and C and hole B.
                    list.Add(new Tuple<Polyline, bool>(item, item2: true));
                }
            }
            List<Polyline> outer = list.Where((Tuple<Polyline, bool> tuple) => tuple.Item2).Select((Tuple<Polyline, bool> tuple) => tuple.Item1).ToList();
            List<Polyline> inner = list.Where((Tuple<Polyline, bool> tuple) => !tuple.Item2).Select((Tuple<Polyline, bool> tuple) => tuple.Item1).ToList();
            return AssignToRepresentatives(outer, inner, tolerance);
        }

        /// <summary>
        /// Same nesting scheme as the polyline overload, but tests whole curves through
        /// DispatchContainsPair and sorts by curve length.
        /// </summary>
        public static List<List<Curve3>> GroupByProximity3(this List<Curve3> z, double tolerance = 1.0E-06)
        {
            if (z == null || z.Count == 0)
            {
                Logger.LogError(StringTable.Text656());
                return new List<List<Curve3>>();
            }
            if (z.Any((Curve3 x) => !CurveExtensions2.IsClosed(x, tolerance)))
            {
                Logger.LogError(StringTable.Text657());
                return new List<List<Curve3>>();
            }
            z.Sort((Curve3 x, Curve3 y) => x.Length.CompareTo(y.Length));
            z.Reverse();
            List<Tuple<Curve3, bool>> list = new List<Tuple<Curve3, bool>>();
            foreach (Curve3 item in z)
            {
                bool flag = false;
                for (int num = list.Count - 1; num >= 0; num--)
                {
                    if (list[num].Item1.DispatchContainsPair(item, true, tolerance))
                    {
                        list.Add(new Tuple<Curve3, bool>(item, !list[num].Item2));
                        flag = true;
                        break;
                    }
                }
                if (!flag)
                {
                    list.Add(new Tuple<Curve3, bool>(item, item2: true));
                }
            }
            List<Curve3> outer = list.Where((Tuple<Curve3, bool> tuple) => tuple.Item2).Select((Tuple<Curve3, bool> tuple) => tuple.Item1).ToList();
            List<Curve3> inner = list.Where((Tuple<Curve3, bool> tuple) => !tuple.Item2).Select((Tuple<Curve3, bool> tuple) => tuple.Item1).ToList();
            return AssignToRepresentatives(outer, inner, tolerance);
        }

        /// <summary>
        /// Puts each outer in its own group, then appends each hole to the first group whose outer
        /// contains it. Null or empty outers, null holes, or any null element log an error and
        /// return an empty result. A hole that no outer contains is left out.
        /// </summary>
        private static List<List<Polyline>> AssignToRepresentatives(this List<Polyline> outers, List<Polyline> holes, double tolerance = 1.0E-06)
        {
            if (outers == null || outers.Count == 0)
            {
                Logger.LogError(StringTable.Text658());
                return new List<List<Polyline>>();
            }
            if (holes == null)
            {
                Logger.LogError(StringTable.Text659());
                return new List<List<Polyline>>();
            }
            if (outers.Any((Polyline x) => x == null) || holes.Any((Polyline x) => x == null))
            {
                Logger.LogError(StringTable.Text660());
                return new List<List<Polyline>>();
            }
            List<List<Polyline>> list = new List<List<Polyline>>();
            foreach (Polyline item in outers)
            {
                list.Add(new List<Polyline> { item });
            }
            // Outers arrive longest first; reversing puts the shortest first, so a hole goes to
            // the innermost outer that encloses it. With outers A and C and hole B from the
            // nesting example, C is tested first and fails, then A takes B.
            list.Reverse();
            foreach (Polyline inner in holes)
            {
                for (int i = 0; i < list.Count; i++)
                {
                    if (list[i][0].Contains(inner.Outline, true, tolerance))
                    {
                        list[i].Add(inner);
                        break;
                    }
                }
            }
            return list;
        }

        /// <summary>
        /// Path2 version of the grouping step, using ContainsGeometry for the containment test.
        /// </summary>
        private static List<List<Path2>> AssignToRepresentatives(this List<Path2> outers, List<Path2> holes, double tolerance = 1.0E-06)
        {
            if (outers == null || outers.Count == 0)
            {
                Logger.LogError(StringTable.Text658());
                return new List<List<Path2>>();
            }
            if (holes == null)
            {
                Logger.LogError(StringTable.Text659());
                return new List<List<Path2>>();
            }
            if (outers.Any((Path2 x) => x == null) || holes.Any((Path2 x) => x == null))
            {
                Logger.LogError(StringTable.Text660());
                return new List<List<Path2>>();
            }
            List<List<Path2>> list = new List<List<Path2>>();
            foreach (Path2 item in outers)
            {
                list.Add(new List<Path2> { item });
            }
            list.Reverse();
            foreach (Path2 inner in holes)
            {
                for (int i = 0; i < list.Count; i++)
                {
                    if (list[i][0].ContainsGeometry(inner, true, tolerance))
                    {
                        list[i].Add(inner);
                        break;
                    }
                }
            }
            return list;
        }

        /// <summary>
        /// Curve3 version of the grouping step, using DispatchContainsPair for the containment
        /// test.
        /// </summary>
        private static List<List<Curve3>> AssignToRepresentatives(this List<Curve3> outers, List<Curve3> holes, double tolerance = 1.0E-06)
        {
            if (outers == null || outers.Count == 0)
            {
                Logger.LogError(StringTable.Text658());
                return new List<List<Curve3>>();
            }
            if (holes == null)
            {
                Logger.LogError(StringTable.Text659());
                return new List<List<Curve3>>();
            }
            if (outers.Any((Curve3 x) => x == null) || holes.Any((Curve3 x) => x == null))
            {
                Logger.LogError(StringTable.Text660());
                return new List<List<Curve3>>();
            }
            List<List<Curve3>> list = new List<List<Curve3>>();
            foreach (Curve3 item in outers)
            {
                list.Add(new List<Curve3> { item });
            }
            list.Reverse();
            foreach (Curve3 inner in holes)
            {
                for (int i = 0; i < list.Count; i++)
                {
                    if (list[i][0].DispatchContainsPair(inner, true, tolerance))
                    {
                        list[i].Add(inner);
                        break;
                    }
                }
            }
            return list;
        }

        /// <summary>
        /// Eigenvalues of the transform's matrix, using the same symmetry check and tolerance as
        /// the matrix overload.
        /// </summary>
        public static double[] EigenValues3x3(this Transform2 z, double tolerance = 1.0E-06)
        {
            return EigenValues3x3(z.Matrix, tolerance);
        }

        /// <summary>
        /// Throws if the matrix is not 3x3 or not symmetric within tolerance; otherwise returns the
        /// three roots of the characteristic polynomial, or null if SolveCubic finds none.
        /// </summary>
        private static double[] EigenValues3x3(this double[,] z, double tolerance = 1.0E-06)
        {
            if (z.GetLength(0) != 3 || z.GetLength(1) != 3)
            {
                throw new Exception(StringTable.Text661());
            }
            for (int i = 0; i < 3; i++)
            {
                for (int j = 0; j < 3; j++)
                {
                    // The matrix must be symmetric within tolerance, or an exception is thrown. Only the
                    // upper triangle is read below.
                    if (Math.Abs(z[i, j] - z[j, i]) > tolerance)
                    {
                        throw new Exception(StringTable.Text661());
                    }
                }
            }
            double m00 = z[0, 0];
            double m01 = z[0, 1];
            double m02 = z[0, 2];
            double m11 = z[1, 1];
            double m12 = z[1, 2];
            double m22 = z[2, 2];
            double cubicCoefficient = 1.0;
            // The coefficients of the characteristic cubic are minus the trace, the sum of the
            // principal 2x2 minors and minus the determinant. For diag(1,2,3) this gives l^3 -
            // 6l^2 + 11l - 6, whose roots are 1, 2 and 3.
            double quadraticCoefficient = -(m00 + m11 + m22);
            double linearCoefficient = m00 * m11 + m00 * m22 + m11 * m22 - m01 * m01 - m02 * m02 - m12 * m12;
            double constantCoefficient = -(m00 * m11 * m22 + 2.0 * m01 * m02 * m12 - m00 * m12 * m12 - m11 * m02 * m02 - m22 * m01 * m01);
            return SolveCubic(cubicCoefficient, quadraticCoefficient, linearCoefficient, constantCoefficient);
        }

        /// <summary>
        /// Solves a x^3 + b x^2 + c x + d = 0 by reducing it to t^3 + p t + q with x = t - b/(3a),
        /// then applies the trigonometric formula for three real roots. A positive discriminant
        /// returns null. The roots come back unsorted.
        /// </summary>
        private static double[] SolveCubic(double cubic, double quadratic, double linear, double constant)
        {
            double p = (3.0 * linear / cubic - quadratic * quadratic / (cubic * cubic)) / 3.0;
            double q = (2.0 * Math.Pow(quadratic, 3.0) / Math.Pow(cubic, 3.0) - 9.0 * quadratic * linear / Math.Pow(cubic, 2.0) + 27.0 * constant / cubic) / 27.0;
            double discriminant = Math.Pow(q, 2.0) * 0.25 + Math.Pow(p, 3.0) / 27.0;
            // Example with a=1, b=-6, c=11, d=-6: p=-1, q=0 and the discriminant is -1/27. The
            // radius is 1/sqrt(27), its cube root is 1/sqrt(3), the angle is pi/2 and the shift is
            // 2, so the roots come out as 3, 1 and 2.
            if (discriminant <= 0.0)
            {
                double radius = Math.Pow(Math.Pow(q, 2.0) * 0.25 - discriminant, 0.5);
                double cubeRootRadius = Math.Pow(radius, 1.0 / 3.0);
                // The ratio is clamped to [-1, 1] so rounding cannot push Acos out of its domain;
                // a zero radius, as in a triple root, takes angle 0 to avoid dividing by zero.
                double angle = radius > 0.0 ? Math.Acos(Math.Max(-1.0, Math.Min(1.0, (0.0 - q) / (2.0 * radius)))) : 0.0;
                double negativeCubeRoot = 0.0 - cubeRootRadius;
                double cosine = Math.Cos(angle / 3.0);
                double sine = Math.Pow(3.0, 0.5) * Math.Sin(angle / 3.0);
                double shift = (0.0 - quadratic) / (3.0 * cubic);
                double root1 = 2.0 * cubeRootRadius * Math.Cos(angle / 3.0) - quadratic / (3.0 * cubic);
                double root2 = negativeCubeRoot * (cosine + sine) + shift;
                double root3 = negativeCubeRoot * (cosine - sine) + shift;
                return new double[3] { root1, root2, root3 };
            }
            return null;
        }

        /// <summary>
        /// Eigenvector candidates of the transform's matrix; see the matrix overload for their
        /// layout.
        /// </summary>
        public static Vector[] EigenVectors3x3(this Transform2 z, double tolerance = 1.0E-06)
        {
            return EigenVectors3x3(z.Matrix, tolerance);
        }

        /// <summary>
        /// Returns six vectors, two per eigenvalue in eigenvalue order, or null when no eigenvalues
        /// were found. Index 2i is the normalized XY part of the solution and index 2i+1 is the
        /// normalized full solution.
        /// </summary>
        private static Vector[] EigenVectors3x3(this double[,] z, double tolerance = 1.0E-06)
        {
            double[] eigenValues = EigenValues3x3(z, tolerance);
            if (eigenValues == null)
            {
                return null;
            }
            double m00 = z[0, 0];
            double m01 = z[0, 1];
            double m02 = z[0, 2];
            double m11 = z[1, 1];
            double m12 = z[1, 2];
            double m22 = z[2, 2];
            double toleranceSquared = tolerance * tolerance;
            Vector[] vectors = new Vector[6];
            for (int i = 0; i < 3; i++)
            {
                double eigenValue = eigenValues[i];
                // Subtracting the eigenvalue from the diagonal gives the matrix whose null space
                // holds that eigenvalue's eigenvectors.
                double[,] shifted = new double[3, 3]
                {
                    { m00 - eigenValue, m01, m02 },
                    { m01, m11 - eigenValue, m12 },
                    { m02, m12, m22 - eigenValue }
                };
                double norm = InfinityNorm(shifted, tolerance);
                double[,] reduced = ReducedRowEchelon(shifted, true, norm);
                // Back-substitution reads the reduced rows as x + r01*y + r02*z = 0 and y + r12*z
                // = 0, with z fixed at 1.
                double y = (0.0 - reduced[1, 2]) / 1.0;
                double x = (0.0 - reduced[0, 2] - y * reduced[0, 1]) / 1.0;
                // When x and y are both within tolerance of zero, the XY candidate would have no length,
                // so the Z axis is used.
                vectors[2 * i] = ((!(x * x + y * y <= toleranceSquared)) ? CurveExtensions2.Normalize(new Vector
                {
                    X = x,
                    Y = y,
                    Z = 0.0
                }) : new Vector
                {
                    X = 0.0,
                    Y = 0.0,
                    Z = 1.0
                });
                vectors[2 * i + 1] = CurveExtensions2.Normalize(new Vector
                {
                    X = x,
                    Y = y,
                    Z = 1.0
                });
            }
            return vectors;
        }

        /// <summary>
        /// Places z points on the unit sphere along a golden-angle spiral. Returns azimuths as
        /// First, polar angles as Second and unit vectors as Third. A count of zero or less only
        /// logs a warning, and then all three lists come back empty.
        /// </summary>
        public static Triple<List<double>, List<double>, List<Vector>> FibonacciSpherePoints(int z)
        {
            if (z <= 0)
            {
                Logger.LogWarning(StringTable.Text662());
            }
            List<double> indices = new List<double>();
            for (int i = 0; i < z; i++)
            {
                // Half-step offsets keep the first and last points off the poles.
                indices.Add((double)i + 0.5);
            }
            List<double> polarAngles = new List<double>();
            List<double> azimuths = new List<double>();
            foreach (double item in indices)
            {
                // Cosines of the polar angles are spaced evenly from 1 down to -1, which gives
                // equal areas per point. For z = 2 the offsets 0.5 and 1.5 give cosines 0.5 and
                // -0.5, so the polar angles are 60 and 120 degrees.
                polarAngles.Add(Math.Acos(1.0 - 2.0 * item / (double)z));
                // Each step adds pi(1+sqrt 5) radians of azimuth, which is the golden angle taken
                // modulo a full turn.
                azimuths.Add(Math.PI * (1.0 + Math.Pow(5.0, 0.5)) * item);
            }
            List<Vector> points = new List<Vector>();
            for (int j = 0; j < z; j++)
            {
                points.Add(CurveFactory.CreateVector(Math.Cos(azimuths[j]) * Math.Sin(polarAngles[j]), Math.Sin(azimuths[j]) * Math.Sin(polarAngles[j]), Math.Cos(polarAngles[j])));
            }
            return new Triple<List<double>, List<double>, List<Vector>>
            {
                First = azimuths,
                Second = polarAngles,
                Third = points
            };
        }

        /// <summary>
        /// Builds a segment centred on the mean of the points along the direction from the first
        /// row of the SVD's third component. The segment runs from mean minus that vector to mean
        /// plus it. The source is enumerated twice, once by ToList and once by Mean.
        /// </summary>
        public static Segment ComputeOrientedBox(this IEnumerable<Point2> z, double tolerance = 1.0E-06)
        {
            List<Point2> list = z.ToList();
            int count = list.Count;
            // At least two distinct points within tolerance are needed to define a direction, otherwise
            // the result is null.
            if (DistinctPoints(list, tolerance).Count < 2)
            {
                return null;
            }
            Point2 mean = z.Mean();
            // Each point minus the mean becomes one row, so the decomposition describes spread
            // about the centroid rather than about the origin.
            double[,] centered = new double[count, 3];
            for (int i = 0; i < count; i++)
            {
                centered[i, 0] = list[i].X - mean.X;
                centered[i, 1] = list[i].Y - mean.Y;
                centered[i, 2] = list[i].Z - mean.Z;
            }
            double[,] axes = DecomposeSvd(centered).Third;
            Vector right = new Vector
            {
                X = axes[0, 0],
                Y = axes[0, 1],
                Z = axes[0, 2]
            };
            return new Segment
            {
                Start = mean - right,
                End = mean + right
            };
        }

        /// <summary>
        /// Returns a line through the mean of the points along the third row of the SVD's third
        /// component. Fewer than three points, or a list that IsConvex accepts, returns null.
        /// </summary>
        public static Line2 ToAxis(this List<Point2> z, double tolerance = 1.0E-06)
        {
            int num = z.Count;
            if (num < 3 || z.IsConvex(tolerance))
            {
                return null;
            }
            Point2 mean = ((IEnumerable<Point2>)z).Mean();
            double[,] centered = new double[num, 3];
            for (int i = 0; i < num; i++)
            {
                centered[i, 0] = z[i].X - mean.X;
                centered[i, 1] = z[i].Y - mean.Y;
                centered[i, 2] = z[i].Z - mean.Z;
            }
            double[,] axes = DecomposeSvd(centered).Third;
            Vector direction = new Vector
            {
                X = axes[2, 0],
                Y = axes[2, 1],
                Z = axes[2, 2]
            };
            return new Line2
            {
                Origin = mean,
                Direction = direction
            };
        }

        /// <summary>
        /// Casts the circle's frame straight to a line.
        /// </summary>
        public static Line2 ToAxis(this Circle z, double tolerance = 1.0E-06)
        {
            return (Line2)z.Frame;
        }

        /// <summary>
        /// The ray's center and normal become the line's origin and direction.
        /// </summary>
        public static Line2 ToAxis(this Ray z, double tolerance = 1.0E-06)
        {
            return new Line2
            {
                Origin = z.Center,
                Direction = z.Normal
            };
        }

        /// <summary>
        /// The arc's normal is the normalized cross product of its X and Y axes, placed at its
        /// origin.
        /// </summary>
        public static Line2 ToAxis(this Arc z, double tolerance = 1.0E-06)
        {
            return new Line2
            {
                Origin = z.Origin,
                Direction = CurveExtensions2.Normalize(GeometryExtensions3.Cross(z.XAxis, z.YAxis))
            };
        }

        /// <summary>
        /// Returns null for every segment.
        /// </summary>
        public static Line2 ToAxis(this Segment z, double tolerance = 1.0E-06)
        {
            return null;
        }

        /// <summary>
        /// Runs the point-list overload on the control points with its default tolerance.
        /// </summary>
        public static Line2 ToAxis(this NurbsCurve z, double tolerance = 1.0E-06)
        {
            return z.ControlPoints.ToAxis();
        }

        /// <summary>
        /// Runs the point-list overload on the path's vertices.
        /// </summary>
        public static Line2 ToAxis(this Path2 z, double tolerance = 1.0E-06)
        {
            return ToAxis(GeometryExtensions3.GetVertices(z), tolerance);
        }

        /// <summary>
        /// Uses the polyline's outline, with the overload chosen from the declared type of Outline.
        /// </summary>
        public static Line2 ToAxis(this Polyline z, double tolerance = 1.0E-06)
        {
            return ToAxis(z.Outline, tolerance);
        }

        /// <summary>
        /// Takes the group's curve and hands it to ToAxisDynamic.
        /// </summary>
        public static Line2 ToAxis(this Group z, double tolerance = 1.0E-06)
        {
            return ToAxisDynamic(z.Curve, tolerance);
        }

        /// <summary>
        /// The dynamic cast picks the ToAxis overload from the curve's runtime type; a type with no
        /// matching overload throws a runtime binder exception.
        /// </summary>
        public static Line2 ToAxisDynamic(this Curve3 z, double tolerance = 1.0E-06)
        {
            return ToAxis((dynamic)z, tolerance);
        }
    }
}
