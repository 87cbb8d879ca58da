using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using App.Strings;
using AssemblyHooks;
using Core;
using Geometry;

namespace CurveGeometry
{
    public static partial class GeometryExtensions
    {
        /// <summary>
        /// Returns a list of points where the curve is tangent to a given normal direction
        /// </summary>
        /// <param name="curve">The curve to compute tangents from.</param>
        /// <param name="normal">The normal to find tangents with</param>
        /// <param name="minFactor">The tolerance to use when comparing points against the normal</param>
        /// <returns name="tangentPoints">A list of points on the given curve where it is tangent to a given normal</returns>
        public static List<Point2> Discretize(this CompositePath curve, Line2 normal, double minFactor = 1e-6)
        {
            return curve.Curves.SelectMany(b => b.Discretize(normal, minFactor)).ToList();
        }

        /// <summary>
        /// Walks consecutive points of the polyline and records where it passes from one side of
        /// the line to the other, using the -1/0/1 side codes from ClassifySides.
        /// </summary>
        public static List<Point2> Discretize(this Barrier curve, Line2 normal, double minFactor = 1e-6)
        {
            List<Point2> tangentPoints = new List<Point2>();

            List<int> relativityList = normal.ClassifySides(curve.Points, minFactor);

            int lastPos = relativityList[0];

            // On a closed curve whose last side code is 0, the last point is left out of the walk
            // so that a point lying on the line is not reported twice. Every other curve walks all
            // the points.
            int cnt = (curve.IsClosed(minFactor) == false || relativityList[relativityList.Count - 1] != 0) ? relativityList.Count : relativityList.Count - 1;

            for (int i = 1; i < cnt; i++)
            {
                if (relativityList[i] != lastPos)
                {
                    // The previous point lies strictly on one side and the current point has a
                    // different code, so the segment between them meets the line. The intersection
                    // of that segment with the line is the crossing point.
                    if (lastPos != 0)
                    {
                        LineSegment newLine = new LineSegment { Start = curve.Points[i - 1], End = curve.Points[i] };
                        Point2 tangentPoint = newLine.IntersectWith(normal, false, minFactor);
                        // A null intersection adds nothing, so the result can hold fewer points
                        // than there are side changes.
                        if (tangentPoint != null) tangentPoints.Add(tangentPoint);
                    }
                    else
                    {
                        // The previous point lies on the line itself, so that point is taken as
                        // the crossing, unless it was already the last crossing found, and no
                        // intersection is computed.
                        Vector3 gap = tangentPoints.Count == 0 ? null : tangentPoints[tangentPoints.Count - 1] - curve.Points[i - 1];
                        if (gap == null || gap * gap > minFactor * minFactor) tangentPoints.Add(curve.Points[i - 1]);
                    }

                    lastPos = relativityList[i];
                }
            }

            // If the curve ends on the line after being off it, and the count is odd, the end
            // point is added. This keeps the crossings in enter/exit pairs.
            if (relativityList[relativityList.Count - 1] == 0 && lastPos != relativityList[relativityList.Count - 1] && tangentPoints.Count % 2 == 1)
            {
                tangentPoints.Add(curve.EndPoint());
            }

            return tangentPoints;
        }

        public static List<Point2> DiscretizeCurve(this Curve2 curve, Line2 normal, double minFactor = 1e-6)
        {
            // The dynamic call picks the Discretize overload that matches the curve's runtime
            // type. Any type without its own overload falls through to the private Curve2 overload
            // below, which logs and returns null.
            return Discretize((dynamic)curve, normal, minFactor);
        }

        /// <summary>
        /// This is the fallback for unsupported curve types. Callers must expect null from it, not
        /// an exception.
        /// </summary>
        private static List<Point2> Discretize(this Curve2 curve, Line2 normal, double minFactor = 1e-6)
        {
            Logger.Log(StringTable.GetString998() + curve.GetType().Name + StringTable.Text168());
            return null;
        }


