/*
 * Geometry helpers for angles, areas, centroids, spline basis values, binomial coefficients and
 * plane bounds. Bad input is reported through Logger and answered with NaN, 0 or null rather than
 * an exception. LoopArea picks an Area overload from the runtime type, and the NodeList and
 * ConstraintGroup overloads call back into it for each member. The parametric-curve and sample-set
 * overloads get their area from CentroidAndArea, which integrates numerically with
 * GetCompositeRule. BinomialCoefficient grows the shared binomialRows cache under faceLock.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using App.Contracts3;
using Diagnostics;
using Geometry;
using Mechanics;
using Resources;

namespace App.Geometry
{
    public static partial class GeometryExtensions3
    {
        private const int MaxSampleCount = 1000;

        #region Physical Tools

        /// <summary>
        /// Returns the angle between the two lines the vectors lie on, in [0, π/2]. Taking the
        /// absolute value of the dot product folds obtuse angles back, so (1,0,0) and (-1,0,0) give
        /// 0, not π.
        /// </summary>
        public static double AcuteVectorAngle(this Vector3 first, Vector3 second)
        {
            double firstLength = Magnitude(first);
            double secondLength = Magnitude(second);

            // A vector shorter than 1e-6 has no usable direction, so the result is NaN and a
            // warning is logged.
            if (firstLength < 1e-06 || secondLength < 1e-06)
            {
                Logger.Warning(StringTable.CachedString859());

                return double.NaN;
            }

            double dot = Dot(first, second);
            double cosine = Math.Abs(dot) / (firstLength * secondLength);

            // The cosine is never negative here, but rounding can push it just above 1, where
            // Math.Acos would return NaN.
            cosine = Math.Max(-1.0, Math.Min(1.0, cosine));

            return Math.Acos(cosine);
        }

        /// <summary>
        /// Builds a triangular table of B-spline basis values for degrees 0 through degree. Row
        /// level has level+1 entries, the nonzero basis functions of that degree on the given span.
        /// The knots must allow indices span+1-degree ≥ 0 and span+degree &lt; knots.Count.
        /// Example: knots [0,0,1,1], span 1, degree 1, parameter 0.25 gives rows [1] and [0.75,
        /// 0.25].
        /// </summary>
        public static List<List<double>> BlossomTable(this IList<double> knots, int span, int degree, double parameter)
        {
            // Row 0 is the single degree-0 function, which is 1 inside the span.
            List<List<double>> table = new List<List<double>>() { new List<double> { 1.0 } };

            double[] left = new double[degree + 1];
            double[] right = new double[degree + 1];

            for (int level = 1; level <= degree; level++)
            {
                List<double> row = new List<double>();

                // left[j] and right[j] are the distances from the parameter to the j-th knot
                // before and after the span. Each row reuses the entries filled for earlier
                // levels.
                left[level] = parameter - knots[span + 1 - level];
                right[level] = knots[span + level] - parameter;

                double saved = 0.0;

                for (int index = 0; index < level; index++)
                {
                    // Each value of the previous row is split between two neighbours of the new
                    // row. Its right part goes to the current entry and its left part is carried
                    // in saved to the next entry.
                    double temp = table[level - 1][index] / (right[index + 1] + left[level - index]);

                    row.Add(saved + (right[index + 1] * temp));

                    saved = left[level - index] * temp;
                }

                row.Add(saved);

                table.Add(row);
            }

            return table;
        }

        /// <summary>
        /// Returns the unsigned angle in [0, π]. A null vector logs an error and gives 0.
        /// </summary>
        public static double VectorAngle(this Vector3 first, Vector3 second)
        {
            if (first == null || second == null)
            {
                Logger.Error(StringTable.CachedString860());

                return 0.0;
            }

            double dot = Dot(first, second);
            double lengths = Magnitude(first) * Magnitude(second);

            // When rounding makes |dot| reach the product of the lengths, acos would leave its
            // domain, so the result snaps to π for opposite vectors and 0 otherwise. Two
            // zero-length vectors give dot 0 and lengths 0, so they also return 0.
            return Math.Abs(dot) < lengths ? Math.Acos(dot / lengths) : dot < 0.0 ? Math.PI : 0.0;
        }

        /// <summary>
        /// Measures the counter-clockwise angle from first to second as seen along the plane
        /// normal, after projecting both into the plane. The result is in [0, 2π).
        /// </summary>
        public static double PlaneRelativeAngle(this Vector3 first, Vector3 second, Pose plane)
        {
            first = GeometryExtensions2.Normalize(GeometryExtensions2.ProjectVectorOntoPlane(first, plane));
            second = GeometryExtensions2.Normalize(GeometryExtensions2.ProjectVectorOntoPlane(second, plane));

            double dot = Dot(first, second);
            Vector3 normal = GeometryExtensions2.Normalize(plane.Normal);

            // Expanded 3×3 determinant of the rows first, second and normal, which equals (first ×
            // second)·normal. It is the sine term for Atan2. Example: first X, second Y, normal Z
            // gives determinant 1 and dot 0, so the angle is π/2.
            double determinant = ((first.X * second.Y * normal.Z) + (second.X * normal.Y * first.Z) + (normal.X * first.Y * second.Z))
                        - (first.Z * second.Y * normal.X) - (second.Z * normal.Y * first.X) - (normal.Z * first.Y * second.X);

            double angle = Math.Atan2(determinant, dot);

            // Atan2 returns (-π, π], so negative angles are shifted up by a full turn. Swapping
            // the X and Y inputs above gives -π/2, which becomes 3π/2.
            return angle >= 0.0 ? angle : (2.0 * Math.PI) + angle;
        }

        public static double ArcSweep(this CircularArc arc)
        {
            return arc.EndAngle - arc.StartAngle;
        }

        /// <summary>
        /// Takes the magnitude from VectorAngle and the sign from which side of the reference the
        /// cross product first × second points. Parallel vectors have a zero cross product, so they
        /// keep a positive sign.
        /// </summary>
        public static double SignedVectorAngle(this Vector3 first, Vector3 second, Vector3 reference)
        {
            double angle = VectorAngle(first, second);
            Vector3 normal = Cross(first, second);

            // A negative dot product means the rotation from first to second is clockwise about
            // the reference.
            return Dot(normal, reference) < 0.0 ? -angle : angle;
        }

        public static double SignedCurveAngle(this LineSegment first, LineSegment second, Vector3 reference)
        {
            if (first == null || second == null || reference == null)
            {
                Logger.Error(StringTable.CachedString861());

                return 0.0;
            }

            // Only the unit directions of the segments matter, so the result is the same as
            // SignedVectorAngle on those directions. A null argument logs an error and returns 0.
            Vector3 firstDirection = UnitEdgeVector(first, 1e-06);
            Vector3 secondDirection = UnitEdgeVector(second, 1e-06);

            double angle = SignedVectorAngle(firstDirection, secondDirection, reference);

            return angle;
        }

        /// <summary>
        /// Returns π minus the interior angle at corner, which is the turning angle of the path
        /// first → corner → last. Collinear points such as (-1,0,0), (0,0,0), (1,0,0) give 0, and a
        /// right-angle corner gives π/2.
        /// </summary>
        public static double CornerAngle(this Vector3D first, Vector3D corner, Vector3D last)
        {
            double firstX = first.X - corner.X;
            double firstY = first.Y - corner.Y;
            double firstZ = first.Z - corner.Z;
            double firstSquared = (firstX * firstX) + (firstY * firstY) + (firstZ * firstZ);
            double lastX = last.X - corner.X;
            double lastY = last.Y - corner.Y;
            double lastZ = last.Z - corner.Z;
            double lastSquared = (lastX * lastX) + (lastY * lastY) + (lastZ * lastZ);

            double productX = firstX * lastX;
            double productY = firstY * lastY;
            double productZ = firstZ * lastZ;

            // Cosine of the interior angle, computed from the dot product of the two arms divided
            // by the product of their lengths.
            double cosine = (productX + productY + productZ) / Math.Sqrt(Math.Abs(firstSquared * lastSquared));

            double angle = Math.Abs(Math.Acos(cosine));

            return Math.PI - angle;
        }

        /// <summary>
        /// Entry point for the area of any component. The dynamic call makes overload resolution
        /// happen at run time on the actual type, so a Polygon reaches Area(Polygon).
        /// </summary>
        public static double LoopArea(this Component component, double tolerance = 1e-06)
        {
            if (component == null)
            {
                Logger.Error(StringTable.CachedString862());

                return double.NaN;
            }

            // A type with no matching overload falls to the private Area(Component), which logs
            // the type name and returns NaN.
            return Area((dynamic)component, tolerance);
        }

        public static double Area(this CircularArc arc, double tolerance = 1e-06)
        {
            if (arc == null)
            {
                Logger.Error(StringTable.CachedString862());

                return double.NaN;
            }

            // An arc counts as a full circle only when it closes within tolerance. An open arc
            // encloses nothing, so it gets a warning and 0.
            if (IsClosed2(arc, tolerance))
            {
                return Math.PI * arc.Radius * arc.Radius;
            }

            Logger.Warning(StringTable.CachedString863());

            return 0d;
        }

        public static double Area(this Circle circle, double tolerance = 1e-06)
        {
            if (circle == null)
            {
                Logger.Error(StringTable.CachedString862());

                return double.NaN;
            }

            // The area is π times Angle squared, and tolerance is not used.
            return Math.PI * circle.Angle * circle.Angle;
        }

        public static double Area(this Ellipse2 ellipse, double tolerance = 1e-06)
        {
            if (ellipse == null)
            {
                Logger.Error(StringTable.CachedString862());

                return double.NaN;
            }

            return Math.PI * ellipse.MajorRadius * ellipse.MinorRadius;
        }

        /// <summary>
        /// A line segment never encloses area, so this overload always warns and returns 0, even
        /// for null.
        /// </summary>
        public static double Area(this LineSegment segment, double tolerance = 1e-06)
        {
            Logger.Warning(StringTable.CachedString863());

            return 0.0;
        }

        public static double Area(this ParametricCurve curve, double tolerance = 1e-06)
        {
            return CentroidAndArea(curve, tolerance).Second;
        }

        /// <summary>
        /// Area of a closed planar loop of lines and arcs. The straight chords are summed with the
        /// 3D shoelace formula around the fitted plane's origin. Each arc then adds or removes the
        /// circular segment between its chord and its curve. The result is made positive, so
        /// traversal direction does not matter.
        /// </summary>
        public static double Area(this Polygon polygon, double tolerance = 1e-06)
        {
            if (polygon == null)
            {
                Logger.Error(StringTable.CachedString862());

                return double.NaN;
            }

            List<Curve2> curves = ToVertexList(polygon);

            // A polygon made of one circle is measured directly as a circle.
            if (curves.Count == 1 && curves[0] is Circle)
            {
                return (curves[0] as Circle).Area(tolerance);
            }

            if (IsClosedLoop(polygon, tolerance) == false)
            {
                Logger.Warning(StringTable.CachedString863());

                return 0.0;
            }

            // If no plane can be fitted, the area is reported as 0.
            Pose plane = GeometryExtensions.FitPlaneDynamic(polygon, tolerance);
            if (plane == null) return 0;
            Vector3D previous = GetValue(polygon);
            double area = 0;
            // previous starts at the polygon's own value and then tracks each curve's end point,
            // so consecutive curves form the chords previous→current.
            foreach (Curve2 curve in ExpandInstrument(polygon))
            {
                if (curve is ParametricCurve)
                {
                    Logger.Error(StringTable.CachedString864());

                    return double.NaN;
                }

                Vector3D current = EndPoint(curve);

                // The scalar product of this cross product with the unit normal is twice the
                // signed area of the triangle origin, previous, current. For a unit square, the
                // four terms sum to 2, giving area 1.
                Vector3 cross = Cross(previous - plane.Location, current - plane.Location);

                area += cross * plane.Normal * 0.5;

                if (curve is CircularArc)
                {
                    CircularArc arc = curve as CircularArc;

                    double radius = arc.Radius;
                    double sweep = ArcSweep(arc);
                    // Area between an arc and its chord, r²(θ − sin θ)/2. A semicircle of radius 1
                    // has θ = π and adds π/2.
                    double segmentArea = (sweep - Math.Sin(sweep)) * radius * radius * 0.5;

                    // The segment bulges outward or inward depending on whether the arc's axis
                    // agrees with the plane normal, so it is added or subtracted.
                    if (Dot(arc.Frame.AxisZ, plane.Normal) > 0)
                        area += segmentArea;
                    else
                        area -= segmentArea;
                }

                previous = current;
            }

            return Math.Abs(area);
        }

        /// <summary>
        /// Shoelace area of a closed point contour, taken in its fitted plane. An open contour
        /// warns and returns 0.
        /// </summary>
        public static double Area(this Contour contour, double tolerance = 1e-06)
        {
            if (contour == null)
            {
                Logger.Error(StringTable.CachedString862());

                return double.NaN;
            }

            if (IsClosedLoop(contour, tolerance) == false)
            {
                Logger.Warning(StringTable.CachedString863());

                return 0.0;
            }

            List<Vector3D> points = AsPointList(contour);
            int count = points.Count;

            // Fewer than four points returns 0 without further work. A missing fitted plane also
            // gives 0.
            if (count < 4) return 0.0;

            Pose plane = GeometryExtensions.FitPlane(points, tolerance);
            if (plane == null) return 0.0;
            double sumX = 0.0;
            double sumY = 0.0;
            double sumZ = 0.0;
            for (int index = 0; index < count; index++)
            {
                // The modulo wraps the last point back to the first, closing the polygon. If the
                // contour already repeats its start point, that closing term is zero.
                int next = (index + 1) % count;
                Vector3 cross = Cross(points[index] - plane.Location, points[next] - plane.Location);
                sumX += cross.X;
                sumY += cross.Y;
                sumZ += cross.Z;
            }

            // The summed cross product is projected onto the plane normal and halved, then made
            // positive so either winding gives the same area.
            return Math.Abs(new Vector3 { X = sumX, Y = sumY, Z = sumZ } * plane.Normal * 0.5);
        }

        /// <summary>
        /// Total surface area of a mesh, computed after SplitLongEdges. Each range adds the
        /// triangle formed by its SourceIndex, TargetIndex and SourceOffset positions.
        /// </summary>
        public static double Area(this PointIndexSet mesh, double tolerance = 1e-06)
        {
            if (mesh == null)
            {
                Logger.Error(StringTable.CachedString862());

                return double.NaN;
            }

            PointIndexSet split = GeometryExtensions2.SplitLongEdges(mesh);
            double area = 0d;

            List<IndexRange> ranges = split.Ranges;
            List<Vector3D> positions = split.Positions;

            for (int index = 0; index < ranges.Count; index++)
            {
                Vector3D first = positions[ranges[index].SourceIndex];
                Vector3D second = positions[ranges[index].TargetIndex];
                Vector3D third = positions[ranges[index].SourceOffset];

                Vector3 firstEdge = new Vector3
                {
                    X = second.X - first.X,
                    Y = second.Y - first.Y,
                    Z = second.Z - first.Z
                };

                Vector3 secondEdge = new Vector3
                {
                    X = third.X - first.X,
                    Y = third.Y - first.Y,
                    Z = third.Z - first.Z
                };

                // The cross product's length is twice the triangle's area, so the sum is halved
                // once at the end. Example: (0,0,0), (1,0,0), (0,1,0) adds 1, which becomes 0.5.
                area += Magnitude(Cross(firstEdge, secondEdge));
            }

            return area / 2;

        }

        public static double Area(this NodeList nodeList, double tolerance = 1e-06)
        {
            if (nodeList == null)
            {
                Logger.Error(StringTable.CachedString862());

                return double.NaN;
            }

            // Each node is measured through LoopArea, so nodes of mixed types are each measured by
            // their own overload. One NaN makes the total NaN.
            return nodeList.Nodes.Sum(node => node.LoopArea(tolerance));
        }

        /// <summary>
        /// Outer loop area minus the areas of the child loops, so children act as holes. Null
        /// children leave the parent area unchanged.
        /// </summary>
        public static double Area(this ConstraintGroup group, double tolerance = 1e-06)
        {
            if (group == null)
            {
                Logger.Error(StringTable.CachedString862());

                return double.NaN;
            }

            double area = group.Parent.LoopArea(tolerance);

            if (group.Children != null)
            {
                area -= group.Children.Sum(child => child.LoopArea(tolerance));
            }

            return area;
        }

        /// <summary>
        /// tolerance is not used here. CentroidAndArea(SampleSet) decides the result, including NaN
        /// for unsupported sets.
        /// </summary>
        public static double Area(this SampleSet sampleSet, double tolerance = 1e-06)
        {
            return CentroidAndArea(sampleSet).Second;
        }

        /// <summary>
        /// Half the length of the cross product, which is the area of the triangle spanned by the
        /// two vectors. Example: (2,0,0) and (0,3,0) give 3.
        /// </summary>
        public static double Area(this Vector3 first, Vector3 second, double tolerance = 1e-06)
        {
            if (first == null || second == null)
            {
                Logger.Error(StringTable.CachedString862());

                return double.NaN;
            }

            double area = 0d;

            area = Magnitude(Cross(first, second)) / 2.0;

            return area;
        }

        /// <summary>
        /// Fallback for component types that have no specific Area overload. LoopArea's dynamic
        /// dispatch can reach it because it is declared in the same class.
        /// </summary>
        private static double Area(this Component component, double tolerance = 1e-06)
        {
            if (component == null)
            {
                Logger.Error(StringTable.CachedString862());

                return double.NaN;
            }

            Logger.Error(StringTable.CachedString865() + component.GetType().Name + StringTable.CachedString866());

            return double.NaN;
        }

        /// <summary>
        /// Area and centroid of a closed planar curve by Green's theorem. The curve is moved into a
        /// local frame where its plane is z = 0. Then ½∮(x dy − y dx), ½∮x² dy and −½∮y² dx are
        /// integrated numerically. Null, open or non-planar input logs an error and gives a null
        /// centroid with NaN area.
        /// </summary>
        public static PairHolder<Vector3D, double> CentroidAndArea(this ParametricCurve curve, double tolerance = 1e-06)
        {
            if (curve == null)
            {
                Logger.Error(StringTable.CachedString867());

                return new PairHolder<Vector3D, double>() { First = null, Second = double.NaN };
            }

            if (IsClosed(curve, tolerance) == false)
            {
                Logger.Error(StringTable.CachedString868());

                return new PairHolder<Vector3D, double>() { First = null, Second = double.NaN };
            }

            Pose plane = GeometryExtensions.FitPlane(curve.Points, tolerance);

            // Planarity is checked on every entry of curve.Points against the fitted plane, using
            // the same tolerance as the closure test.
            if (curve.Points.Any(point => Math.Abs(Dot(point - plane.Location, plane.Normal)) > tolerance))
            {
                Logger.Error(StringTable.CachedString869());

                return new PairHolder<Vector3D, double>() { First = null, Second = double.NaN };
            }

            // The in-plane X axis comes from crossing a world axis with the normal. The Y axis is
            // used instead when X is within tolerance of being parallel to the normal, where that
            // cross product would vanish.
            Vector3 xAxis = Vector3.UnitX;

            if (1.0 - Math.Abs(Dot(xAxis, plane.Normal)) < tolerance) xAxis = Vector3.UnitY;

            xAxis = Cross(xAxis, plane.Normal);
            Vector3 yAxis = Cross(plane.Normal, xAxis);
            // Moving the curve into this frame puts its plane at local z = 0. Only local x and y
            // then enter the integrals.
            Frame2 frame = new Frame2(plane.Location, xAxis, yAxis, plane.Normal);
            Matrix4x4 toLocal = GeometryFactory.ChangeFrameMatrix(frame, new Frame2());
            curve = GeometryExtensions2.TransformBy(curve, toLocal);

            Vector3D firstPoint = curve.Points[0];
            int index = 1;
            Vector3 step;
            do
            {
                step = curve.Points[index] - firstPoint;
                index++;
            } while (SquaredMagnitude(step) < tolerance * tolerance && index < curve.Points.Count);

            int sampleCount = 100;

            double area = 0.0;
            double momentX = 0.0;
            double momentY = 0.0;

            // Composite quadrature over the curve's parameter spans, with a sample count of 100.
            // First holds the sample parameters and Second holds their weights.
            PairHolder<List<double>, List<double>> rule = GetCompositeRule(curve.Parameters, GetSpanCount(curve), sampleCount);

            List<double> samples = rule.First;
            List<double> weights = rule.Second;

            // For each sample, entry 0 is the position and entry 1 is the first derivative. That
            // derivative supplies dx and dy per unit of parameter.
            List<List<Vector3>> derivatives = EvaluateDerivativesAtParameters(curve, 1, samples, false);

            for (int sample = 0; sample < weights.Count; sample++)
            {
                List<Vector3> values = derivatives[sample];
                Vector3 position = values[0];
                Vector3 tangent = values[1];
                double weight = weights[sample];

                // The area term is signed by traversal direction. The moments carry the same sign,
                // so dividing them by the signed area gives the right centroid either way.
                area += 0.5 * ((position.X * tangent.Y) - (position.Y * tangent.X)) * weight;
                momentX += 0.5 * (position.X * position.X * tangent.Y) * weight;
                momentY += -0.5 * (position.Y * position.Y * tangent.X) * weight;
            }

            // The local centroid, with z left at its default, is mapped back to world space with
            // the inverse of the frame change. Only the returned area is made positive.
            Vector3D centroid = GeometryExtensions2.TransformBy(new Vector3D { X = momentX / area, Y = momentY / area }, GeometryExtensions2.Inverse(toLocal));

            return new PairHolder<Vector3D, double>() { First = centroid, Second = Math.Abs(area) };
        }

        /// <summary>
        /// Area and centroid of a parametric surface by double quadrature. The area element at each
        /// (u, v) sample is the length of the cross product of the two partial derivatives.
        /// </summary>
        public static PairHolder<Vector3D, double> CentroidAndArea(this SampleSet sampleSet)
        {
            if (sampleSet == null)
            {
                Logger.Error(StringTable.CachedString870());

                return new PairHolder<Vector3D, double>() { First = null, Second = double.NaN };
            }

            // Only sets with no Segments and no Edges are handled. Any other set logs an error and
            // returns a null centroid with NaN area.
            bool isPlain = sampleSet.Segments.Count == 0 && sampleSet.Edges.Count == 0;

            if (isPlain == false)
            {
                Logger.Error(StringTable.CachedString871());

                return new PairHolder<Vector3D, double>() { First = null, Second = double.NaN };
            }

            int sampleCount = 100;

            // Separate composite rules over Ys in u and Zs in v, with a sample count of 100 each.
            // Every u sample is paired with every v sample.
            PairHolder<List<double>, List<double>> uRule = GetCompositeRule(sampleSet.Ys, sampleSet.Width, sampleCount);
            PairHolder<List<double>, List<double>> vRule = GetCompositeRule(sampleSet.Zs, sampleSet.Height, sampleCount);

            double area = 0.0;
            Vector3D centroid = new Vector3D();

            for (int u = 0; u < uRule.First.Count; u++)
            {
                for (int v = 0; v < vRule.First.Count; v++)
                {
                    List<List<Vector3>> derivatives = EvaluateSurfaceDerivatives(sampleSet, 1, uRule.First[u], vRule.First[v], false);

                    // derivatives[0][1] and derivatives[1][0] are the first partial derivatives.
                    // The length of their cross product scales parameter area to surface area.
                    Vector3 normal = Cross(derivatives[0][1], derivatives[1][0]);

                    double weight = Magnitude(normal) * uRule.Second[u] * vRule.Second[v];

                    centroid += derivatives[0][0] * weight;
                    area += weight;
                }
            }

            // The centroid is the area-weighted mean of the sampled positions.
            return new PairHolder<Vector3D, double> { First = centroid / area, Second = area };
        }

        /// <summary>
        /// Measures how consistently a mesh's faces point the same way. Each face's unit normal is
        /// weighted by its area, and the length of the sum is divided by the total area. The result
        /// is 1 when all normals agree and falls toward 0 as they cancel. Two equal triangles
        /// facing opposite ways give 0.
        /// </summary>
        public static double MeanFaceOrientation(this PointIndexSet mesh)
        {
            if (mesh == null)
            {
                Logger.Error(StringTable.CachedString872());

                return double.NaN;
            }

            if (mesh.Positions == null || mesh.Ranges == null)
            {
                Logger.Error(StringTable.CachedString873());

                return double.NaN;
            }

            Vector3 weightedNormal = new Vector3();
            double totalArea = 0;

            List<Vector3D> positions = mesh.Positions;
            List<IndexRange> ranges = mesh.Ranges;

            for (int index = 0; index < mesh.Ranges.Count; index++)
            {
                IndexRange range = ranges[index];

                Vector3D first = positions[range.SourceIndex];
                Vector3D second = positions[range.TargetIndex];
                Vector3D third = positions[range.SourceOffset];
                // A TargetOffset of -1 marks a triangle. Any other value names a fourth corner,
                // making the face a quad.
                if (range.TargetOffset == -1)
                {
                    Vector3 normal = GeometryExtensions2.Normalize(Cross(second - first, third - first));

                    Vector3 firstEdge = new Vector3
                    {
                        X = second.X - first.X,
                        Y = second.Y - first.Y,
                        Z = second.Z - first.Z
                    };

                    Vector3 secondEdge = new Vector3
                    {
                        X = third.X - first.X,
                        Y = third.Y - first.Y,
                        Z = third.Z - first.Z
                    };

                    double triangleArea = 0.5 * Magnitude(Cross(firstEdge, secondEdge));

                    weightedNormal += normal * triangleArea;

                    totalArea += triangleArea;

                    continue;
                }

                // A quad is split into the triangles (first, second, third) and (first, third,
                // fourth), fanned from first. Each part contributes its own normal and area.
                Vector3D fourth = positions[range.TargetOffset];

                Vector3 firstNormal = GeometryExtensions2.Normalize(Cross(second - first, third - first));

                Vector3 edgeToSecond = new Vector3
                {
                    X = second.X - first.X,
                    Y = second.Y - first.Y,
                    Z = second.Z - first.Z
                };

                Vector3 edgeToThird = new Vector3
                {
                    X = third.X - first.X,
                    Y = third.Y - first.Y,
                    Z = third.Z - first.Z
                };

                double firstArea = 0.5 * Magnitude(Cross(edgeToSecond, edgeToThird));

                Vector3 secondNormal = GeometryExtensions2.Normalize(Cross(third - first, fourth - first));

                Vector3 edgeToFourth = new Vector3
                {
                    X = fourth.X - first.X,
                    Y = fourth.Y - first.Y,
                    Z = fourth.Z - first.Z
                };

                double secondArea = 0.5 * Magnitude(Cross(edgeToThird, edgeToFourth));

                weightedNormal += (firstNormal * firstArea) + (secondNormal * secondArea);

                totalArea += (firstArea + secondArea);
            }

            return Magnitude(weightedNormal) / totalArea;
        }

        /// <summary>
        /// Arithmetic mean of the points. An empty sequence returns null.
        /// </summary>
        public static Vector3D PointCentroid(this IEnumerable<Vector3D> points)
        {
            // The sequence is enumerated twice, once here to count and once to sum, so a lazily
            // built sequence runs twice.
            int count = points.Count();

            if (count < 1) return null;

            Vector3D sum = new Vector3D { X = 0d, Y = 0d, Z = 0d };

            foreach (Vector3D point in points) sum += point;

            sum /= count;

            return sum;
        }

        /// <summary>
        /// Component-wise mean of the vectors. An empty list returns null.
        /// </summary>
        public static Vector3 VectorMean(this List<Vector3> vectors)
        {
            int count = vectors.Count();

            if (count < 1) return null;

            Vector3 sum = new Vector3 { X = 0d, Y = 0d, Z = 0d };

            foreach (Vector3 vector in vectors) sum += vector;

            sum /= count;

            return sum;
        }

        /// <summary>
        /// Evaluates one basis function through the recursive definition, with the parameter given
        /// in normalized [0, 1] form. Values outside [0, 1] are clamped first.
        /// </summary>
        public static double SplineBasisValue(this List<double> knots, int index, int degree, double parameter)
        {
            parameter = parameter < 0 ? 0 : parameter > 1 ? 1 : parameter;

            var start = knots[degree - 1];
            var end = knots[knots.Count - degree];

            // Maps the normalized parameter linearly onto the knots between indices degree-1 and
            // Count-degree. Example: knots [0,0,0,1,2,2,2] with degree 2 map 0.5 to 1.
            parameter = start + ((end - start) * parameter);

            return SplineBasisProbability(knots, index, degree, parameter);
        }

        /// <summary>
        /// Computes the same degree+1 nonzero basis values as the last row of BlossomTable, but
        /// overwrites one list instead of keeping every row. Entry j belongs to basis function
        /// span-degree+j. For knots [0,0,1,1], span 1, degree 1 and parameter 0.25, it returns
        /// [0.75, 0.25].
        /// </summary>
        public static List<double> BasisCoefficients(this IList<double> knots, int span, int degree, double parameter)
        {
            List<double> basis = Enumerable.Repeat(0d, degree + 1).ToList();

            basis[0] = 1d;

            double[] left = new double[degree + 1];
            double[] right = new double[degree + 1];

            for (int level = 1; level <= degree; level++)
            {
                left[level] = parameter - knots[span + 1 - level];
                right[level] = knots[span + level] - parameter;

                double saved = 0.0;

                for (int index = 0; index < level; index++)
                {
                    // basis[index] still holds the previous degree's value when it is read. It is
                    // overwritten only on the next line, so a single list is enough.
                    double temp = basis[index] / (right[index + 1] + left[level - index]);

                    basis[index] = saved + (right[index + 1] * temp);

                    saved = left[level - index] * temp;
                }

                basis[level] = saved;
            }

            return basis;
        }

        /// <summary>
        /// Recursive basis evaluation. Each degree blends two basis functions of one lower degree.
        /// At degree 0 it returns 1 when the parameter lies in the index-th knot interval and 0
        /// otherwise.
        /// </summary>
        private static double SplineBasisProbability(List<double> knots, int index, int degree, double parameter)
        {
            if (degree == 0)
            {
                var start = knots[Math.Max(Math.Min(index, knots.Count - 1), 0)];
                var end = knots[Math.Max(Math.Min(index + 1, knots.Count - 1), 0)];

                // At or past the last knot, the interval test becomes (start, end]. The end of the
                // domain then lands in the last nonempty interval instead of in none.
                if (parameter >= knots[knots.Count - 1])
                {
                    return parameter > start && parameter <= end ? 1.0 : 0.0;
                }

                return parameter >= start && parameter < end ? 1.0 : 0.0;
            }

            double value = 0;

            double leftWeight = BlendWeight(knots, index, degree, parameter);
            if (leftWeight != 0.0) value += leftWeight * SplineBasisProbability(knots, index, degree - 1, parameter);


            // Recursion into a branch is skipped when its weight is exactly zero, which avoids
            // work for functions that cannot contribute.
            double rightWeight = 1.0 - BlendWeight(knots, index + 1, degree, parameter);
            if (rightWeight != 0.0) value += rightWeight * SplineBasisProbability(knots, index + 1, degree - 1, parameter);

            return value;
        }

        /// <summary>
        /// Linear ramp (parameter − knots[index]) / (knots[index+degree] − knots[index]).
        /// Out-of-range indices are clamped to the first or last knot.
        /// </summary>
        private static double BlendWeight(List<double> knots, int index, int degree, double parameter)
        {
            var start = knots[Math.Max(Math.Min(index, knots.Count - 1), 0)];
            var end = knots[Math.Max(Math.Min(index + degree, knots.Count - 1), 0)];

            // Repeated knots make the interval zero-length, and the weight is then defined as 0
            // instead of dividing by zero.
            if (start == end) return 0;

            return (parameter - start) / (end - start);
        }

        /// <summary>
        /// Returns n choose k from a cached Pascal's triangle and extends the cache up to row n on
        /// demand. k &lt; 0 or k &gt; n gives 0. Example: row 4 is [1, 4, 6, 4, 1], so C(4,2) = 6.
        /// C(34,17) already exceeds int.MaxValue.
        /// </summary>
        public static int BinomialCoefficient(int n, int k)
        {
            if (k < 0) return 0;

            if (n < k) return 0;

            // Row building runs under faceLock, so only one caller appends rows to binomialRows at
            // a time.
            lock (faceLock)
            {
                for (int row = binomialRows.Count; row <= n; row++)
                {
                    int[] values = new int[row + 1];

                    values[0] = 1;
                    values[row] = 1;

                    // Each inner entry is the sum of the two entries above it in the previous row.
                    // The edges of the row stay 1.
                    for (int column = 1; column < row; column++)
                    {
                        values[column] = binomialRows[row - 1][column - 1] + binomialRows[row - 1][column];
                    }

                    binomialRows.Add(values);
                }
            }

            return binomialRows[n][k];
        }

        /// <summary>
        /// Axis-aligned box for an infinite plane. A null plane or null normal returns null.
        /// </summary>
        public static BoundingBox PlaneBounds(this Pose plane)
        {
            if (plane == null || plane.Normal == null) return null;

            // Along an axis that the normal points along exactly, the plane has extent 0 at its
            // location. Along the other axes it is unbounded, with ±double.MaxValue as the limit. A
            // Z-normal plane, for example, gets X and Y bounds of ±MaxValue.
            double x = plane.Normal.Y == 0 && plane.Normal.Z == 0 ? 0d : double.MaxValue;
            double y = plane.Normal.X == 0 && plane.Normal.Z == 0 ? 0d : double.MaxValue;
            double z = plane.Normal.X == 0 && plane.Normal.Y == 0 ? 0d : double.MaxValue;

            // An oblique normal such as (1,1,0) meets none of the three conditions, so all three
            // axes run from -MaxValue to MaxValue.
            return new BoundingBox
            {
                Min = new Vector3D { X = x == 0 ? plane.Location.X : -x, Y = y == 0 ? plane.Location.Y : -y, Z = z == 0 ? plane.Location.Z : -z },
                Max = new Vector3D { X = x == 0 ? plane.Location.X : x, Y = y == 0 ? plane.Location.Y : y, Z = z == 0 ? plane.Location.Z : z }
            };
        }

        #endregion
    }
}
