/*
 * Turns shapes into a flat array of sample numbers and hashes that array, with Gauss-style
 * quadrature rule builders beside them. Evaluate dispatches through dynamic to an Integrate
 * overload chosen by the shape's runtime type. Compound curves are walked sub-curve by sub-curve,
 * and leaf curves emit projected sample points shifted by a per-type offset. ComputeHash runs
 * Evaluate, packs the doubles into bytes and hashes them with a SHA-256 instance kept in the
 * static hashAlgorithm field, which is created on first use and shared by all later calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using App.Core;
using Contouring.Text;
using Diagnostics2;
using Geometry.Model;

namespace Geometry
{
    public static partial class GeometryExtensions3
    {
        /// <summary>
        /// Maps nodes given as fractions of the interval onto [start, end] and multiplies each
        /// weight by the interval length and scale. For example, start 2, end 6, node 0.5, weight
        /// 0.5 and scale 1 give point 4 and weight 2. Nodes and weights are read by the same index,
        /// so weights needs at least as many entries as nodes.
        /// </summary>
        private static Pair<List<double>, List<double>> BuildLinearRule(double start,
            double end, List<double> nodes, List<double> weights, double scale)
        {
            var points = new List<double>();
            var scaledWeights = new List<double>();
            var length = end - start;
            for (var i = 0; i < nodes.Count; i++)
            {
                points.Add(start + nodes[i] * length);
                scaledWeights.Add(weights[i] * length * scale);
            }

            return new Pair<List<double>, List<double>>
            {
                First = points,
                Second = scaledWeights
            };
        }

        /// <summary>
        /// Finds the roots of the Legendre polynomial of degree count by Newton iteration. Because
        /// the roots are symmetric about the middle, only the first half are solved and each one is
        /// mirrored. With count 3, half is 2, and the centre index 1 is written by both mirror
        /// assignments.
        /// </summary>
        private static Pair<List<double>, List<double>> BuildGaussLegendreRule(double start,
            double end, int count, double scale)
        {
            var half = (count + 1) / 2;
            var middle = (end + start) / 2;
            var radius = (end - start) / 2;
            var points = new double[count];
            var weights = new double[count];
            var epsilon = 1e-15;
            for (var i = 0; i < half; i++)
            {
                // Starting guess for the i-th root, counted down from near 1.
                var root = Math.Cos(Math.PI * (i + 1 - 0.25) / (count + 0.5));
                double previousRoot;
                double derivative;
                do
                {
                    var p1 = 1d;
                    var p2 = 0d;
                    // Three-term recurrence: after the loop p1 holds P_count(root) and p2 holds
                    // P_count-1(root).
                    for (var j = 0; j < count; j++)
                    {
                        var p3 = p2;
                        p2 = p1;
                        p1 = ((2 * (j + 1) - 1) * root * p2 - j * p3) / (j + 1);
                    }

                    // Derivative of P_count at the root, built from the two last recurrence
                    // values; it serves as the Newton step and again in the weight formula.
                    derivative = count * (root * p1 - p2) / (root * root - 1);
                    previousRoot = root;
                    root = previousRoot - p1 / derivative;
                } while (Math.Abs(root - previousRoot) > epsilon);

                // A root near 1 lands near start, so the points come out in ascending order.
                points[i] = middle - radius * root;
                points[count - 1 - i] = middle + radius * root;
                // Standard Legendre weight 2/((1-x²)P'²), scaled from [-1, 1] by radius and then
                // by scale.
                weights[i] = 2 * radius / ((1 - root * root) * derivative * derivative) * scale;
                weights[count - 1 - i] = weights[i];
            }

            return new Pair<List<double>, List<double>>
            {
                First = points.ToList(),
                Second = weights.ToList()
            };
        }

        /// <summary>
        /// These overloads only upcast to their static return type, so the object that comes back
        /// is the same one that went in.
        /// </summary>
        public static Point2 Promote(this Point2 point)
        {
            return point;
        }

        public static Curve3 Promote(this Segment segment)
        {
            return segment;
        }

        public static Curve3 Promote(this Circle circle)
        {
            return circle;
        }

        public static Curve3 Promote(this Ray ray)
        {
            return ray;
        }

        public static Curve3 Promote(this Arc arc)
        {
            return arc;
        }

        public static Curve3 Promote(this NurbsCurve nurbsCurve)
        {
            return nurbsCurve;
        }

        public static Curve3 Promote(this Polyline polyline)
        {
            return polyline;
        }

        public static Curve3 Promote(this Path2 path)
        {
            return path;
        }

        /// <summary>
        /// The dynamic argument picks the Promote overload by the curve's runtime type.
        /// </summary>
        public static Curve3 ConvertToExpression(this Curve3 curve)
        {
            return Promote((dynamic)curve);
        }

        /// <summary>
        /// Converts the item to a Shape through Cloner and hashes that shape.
        /// </summary>
        public static string ComputeHash(this IResettable item, QueryOptions options = null)
        {
            return Cloner.ToShape(item).ComputeHash(options);
        }

        public static string ComputeHash(this Shape shape, QueryOptions options = null)
        {
            return shape.ComputeHash(options, null);
        }

        public static string ComputeHash(this Shape shape, QueryOptions options,
            string fullName)
        {
            // A null shape or a null evaluation yields a null hash, not an empty one.
            if (shape == null) return null;
            var values = shape.Evaluate(options, fullName);
            if (values == null) return null;
            var bytes = values.ToHashBytes();
            if (hashAlgorithm == null) hashAlgorithm = SHA256.Create();
            var hash = hashAlgorithm.ComputeHash(bytes);
            var builder = new System.Text.StringBuilder();
            // Each hash byte is formatted on its own and the pieces are concatenated in order.
            foreach (var b in hash) builder.Append(b.ToString(StringTable.GetString301()));
            return builder.ToString();
        }

        /// <summary>
        /// Each double becomes 8 bytes in BitConverter's machine byte order, so two values give 16
        /// bytes.
        /// </summary>
        private static byte[] ToHashBytes(this double[] values)
        {
            if (values == null)
                return null;

            return values.SelectMany(BitConverter.GetBytes)
                .ToArray();
        }

        /// <summary>
        /// Every segment within 1e-06 of the point is visited, and the last one wins. If none
        /// match, a new default Segment is returned.
        /// </summary>
        public static Segment FindMatchingLeaf(this Polyline polyline,
            Point2 point)
        {
            var segments = GetSegments(polyline);
            var match = new Segment();
            foreach (var segment in segments.Where(s => IsInRange(s, point, 1e-06))) match = segment;
            return match;
        }

        public static double[] Evaluate(this Shape shape, QueryOptions options = null)
        {
            return Integrate((dynamic)shape, 0, options, null);
        }

        /// <summary>
        /// A null shape gives an empty array, and a missing fullName defaults to the shape's
        /// runtime type name.
        /// </summary>
        public static double[] Evaluate(this Shape shape, QueryOptions options,
            string fullName = null)
        {
            if (shape == null) return new double[0];
            fullName = fullName ?? shape.GetType().FullName;
            return Integrate((dynamic)shape, 0, options, fullName);
        }

        private static double[] Integrate(this Curve3 curve, double offset,
            QueryOptions comparisonConfig = null, string fullName = null)
        {
            if (curve == null) return null;
            // Returns null when any type in options.Types is Polyline or derives from it.
            if (comparisonConfig?.Types?.Any(type => typeof(Polyline).IsAssignableFrom(type)) == true)
                return null;
            var subCurves = GetSubCurves(curve).ToList();
            if (!subCurves.Any())
            {
                // A Polyline without sub-curves is sampled point by point. Any other leaf goes to
                // its type-specific overload.
                if (curve is Polyline) return CollectNestedSeries(SamplePoints(curve), offset, comparisonConfig, AppendKey(fullName, ""));
                return Integrate((dynamic)curve, offset, skipEndPoint: false, comparisonConfig: comparisonConfig, fullName: fullName);
            }

            var values = new List<double>();
            // Every sub-curve except the last skips its end point, and null results are treated as
            // empty.
            for (var i = 0; i < subCurves.Count - 1; i++)
                values.AddRange(Integrate((dynamic)subCurves[i], offset, skipEndPoint: true, comparisonConfig: comparisonConfig,
                    fullName: AppendKey(fullName, string.Format("[{0}]", i))) ?? new double[] { });
            values.AddRange(Integrate((dynamic)subCurves.Last(), offset, skipEndPoint: false, comparisonConfig: comparisonConfig,
                fullName: AppendKey(fullName, string.Format(StringTable.StringAt855(), subCurves.Count - 1))) ?? new double[] { });
            return values.ToArray();
        }

        private static double[] Integrate(this Circle circle, double offset,
            bool skipEndPoint = false, QueryOptions comparisonConfig = null, string fullName = null)
        {
            // Returns null when options.Types holds NurbsCurve or a subtype. offset is a parameter
            // copy, so adding 3000 leaves the caller's value unchanged; an offset of 0 becomes
            // 3000.
            if (comparisonConfig?.Types?.Any(type => typeof(NurbsCurve).IsAssignableFrom(type)) == true) return null;
            offset += 3000;
            // Emits the start point and the point at parameter 0.5, and adds the end point only
            // when skipEndPoint is false.
            IEnumerable<double> values = (ProjectPoint(GetStartPoint(circle), offset, comparisonConfig,
                    AppendKey(fullName, fullName + StringTable.StringAt856())) ?? new double[] { })
                .Concat(ProjectPoint(PointAt(circle, 0.5), offset, comparisonConfig,
                    AppendKey(fullName, StringTable.StringAt857())) ?? new double[] { });
            if (!skipEndPoint)
                values = values.Concat(ProjectPoint(ComputeEndpoint(circle), offset, comparisonConfig,
                    AppendKey(fullName, StringTable.StringAt858())) ?? new double[] { });
            return values.ToArray();
        }

        private static double[] Integrate(this Ray ray, double offset,
            QueryOptions comparisonConfig, string fullName = null, bool skipEndPoint = false)
        {
            // A ray is a full turn and emits no end point, so skipEndPoint leaves the values as they are.
            if (comparisonConfig?.Types?.Any(type => typeof(Arc).IsAssignableFrom(type)) == true) return null;
            // Shifts ray samples by 4000 and emits the start point plus the points at parameters
            // 0.33 and 0.66.
            offset += 4000;
            return (ProjectPoint(GetStartPoint(ray), offset, comparisonConfig,
                    AppendKey(fullName, StringTable.StringAt859())) ?? new double[] { })
                .Concat(ProjectPoint(PointAt(ray, 0.33), offset, comparisonConfig,
                    AppendKey(fullName, StringTable.StringAt860())) ?? new double[] { })
                .Concat(ProjectPoint(PointAt(ray, 0.66), offset, comparisonConfig,
                    AppendKey(fullName, StringTable.StringAt861())) ?? new double[] { }).ToArray();
        }
    }
}