        /// <summary>
        /// Computes the point at the given distance from the beginning of the curve.
        /// <para/>Computes the normalized parameter for the given distance, then calls
        /// the normalized parameter version of method.
        /// </summary>
        /// <param name="curve">The target curve.</param>
        /// <param name="distance">The distance from the curve's origin to evaluate. This value should
        /// range between 0.0 and the curve's total length.</param>
        /// <returns>The point on the curve at the given distance from the origin.</returns>
        public static Point2 PointAtLength(this Arc curve, double distance)
        {
            return curve.PointAtParameter(distance / curve.Length());
        }

        /// <summary>
        /// Computes the point at the given distance from the beginning of the curve.
        /// </summary>
        /// <param name="curve">The target curve.</param>
        /// <param name="distance">The distance from the curve's origin to evaluate. This value should
        /// range between 0.0 and the curve's total length.</param>
        /// <returns>The point on the curve at the given distance from the origin.</returns>
        public static Point2 PointAtLength(this Circle3D curve, double distance)
        {
            // The angle is the share of the full turn that the distance covers. For example, a
            // distance of a quarter of the circumference gives an angle of PI/2.
            double angle = 2 * Math.PI * distance / curve.Length();
            // The reference axis must not be parallel to the normal, or the cross product below
            // would be zero. When the normal is within 1e-6 of the X axis, the Z axis is used
            // instead.
            Vector3 axis = (1 - Math.Abs(curve.Normal.Dot(Vector3.UnitX)) > 1e-6d) ? Vector3.UnitX : Vector3.UnitZ;
            // This is the zero-angle direction in the circle's plane, scaled to the radius. The
            // result point is measured from this direction.
            Vector3 workAxis = (curve.Normal.Cross(axis)).Normalized() * curve.Radius;
            return ((workAxis.RotateAbout(angle, curve.Normal)).ToPoint() + curve.Center);
        }

        /// <summary>
        /// Computes the point at the given distance from the beginning of the curve.
        /// <para/>Computes the normalized parameter for the given distance, then calls
        /// the normalized parameter version of method.
        /// </summary>
        /// <param name="curve">The target curve.</param>
        /// <param name="distance">The distance from the curve's origin to evaluate. This value should
        /// range between 0.0 and the curve's total length.</param>
        /// <returns>The point on the curve at the given distance from the origin.</returns>
        public static Point2 PointAtLength(this LineSegment curve, double distance)
        {
            return curve.PointAtParameter(distance / curve.Length());
        }

        /// <summary>
        /// Computes the point at the given distance from the beginning of the curve.
        /// <para/>Computes the normalized parameter for the given distance, then calls
        /// the normalized parameter version of method.
        /// </summary>
        /// <param name="curve">The target curve.</param>
        /// <param name="distance">The distance from the curve's origin to evaluate. This value should
        /// range between 0.0 and the curve's total length.</param>
        /// <returns>The point on the curve at the given distance from the origin.</returns>
        public static Point2 PointAtLength(this CompositePath curve, double distance)
        {
            double factor = distance / curve.Length();
            return curve.PointAtParameter(factor);
        }

        /// <summary>
        /// Computes the point at the given distance from the beginning of the curve.
        /// <para/>Computes the normalized parameter for the given distance, then calls
        /// the normalized parameter version of method.
        /// </summary>
        /// <param name="curve">The target curve.</param>
        /// <param name="distance">The distance from the curve's origin to evaluate. This value should
        /// range between 0.0 and the curve's total length.</param>
        /// <returns>The point on the curve at the given distance from the origin.</returns>
        public static Point2 PointAtLength(this Barrier curve, double distance)
        {
            double factor = distance / curve.Length();
            return curve.PointAtParameter(factor);
        }

        /// <summary>
        /// Computes the point at the given distance along the curve.
        /// <para/>Dispatches to the overload matching the runtime type of the curve.
        /// </summary>
        /// <param name="curve">The target curve.</param>
        /// <param name="xValue">The distance along the curve to evaluate. This value should
        /// not exceed the curve's total length.</param>
        /// <returns>The point on the curve at the given distance.</returns>
        public static Point2 PointAtArcLength(this Curve2 curve, double xValue)
        {
            // Only the upper bound is checked here, so negative values reach the overloads, whose
            // PointAtParameter versions clamp them.
            if (xValue > curve.TotalLength()) throw new ArgumentOutOfRangeException(StringTable.GetString999());
            // The dynamic call dispatches by runtime type. Types without their own overload reach
            // the logging fallback and return null.
            return PointAtLength((dynamic)curve, xValue);
        }

