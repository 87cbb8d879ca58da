/*
 * Provides geometry extension helpers: extracting mesh boundary ranges, computing ellipse foci,
 * building Gauss-Legendre quadrature rules, filtering constraint groups by direction, and hashing
 * a component's extracted values into a SHA-256 fingerprint. Several entry points cast to dynamic
 * so that the argument's runtime type picks the overload. Quadrature rules for orders 1 to 100 are
 * built once on [0,1] into shared static lists under CacheLock, then copied or rescaled for each
 * request. Fingerprinting converts an entity to a Component, takes its double values, turns them
 * into bytes and hashes them with one lazily created static SHA256 instance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using Diagnostics;
using Geometry;
using App.Contracts3;
using Resources;

namespace App.Geometry
{
    public static partial class GeometryExtensions3
    {
        public static List<Curve2> AsLinkList(this Element2 element)
        {
            // The dynamic cast makes the runtime type of element choose the AsLinkListByType
            // overload, so callers get back a list built for the concrete element type.
            return AsLinkListByType((dynamic)element);
        }

        /// <summary>
        /// This is the overload that binds when the runtime type is just Element2: it logs an error
        /// naming that type and returns null instead of a list.
        /// </summary>
        private static List<Curve2> AsLinkListByType(this Element2 element)
        {
            Logger.LogError(StringTable.CachedString904() + element.GetType().Name + StringTable.Text166());
            return null;
        }

        public static PointIndexSet ExtractPartition(this MeshData mesh)
        {
            List<IndexRange> boundary = new List<IndexRange>();
            for (int index = 0; index < mesh.Faces.Count; index++)
            {
                IndexPair pair = mesh.Faces[index];
                // The XOR is true when exactly one of StartIndex and EndIndex is -1. Segments is
                // read at the same index as Faces, so the two lists must stay parallel.
                if (pair.EndIndex == -1 ^ pair.StartIndex == -1)
                {
                    boundary.Add(mesh.Segments[index]);
                }
            }
            // Positions is a new list copied from the vertices, so changing it does not change the
            // mesh.
            return new PointIndexSet { Positions = mesh.Vertices.ToList(), Ranges = boundary };
        }

        public static List<int> GetNodeIndices(this IndexRange range)
        {
            if (range == null)
                return new List<int>();

            // The result always holds these three indices and gets a fourth only when TargetOffset
            // is not -1, so its length is 3 or 4.
            var indices = new List<int> { range.SourceIndex, range.TargetIndex, range.SourceOffset };
            if (range.TargetOffset != -1) 
                indices.Add(range.TargetOffset);

            return indices;
        }

        public static List<ConstraintGroup> FilterPoints(this List<ConstraintGroup> groups, Vector3 direction, bool includeOpposite = false, double tolerance = 1E-06)
        {
            var result = new List<ConstraintGroup>();
            foreach (ConstraintGroup group in groups)
            {
                // A group is kept when the comparison gives 1, and also when it gives -1 if
                // includeOpposite is set. Any other result drops the group.
                int comparison = CompareDirection(direction, GetOutlineCentroid(group), tolerance);
                if (comparison == 1) 
                    result.Add(group);
                else if (includeOpposite && comparison == -1) 
                    result.Add(group);
            }
            return result;
        }

        public static PairHolder<Vector3D, Vector3D> ComputeFocalPoints(this Ellipse2 ellipse)
        {
            if (ReportIfNull(ellipse, StringTable.Text010(), StringTable.CachedString905()))
                return null;
            
            double major, minor;
            Vector3 axis;
            // The larger radius is used as the semi-major axis together with its own axis. With
            // equal radii the else branch runs, the focal distance is 0 and both foci fall on the
            // center.
            if (ellipse.MajorRadius > ellipse.MinorRadius) {
                major = ellipse.MajorRadius;
                minor = ellipse.MinorRadius;
                axis = ellipse.MajorAxis;
            }
            else {
                major = ellipse.MinorRadius;
                minor = ellipse.MajorRadius;
                axis = ellipse.MinorAxis;
            }
            
            // The focal distance is c = sqrt(a² − b²); for a = 5 and b = 3 this gives c = 4. The
            // foci lie at center ± axis·c.
            double focalDistance = Math.Sqrt(major * major - minor * minor);
            axis *= focalDistance;
            
            return new PairHolder<Vector3D, Vector3D>
            {
                First = ellipse.Center + axis,
                Second = ellipse.Center - axis
            };
        }

        public static PairHolder<List<double>, List<double>> GetCompositeRule(this IList<double> knots, int degree, int order)
        {
            // One rule of the given order is built for each consecutive pair of values in spans,
            // and the results are concatenated. For spans [0, 0.5, 1] and order 2 that gives 4
            // points and 4 weights.
            var spans = DistinctConsecutive(knots, degree);
            var points = new List<double>(); 
            var weights = new List<double>();
            double start = knots[degree - 1];
            double end = knots[knots.Count - degree]; 
            double inverseSpan = 1d / (end - start);

            for (int index = 0; index < spans.Count - 1; index++)
            {
                var rule = GeometryExtensions3.GetQuadratureRule(order, spans[index], spans[index + 1]);
                points.AddRange(rule.First);
                weights.AddRange(rule.Second);
            }
            
            return new PairHolder<List<double>, List<double>>
            {
                First = points,
                Second = weights
            };
        }

        public static PairHolder<List<double>, List<double>> GetQuadratureRule(int order, double lower = -1.0, double upper = 1.0, double scale = 1.0)
        {
            // When order is below 1, a holder from the default constructor is returned; this
            // method assigns no lists to it.
            if (order < 1)
                return new PairHolder<List<double>, List<double>>();

            // Orders up to 100 use the cache built on [0,1]. Larger orders are computed directly
            // on [lower, upper].
            if (order <= 100)
                return GeometryExtensions3.GetCachedRule(lower, upper, order, scale);

            return GeometryExtensions3.ComputeLegendreRule(lower, upper, order, scale);
        }

        private static PairHolder<List<double>, List<double>> GetCachedRule(double lower, double upper, int order, double scale)
        {
            // Only the one-time build of the cache happens inside the lock. Later reads use the
            // lists, which are not changed again after the build.
            lock (GeometryExtensions3.CacheLock)
            {
                if (GeometryExtensions3.CachedNodes == null)
                {
                    GeometryExtensions3.CachedNodes = new List<List<double>>();
                    GeometryExtensions3.CachedWeights = new List<List<double>>();
                    for (int count = 1; count <= 100; count++)
                    {
                        // Each cached rule is made on [0,1] with scale 1, and its order is its
                        // index plus one.
                        var rule = GeometryExtensions3.ComputeLegendreRule(0.0, 1.0, count, 1.0);
                        GeometryExtensions3.CachedNodes.Add(rule.First);
                        GeometryExtensions3.CachedWeights.Add(rule.Second);
                    }
                }
            }
            
            // On the unit interval copies of the cached lists are returned, so a caller that
            // edits them leaves the cache intact; the weights are multiplied by scale.
            if (lower == 0d && upper == 1d)
                return new PairHolder<List<double>, List<double>>
                {
                    First = new List<double>(GeometryExtensions3.CachedNodes[order - 1]),
                    Second = GeometryExtensions3.CachedWeights[order - 1].Select(w => w * scale).ToList()
                };
            
            // Rescaling builds new lists from the cached ones, so the cache is never written to
            // here.
            return GeometryExtensions3.ScaleRule(lower, upper,
                GeometryExtensions3.CachedNodes[order - 1],
                GeometryExtensions3.CachedWeights[order - 1], scale);
        }

        private static PairHolder<List<double>, List<double>> ScaleRule(double lower, double upper, List<double> nodes, List<double> weights, double scale)
        {
            var scaledNodes = new List<double>();
            var scaledWeights = new List<double>();
            double length = upper - lower;
            for (int index = 0; index < nodes.Count; index++)
            {
                // Maps each node t from [0,1] to lower + t·length. For [2,4], node 0.5 becomes 3,
                // and its weight is multiplied by 2·scale.
                scaledNodes.Add(lower + nodes[index] * length);
                scaledWeights.Add(weights[index] * length * scale);
            }
            
            return new PairHolder<List<double>, List<double>>
            {
                First = scaledNodes,
                Second = scaledWeights
            };
        }

        private static PairHolder<List<double>, List<double>> ComputeLegendreRule(double lower, double upper, int order, double scale)
        {
            // The Legendre roots are symmetric about zero, so only (order+1)/2 roots are solved
            // for and each is mirrored. For odd orders the middle root, which is 0, is written
            // twice with the same value.
            int half = (order + 1) / 2;
            double midpoint = (upper + lower) / 2.0;
            double halfLength = (upper - lower) / 2.0;
            double[] nodes = new double[order];
            double[] weights = new double[order];
            double epsilon = 1E-15;
            
            for (int root = 0; root < half; root++)
            {
                // Newton's method starts from cos(π(i+0.75)/(order+0.5)), a start value close to
                // the i-th root counted from the largest down.
                double x = Math.Cos(Math.PI * (root + 1.0 - 0.25) / (order + 0.5));
                double previousX, derivative;
                do
                {
                    double p1 = 1.0;
                    double p2 = 0.0;
                    // The three-term recurrence takes p1 up to P_order(x) and leaves p2 holding
                    // P_order−1(x).
                    for (int degree = 0; degree < order; degree++)
                    {
                        double p3 = p2;
                        p2 = p1;
                        p1 = ((2 * (degree + 1) - 1) * x * p2 - degree * p3) / (degree + 1.0);
                    }
                    
                    // P′_n(x) = n(x·P_n − P_n−1)/(x² − 1). The Newton step repeats until x moves
                    // by no more than 1e-15.
                    derivative = order * (x * p1 - p2) / (x * x - 1.0);
                    previousX = x;
                    x = previousX - p1 / derivative;
                } while (Math.Abs(x - previousX) > epsilon);
                
                // Since x goes down from near 1, nodes[root] takes the lower mirror image, which
                // leaves the node array in ascending order.
                nodes[root] = midpoint - halfLength * x;
                nodes[order - 1 - root] = midpoint + halfLength * x;
                // The weight is 2·halfLength/((1 − x²)·P′²)·scale. Order 1 traced: x = 0, P′ = 1,
                // and on [0,1] this gives node 0.5 with weight 1.
                weights[root] = 2.0 * halfLength / ((1.0 - x * x) * derivative * derivative) * scale;
                weights[order - 1 - root] = weights[root];
            }
            
            return new PairHolder<List<double>, List<double>>
            {
                First = nodes.ToList(),
                Second = weights.ToList()
            };
        }

        /// <summary>
        /// Each overload returns its argument unchanged, typed as the return type shown, so a
        /// dynamic call can reach the concrete type and get the same instance back.
        /// </summary>
        public static Vector3D ResolveLinkByType(this Vector3D point) => point;
        
        public static Curve2 ResolveLinkByType(this LineSegment segment) => segment;
        
        public static Curve2 ResolveLinkByType(this CircularArc arc) => arc;
        
        public static Curve2 ResolveLinkByType(this Circle circle) => circle;
        
        public static Curve2 ResolveLinkByType(this Ellipse2 ellipse) => ellipse;

        public static Curve2 ResolveLinkByType(this ParametricCurve curve) => curve;
        
        public static Curve2 ResolveLinkByType(this Polyline polyline) => polyline;
        
        public static Curve2 ResolveLinkByType(this CompositeCurve curve) => curve;

        public static Curve2 ResolveLink(this Curve2 curve)
        {
            // The dynamic cast lets the runtime type of curve choose one of the identity overloads
            // above.
            return ResolveLinkByType((dynamic)curve);
        }

        public static string ComputeFingerprint(this IEntity entity, QueryConfig config = null)
        {
            // The entity is first converted to a Component by Cloner, so entities and components
            // go through the same hashing path.
            Component component = Cloner.ToComponent(entity);
            return GeometryExtensions3.ComputeFingerprint(component, config);
        }

        public static string ComputeFingerprint(this Component component, QueryConfig config = null)
        {
            return GeometryExtensions3.ComputeFingerprint(component, config, null);
        }

        public static string ComputeFingerprint(this Component component, QueryConfig config, string typeName)
        {
            if (component == null)
                return null;

            // The values come from the ExtractValues overload that takes a type name; when
            // typeName is null it uses the component's full runtime type name.
            double[] values = GeometryExtensions3.ExtractValues(component, config, typeName);
            if (values == null)
                return null;

            // Each double becomes 8 bytes in BitConverter's byte order, so a given input only
            // gives the same hash on machines with the same endianness.
            byte[] bytes = values.ToByteArray();

            // A single SHA256 instance is created on first use and kept in a static field for
            // later calls.
            if (GeometryExtensions3.Hasher == null)
                GeometryExtensions3.Hasher = SHA256.Create();

            var hash = GeometryExtensions3.Hasher.ComputeHash(bytes);
            var builder = new StringBuilder();
            // SHA-256 gives 32 bytes, and each is formatted with the same format string and
            // appended in order.
            foreach (byte value in hash)
                builder.Append(value.ToString(StringTable.Text366()));

            return builder.ToString();
        }

        private static byte[] ToByteArray(this double[] values)
        {
            if (values == null)
                return null;

            return values.SelectMany(value => BitConverter.GetBytes(value)).ToArray();
        }

        public static LineSegment FindMatchingPoint(this Polyline polyline, Vector3D point)
        {
            List<LineSegment> segments = ToPeriods(polyline);
            var match = new LineSegment();
            foreach (LineSegment segment in segments)
            {
                // No early exit: when the point lies on several segments within 1e-06, the last
                // one wins. When none match, a default-constructed LineSegment is returned, not
                // null.
                if (LiesOn(segment, point, 1e-06))
                    match = segment;
            }
            return match;
        }

        public static double[] ExtractValues(this Component component, QueryConfig config = null)
        {
            // This overload passes a null type name and starts TraceUnsupported at 0.
            return TraceUnsupported((dynamic)component, 0, config, null);
        }

        public static double[] ExtractValues(this Component component, QueryConfig config, string typeName = null)
        {
            // A null component gives an empty array, not null.
            if (component == null)
                return new double[0];

            typeName = typeName ?? component.GetType().FullName;
            return TraceUnsupported((dynamic)component, 0, config, typeName);
        }
    }
}
