/*
 * Provides geometry routines: ordering closest-point pairs between curves, grouping closed
 * boundaries into outlines with their holes, eigen-decomposition of symmetric 3x3 matrices,
 * Fibonacci-sphere directions, and least-squares line and plane fitting. GroupWithHoles gives each
 * boundary an outline or hole flag from how deeply it is nested, then hands both lists to
 * AssignHoles, which attaches each hole to the innermost outline that contains it. Eigenvectors
 * calls Eigenvalues, which builds the characteristic cubic and solves it with SolveCubic. FitLine
 * and FitPlane center the points on their centroid and read an axis from
 * SingularValueDecomposition. The FitPlane overloads for shapes either read the plane directly
 * from the shape or reduce it to points, and FitPlaneDynamic picks an overload by runtime type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using App.Contracts3;
using Diagnostics;
using Geometry;
using Resources;

namespace App.Geometry
{
    public static partial class GeometryExtensions
    {
        public static PairHolder<Vector3D, Vector3D> ClosestPointsOrdered(this Curve2 curve, Curve2 other, double tolerance = 1e-06)
        {
            // Casting both arguments to dynamic picks the ClosestPoints overload from the runtime
            // types of both curves. When nothing more specific matches, the Curve2 fallback below
            // runs, logs a warning and returns null.
            PairHolder<Vector3D, Vector3D> points = ClosestPoints((dynamic)curve, (dynamic)other, tolerance);
            if (points == null)
                return null;
            // Only First is tested against this curve; if it is not on it, the pair is swapped on
            // the assumption that Second is.
            if (GeometryExtensions3.LiesOnDynamic(points.First, curve, tolerance))
                return points;
            return new PairHolder<Vector3D, Vector3D> { First = points.Second, Second = points.First };
        }

        /// <summary>
        /// Fallback for curve-type pairs that have no dedicated overload. It logs both type names
        /// and returns null, which ClosestPointsOrdered passes on to its caller.
        /// </summary>
        private static PairHolder<Vector3D, Vector3D> ClosestPoints(this Curve2 curve, Curve2 other, double tolerance = 1e-06)
        {
            Logger.Warn(StringTable.GetCachedText706() + curve.GetType().Name + StringTable.GetCachedText707() + other.GetType().Name + StringTable.Text166());
            return null;
        }

        /// <summary>
        /// Decides nesting parity: the largest boundary is an outline, anything inside it is a
        /// hole, anything inside that hole is an outline again, and so on. Example: outline A
        /// contains B, and B contains C; A gets true, B is inside A and gets false, and C is found
        /// inside B first and gets true.
        /// </summary>
        public static List<List<Polyline>> GroupWithHoles(this List<Polyline> polylines, double tolerance = 1e-06)
        {
            var filter = new ToleranceFilter { Tolerance = tolerance };
            if (polylines == null || polylines.Count == 0)
            {
                Logger.Warn(StringTable.GetCachedText708());
                return new List<List<Polyline>>();
            }
            // One boundary that fails the filter's check rejects the whole input, and the result
            // is an empty list.
            if (polylines.Any(filter.IsOutsideLimit))
            {
                Logger.Warn(StringTable.GetCachedText709());
                return new List<List<Polyline>>();
            }
            // Sorts the caller's list in place and then reverses it, so the input order is
            // changed. After this, larger boundaries come first and are flagged before anything
            // they may enclose.
            polylines.Sort(DelegateCache.DelegateInstance.ComparePolylineLength);
            polylines.Reverse();
            var flagged = new List<Tuple<Polyline, bool>>();
            foreach (Polyline polyline in polylines)
            {
                bool contained = false;
                // Scans backwards so the most recently flagged container is tested first. Because
                // of the sort, that is the smallest enclosing boundary found so far, and its flag
                // decides the parity.
                for (int index = flagged.Count - 1; index >= 0; index--)
                {
                    if (GeometryExtensions3.IsWithinRegion(flagged[index].Item1, polyline.Corners, true, filter.Tolerance))
                    {
                        flagged.Add(new Tuple<Polyline, bool>(polyline, !flagged[index].Item2));
                        contained = true;
                        break;
                    }
                }
                // A boundary inside no earlier boundary starts a new top-level outline.
                if (!contained)
                    flagged.Add(new Tuple<Polyline, bool>(polyline, true));
            }
            // Outlines and holes keep the descending order, which AssignHoles relies on when it
            // reverses the groups.
            List<Polyline> outlines = flagged.Where(t => t.Item2).Select(t => t.Item1).ToList();
            List<Polyline> holes = flagged.Where(t => !t.Item2).Select(t => t.Item1).ToList();
            return AssignHoles(outlines, holes, filter.Tolerance);
        }

        /// <summary>
        /// Same parity scheme as the polyline overload, using whole-curve containment through
        /// InvokeIsWithinRegion and ordering by the filter's CompareByMetric.
        /// </summary>
        public static List<List<Curve2>> GroupWithHoles(this List<Curve2> curves, double tolerance = 1e-06)
        {
            var filter = new ToleranceFilterPoints { Tolerance = tolerance };
            if (curves == null || curves.Count == 0)
            {
                Logger.Warn(StringTable.GetCachedText708());
                return new List<List<Curve2>>();
            }
            if (curves.Any(filter.IsOutsideBound))
            {
                Logger.Warn(StringTable.GetCachedText709());
                return new List<List<Curve2>>();
            }
            // The caller's list is reordered in place, and the reverse makes the order descending
            // by the metric.
            curves.Sort(filter.CompareByMetric);
            curves.Reverse();
            var flagged = new List<Tuple<Curve2, bool>>();
            foreach (Curve2 curve in curves)
            {
                bool contained = false;
                for (int index = flagged.Count - 1; index >= 0; index--)
                {
                    if (GeometryExtensions3.InvokeIsWithinRegion(flagged[index].Item1, curve, true, filter.Tolerance))
                    {
                        flagged.Add(new Tuple<Curve2, bool>(curve, !flagged[index].Item2));
                        contained = true;
                        break;
                    }
                }
                if (!contained)
                    flagged.Add(new Tuple<Curve2, bool>(curve, true));
            }
            List<Curve2> outlines = flagged.Where(t => t.Item2).Select(t => t.Item1).ToList();
            List<Curve2> holes = flagged.Where(t => !t.Item2).Select(t => t.Item1).ToList();
            return AssignHoles(outlines, holes, filter.Tolerance);
        }

        /// <summary>
        /// Each outline starts a group whose first element is the outline itself. Holes are
        /// appended to the first group whose outline contains their corners. A hole inside no
        /// outline is dropped without a warning, and an empty holes list yields groups that hold
        /// only their outlines.
        /// </summary>
        private static List<List<Polyline>> AssignHoles(this List<Polyline> outlines, List<Polyline> holes, double tolerance = 1e-06)
        {
            if (outlines == null || outlines.Count == 0)
            {
                Logger.Warn(StringTable.GetCachedText710());
                return new List<List<Polyline>>();
            }
            else if (holes == null)
            {
                Logger.Warn(StringTable.GetCachedText711());
                return new List<List<Polyline>>();
            }
            else if (outlines.Any(b => b == null) || holes.Any(b => b == null))
            {
                Logger.Warn(StringTable.GetCachedText712());
                return new List<List<Polyline>>();
            }
            List<List<Polyline>> groups = new List<List<Polyline>>();
            foreach (Polyline outline in outlines)
            {
                groups.Add(new List<Polyline> { outline });
            }
            // Reversing puts the smaller outlines first, so a hole goes to the innermost
            // containing outline and not to an enclosing one. Example: outline A holds hole B, and
            // outline C inside B holds hole D; D is tested against C first and joins [C, D], while
            // B fails C and joins [A, B]. The groups come back in ascending order.
            groups.Reverse();
            foreach (Polyline hole in holes)
            {
                for (int index = 0; index < groups.Count; index++)
                {
                    if (GeometryExtensions3.IsWithinRegion(groups[index][0], hole.Corners, true, tolerance))
                    {
                        groups[index].Add(hole);
                        break;
                    }
                }
            }
            return groups;
        }

        /// <summary>
        /// Same grouping as the polyline overload. Each hole is cast to Curve2 so that the curve
        /// form of IsWithinRegion is chosen.
        /// </summary>
        private static List<List<CompositeCurve>> AssignHoles(this List<CompositeCurve> outlines, List<CompositeCurve> holes, double tolerance = 1e-06)
        {
            if (outlines == null || outlines.Count == 0)
            {
                Logger.Warn(StringTable.GetCachedText710());
                return new List<List<CompositeCurve>>();
            }
            else if (holes == null)
            {
                Logger.Warn(StringTable.GetCachedText711());
                return new List<List<CompositeCurve>>();
            }
            else if (outlines.Any(b => b == null) || holes.Any(b => b == null))
            {
                Logger.Warn(StringTable.GetCachedText712());
                return new List<List<CompositeCurve>>();
            }
            List<List<CompositeCurve>> groups = new List<List<CompositeCurve>>();
            foreach (CompositeCurve outline in outlines)
            {
                groups.Add(new List<CompositeCurve> { outline });
            }
            groups.Reverse();
            foreach (CompositeCurve hole in holes)
            {
                for (int index = 0; index < groups.Count; index++)
                {
                    if (GeometryExtensions3.IsWithinRegion(groups[index][0], (Curve2)hole, true, tolerance))
                    {
                        groups[index].Add(hole);
                        break;
                    }
                }
            }
            return groups;
        }

        /// <summary>
        /// Curve2 form of the grouping; containment is tested with InvokeIsWithinRegion on whole
        /// curves.
        /// </summary>
        private static List<List<Curve2>> AssignHoles(this List<Curve2> outlines, List<Curve2> holes, double tolerance = 1e-06)
        {
            if (outlines == null || outlines.Count == 0)
            {
                Logger.Warn(StringTable.GetCachedText710());
                return new List<List<Curve2>>();
            }
            else if (holes == null)
            {
                Logger.Warn(StringTable.GetCachedText711());
                return new List<List<Curve2>>();
            }
            else if (outlines.Any(b => b == null) || holes.Any(b => b == null))
            {
                Logger.Warn(StringTable.GetCachedText712());
                return new List<List<Curve2>>();
            }
            List<List<Curve2>> groups = new List<List<Curve2>>();
            foreach (Curve2 outline in outlines)
            {
                groups.Add(new List<Curve2> { outline });
            }
            groups.Reverse();
            foreach (Curve2 hole in holes)
            {
                for (int index = 0; index < groups.Count; index++)
                {
                    if (GeometryExtensions3.InvokeIsWithinRegion(groups[index][0], hole, true, tolerance))
                    {
                        groups[index].Add(hole);
                        break;
                    }
                }
            }
            return groups;
        }

        /// <summary>
        /// Forwards the matrix's Elements array; the private overload throws unless that array is 3
        /// by 3 and symmetric within tolerance.
        /// </summary>
        public static double[] Eigenvalues(this Matrix4x4 matrix, double tolerance = 1e-06)
        {
            return Eigenvalues(matrix.Elements, tolerance);
        }

        private static double[] Eigenvalues(this double[,] matrix, double tolerance = 1e-06)
        {
            // The checks cover both shape and symmetry, and any element pair differing by more
            // than tolerance throws. The closed-form coefficients below use only the upper
            // triangle.
            if (matrix.GetLength(0) != 3 || matrix.GetLength(1) != 3)
                throw new Exception(StringTable.GetCachedText713());
            for (int row = 0; row < 3; row++)
            {
                for (int column = 0; column < 3; column++)
                {
                    if (Math.Abs(matrix[row, column] - matrix[column, row]) > tolerance)
                        throw new Exception(StringTable.GetCachedText713());
                }
            }
            double m00 = matrix[0, 0];
            double m01 = matrix[0, 1];
            double m02 = matrix[0, 2];
            double m11 = matrix[1, 1];
            double m12 = matrix[1, 2];
            double m22 = matrix[2, 2];
            double a = 1.0;
            // Coefficients of det(M − λI) = 0, scaled to λ³ + bλ² + cλ + d: b is minus the trace,
            // c is the sum of the principal 2x2 minors, and d is minus the determinant. Example:
            // diag(1,2,3) gives b = −6, c = 11, d = −6.
            double b = -(m00 + m11 + m22);
            double c = (m00 * m11) + (m00 * m22) + (m11 * m22) - (m01 * m01) - (m02 * m02) - (m12 * m12);
            double d = -((m00 * m11 * m22) + (2.0 * m01 * m02 * m12) - (m00 * m12 * m12) - (m11 * m02 * m02) - (m22 * m01 * m01));
            return SolveCubic(a, b, c, d);
        }

        /// <summary>
        /// Substitutes x = t − b/(3a) to get the depressed cubic t³ + pt + q = 0, then uses the
        /// trigonometric form, which needs three real roots. A positive discriminant means only one
        /// real root, and null is returned.
        /// </summary>
        private static double[] SolveCubic(double a, double b, double c, double d)
        {
            double p = ((3.0 * c / a) - (b * b / (a * a))) / 3.0;
            double q = ((2.0 * Math.Pow(b, 3) / Math.Pow(a, 3)) - (9.0 * b * c / Math.Pow(a, 2)) + (27.0 * d / a)) / 27.0;
            double discriminant = Math.Pow(q, 2) * 0.25 + Math.Pow(p, 3) / 27.0;
            if (discriminant > 0)
                return null;
            // radius equals sqrt(−p³/27) and cubeRoot equals sqrt(−p/3). A zero radius (a triple
            // root) sets the angle to 0 to avoid dividing by zero.
            double radius = Math.Pow(Math.Pow(q, 2) * 0.25 - discriminant, 0.5);
            double cubeRoot = Math.Pow(radius, 1.0 / 3.0);
            double angle = radius == 0 ? 0 : Math.Acos(-q / (2.0 * radius));
            double negativeRoot = -cubeRoot;
            double cosine = Math.Cos(angle / 3.0);
            double sine = Math.Pow(3.0, 0.5) * Math.Sin(angle / 3.0);
            double shift = -b / (3.0 * a);
            // The roots come back unsorted. Example for diag(1,2,3): p = −1, q = 0, cubeRoot ≈
            // 0.577, angle = π/2, shift = 2, so first = 3, second = 1 and third = 2.
            double first = 2.0 * cubeRoot * Math.Cos(angle / 3.0) - b / (3.0 * a);
            double second = negativeRoot * (cosine + sine) + shift;
            double third = negativeRoot * (cosine - sine) + shift;
            return new double[] { first, second, third };
        }

        public static Vector3[] Eigenvectors(this Matrix4x4 matrix, double tolerance = 1e-06)
        {
            return Eigenvectors(matrix.Elements, tolerance);
        }

        /// <summary>
        /// Returns null when the eigenvalues are not all real. Otherwise it returns six vectors,
        /// two candidates for each eigenvalue in that eigenvalue's order.
        /// </summary>
        private static Vector3[] Eigenvectors(this double[,] matrix, double tolerance = 1e-06)
        {
            double[] eigenvalues = Eigenvalues(matrix, tolerance);
            if (eigenvalues == null)
                return null;
            double m00 = matrix[0, 0];
            double m01 = matrix[0, 1];
            double m02 = matrix[0, 2];
            double m11 = matrix[1, 1];
            double m12 = matrix[1, 2];
            double m22 = matrix[2, 2];
            double squaredTolerance = tolerance * tolerance;
            Vector3[] vectors = new Vector3[6];
            for (int index = 0; index < 3; index++)
            {
                double eigenvalue = eigenvalues[index];
                var shifted = new double[,] { { m00 - eigenvalue, m01, m02 }, { m01, m11 - eigenvalue, m12 }, { m02, m12, m22 - eigenvalue } };
                double bound = ContractionBound(shifted, tolerance);
                // Row-reduces M − λI. The reads below take the reduced form as x + r01·y + r02·z =
                // 0 and y + r12·z = 0 with z = 1, which gives y = −r12 and x = −r02 − r01·y.
                double[,] reduced = GaussJordanReduce(shifted, true, bound);
                double y = -reduced[1, 2];
                double x = -reduced[0, 2] - (y * reduced[0, 1]);
                // Slot 2i holds the in-plane direction (x, y, 0) normalized, or the Z axis when x²
                // + y² is within tolerance squared. Comparing squares avoids a square root.
                vectors[2 * index] = (x * x) + (y * y) <= squaredTolerance
                    ? new Vector3 { X = 0, Y = 0, Z = 1 }
                    : GeometryExtensions2.Normalize(new Vector3 { X = x, Y = y, Z = 0 });
                // Slot 2i+1 holds the full solution (x, y, 1) normalized.
                vectors[(2 * index) + 1] = GeometryExtensions2.Normalize(new Vector3 { X = x, Y = y, Z = 1 });
            }
            return vectors;
        }

        /// <summary>
        /// Produces count roughly even directions on the unit sphere. A non-positive count logs an
        /// error but does not stop; the loops then do not run and all three lists come back empty.
        /// </summary>
        public static TripleHolder<List<double>, List<double>, List<Vector3>> FibonacciSphere(int count)
        {
            if (!(count > 0))
                Logger.Error(StringTable.GetCachedText714());
            List<double> offsets = new List<double>();
            for (int index = 0; index < count; index++)
            {
                offsets.Add(index + .5);
            }
            List<double> polarAngles = new List<double>();
            List<double> azimuths = new List<double>();
            foreach (double offset in offsets)
            {
                // Using offsets i + 0.5 spaces cos(polar angle) evenly inside (−1, 1). Example:
                // count 2 gives polar angles of 60° and 120°.
                polarAngles.Add(Math.Acos(1 - ((2 * offset) / count)));
                // Each step advances the azimuth by π(1 + √5) radians, which scatters consecutive
                // points around the axis.
                azimuths.Add(Math.PI * (1 + Math.Pow(5, .5)) * offset);
            }
            List<Vector3> directions = new List<Vector3>();
            for (int index = 0; index < count; index++)
            {
                directions.Add(GeometryFactory.CreateVector(
                    Math.Cos(azimuths[index]) * Math.Sin(polarAngles[index]),
                    Math.Sin(azimuths[index]) * Math.Sin(polarAngles[index]),
                    Math.Cos(polarAngles[index])));
            }
            // First holds the azimuths, Second the polar angles, and Third the unit direction
            // vectors, all index-aligned.
            return new TripleHolder<List<double>, List<double>, List<Vector3>> { First = azimuths, Second = polarAngles, Third = directions };
        }

        public static LineSegment FitLine(this IEnumerable<Vector3D> points, double tolerance = 1e-06)
        {
            List<Vector3D> list = points.ToList();
            int count = list.Count;
            // Needs at least two distinct points after CollapseClusters merges those within
            // tolerance; otherwise there is no line and null is returned.
            if (CollapseClusters(list, tolerance).Count < 2)
                return null;
            Vector3D centroid = GeometryExtensions3.PointCentroid(points);
            double[,] centered = new double[count, 3];
            for (int index = 0; index < count; index++)
            {
                centered[index, 0] = list[index].X - centroid.X;
                centered[index, 1] = list[index].Y - centroid.Y;
                centered[index, 2] = list[index].Z - centroid.Z;
            }
            TripleHolder<double[,], double[], double[,]> decomposition = SingularValueDecomposition(centered);
            double[,] axes = decomposition.Third;
            // Row 0 of the decomposition's third part is taken as the line direction. The segment
            // spans the centroid plus and minus that vector, so its length is twice the vector's
            // length.
            Vector3 direction = new Vector3 { X = axes[0, 0], Y = axes[0, 1], Z = axes[0, 2] };
            return new LineSegment { First = centroid - direction, Second = centroid + direction };
        }

        public static Pose FitPlane(this List<Vector3D> points, double tolerance = 1e-06)
        {
            int count = points.Count;
            // Needs at least three points, and point sets that IsSmooth accepts are rejected and
            // return null.
            if ((count < 3) || GeometryExtensions3.IsSmooth(points, tolerance))
                return null;
            Vector3D centroid = GeometryExtensions3.PointCentroid((IEnumerable<Vector3D>)points);
            double[,] centered = new double[count, 3];
            for (int index = 0; index < count; index++)
            {
                centered[index, 0] = points[index].X - centroid.X;
                centered[index, 1] = points[index].Y - centroid.Y;
                centered[index, 2] = points[index].Z - centroid.Z;
            }
            TripleHolder<double[,], double[], double[,]> decomposition = SingularValueDecomposition(centered);
            double[,] axes = decomposition.Third;
            // Row 2 of the decomposition's third part is taken as the plane normal, and the
            // centroid is the location.
            Vector3 normal = new Vector3 { X = axes[2, 0], Y = axes[2, 1], Z = axes[2, 2] };
            return new Pose { Location = centroid, Normal = normal };
        }

        public static Pose FitPlane(this CircularArc arc, double tolerance = 1e-06)
        {
            // An arc already carries its own frame, so no fitting is done.
            return (Pose)arc.Frame;
        }

        public static Pose FitPlane(this Circle circle, double tolerance = 1e-06) => new Pose { Location = circle.Origin, Normal = circle.Axis };

        /// <summary>
        /// The normal follows the right-hand order MajorAxis × MinorAxis, so swapping the axes
        /// flips it.
        /// </summary>
        public static Pose FitPlane(this Ellipse2 ellipse, double tolerance = 1e-06) => new Pose
        {
            Location = ellipse.Center,
            Normal = GeometryExtensions2.Normalize(GeometryExtensions3.Cross(ellipse.MajorAxis, ellipse.MinorAxis))
        };

        /// <summary>
        /// A straight segment lies in infinitely many planes, so no single plane is returned.
        /// </summary>
        public static Pose FitPlane(this LineSegment segment, double tolerance = 1e-06) => null;

        public static Pose FitPlane(this ParametricCurve curve, double tolerance = 1e-06) => FitPlane(curve.Points, tolerance);

        /// <summary>
        /// Fits the sampled points, so the result depends on how SamplePoints discretizes the
        /// curve.
        /// </summary>
        public static Pose FitPlane(this CompositeCurve curve, double tolerance = 1e-06) => FitPlane(GeometryExtensions3.SamplePoints(curve), tolerance);

        public static Pose FitPlane(this Polyline polyline, double tolerance = 1e-06) => FitPlane(polyline.Corners, tolerance);

        /// <summary>
        /// Fits the group's Parent curve, chosen by runtime type through FitPlaneDynamic.
        /// </summary>
        public static Pose FitPlane(this ConstraintGroup group, double tolerance = 1e-06) => FitPlaneDynamic(group.Parent, tolerance);

        public static Pose FitPlaneDynamic(this Curve2 curve, double tolerance = 1e-06)
        {
            // The dynamic call picks the FitPlane overload that matches the curve's runtime type.
            return FitPlane((dynamic)curve, tolerance);
        }
    }
}