        private static Point2 PointAtLength(this Curve2 curve, double distance)
        {
            Logger.Log(StringTable.GetString1000() + curve.GetType().Name + StringTable.Text168());
            return null;
        }

        /// <summary>
        /// Computes the point at the given normalized parameter along the curve.
        /// <para/>Subclasses should calls this method whenever the normalized
        /// parameter of a given point or distance is needed.
        /// </summary>
        /// <param name="curve">The target curve.</param>
        /// <param name="factor">The normalized parameter along curve to evaluate. This
        /// value should range between 0.0 and 1.0.</param>
        /// <returns>The point on the curve at the given normalized parameter.</returns>
        public static Point2 PointAtParameter(this Arc curve, double factor)
        {
            if (curve.IsInvalid(StringTable.Text9(), StringTable.GetString1001()) == true) return null;
            // The factor is clamped to 0..1, so a point past either end is returned as that end
            // point rather than being extrapolated.
            if (factor < 0) factor = 0;
            if (factor > 1) factor = 1;
            // The factor scales the sweep from the start angle. For example, 0.5 gives the middle
            // of the arc.
            double curveParam = curve.SweepAngle() * factor + curve.StartAngle;
            Vector3 cPlaneNormal = curve.Frame.XAxis;
            return (curve.Frame.Origin + cPlaneNormal.RotateAbout(curveParam, LineFitter.FitAxis(curve, 1e-6).Direction) * curve.Radius);
        }

        public static Point2 PointAtParameter(this Circle3D curve, double factor)
        {
            if (curve.IsInvalid(StringTable.Text9(), StringTable.GetString1001()) == true) return null;
            if (factor < 0) factor = 0;
            if (factor > 1) factor = 1;

            // The clamped factor is turned back into a length, so a factor of 1 gives a full turn.
            return curve.PointAtLength(factor * curve.Length());
        }

        public static Point2 PointAtParameter(this Ellipse3D curve, double factor)
        {
            if (curve.IsInvalid(StringTable.Text9(), StringTable.GetString1001()) == true) return null;
            if (factor < 0) factor = 0;
            if (factor > 1) factor = 1;

            // The factor is treated as a share of the parametric angle, not of arc length. For
            // example, 0.25 gives angle PI/2, which is Center + MinorAxis * MinorRadius.
            double angle = factor * 2 * Math.PI;
            double xTerm = curve.MajorRadius * Math.Cos(angle);
            double yTerm = curve.MinorRadius * Math.Sin(angle);
            return (curve.Center + curve.MajorAxis * xTerm + curve.MinorAxis * yTerm);
        }

        public static Point2 PointAtParameter(this LineSegment curve, double factor)
        {
            if (curve.IsInvalid(StringTable.Text9(), StringTable.GetString1001()) == true) return null;

            if (factor < 0) factor = 0;
            if (factor > 1) factor = 1;
            Vector3 lineVector = curve.End - curve.Start;
            return (curve.Start + lineVector * factor);
        }

        public static Point2 EvaluateNurbsCurve(this Contour curve, double factor, bool eqpf = true)
        {
            if (curve.IsInvalid(StringTable.Text9(), StringTable.GetString1001()) == true) return null;
            int degree = curve.Degree();
            List<double> knots = curve.Knots;

            // The parameter is remapped through the knots before the span lookup only when eqpf is
            // set. Otherwise the factor is used as a raw knot value.
            if (eqpf)
                factor = NurbsHelper.EqualizeParameter(factor, curve.Knots, degree);

            int spanIndex = knots.FindSpan(degree, factor);
            List<double> Basis = knots.BasisFunctions(spanIndex, degree, factor);

            Point2 weightedPoint = new Point2();
            double totalAmt = 0;
            // The basis functions cover the degree+1 control points that end at the span, so the
            // index into the control points and weights starts here.
            int basisStartInd = spanIndex - degree + 1;
            for (int i = 0; i < Basis.Count; i++)
            {
                int ind = basisStartInd + i;
                double factorAmt = Basis[i] * curve.Weights[ind];

                weightedPoint += curve.ControlPoints[ind] * factorAmt;
                totalAmt += factorAmt;
            }

            // Each control point is weighted and the sum is divided by the total weight, which
            // gives the rational curve point. With all weights equal to 1, this is a plain
            // B-spline point.
            return weightedPoint / totalAmt;
        }

