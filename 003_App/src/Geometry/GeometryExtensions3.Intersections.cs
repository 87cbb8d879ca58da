/*
 * Computes intersection points between circles, rays, segments and composite curves, and provides
 * NURBS helpers for sampling, rational point blending, basis-function derivatives and derivative
 * control-point levels. For composite curves, both inputs are exploded into pieces and piece pairs
 * are pruned by bounding-box overlap. Each surviving pair goes through runtime (dynamic) overload
 * resolution to a typed Intersect method, and a pair with no matching overload is logged and
 * skipped. The Ray-Ray routine treats a Ray's Center, Normal and Length as a circle's center, axis
 * and radius, so the circle overloads rebuild the circle as a Ray and reuse it. Sampling walks
 * knot spans in increasing order and blends weighted control points with BlossomCoefficientList
 * coefficients.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.CSharp.RuntimeBinder;
using Diagnostics2;
using Geometry.Model;
using App.Core;
using Contouring.Text;

namespace Geometry
{
    public static partial class GeometryExtensions3
    {
        /// <summary>
        /// Rebuilds the circle as a Ray with Length equal to the radius and intersects it with s.
        /// The result is then filtered against the circle's own extent. A point is kept only if its
        /// distance from PointAt(c, 0.5) exceeds that point's distance to StartPoint(c) by no more
        /// than tolerance. The loop runs backwards so that RemoveAt does not shift elements that
        /// have not been checked yet.
        /// </summary>
        public static List<Point2> Intersect(this Circle c, Ray s, double tolerance = 1E-06d) { List<Point2> points = new Ray() { Center = c.Frame.Origin, Normal = c.Frame.Normal, Length = c.Radius }.Intersect(s, tolerance); var cdfRad = PointAt(c, 0.5d); double cdfDist = Distance(cdfRad, StartPoint(c)); for (int i = points.Count - 1; i >= 0; i--) if (Distance(cdfRad, points[i]) - cdfDist > tolerance) points.RemoveAt(i); return points; }
        /// <summary>
        /// Argument-swapped form that delegates to the Circle-Ray overload, so both argument orders
        /// give the same filtered result.
        /// </summary>
        public static List<Point2> Intersect(this Ray s, Circle c, double tolerance = 1E-06d) { return GeometryExtensions3.Intersect(c, s, tolerance); }
        /// <summary>
        /// When both axes lie on one line, the two Rays are solved as coplanar circles with centers
        /// p1, p2 and radii d1, d2. Concentric centers give an empty list. Distance d1+d2 gives one
        /// outer tangent point, and distance |d1-d2| gives one inner tangent point on the larger
        /// circle's side. A distance strictly between these gives two points: with p1=(0,0),
        /// p2=(2,0) and d1=d2=2, the chord foot is at 1, the half-chord is √3, and the points are
        /// (1,±√3). Any other distance returns none. Non-collinear axes pair up each Ray's closest
        /// points to the other axis, and pairs within tolerance contribute their midpoint.
        /// </summary>
        public static List<Point2> Intersect(this Ray s, Ray other, double tolerance = 1E-06d) { List<Point2> points = new List<Point2>(); Line2 axis1 = new Line2() { Origin = s.Center, Direction = s.Normal }; Line2 axis2 = new Line2() { Origin = other.Center, Direction = other.Normal }; if (AreCollinearGroups(axis1, axis2, tolerance, 1E-6d)) { Point2 p1 = s.Center; Point2 p2 = other.Center; double d1 = s.Length; double d2 = other.Length; Vector normal1 = s.Normal; double dist2 = SquaredDistance(p1, p2); double dist = Math.Sqrt(dist2); if (dist <= tolerance) return points; double dist0 = d1 + d2; double dist4 = Math.Abs(d1 - d2); Vector direction = CurveExtensions2.Normalize(p2 - p1); if (Math.Abs(dist - dist0) <= tolerance) { points.Add(p1 + direction * d1); } else if (Math.Abs(dist - dist4) <= tolerance) { points.Add(d1 > d2 ? p1 + direction * d1 : p1 - direction * d1); } else if (dist - dist0 < tolerance && dist - dist4 >= tolerance) { double asdf1 = (d1 * d1 - d2 * d2 + dist2) / (2 * dist); Point2 asdf2 = p1 + direction * asdf1; Vector perpendicular = CurveExtensions2.Rotate(direction, Math.PI / 2, normal1); double asdf = Math.Sqrt(d1 * d1 - SquaredDistance(asdf2, p1)); points.Add(asdf2 + perpendicular * asdf); points.Add(asdf2 - perpendicular * asdf); } } else { double toleranceSquared = tolerance * tolerance; List<Point2> closest1 = ClosestPointsTo(s, axis2, tolerance); List<Point2> closest2 = ClosestPointsTo(other, axis1, tolerance); foreach (Point2 c in closest1) foreach (Point2 d in closest2) if (SquaredDistance(c, d) <= toleranceSquared) points.Add((c + d) * 0.5d); points = GeometryExtensions2.RemoveDuplicates(points, tolerance); } return points; }
        /// <summary>
        /// The Segment overloads all route to IntersectWithSegment with the same false flag and
        /// never swap the roles of their arguments.
        /// </summary>
        public static List<Point2> Intersect(this Segment apcs, Circle l, double tolerance = 1E-06d) { return IntersectWithSegment(l, apcs, false, tolerance); }
        public static List<Point2> Intersect(this Circle l, Segment apcs, double tolerance = 1E-06d) { return IntersectWithSegment(l, apcs, false, tolerance); }
        public static List<Point2> Intersect(this Ray s, Segment apcs, double tolerance = 1E-06d) { return IntersectWithSegment(s, apcs, false, tolerance); }
        public static List<Point2> Intersect(this Segment apcs, Ray s, double tolerance = 1E-06d) { return IntersectWithSegment(s, apcs, false, tolerance); }
        public static List<Point2> Intersect(this Segment apcs, Segment apcs2, double tolerance = 1E-06d) { return IntersectWithSegment(apcs, apcs2, false, tolerance); }
        /// <summary>
        /// Intersects two paths piece by piece. The work is quadratic in piece count, but a
        /// bounding-box test skips most pairs. Points found at shared piece ends can appear twice,
        /// and the final RemoveDuplicates merges them.
        /// </summary>
        public static List<Point2> IntersectSplines(this Path2 acs, Path2 acs2, double tolerance = 1E-6d)
        {
            List<Point2> points = new List<Point2>();
            List<Curve3> segments1 = Explode((Curve3)acs).ToList();
            List<Curve3> segments2 = Explode((Curve3)acs2).ToList();
            List<BoundingBox> cffPoints1 = segments1.Select(x => x.GetBoundingBox()).ToList();
            List<BoundingBox> cffPoints2 = segments2.Select(x => x.GetBoundingBox()).ToList();

            for (int i = 0; i < segments1.Count; i++)
            {
                for (int j = 0; j < segments2.Count; j++)
                {
                    // Only pairs whose boxes overlap within tolerance are handed to the exact,
                    // costlier intersection.
                    if (Overlaps(cffPoints1[i], cffPoints2[j], tolerance))
                    {
                        try
                        {
                            // Casting both pieces to dynamic makes the compiler pick the Intersect
                            // overload from their runtime types, such as Segment with Circle.
                            points.AddRange(Intersect((dynamic)segments1[i], (dynamic)segments2[j], tolerance));
                        }
                        catch (RuntimeBinderException)
                        {
                            // A RuntimeBinderException means no overload accepts this type pair.
                            // The pair is logged and contributes nothing, and the loop goes on to
                            // the remaining pairs.
                            points.AddRange(IntersectUnsupported(segments1[i], segments2[j], tolerance));
                        }
                    }
                }
            }

            return GeometryExtensions2.RemoveDuplicates(points, tolerance);
        }
        /// <summary>
        /// Same piece-pair search as IntersectSplines, but it accepts any Curve3 directly instead
        /// of casting a Path2.
        /// </summary>
        public static List<Point2> IntersectSegments(this Curve3 acs, Curve3 acs2, double tolerance = 1E-6d)
        {
            List<Point2> points = new List<Point2>();
            List<Curve3> segments1 = Explode(acs).ToList();
            List<Curve3> segments2 = Explode(acs2).ToList();
            List<BoundingBox> cffPoints1 = segments1.Select(x => x.GetBoundingBox()).ToList();
            List<BoundingBox> cffPoints2 = segments2.Select(x => x.GetBoundingBox()).ToList();

            for (int i = 0; i < segments1.Count; i++)
            {
                for (int j = 0; j < segments2.Count; j++)
                {
                    if (Overlaps(cffPoints1[i], cffPoints2[j], tolerance))
                    {
                        try
                        {
                            points.AddRange(Intersect((dynamic)segments1[i], (dynamic)segments2[j], tolerance));
                        }
                        catch (RuntimeBinderException)
                        {
                            points.AddRange(IntersectUnsupported(segments1[i], segments2[j], tolerance));
                        }
                    }
                }
            }

            return GeometryExtensions2.RemoveDuplicates(points, tolerance);
        }
        /// <summary>
        /// Builds an error message from string-table fragments and the two runtime type names, then
        /// returns an empty list so callers can keep appending.
        /// </summary>
        private static List<Point2> IntersectUnsupported(this Curve3 acs, Curve3 acs2, double tolerance = 1E-6d)
        {
            Logger.LogError(StringTable.Text840() + acs.GetType().Name + StringTable.Text655() + acs2.GetType().Name + StringTable.Text815());
            return new List<Point2>();
        }

        /// <summary>
        /// Returns numPoints points together with the parameter used for each. numPoints must be at
        /// least 2, because step divides by numPoints-1. The parameter range is [knots[order-1],
        /// knots[Count-order]]. The end points come from the control polygon when the curve is
        /// clamped and are evaluated when it is unclamped.
        /// </summary>
        public static Pair<List<Point2>, List<double>> SampleCurve(this NurbsCurve c, int numPoints)
        { Point2[] cffCntrlPts = new Point2[numPoints]; double[] usedT =new double[numPoints]; bool isUnclamped = IsUnclamped(c); int order = GetSpanCount(c); List<double> cffAllKnots = c.Knots; int numSpanCrvs = cffAllKnots.Count - order; double uMin = cffAllKnots[order - 1];  double uMax = cffAllKnots[numSpanCrvs];

            double step = (uMax - uMin) / (numPoints-1d);
            if (isUnclamped) cffCntrlPts[0] = BlendPoint(c.ControlPoints, c.Weights, BlossomCoefficientList(cffAllKnots, order - 1, order, uMin), order - 1, order); else cffCntrlPts[0] = (c.ControlPoints[0]);
            usedT[0] = (uMin);
            int resultCount = 1;
            double t = uMin + step;
            // Walks the spans in increasing order. Each span emits every pending t below its upper
            // knot, so the samples come out in parameter order.
            for (int i = order - 1; i < numSpanCrvs; i++)
            {
                // Skips zero-length spans (repeated knots) so evaluation uses the span that
                // actually contains t. The skip stops at a knot value of 1 or more.
                while (cffAllKnots[i] == cffAllKnots[i + 1])
                {
                    if (cffAllKnots[i] >= 1)
                        break;
                    i++;
                }
                while (t < cffAllKnots[i + 1])
                {
                    List<double> rcpr = BlossomCoefficientList(cffAllKnots, i, order, t);
                    cffCntrlPts[resultCount] = BlendPoint(c.ControlPoints, c.Weights, rcpr, i, order);
                    usedT[resultCount] = (t);
                    resultCount++;
                    t += step;
                }
            }

            
            // The last slot is always overwritten with the exact end, so accumulated error in t
            // cannot leave the final sample short of uMax.
            if (isUnclamped)
                cffCntrlPts[numPoints - 1] = BlendPoint(c.ControlPoints, c.Weights, BlossomCoefficientList(cffAllKnots, numSpanCrvs - 1, order, uMax), numSpanCrvs - 1, order);
            else
                cffCntrlPts[numPoints - 1] = (c.ControlPoints.Last());
            usedT[numPoints - 1] =uMax;
            return new Pair<List<Point2>, List<double>>() { First = (cffCntrlPts.ToList()), Second = (usedT.ToList()) } ;
        }
        /// <summary>
        /// Computes a rational point as a weighted average. Each coefficient is multiplied by the
        /// weight of control point basisStart+i, and the sum is divided by the total of those
        /// products. With coefficients 0.5 and 0.5 and weights 1 and 3, the result is (0.5·P0 +
        /// 1.5·P1)/2 = 0.25·P0 + 0.75·P1. The result is defined only when that total is nonzero.
        /// </summary>
        private static Point2 BlendPoint(List<Point2> controlPoints, List<double> weights, List<double> subKnots, int spanEnd, int degree)
        {
            Point2 result = new Point2();
            double denominator = 0.0;

            int basisStart = spanEnd - degree + 1;

            for (int i = 0; i < subKnots.Count; i++)
            {
                int curveIndex = basisStart + i;
                double cachDiff = subKnots[i] * weights[curveIndex];
                result += controlPoints[curveIndex] * cachDiff;
                denominator += cachDiff;
            }

            return result / denominator;
        }
        public static List<Curve3> ToPointList(this Path2 path)
        {
            return path?.Curves;
        }
        /// <summary>
        /// Returns null if either the chain or its Items is null. Otherwise it returns a new list,
        /// so callers may modify it without touching the chain.
        /// </summary>
        public static List<Curve3> ToPointList(this Chain chain)
        {
            var cvs = chain?.Items;

            if (cvs is null)
            {
                return null;
            }

            return cvs?.ToList();
        }
        public static List<Curve3> ToEntityList(this Surface3 surface)
        {
            if (surface == null) return null;
            // Dynamic dispatch picks the ToPointList overload for the surface's runtime type. A
            // type with no matching overload throws RuntimeBinderException.
            return ToPointList((dynamic)surface);
        }
        public static int GetSpanCount(this NurbsCurve curve)
        {
            // Returns knot count minus control-point count plus one. For example, 8 knots and 4
            // control points give 5.
            return curve.Knots.Count - curve.ControlPoints.Count + 1;
        }
        public static Vector GetDerivative(this NurbsCurve c, double u, int n, bool var = true)
        { return SampleCurve(c, n + 1, u, var)[n]; }

        public static Vector GetDerivative(this Surface2 p, double u, double v, int n, int i, bool var = true)
        {
            // Asks for order n+i at (u, v) and returns the entry at [n][i].
            return SampleSurface(p, n + i, u, v, var)[n][i];
        }
        public static double ClampedEvaluate(this List<double> knots, int index, int order, double u, int derivative = 1)
        {
            // Clamps u to [0,1] and then maps it linearly onto the valid knot range. With knots
            // [0,0,0,1,2,3,3,3] and order 3, the range is knots[2]=0 to knots[5]=3, so u=0.5
            // becomes 1.5.
            u = u < 0 ? 0 : u > 1 ? 1 : u;
            double U_min = knots[order - 1];
            double U_max = knots[knots.Count - order];

            u = U_min + (((U_max - U_min)) * u);
            return BasisDerivative(knots, index, order, u, derivative);
        }
        /// <summary>
        /// Returns n+1 rows of degree+1 values: row k holds the k-th derivatives of the nonzero
        /// basis functions on the span at u. For degree 1 with knots[span]=0, knots[span+1]=1 and
        /// u=0.25, row 0 is [0.75, 0.25] and row 1 is [-1, 1].
        /// </summary>
        public static List<List<double>> ComputeBasisDerivatives(this IList<double> knots, int span, int degree, int n, double u)
        {
            double[] ls = new double[degree + 1];
            double[] rs = new double[degree + 1];
            // The upper triangle of ndu holds basis values of rising degree, and the lower
            // triangle holds the knot differences that the derivative pass divides by.
            double[,] ndu = new double[degree + 1, degree + 1];
            ndu[0, 0] = 1d;
            for (int i = 1; i < degree + 1; i++)
            {
                ls[i] = u - knots[span + 1 - i];
                rs[i] = knots[span + i] - u;
                double saved = 0;
                for (int j = 0; j < i; j++)
                {
                    ndu[i, j] = rs[j + 1] + ls[i - j];

                    double temp = ndu[j, i - 1] / ndu[i, j];
                    ndu[j,i] = saved + rs[j + 1] * temp;
                    saved = ls[i - j] * temp;
                }
                ndu[i, i] = saved;
            }
        
            double[,] ders = new double[n+1,degree+1];
            for (int i = 0; i < degree+1; i++)
                ders[0, i] = ndu[i,degree];

            // a keeps only two coefficient rows, the previous derivative order and the current
            // one. s1 and s2 swap roles after each k instead of allocating a new row.
            double[,] a = new double[2,degree+1];
            for (int j = 0; j < degree + 1; j++)
            {
                int s1 = 0, s2 = 1;
                a[0, 0] = 1d;
                for (int k = 1; k < n+1; k++)
                {
                    double derivative = 0;
                    int rk = j - k;
                    int pk = degree - k;
                    if (j >= k)
                    {
                        a[s2, 0] = a[s1, 0] / ndu[pk + 1, rk];
                        derivative = a[s2, 0] * ndu[rk, pk];
                    }
                    int j1, j2;
                    if (rk >= -1)
                    {
                        j1 = 1;
                    } else
                    {
                        j1 = -rk;
                    }
                    if (j - 1 <= pk)
                    {
                        j2 = k - 1;
                    } else
                    {
                        j2 = degree - j;
                    }
                    for (int r = j1; r < j2+1; r++)
                    {
                        a[s2, r] = (a[s1, r] - a[s1, r - 1]) / ndu[pk + 1, rk + r];
                        derivative += a[s2, r] * ndu[rk + r, pk];
                    }
                    if (j <= pk)
                    {
                        a[s2,k] = -a[s1, k - 1] / ndu[pk+1,j];
                        derivative += a[s2, k] * ndu[j, pk];
                    }
                    ders[k, j] = derivative;
                    int termp = s1;
                    s1 = s2;
                    s2 = termp;
                }
            }
            List<List<double>> results = new List<List<double>>();
            // Row i is scaled by degree·(degree-1)·…·(degree-i+1). Once i reaches degree the
            // factor becomes 0, so every row above degree is zero.
            double factorial = 1d;
            for (int i = 0; i < n + 1; i++)
            {
                List<double> newlist = new List<double>();
                for (int j = 0; j < degree + 1; j++)
                    newlist.Add(ders[i, j]*factorial);
                results.Add(newlist);
                factorial*= (degree - i);
            }
            return results;
        }
        /// <summary>
        /// Applies the derivative recurrence p times, weighting the two lower-degree terms by the
        /// reciprocal spans from GetInverseSpan. At p=0 it falls back to BasisRecurse. Each level
        /// makes two calls, so there are 2^p leaf evaluations.
        /// </summary>
        private static double BasisDerivative(List<double> knots, int spanIndex, int n, double u, int p = 1)
        {
            if (p == 0) return BasisRecurse(knots, spanIndex, n, u);
            return n * (GetInverseSpan(knots, spanIndex, n) * BasisDerivative(knots, spanIndex, n - 1, u, p - 1)
                 - GetInverseSpan(knots, spanIndex + 1, n) * BasisDerivative(knots, spanIndex + 1, n - 1, u, p - 1));
        }
        /// <summary>
        /// Indices are clamped into the knot list. A zero-length span yields 0 instead of dividing
        /// by zero, so terms on repeated knots drop out. Knots 1 and 3 give 0.5.
        /// </summary>
        private static double GetInverseSpan(List<double> knots, int i1, int d)
        {
            double u_i = knots[Math.Max(Math.Min(i1, knots.Count - 1), 0)];
            double u_ip = knots[Math.Max(Math.Min(i1 + d, knots.Count - 1), 0)];
            return u_ip == u_i
                ? 0
                : 1 / (u_ip - u_i);
        }
        /// <summary>
        /// Converts control points and weights into weighted rows and builds derivative levels up
        /// to n. Each level is split back into points and weights through the shared state. levels
        /// is a deferred query, so ToPointsAndWeights runs once for each of the two ToList calls.
        /// </summary>
        public static Pair<List<List<Point2>>, List<List<double>>> DecomposeCurve(this NurbsCurve c, int n)
        {
            DecompositionState state = new DecompositionState();
            int order = GetSpanCount(c);
            state.weightedRows = CurveExtensions.ToWeightedRows(c.ControlPoints, c.Weights);
            IEnumerable<Pair<List<Point2>, List<double>>> levels = ComputeLevelPoints(c.Knots, state.weightedRows.First, n, order)
                .Select(state.ToPointsAndWeights);
            return new Pair<List<List<Point2>>, List<List<double>>>() { First = levels.Select(x => x.First).ToList(), Second = levels.Select(x => x.Second).ToList() };
        }
        /// <summary>
        /// Level 0 is the input. Level k has one row fewer than level k-1, and each row is a scaled
        /// difference of two neighbouring rows from the previous level. For example, with order 3,
        /// k=1, knots[i+3]=2 and knots[i]=0, the factor is 3/2, so rows [1,0] and [3,4] give [3,6].
        /// When n reaches the row count, the later levels are empty.
        /// </summary>
        public static List<List<double[]>> ComputeLevelPoints(this IList<double> knots, List<double[]> wPntsForCurves, int n, int order)
        {
            int numWts = wPntsForCurves.Count;

            List<List<double[]>> ckxs = new List<List<double[]>>();
            ckxs.Add(wPntsForCurves);

            for (int k = 1; k < n + 1; k++)
            {
                double rek = (order - k + 1);
                List<double[]> cftr = new List<double[]>();

                for (int i = 0; i < numWts - k; i++)
                {
                    double diff = rek / (knots[i + order] - knots[i + k - 1]);
                    cftr.Add(ScaleDifference(ckxs[k - 1][i + 1], ckxs[k - 1][i], diff));
                }
                ckxs.Add(cftr);
            }
            return ckxs; 
        }
        /// <summary>
        /// Computes factor·(first−second) element by element. The result has the length of first,
        /// so second must be at least that long.
        /// </summary>
        private static double[] ScaleDifference(double[] first, double[] second, double factor)
        {
            double[] result = new double[first.Length];
            for (int i = 0; i < first.Length; i++)
                result[i] = factor * (first[i] - second[i]);
            return result;
        }
    }
}
