/*
 * Evaluates points and derived quantities on curves and surfaces. It covers slicing a curve with a
 * plane, mapping a distance or a normalized parameter to a point, sampling, sorting points by
 * plane side, measuring covered length along a slice, principal curvatures and start tangents.
 * Distance overloads divide by the curve's length to get a parameter and hand it to the matching
 * PointAtParameter overload. Dynamic dispatch picks overloads by runtime type; private Curve2
 * overloads catch unmatched types, log the type name and return null. Composite curves and
 * polylines walk their parts, subtracting each part's length until the target falls inside one.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using App.Contracts3;
using Diagnostics;
using Geometry;
using Resources;

namespace App.Geometry
{
    public static partial class GeometryExtensions3
    {
        /// <summary>
        /// Each supported curve type goes to its own intersection helper with the same pose and
        /// tolerance, and every branch returns a list.
        /// </summary>
        public static List<Vector3D> SliceWithPlane(this Curve2 curve, Pose plane, double tolerance = 1e-06)
        {
            // Order matters for pattern matching: the first case whose type fits wins. Unsupported
            // types are logged and yield an empty list.
            switch (curve)
            {
                case CircularArc arc:
                    return IntersectArcWithLine(arc, plane, tolerance);
                case Circle circle:
                    return IntersectCircleWithLine(circle, plane, tolerance);
                case Ellipse2 ellipse:
                    return IntersectEllipseWithLine(ellipse, plane, tolerance);
                case LineSegment segment:
                    return SolveSegmentLineHits(segment, plane, tolerance);
                case CompositeCurve composite:
                    return IntersectPolylineWithLine(composite, plane, tolerance);
                case Polyline polyline:
                    return IntersectPolygonWithLine(polyline, plane, tolerance);
                default:
                    return IntersectUnsupported(curve, plane, tolerance);
            }
        }
        /// <summary>
        /// Returning an empty list rather than null lets callers such as IntersectCurves pass the
        /// result straight to AddRange.
        /// </summary>
        private static List<Vector3D> IntersectUnsupported(this Curve2 curve, Pose plane, double tolerance = 1e-06)
        {
            Logger.Log(StringTable.CachedString982() + curve.GetType().Name + StringTable.Text166());
            return new List<Vector3D>();
        }
        /// <summary>
        /// Distance over arc length gives the normalized parameter, e.g. 2.5 on an arc of length 10
        /// gives 0.25; PointAtParameter clamps, so distances past either end land on that end.
        /// </summary>
        public static Vector3D PointAtDistance(this CircularArc arc, double distance)
        {
            return PointAtParameter(arc, distance / ArcLength(arc));
        }
        public static Vector3D PointAtDistance(this Circle circle, double distance)
        {
            // The angle grows in proportion to distance: a quarter of the circumference gives π/2.
            double angle = 2 * Math.PI * distance / Circumference(circle);
            // UnitX is the reference unless the axis is within 1e-6 of parallel to it, in which
            // case UnitZ is used, so the cross product below never collapses to zero.
            Vector3 reference = (1 - Math.Abs(Dot(circle.Axis, Vector3.UnitX)) > 1e-06) ? Vector3.UnitX : Vector3.UnitZ;
            // The unit vector perpendicular to the axis is scaled by circle.Angle, which sets its
            // length.
            Vector3 radial = GeometryExtensions2.Normalize(Cross(circle.Axis, reference)) * circle.Angle;
            // Nothing clamps the angle here, so a distance beyond the circumference wraps around
            // the circle.
            return GeometryFactory.PointFromVector(GeometryExtensions2.RotateAroundAxis(radial, angle, circle.Axis)) + circle.Origin;
        }
        /// <summary>
        /// Same scheme as the arc: distance over segment length, clamped in PointAtParameter.
        /// </summary>
        public static Vector3D PointAtDistance(this LineSegment segment, double distance)
        {
            return PointAtParameter(segment, distance / SegmentLength(segment));
        }
        /// <summary>
        /// The composite's total length turns the distance into a parameter; the parameter overload
        /// then finds the part that contains it.
        /// </summary>
        public static Vector3D PointAtDistance(this CompositeCurve composite, double distance)
        {
            double parameter = distance / TotalLength(composite);
            return PointAtParameter(composite, parameter);
        }
        public static Vector3D PointAtDistance(this Polyline polyline, double distance)
        {
            double parameter = distance / PathLength(polyline);
            return PointAtParameter(polyline, parameter);
        }
        /// <summary>
        /// Only distances above the curve's length are rejected here. The dynamic cast picks the
        /// PointAtDistance overload that matches the runtime type. Types without one reach the
        /// private Curve2 overload, which logs and returns null.
        /// </summary>
        public static Vector3D PointAtLength(this Curve2 curve, double distance)
        {
            if (distance > LengthDynamic(curve)) throw new ArgumentOutOfRangeException(StringTable.CachedString983());
            return PointAtDistance((dynamic)curve, distance);
        }
        private static Vector3D PointAtDistance(this Curve2 curve, double distance)
        {
            Logger.Log(StringTable.CachedString984() + curve.GetType().Name + StringTable.Text166());
            return null;
        }


        /// <summary>
        /// ReportIfNull returning true means the arc was reported as missing, and null is returned.
        /// </summary>
        public static Vector3D PointAtParameter(this CircularArc arc, double parameter)
        {
            if (arc.ReportIfNull(StringTable.Text010(), StringTable.CachedString985()))
                return null;
            // Parameters outside [0,1] are clamped, so a value of -0.2 evaluates the start and 1.5
            // evaluates the end.
            if (parameter < 0) parameter = 0;
            if (parameter > 1) parameter = 1;
            // The sweep is scaled by the parameter and offset by the start angle; sweep π, start
            // π/2 and parameter 0.5 give π.
            double angle = (ArcSweep(arc) * parameter) + arc.StartAngle;
            Vector3 axis = arc.Frame.AxisX;
            // The frame's X axis is rotated about the normal of a freshly fitted plane, scaled by
            // the radius and added to arc.Frame.Rotation.
            return arc.Frame.Rotation + (GeometryExtensions2.RotateAroundAxis(axis, angle, GeometryExtensions.FitPlaneDynamic(arc, 1e-06).Normal) * arc.Radius);
        }
        public static Vector3D PointAtParameter(this Circle circle, double parameter)
        {
            if (circle.ReportIfNull(StringTable.Text010(), StringTable.CachedString985()))
                return null;
            if (parameter < 0) parameter = 0;
            if (parameter > 1) parameter = 1;

            // The parameter becomes a distance along the circumference: 0.5 gives half of it,
            // which PointAtDistance turns into an angle of π.
            double distance = parameter * Circumference(circle);
            return PointAtDistance(circle, distance);
        }
        public static Vector3D PointAtParameter(this Ellipse2 ellipse, double parameter)
        {
            if (ellipse.ReportIfNull(StringTable.Text010(), StringTable.CachedString985()))
                return null;
            if (parameter < 0) parameter = 0;
            if (parameter > 1) parameter = 1;

            // A full turn maps to [0,1]: parameter 0.25 gives angle π/2, so the point is Center
            // plus MinorAxis times MinorRadius.
            double angle = parameter * 2 * Math.PI;
            double major = ellipse.MajorRadius * Math.Cos(angle);
            double minor = ellipse.MinorRadius * Math.Sin(angle);
            return ellipse.Center + ellipse.MajorAxis * major + ellipse.MinorAxis * minor;
        }
        public static Vector3D PointAtParameter(this LineSegment segment, double parameter)
        {
            if (segment.ReportIfNull(StringTable.Text010(), StringTable.CachedString985()))
                return null;
            if (parameter < 0) parameter = 0;
            if (parameter > 1) parameter = 1;

            // The point is found by linear interpolation between the two end points: 0.5 gives the
            // midpoint.
            Vector3 direction = segment.Second - segment.First;
            return segment.First + (direction * parameter);
        }
        /// <summary>
        /// Evaluates a rational B-spline. The value from GetSpanCount is used as the degree,
        /// Parameters as the knots, and each control point is weighted by its basis value times its
        /// weight. The parameter is not clamped here.
        /// </summary>
        public static Vector3D PointAtParameter(this ParametricCurve curve, double parameter, bool normalize = true)
        {
            if (curve.ReportIfNull(StringTable.Text010(), StringTable.CachedString985()))
                return null;
            int degree = curve.GetSpanCount();
            List<double> knots = curve.Parameters;
            // When normalize is true, the parameter is first passed through
            // CurveConversions.Interpolate with the knots and degree before the span is located.
            if (normalize) parameter = CurveConversions.Interpolate(parameter, curve.Parameters, degree);
            int span = knots.FindInterval(degree, parameter);
            List<double> basis = knots.BasisCoefficients(span, degree, parameter);
            Vector3D sum = new Vector3D();
            double weightSum = 0;
            // Basis entry i belongs to control point first + i; degree 3 and span 5 give first =
            // 3.
            int first = span - degree + 1;
            for (int i = 0; i < basis.Count; i++)
            {
                int index = first + i;
                double weight = basis[i] * curve.Weights[index];
                sum = sum + curve.Points[index] * weight;
                weightSum = weightSum + weight;
            }
            // Dividing by the total weight makes the result a weighted average of the contributing
            // control points.
            return sum / weightSum;
        }
        public static Vector3D PointAtParameter(this CompositeCurve composite, double parameter)
        {
            if (composite.ReportIfNull(StringTable.Text010(), StringTable.CachedString985()))
                return null;
            // Exact 0 and 1 return the stored end points directly and skip the length walk.
            if (parameter == 0)
                return composite.FirstAvailableValue();
            if (parameter == 1)
                return composite.EndPoint();
            // Worked case: parts of length 4 and 6 with parameter 0.7 give remaining 7. The first
            // part is too short, which leaves 3, and the second part is evaluated at 3 / 6 = 0.5.
            double remaining = parameter * TotalLength(composite);
            foreach (Curve2 part in composite.FlattenInstruments())
            {
                double length = LengthDynamic(part);
                if (length >= remaining)
                    return part.PointAtParameterDynamic(remaining / length);
                remaining = remaining - length;
            }
            // Reached when no part covers the remaining length, for example with a parameter above
            // 1.
            return null;
        }
        public static Vector3D PointAtParameter(this Polyline polyline, double parameter)
        {
            if (polyline.ReportIfNull(StringTable.Text010(), StringTable.CachedString985()))
                return null;
            if (parameter == 0)
                return polyline.FirstCashflow();
            if (parameter == 1)
                return polyline.EndPoint();
            // Same walk as the composite case, over the polyline's segments from ToPeriods.
            double remaining = parameter * PathLength(polyline);
            foreach (LineSegment segment in polyline.ToPeriods())
            {
                double length = SegmentLength(segment);
                if (length >= remaining)
                    return segment.PointAtParameter(remaining / length);
                remaining = remaining - length;
            }
            return null;
        }
        /// <summary>
        /// Evaluates a tensor-product rational surface. Width and Height act as the u and v
        /// degrees, Ys and Zs as the u and v knots, and Xs as the weights of the Points grid.
        /// </summary>
        public static Vector3D PointAtParameter(this SampleSet surface, double u, double v, bool normalize = true)
        {
            if (surface.ReportIfNull(StringTable.Text010(), StringTable.CachedString985()))
                return null;
            if (normalize)
            {
                u = CurveConversions.Interpolate(u, surface.Ys, surface.Width);
                v = CurveConversions.Interpolate(v, surface.Zs, surface.Height);
            }
            int uDegree = surface.Width;
            ReadOnlyCollection<double> uKnots = surface.Ys;
            int uSpan = uKnots.FindInterval(uDegree, u);
            List<double> uBasis = uKnots.BasisCoefficients(uSpan, uDegree, u);
            int vDegree = surface.Height;
            ReadOnlyCollection<double> vKnots = surface.Zs;
            int vSpan = vKnots.FindInterval(vDegree, v);
            List<double> vBasis = vKnots.BasisCoefficients(vSpan, vDegree, v);
            int uFirst = uSpan - uDegree + 1;
            int vFirst = vSpan - vDegree + 1;
            List<int> counts = surface.GetGridCounts();
            double weightSum = 0;
            Vector3D sum = new Vector3D();
            for (int i = 0; i < uBasis.Count; i++)
            {
                double uValue = uBasis[i];
                // Points are stored row by row with counts[1] entries per row; counts[1] = 5,
                // uFirst = 1, i = 0, j = 1 and vFirst = 2 give index 1·5 + 3 = 8.
                int rowStart = (i + uFirst) * counts[1];
                for (int j = 0; j < vBasis.Count; j++)
                {
                    int index = rowStart + j + vFirst;
                    double vValue = vBasis[j];
                    double weight = uValue * vValue * surface.Xs[index];
                    weightSum = weightSum + weight;
                    sum = sum + surface.Points[index] * weight;
                }
            }
            return sum / weightSum;
        }


        /// <summary>
        /// After the null check, the dynamic call selects the overload that matches the runtime
        /// type, including the ParametricCurve one with its default normalize flag.
        /// </summary>
        public static Vector3D PointAtParameterDynamic(this Curve2 curve, double parameter)
        {
            if (curve.ReportIfNull(StringTable.Text010(), nameof(PointAtParameterDynamic)))
                return null;
            return PointAtParameter((dynamic)curve, parameter);
        }
        private static Vector3D PointAtParameter(this Curve2 curve, double parameter)
        {
            Logger.Log(StringTable.CachedString986() + curve.GetType().Name + StringTable.Text166());
            return null;
        }
        /// <summary>
        /// Works in the X-Y plane only. It returns null when the two X values are within tolerance
        /// of each other, since no unique Y exists. Otherwise it returns Y on the line through both
        /// points at the given x. Start (0,0), end (2,4) and x = 1 give Y = 2; x outside the span
        /// extrapolates and Z stays at its default.
        /// </summary>
        public static Vector3D InterpolateAtX(this Vector3D start, Vector3D end, double x, double tolerance = 1e-09)
        {
            if (Math.Abs(end.X - start.X) < tolerance)
                return null;
            return new Vector3D() { X = x, Y = ((end.Y - start.Y) * (x - start.X) / (end.X - start.X)) + start.Y };
        }



        /// <summary>
        /// Looks for a point that InvokeIsWithinRegion accepts. It tries the centroid first. If
        /// that fails, it tries the midpoint of the farthest pair of points, skipping neighbours,
        /// whose midpoint passes the test. The candidate keeps the centroid value unless a midpoint
        /// replaces it.
        /// </summary>
        public static Vector3D FindFeasiblePoint(this Curve2 curve, bool strict = false, double tolerance = 1e-06)
        {
            Vector3D candidate = curve.CentroidDynamic(tolerance);
            if (candidate != null && InvokeIsWithinRegion(curve, new List<Vector3D>() { candidate }, strict, tolerance))
                return candidate;
            List<Vector3D> points = curve.AsPointList();
            if (points.Count < 3)
                return null;
            double best = 0;
            for (int i = 0; i < points.Count - 1; i++)
            {
                for (int j = i + 2; j < points.Count; j++)
                {
                    // The distance check comes before the costlier region test, so only pairs that
                    // would beat the current best are tested.
                    double distance = DistanceSquared(points[i], points[j]);
                    if (distance > best)
                    {
                        Vector3D middle = (points[i] + points[j]) * 0.5;
                        if (InvokeIsWithinRegion(curve, new List<Vector3D>() { middle }, strict, tolerance))
                        {
                            candidate = middle;
                            best = distance;
                        }
                    }
                }
            }
            return candidate;
        }

        /// <summary>
        /// Computes principal curvatures and directions from first and second partial derivatives.
        /// Entry [a][b] of the derivative table is taken as a derivatives in u and b in v.
        /// </summary>
        public static QuadHolder<double, double, Vector3, Vector3> ComputePrincipalCurvatures(this SampleSet surface, double u, double v)
        {
            List<List<Vector3>> derivatives = surface.EvaluateSurfaceDerivatives(2, u, v, true);
            Vector3 suu = derivatives[2][0];
            Vector3 suv = derivatives[1][1];
            Vector3 svv = derivatives[0][2];
            Vector3 su = derivatives[1][0];
            Vector3 sv = derivatives[0][1];
            Vector3 normal = GeometryExtensions2.Normalize(Cross(su, sv));
            // l, m and n are the second fundamental form coefficients, projected onto the unit
            // normal su × sv; flipping that normal flips every curvature's sign.
            double l = Dot(suu, normal);
            double m = Dot(suv, normal);
            double m2 = m;
            double n = Dot(svv, normal);
            double angle = SignedVectorAngle(su, sv, normal);
            // These entries invert the triangular map from su, sv to an orthonormal in-plane frame
            // whose first axis lies along su, using the angle between su and sv.
            double a11 = 1 / Magnitude(su);
            double a21 = 0;
            double a22 = 1 / (Math.Sin(angle) * Magnitude(sv));
            double a12 = -(Math.Cos(angle) * Magnitude(sv)) * a22 * a11;
            // W = Aᵀ·[[l,m],[m,n]]·A, the shape operator expressed in that orthonormal frame.
            double w11 = (l * a11 * a11) + (m * a21 * a11) + (m2 * a11 * a21) + (n * a21 * a21);
            double w12 = (a11 * l * a12) + (a11 * m * a22) + (a21 * m2 * a12) + (a21 * n * a22);
            double w21 = (a12 * l * a11) + (m * a21 * a12) + (m2 * a11 * a22) + (n * a21 * a22);
            double w22 = (l * a12 * a12) + (m * a22 * a12) + (m2 * a12 * a22) + (n * a22 * a22);
            double mean = (w11 + w22) * 0.5;
            // The eigenvalues of W are its mean ± √(mean² − det). A slightly negative radicand
            // from rounding gives NaN, which is reset to 0 so both curvatures equal the mean.
            double root = Math.Sqrt(((w11 + w22) * (w11 + w22) * 0.25) - ((w11 * w22) - (w12 * w21)));
            if (Double.IsNaN(root)) root = 0;
            double k1 = mean - root;
            double k2 = mean + root;
            Vector3 direction1 = new Vector3();
            Vector3 direction2 = new Vector3();
            // (k − w22, w21) solves W's second row for eigenvalue k, and (w12, k − w11) solves its
            // first row. Near-zero off-diagonals mean W is diagonal, and the axis with the smaller
            // diagonal entry pairs with k1.
            if (Math.Abs(w21) > 1e-06)
            {
                direction1.X = k1 - w22;
                direction1.Y = w21;
                direction2.X = k2 - w22;
                direction2.Y = w21;
            }
            else if (Math.Abs(w12) > 1e-06)
            {
                direction1.X = w12;
                direction1.Y = k1 - w11;
                direction2.X = w12;
                direction2.Y = k2 - w11;
            }
            else if (w11 > w22)
            {
                direction1.Y = 1;
                direction2.X = 1;
            }
            else
            {
                direction1.X = 1;
                direction2.Y = 1;
            }
            // The frame built from su and sv carries the in-plane directions back into 3D before
            // normalizing.
            Matrix4x4 transform = GeometryFactory.FrameToMatrix(GeometryFactory.PlaneFromPoints(new Vector3D(), su, sv));
            return new QuadHolder<double, double, Vector3, Vector3>() { First = k1, Second = k2, Third = GeometryExtensions2.Normalize(GeometryExtensions2.TransformBy(direction1, transform)), Fourth = GeometryExtensions2.Normalize(GeometryExtensions2.TransformBy(direction2, transform)) };
        }
        /// <summary>
        /// A null argument logs and yields NaN, so the error spreads through later arithmetic
        /// instead of throwing.
        /// </summary>
        public static double Dot(this Vector3 first, Vector3 second)
        {
            if (first == null || second == null)
            {
                Logger.Log(StringTable.CachedString987());
                return double.NaN;
            }
            return first.X * second.X + first.Y * second.Y + first.Z * second.Z;
        }
        /// <summary>
        /// Right-handed product: UnitX × UnitY = UnitZ. A null argument logs and returns null.
        /// </summary>
        public static Vector3 Cross(this Vector3 first, Vector3 second)
        {
            if (first == null || second == null)
            {
                Logger.Log(StringTable.CachedString988());
                return null;
            }
            return new Vector3() { X = first.Y * second.Z - first.Z * second.Y, Y = first.Z * second.X - first.X * second.Z, Z = first.X * second.Y - first.Y * second.X };
        }

        /// <summary>
        /// Treats both points as position vectors and returns the cross product as a Vector3.
        /// </summary>
        public static Vector3 Cross(this Vector3D first, Vector3D second)
        {
            if (first == null || second == null)
            {
                Logger.Log(StringTable.CachedString989());
                return null;
            }
            return new Vector3() { X = first.Y * second.Z - first.Z * second.Y, Y = first.Z * second.X - first.X * second.Z, Z = first.X * second.Y - first.Y * second.X };
        }
        /// <summary>
        /// Quaternion multiplication is not commutative, so first * second differs from second *
        /// first in general.
        /// </summary>
        public static Quaternion Multiply(this Quaternion first, Quaternion second)
        {
            if (first == null || second == null)
            {
                Logger.Log(StringTable.CachedString990());
                return null;
            }
            return first * second;
        }
        /// <summary>
        /// Steps from 0 while the distance stays within the length, so length 10 with step 3 gives
        /// 0, 3, 6, 9. The end is included only when the steps land on it.
        /// </summary>
        public static List<Vector3D> SampleAtStep(this Curve2 curve, double step)
        {
            if (step <= 0) throw new ArgumentException(StringTable.CachedString991());
            List<Vector3D> points = new List<Vector3D>();
            double distance = 0;
            while (distance <= curve.LengthDynamic())
            {
                points.Add(curve.PointAtLength(distance));
                distance = distance + step;
            }
            return points;
        }

        /// <summary>
        /// Returns count + 1 points: the start, count − 1 evenly spaced interior points and the end
        /// point. Length 8 with count 4 gives distances 0, 2, 4, 6 and then the end.
        /// </summary>
        public static List<Vector3D> SampleAtCount(this Curve2 curve, int count)
        {
            if (count <= 0) throw new ArgumentException(StringTable.CachedString992());
            List<Vector3D> points = new List<Vector3D>();
            double length = curve.LengthDynamic();
            double step = length / count;
            points.Add(curve.GetValue());
            for (int i = 1; i < count; i++)
            {
                points.Add(curve.PointAtLength(i * step));
            }
            points.Add(curve.EndPoint());
            return points;
        }

        /// <summary>
        /// Each point's signed distance is shifted by −normal·location and compared with the
        /// tolerance: above gives 1, below the negative tolerance gives −1, and in between gives 0.
        /// For example, 5e-7 with tolerance 1e-6 counts as 0.
        /// </summary>
        public static List<int> ClassifySides(this Pose plane, List<Vector3D> points, double tolerance = 1e-06)
        {
            List<double> distances = points.Select(point => plane.SignedDistanceTo(point)).ToList();
            int[] sides = new int[distances.Count];
            double offset = -plane.Normal.Dot(GeometryFactory.VectorFromPoint(plane.Location));
            for (int i = 0; i < distances.Count; i++)
            {
                if ((distances[i] + offset) > tolerance) sides[i] = 1;
                else if ((distances[i] + offset) < -tolerance) sides[i] = -1;
                else sides[i] = 0;
            }
            return sides.ToList();
        }
        /// <summary>
        /// Slices every curve with a plane placed at normal × position. The hits are reduced to one
        /// coordinate each and sorted, and the gaps between successive pairs are summed as covered
        /// length. The result goes to CreateWeightedSample along with the extent, position and
        /// sorted values.
        /// </summary>
        public static CurveSettings IntersectCurves(this IList<Curve2> curves, double position, double extent, Pose plane, double tolerance = 1e-06)
        {
            List<Vector3D> hits = new List<Vector3D>();
            double covered = 0;
            Pose slice = new Pose() { Location = GeometryFactory.PointFromVector(plane.Normal * position), Normal = plane.Normal };
            for (int i = 0; i < curves.Count; i++)
            {
                hits.AddRange(curves[i].SliceWithPlane(slice, tolerance));
            }
            hits.RemoveAll(hit => hit == null);
            List<double> values = new List<double>();
            for (int i = 0; i < hits.Count; i++)
            {
                // Hits are projected to one in-plane coordinate: Y when the normal lies mostly
                // along X, otherwise X.
                if (Math.Abs(plane.Normal.X) > Math.Abs(plane.Normal.Y)) values.Add(hits[i].Y);
                else values.Add(hits[i].X);
            }
            values.Sort();
            // With an odd count, exactly equal neighbours lose their second copy to try to restore
            // pairs.
            if (values.Count % 2 != 0)
            {
                for (int i = 0; i < values.Count - 1; i++)
                {
                    if (values[i] == values[i + 1]) values.RemoveAt(i + 1);
                }
            }
            // Values are paired in order: 1, 3, 5, 9 cover (3−1) + (9−5) = 6, and an unpaired last
            // value is ignored.
            for (int i = 0; i < values.Count - 1; i += 2)
            {
                covered = covered + values[i + 1] - values[i];
            }
            return GeometryFactory.CreateWeightedSample(extent, covered, position, values.ToArray());
        }


        /// <summary>
        /// Rotating the frame's Y axis about its Z axis by the start angle gives the direction at
        /// the arc's start; start angle 0 gives AxisY itself.
        /// </summary>
        public static Vector3 Tangent2(this CircularArc arc)
        {
            return GeometryExtensions2.RotateAroundAxis(arc.Frame.AxisY, arc.StartAngle, arc.Frame.AxisZ);
        }

        public static Vector3 Tangent2(this Circle circle)
        {
            Vector3 axis = circle.Axis;
            Vector3 perpendicular;
            // Both choices are orthogonal to the axis: (0, z, −y) and (y, −x, 0). Picking by the
            // larger of |x| and |z| keeps the vector nonzero for any nonzero axis.
            if (!(Math.Abs(axis.Z) < Math.Abs(axis.X)))
            {
                perpendicular = new Vector3();
                perpendicular.X = 0;
                perpendicular.Y = axis.Z;
                perpendicular.Z = -axis.Y;
            }
            else
            {
                perpendicular = new Vector3();
                perpendicular.X = axis.Y;
                perpendicular.Y = -axis.X;
                perpendicular.Z = 0;
            }
            Vector3 reference = perpendicular;
            return GeometryExtensions2.Normalize(Cross(circle.Axis, reference));
        }

        public static Vector3 Tangent2(this Ellipse2 ellipse)
        {
            // The null-conditional access returns null for a null ellipse instead of throwing.
            return ellipse?.MinorAxis;
        }
        public static Vector3 Tangent2(this LineSegment segment)
        {
            return segment.UnitEdgeVector(1e-06);
        }
        public static Vector3 Tangent2(this CompositeCurve composite)
        {
            // An empty composite yields null; otherwise the first curve's ToAmount result is
            // returned.
            return composite.Curves.Count > 0 ? composite.Curves.First().ToAmount() : null;
        }
        public static Vector3 Tangent2(this Polyline polyline)
        {
            List<Vector3D> corners = polyline.Corners;
            // A direction needs two corners, so fewer than two yields null.
            if (corners.Count < 2)
                return null;
            Vector3D first = corners[0];
            Vector3D second = corners[1];
            return GeometryExtensions2.Normalize(new Vector3() { X = second.X - first.X, Y = second.Y - first.Y, Z = second.Z - first.Z });
        }
    }
}