        public static Point2 PointAtParameter(this CompositePath curve, double factor)
        {

            if (curve.IsInvalid(StringTable.Text9(), StringTable.GetString1001()) == true) return null;

            // Exact ends return the stored end points directly, so walking the segments cannot add
            // rounding.
            if (factor == 0) return curve.FirstPoint();
            if (factor == 1) return curve.LastPoint();

            // This turns the factor into a distance along the path. For example, factor 0.5 on
            // length 10 gives 5. With segments of length 3 and 4, the walk leaves 2 for the second
            // segment and evaluates it at 0.5.
            double tDist = factor * curve.Length();

            foreach (Curve2 c in curve.GetSegments())
            {
                double cLen = c.TotalLength();
                if (cLen >= tDist)
                {
                    // The segment is evaluated through the dynamic dispatcher, so each segment
                    // type uses its own parameterization.
                    return c.PointAtParameterDynamic(tDist / cLen);
                }

                tDist -= cLen;
            }

            // This is reached only when the target distance is larger than the summed segment
            // lengths.
            return null;
        }

        public static Point2 PointAtParameter(this Barrier curve, double factor)
        {
            if (curve.IsInvalid(StringTable.Text9(), StringTable.GetString1001()) == true) return null;

            // Exact ends are returned as stored points, in the same way as the composite path.
            if (factor == 0) return curve.FirstPoint();
            if (factor == 1) return curve.LastPoint();

            double tDist = factor * curve.Length();

            foreach (LineSegment c in curve.GetSegments())
            {
                double cLen = c.Length();
                if (cLen >= tDist)
                {
                    return c.PointAtParameter(tDist / cLen);
                }

                tDist -= cLen;
            }

            return null;
        }

        /// <summary>
        /// Computes the point at the given normalized parameters on the surface.
        /// </summary>
        /// <param name="surface">The target surface.</param>
        /// <param name="u">The normalized parameter in the U direction to evaluate.</param>
        /// <param name="v">The normalized parameter in the V direction to evaluate.</param>
        /// <returns>The point on the surface at the given parameters.</returns>
        public static Point2 EvaluateNurbsSurface(this NurbsSurface surface, double u, double v, bool eqpf = true)
        {
            if (surface.IsInvalid(StringTable.Text9(), StringTable.GetString1001()) == true) return null;
            // When eqpf is set, both parameters are remapped independently before their span
            // lookups.
            if (eqpf)
            {
                u = NurbsHelper.EqualizeParameter(u, surface.KnotsU, surface.DegreeU);
                v = NurbsHelper.EqualizeParameter(v, surface.KnotsV, surface.DegreeV);
            }
            int degreeU = surface.DegreeU;
            ReadOnlyCollection<double> knotsU = surface.KnotsU;

            int spanIndexU = knotsU.FindSpan(degreeU, u);
            List<double> BasisU = knotsU.BasisFunctions(spanIndexU, degreeU, u);

            int degreeV = surface.DegreeV;
            ReadOnlyCollection<double> knotsV = surface.KnotsV;

            int spanIndexV = knotsV.FindSpan(degreeV, v);
            List<double> BasisV = knotsV.BasisFunctions(spanIndexV, degreeV, v);

            // These are the first control-point rows and columns touched by the nonzero basis
            // functions in each direction.
            int UStartIndex = spanIndexU - degreeU + 1;
            int VStartIndex = spanIndexV - degreeV + 1;

            List<int> workingPointBound = surface.ControlGridSize();


            double totalAmt = 0;
            Point2 weightedPoint = new Point2();

            for (int i = 0; i < BasisU.Count; i++)
            {
                double UFactorAmt = BasisU[i];
                // The control points are stored row by row along U, and each row holds
                // workingPointBound[1] points along V.
                int stIndex = (i + UStartIndex) * workingPointBound[1];

                for (int j = 0; j < BasisV.Count; j++)
                {
                    int index = stIndex + j + VStartIndex;
                    double VFactorAmt = BasisV[j];
                    double factorAmt = UFactorAmt * VFactorAmt * surface.Weights[index];

                    totalAmt += factorAmt;
                    weightedPoint += surface.ControlPoints[index] * factorAmt;
                }
            }

            // The sum is divided by the summed weights, as for the curve, which gives the rational
            // surface point.
            return weightedPoint / totalAmt;
        }

        public static Point2 PointAtParameterDynamic(this Curve2 curve, double factor)
        {
            if (curve.IsInvalid(StringTable.Text9(), "PointAtParameterDynamic") == true) return null;

            // The dynamic call dispatches on the runtime type, and unsupported types log and
            // return null.
            return PointAtParameter((dynamic)curve, factor);
        }

        private static Point2 PointAtParameter(this Curve2 curve, double factor)
        {
            Logger.Log(StringTable.GetString1002() + curve.GetType().Name + StringTable.Text168());
            return null;
        }

        /// <summary>
        /// Interpolates to find a third point between two points when the change in one value is known
        /// </summary>
        /// <param name="first">The first Point</param>
        /// <param name="second">The second Point</param>
        /// <param name="knownAxis">The x value of the desired third point</param>
        /// <param name="tol">The tolerance for when to not allow things to divide by zero - no solution is returned in this case</param>
        /// <returns>The third point that has the interpolated value</returns>
        public static Point2 InterpolateByX(this Point2 first, Point2 second, double knownAxis, double tol = 1e-9)
        {
            // When the two X values are closer than tol, the slope is undefined, so no point is
            // returned.
            if (Math.Abs(second.X - first.X) < tol) return null;

            Point2 outputPoint = new Point2();
            outputPoint.X = knownAxis;
            // This is linear interpolation on X. For example, with (0,0), (2,4) and X = 1, it
            // gives Y = 2.
            outputPoint.Y = (second.Y - first.Y) * (knownAxis - first.X) / (second.X - first.X) + first.Y;

            return outputPoint;
        }

        /// <summary>
        /// Computes a point that is guaranteed to be in the loop. Uses and interior point, then tries more complicated methods
        /// </summary>
        /// <param name="loop">The Loop containing the points</param>
        /// <param name="retNullFail">Will return null on failure instead of doing extra work.</param>
        /// <param name="tol">The tolerance to use for various computations</param>
        /// <returns></returns>
        public static Point2 FindLargestGapPoint(this Curve2 loop, bool retNullFail = false, double tol = 1e-6)
        {
            Point2 interiorPoint = loop.InteriorPoint(tol);
            // The interior point is returned only if the containment test accepts it. Otherwise
            // the chord search below runs.
            if (interiorPoint != null && loop.ContainsPoints(new List<Point2> { interiorPoint }, retNullFail, tol)) return interiorPoint;

            //One common case is a point basically equi-distant from all points. For each pair of indexes, figure out which two that is
            List<Point2> points = loop.GetPoints();
            // Fewer than three points have no non-adjacent pair to search.
            if (points.Count < 3) return null;

            double distance = 0; //We'll only update our point, if we really find something better

            for (int i = 0; i < points.Count - 1; i++)
            {
                // The search starts at i+2 to skip neighbouring points, whose midpoint lies on the
                // edge between them.
                for (int j = i + 2; j < points.Count; j++)
                {
                    double temp = points[i].DistanceTo(points[j]);
                    // Only a longer chord whose midpoint lies inside replaces the current result.
                    // If none is found, the earlier interior point, or null, is returned.
                    if (temp > distance)
                    {
                        Point2 testPoint = (points[i] + points[j]) * .5;
                        if (loop.ContainsPoints(new List<Point2> { testPoint }, retNullFail, tol))
                        {
                            interiorPoint = testPoint;
                            distance = temp;
                        }
                    }
                }
            }

            return interiorPoint;
        }

        public static CurvatureSet<double, double, Vector3, Vector3> ComputePrincipalCurvatures(this NurbsSurface surface, double u, double v)
        {
            // The derivatives are indexed [order in u][order in v]. The first-order tangents come
            // from [1][0] and [0][1].
            List<List<Vector3>> fDers = surface.Derivatives(2, u, v, true);
            Vector3 SkUU = fDers[2][0];
            Vector3 SkVV = fDers[1][1];
            Vector3 SkVU = fDers[0][2];
            Vector3 Sku = fDers[1][0];
            Vector3 Skv = fDers[0][1];


            // The unit surface normal comes from the two tangents. The second derivatives are
            // projected onto it.
            Vector3 n_hat = Sku.Cross(Skv).Normalized();

            double L = SkUU.Dot(n_hat);
            double M = SkVV.Dot(n_hat);
            double M2 = M;
            double N = SkVU.Dot(n_hat);
            double theta = Sku.AngleTo(Skv, n_hat);
            double E_cap = 1d / Sku.Length();
            double F = 0;
            // The angle theta is measured between the tangents. When they are parallel, sin(theta)
            // is 0 and G_cap becomes infinite.
            double G_cap = 1d / (Math.Sin(theta) * Skv.Length());
            double F_cap = -(Math.Cos(theta) * Skv.Length()) * G_cap * E_cap;

            //Find principal curvatures
            double a = L * E_cap * E_cap + M * F * E_cap + M2 * E_cap * F + N * F * F;

            double b = E_cap * L * F_cap + E_cap * M * G_cap + F * M2 * F_cap + F * N * G_cap;

            double c = F_cap * L * E_cap + M * F * F_cap + M2 * E_cap * G_cap + N * F * G_cap;

            double d = L * F_cap * F_cap + M * G_cap * F_cap + M2 * F_cap * G_cap + N * G_cap * G_cap;

            // Lambda_1 and lambda_2 are the eigenvalues of the 2x2 matrix [a b; c d], computed as
            // the half-trace plus or minus the square root of the discriminant.
            double bqa = (a + d) * .5;
            double de = Math.Sqrt((a + d) * (a + d) * .25 - (a * d - b * c));
            // A slightly negative discriminant from rounding gives NaN. Setting it to 0 makes both
            // curvatures equal.
            if (double.IsNaN(de)) de = 0;
            double lambda_1 = bqa - de;
            double lambda_2 = bqa + de;

            Vector3 tdv1 = new Vector3();
            Vector3 tdv2 = new Vector3();

            //Now we have the curvatures, find the vectors that describe the relationship
            if (Math.Abs(c) > 1e-6)
            {
                tdv1.X = lambda_1 - d;
                tdv1.Y = c;
                tdv2.X = lambda_2 - d;
                tdv2.Y = c;
            }
            else if (Math.Abs(b) > 1e-6)
            {
                tdv1.X = b;
                tdv1.Y = lambda_1 - a;
                tdv2.X = b;
                tdv2.Y = lambda_2 - a;
            }
            else
            {
                tdv1.X = 1;
                tdv2.Y = 1;
            }

            // The directions are in tangent-plane coordinates and are mapped into 3D by the frame
            // built from the two tangents.
            Affine tcs = ArcFactory.ToAffine(ArcFactory.CreateFrame(new Point2(), Sku, Skv));

            return new CurvatureSet<double, double, Vector3, Vector3>()
            {
                Curvature1 = lambda_1,
                Curvature2 = lambda_2,
                Direction1 = tdv1.TransformBy(tcs).Normalized(),
                Direction2 = tdv2.TransformBy(tcs).Normalized()
            };
        }

        /// <summary>
        /// Finds the Dot product of two vectors
        /// </summary>
        /// <param name="left">The first vector to DOT</param>
        /// <param name="right">The second vector to DOT</param>
        /// <returns></returns>
        public static double Dot(this Vector3 left, Vector3 right)
        {
            // A null input returns NaN rather than throwing, and that NaN then spreads through any
            // arithmetic using it.
            if (left == null || right == null)
            {
                Logger.Log(StringTable.GetString1003());
                return double.NaN;
            }
            return left.X * right.X + left.Y * right.Y + left.Z * right.Z;
        }

        public static Vector3 Cross(this Vector3 left, Vector3 right)
        {
            if (left == null || right == null)
            {
                Logger.Log(StringTable.GetString1004());
                return null;
            }
            return new Vector3()
            {
                X = left.Y * right.Z - left.Z * right.Y,
                Y = left.Z * right.X - left.X * right.Z,
                Z = left.X * right.Y - left.Y * right.X
            };
        }

        public static Vector3 Cross(this Point2 left, Point2 right)
        {
            if (left == null || right == null)
            {
                Logger.Log(StringTable.GetString1005());
                return null;
            }
            return new Vector3()
            {
                X = left.Y * right.Z - left.Z * right.Y,
                Y = left.Z * right.X - left.X * right.Z,
                Z = left.X * right.Y - left.Y * right.X
            };
        }

        /// <summary>
        /// Multiplies two matrices together following the mathematical rules for matrix multiplication.
        /// </summary>
        /// <param name="left">The original matrix</param>
        /// <param name="right">The matrix from which the right transform describes. </param>
        /// <returns name="product">This is the product of the two matrices. Null if either is null</returns>
        public static Transform2 Multiply(this Transform2 left, Transform2 right)
        {
            if (left == null || right == null)
            {
                Logger.Log(StringTable.GetString1006());
                return null;
            }
            return left * right;
        }

        /// <summary>
        /// Discretizes a curve via segment length
        /// </summary>
        /// <param name="loop">The target curve.</param>
        /// <param name="approxLen">The approximate distance between points.</param>
        /// <returns>A list of points on the curve.</returns>
        public static List<Point2> SampleByStep(this Curve2 loop, double approxLen)
        {

            // A zero or negative step would never move the sample length forward, so the loop
            // below would not end.
            if (approxLen <= 0) throw new ArgumentException(StringTable.GetString1007());

            List<Point2> retPoints = new List<Point2>();

            double length = 0;

            // Sampling starts at 0 and stops at the last step that still fits. The end point is
            // included only when the length is an exact multiple of the step. For example, length
            // 10 with step 3 gives 0, 3, 6 and 9.
            while (length <= loop.TotalLength())
            {
                retPoints.Add(loop.PointAtArcLength(length));
                length += approxLen;
            }

            return retPoints;
        }

        public static List<Point2> SampleByCount(this Curve2 loop, int count)
        {
            // The count is the number of intervals, so the result holds count+1 points. For
            // example, count 4 gives 5 points.
            if (!(count > 0)) throw new ArgumentException(StringTable.GetString1008());

            List<Point2> retPoints = new List<Point2>();

            double length = loop.TotalLength();
            double spacing = length / count;

            // Both end points are taken directly, which avoids evaluating at the full length.
            retPoints.Add(loop.StartPoint());

            for (int i = 1; i < count; i++)
            {
                retPoints.Add(loop.PointAtArcLength(i * spacing));
            }

            retPoints.Add(loop.EndPoint());
            return retPoints;
        }

        /// <summary>
        /// Uses the known relationship of a normal against a set of points to determine which side
        /// points lie on.
        /// </summary>
        /// <param name="normal">The normal to evaluate points against</param>
        /// <param name="points">Any number of points to evaluate</param>
        /// <param name="tol">The tolerance to use</param>
        /// <returns>An ordered list of the results, in the same order of the points they relate to.
        /// The list has 3 unique options for each point, either -1, 0, 1, corresponding to negative side
        /// of normal, in the same plane as normal, and positive side of normal
        /// </returns>
        public static List<int> ClassifySides(this Line2 normal, List<Point2> points, double tol = 1e-6)
        {
            //This might work without the to-list at the end, but the end result is so small anyways there's no need to take the extra risk.
            List<double> distances = points.Select(p => normal.Direction.Dot(p.ToVector())).ToList();

            int[] range = new int[distances.Count];

            // Adding this offset to the dot product gives the signed distance of each point from
            // the line's origin along the direction. The distance is scaled by the direction's
            // length.
            double offset = -normal.Direction.Dot(normal.Origin.ToVector());

            for (int i = 0; i < distances.Count; i++)
            {
                // Points within tol of the line get code 0, and only points beyond tol get a sign.
                if (distances[i] + offset > tol)
                    range[i] = 1;
                else if (distances[i] + offset < -tol)
                    range[i] = -1;
                else
                    range[i] = 0;
            }

            return range.ToList();
        }

        /// <summary>
        /// Computes the distance traveled between two points in a direction.
        /// </summary>
        /// <param name="first">The starting point.</param>
        /// <param name="second">The ending point.</param>
        /// <param name="axis">The direction to measure along.</param>
        /// <returns>The distance traveled.</returns>
        public static double ProjectDistance(this Point2 first, Point2 second, Vector3 axis)
        {
            Vector3 diff = second - first;
            // The axis is normalized first, so its length does not change the result.
            return diff.Dot(axis.Normalized());
        }

        /// <summary>
        /// Approximates raw coverage of a set of curves, based on the crossing points along an axis.
        /// </summary>
        /// <param name="solids">A list of curves to evaluate</param>
        /// <param name="resolution">The offset along the axis at which crossings are taken</param>
        /// <param name="max">The upper bound passed to the coverage computation</param>
        /// <param name="intArray">The axis to solve with respect to</param>
        /// <param name="tol">Tolerance for how close to the surface a point should be before considered on the surface. Try to make this be the resolution of the coordinate system being used.</param>
        /// <returns>The approximate coverage</returns>
        public static CoverageResult ComputeCoverage(this IList<Curve2> solids, double resolution, double max, Line2 intArray, double tol = 1e-6)
        {
            List<Point2> intPoints = new List<Point2>();
            double totalVol = 0;

            // The crossing line keeps the axis direction but is moved along it by resolution from
            // the coordinate origin.
            Line2 workingAxes = new Line2()
            {
                Direction = intArray.Direction,
                Origin = (intArray.Direction * resolution).ToPoint()
            };

            for (int i = 0; i < solids.Count; i++)
            {
                intPoints.AddRange(solids[i].DiscretizeCurve(workingAxes, tol) ?? new List<Point2>());
            }

            // The list is cleared of any null entries.
            intPoints.RemoveAll(b => b == null);

            List<double> pointDists = new List<double>();

            for (int i = 0; i < intPoints.Count; i++)
            {
                // A direction with nonzero X is measured by Y, and any other direction by X.
                if (intArray.Direction.X != 0) pointDists.Add(intPoints[i].Y);
                else pointDists.Add(intPoints[i].X);
            }

            pointDists.Sort();

            // With an odd count, equal neighbouring values are merged so that the crossings can
            // pair up as entries and exits.
            if (pointDists.Count % 2 != 0)
            {
                for (int i = 0; i < pointDists.Count - 1; i++)
                {
                    if (pointDists[i] == pointDists[i + 1]) pointDists.RemoveAt(i + 1);
                }
            }

            // Each pair is one inside stretch. For example, 1, 3, 5, 8 gives (3-1) + (8-5) = 5. A
            // leftover odd value is ignored.
            for (int i = 0; i < pointDists.Count - 1; i += 2)
            {
                totalVol = totalVol + pointDists[i + 1] - pointDists[i];
            }

            return ArcFactory.CoverageFromDistances(max, totalVol, resolution, pointDists.ToArray());

        }

        public static Vector3 GetNormal(this Arc arc)
        {
            // The Y axis of the frame is turned by the start angle about Z, so the result depends
            // on where the arc starts.
            return arc.Frame.YAxis.RotateAbout(arc.StartAngle, arc.Frame.ZAxis);
        }

        public static Vector3 GetPerpendicular(this Circle3D circle)
        {
            Vector3 normal = circle.Normal;
            Vector3 perpendicular;
            // Two components are swapped and one is negated, which gives a vector perpendicular to
            // the normal. The larger of X and Z chooses which pair, so the vector is not near
            // zero.
            if (Math.Abs(normal.Z) < Math.Abs(normal.X))
            {
                perpendicular = new Vector3();
                perpendicular.X = normal.Y;
                perpendicular.Y = -normal.X;
                perpendicular.Z = 0;
            }
            else
            {
                perpendicular = new Vector3();
                perpendicular.X = 0;
                perpendicular.Y = normal.Z;
                perpendicular.Z = -normal.Y;
            }

            // The result is perpendicular to both the normal and that helper vector, so it lies in
            // the circle's plane with unit length.
            return circle.Normal.Cross(perpendicular).Normalized();
        }
    }

}
