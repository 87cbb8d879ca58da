/*
 * Orders a point set into a chain that keeps only non-right turns, integrates x-moments of planar
 * curves along their boundaries, and joins curve or polyline chains whose ends touch. OrderPoints
 * fits a plane, may map the points through a plane built from a fitted line, sorts them by a ratio
 * measured from the lowest point, and feeds them one at a time to ChainPoints; one
 * OffsetPointProcessor holds the state its delegates share. IntegrateMoment picks a Moment
 * overload from the curve's runtime type, and each overload reduces to closed forms or to
 * SegmentMoment. For a closed boundary running counterclockwise, the summed moment of order n
 * equals ∫∫ xⁿ dA by Green's theorem. The MergeChains overloads split or copy their inputs, then
 * join pairs end to end until no join is found.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Diagnostics;
using Geometry;
using Mechanics;
using static Resources.StringTable;

namespace App.Geometry
{
    public static partial class GeometryExtensions
    {
        public static List<Vector3D> OrderPoints(List<Vector3D> points, double tolerance = 1e-6)
        {
            // The instance methods passed to Select and GroupBy below run against this object, so
            // its Transform, LeftBound and Pivot must be set before the step that uses them.
            OffsetPointProcessor state = new OffsetPointProcessor();
            // Input that fails validation is returned as is, with an error logged and no ordering
            // done.
            if (Cloner.IsInvalid(points, Text010(), GetCachedText715()))
            {
                Logger.LogError(GetCachedText716());
                return points;
            }
            // The same check runs again after CollapseClusters because the list it leaves must
            // also pass.
            CollapseClusters(points, tolerance);
            if (Cloner.IsInvalid(points, Text010(), GetCachedText715()))
            {
                Logger.LogError(GetCachedText717());
                return points;
            }
            // At least three points are needed for a plane fit; this also guarantees that
            // points[1] exists for the pivot tie test.
            if (points.Count < 3)
            {
                Logger.LogError(GetCachedText718());
                return points;
            }
            state.Transform = FitPlane(points, tolerance);
            // Points off the fitted plane only cause a warning, and ordering goes on.
            if (!GeometryExtensions3.IsCoincident((IEnumerable<Vector3D>)points, state.Transform, tolerance))
            {
                Logger.LogWarning(GetCachedText719());
            }

            state.RightBound = new Frame2();
            state.LeftBound = null;
            // Tilted when the Day vector of the fitted plane is more than tolerance from parallel
            // to Z: a Day of (0,0,-1) gives 1 - 1 = 0, so it is not tilted.
            bool tilted = 1d - Math.Abs(GeometryExtensions3.Dot(state.Transform.Day, Vector3.UnitZ)) > tolerance;
            if (tilted)
            {
                // For a tilted set, a plane through the centroid is built from the fitted line's
                // direction and its cross with Day, and every point goes through ClampToRange
                // against it; ClampToRangeReversed maps the finished chain back.
                Vector3 axis = GeometryExtensions3.UnitEdgeVector(FitLine(points, tolerance), 1e-6);
                state.LeftBound = GeometryFactory.PlaneFromPoints(GeometryExtensions3.PointCentroid((IEnumerable<Vector3D>)points), GeometryExtensions3.Cross(axis, state.Transform.Day), axis);
                points = points.Select(state.ClampToRange).ToList();
            }
            // The sort result is kept as an IOrderedEnumerable so that ThenBy can add an X
            // tie-break without sorting from scratch.
            IOrderedEnumerable<Vector3D> byY = points.OrderBy(DelegateCache.DelegateInstance.PointYCoordinate);
            points = byY.ToList();
            state.Pivot = points[0];
            // When the two lowest points are within tolerance in Y, the order is rebuilt with
            // equal Y sorted by X, and the new first point becomes the pivot.
            if (Math.Abs(state.Pivot.Y - points[1].Y) < tolerance)
            {
                points = byY.ThenBy(DelegateCache.DelegateInstance.PointXCoordinate).ToList();
                state.Pivot = points.First();
            }
            points.Remove(state.Pivot);
            List<double> ratios = points.Select(state.OffsetFromPivot).Select(DelegateCache.DelegateInstance.MeasureRatio).ToList();
            // Each point is paired with its ratio and sorted ascending by it; Reverse then makes
            // the order descending, which also reverses the original order of equal ratios.
            points = points.Zip(ratios, DelegateCache.DelegateInstance.WeightedPointOf)
                .OrderBy(DelegateCache.DelegateInstance.WeightedValue)
                .Select(DelegateCache.DelegateInstance.WeightedPointItem)
                .Reverse()
                .ToList();
            // Points with the same ComputeRatio value fall into one group; if any group has more
            // than one member, each group is reduced to the single point that PickBest returns.
            IEnumerable<IGrouping<double, Vector3D>> groups = points.GroupBy(state.ComputeRatio);
            if (groups.Where(DelegateCache.DelegateInstance.GroupHasDuplicates).Any())
            {
                points = groups.Select(state.PickBest).ToList();
            }
            List<Vector3D> bg = new List<Vector3D> { state.Pivot };
            // Each ChainPoints call either consumes one remaining point or drops one added point,
            // and the pivot is never dropped, so the loop ends within twice the point count.
            while (points.Count > 0)
            {
                ChainPoints(points, bg);
            }
            if (tilted)
            {
                bg = bg.Select(state.ClampToRangeReversed).ToList();
            }

            return bg;
        }
        /// <summary>
        /// A single Graham-scan step. The first point after the pivot is always taken. After that,
        /// a clockwise turn (negative cross Z) drops the chain's last point and keeps the candidate
        /// for the next call, while straight and left turns append it. For example, with chain
        /// (0,0),(2,0) and candidate (3,-1), the cross of (2,0) and (1,-1) has Z = -2, so (2,0) is
        /// removed.
        /// </summary>
        private static void ChainPoints(List<Vector3D> remaining, List<Vector3D> chain)
        {
            if (remaining.Count > 0)
            {
                Vector3D d1 = remaining[0];
                if (chain.Count <= 1)
                {
                    chain.Add(d1);
                    remaining.RemoveAt(0);
                }
                else
                {
                    Vector3D last = chain[chain.Count - 1];
                    Vector3D beforeLast = chain[chain.Count - 2];
                    Vector3 previous = last - beforeLast;
                    Vector3 current = d1 - last;
                    if (GeometryExtensions3.Cross(previous, current).Z < 0d)
                    {
                        chain.RemoveAt(chain.Count - 1);
                    }
                    else
                    {
                        chain.Add(d1);
                        remaining.RemoveAt(0);
                    }
                }
            }
        }
        public static double IntegrateMoment(this Curve2 curve, int order, double tolerance = 1e-6)
        {
            // The dynamic cast makes overload resolution happen at runtime, so the most specific
            // Moment for the actual curve type runs, and unmatched types fall to the Curve2
            // overload.
            return Moment((dynamic)curve, order, tolerance);
        }
        private static double Moment(Curve2 curve, int order, double tolerance = 1e-6)
        {
            // Curve types with no matching overload produce NaN, which spreads through any sum it
            // enters.
            Logger.LogError(GetCachedText720() + curve.GetType().Name + Text166());
            return double.NaN;
        }
        private static double Moment(CompositeCurve curve, int order, double tolerance = 1e-6)
        {
            if (curve.Curves.Count == 0) return 0d;
            double tp = 0d;
            // Each member is dispatched dynamically again, so nested composites and mixed curve
            // types add up correctly.
            foreach (Curve2 d1 in curve.Curves)
                tp += Moment((dynamic)d1, order, tolerance);
            return tp;
        }
        private static double Moment(LineSegment segment, int order, double tolerance = 1e-6)
        {
            return SegmentMoment(segment.First, segment.Second, order, tolerance);
        }
        private static double Moment(Polyline polyline, int order, double tolerance = 1e-6)
        {
            List<Vector3D> d1 = polyline.Corners;
            double tr = 0d;
            // Only consecutive corners are joined and no closing segment is added; fewer than two
            // corners give 0.
            for (int i = 0; i < d1.Count - 1; i++)
                tr += SegmentMoment(d1[i], d1[i + 1], order, tolerance);
            return tr;
        }
        private static double Moment(CircularArc arc, int order, double tolerance = 1e-6)
        {
            Vector3D d1 = arc.Frame.Rotation;
            double d2 = arc.Radius;
            Vector3D d3 = GeometryExtensions3.PresentValue(arc), d4 = GeometryExtensions3.EndPoint(arc);
            // d5 is the start angle measured from the X axis around the center d1, and d6 is the
            // sweep, made negative when the tangent turns clockwise about the center.
            double d5 = GeometryExtensions3.PlaneRelativeAngle(Vector3.UnitX, d3 - d1, Pose.Forward);
            double d6 = Math.Abs(GeometryExtensions3.ArcSweep(arc));
            if (GeometryExtensions3.Cross(d3 - d1, GeometryExtensions3.Tangent2(arc)).Z < 0d)
                d6 *= -1d;
            switch (order)
            {
                // ∫ x dy with x = cx + r cosθ and dy = r cosθ dθ. With center at the origin, r =
                // 1, d5 = 0 and d6 = π, this gives (2π)/4 = π/2, the area of a half disc.
                case 0:
                    return d1.X * d2 *
                    (-Math.Sin(d5) + Math.Sin(d5 + d6))
                    + d2 * d2 *
                    (2d * d6 - Math.Sin(2d * d5) + Math.Sin(2d * (d5 + d6))) / 4d;
                case 1:
                    return d2 *
                    ((
                    Math.Sin(3d * (d6 + d5))
                    + 9d * Math.Sin(d6 + d5)
                    - Math.Sin(3d * d5)
                    - 9d * Math.Sin(d5)) * d2 * d2
                    + 6d * (Math.Sin(2d * (d6 + d5))
                    + 2d * d6 - Math.Sin(2d * d5)) * d1.X * d2
                    + 12d * (Math.Sin(d6 + d5) - Math.Sin(d5)) * d1.X * d1.X)
                    / 24d;
                case 2:
                    return d2 *
                    ((Math.Sin(4d * (d6 + d5))
                    + 8d * Math.Sin(2d * (d6 + d5))
                    + 12d * d6 - Math.Sin(4d * d5) - 8d * Math.Sin(2d * d5)) * d2 * d2 * d2
                    - 32d * (Math.Sin(d6 + d5)
                    * (Math.Sin(d6 + d5) * Math.Sin(d6 + d5) - 3d)
                    + (Math.Cos(d5) * Math.Cos(d5) + 2d) * Math.Sin(d5)) * d1.X * d2 * d2
                    + 24d * (Math.Sin(2d * (d6 + d5))
                    + 2d * d6 - Math.Sin(2d * d5)) * d1.X * d1.X * d2
                    + 32d * (Math.Sin(d6 + d5) - Math.Sin(d5)) * d1.X * d1.X * d1.X)
                    / 96d;
                default:
                    // Orders above 2 fall back to a discretized approximation built with 0.01 and
                    // 100.
                    return Moment(GeometryExtensions2.Discretize(arc, 0.01, 100), order, tolerance);
            }
        }
        private static double Moment(Circle circle, int order, double tolerance = 1e-6)
        {
            double d1 = circle.Angle;
            Vector3D d2 = circle.Origin;
            // The sign of Axis.Z sets the sign of every result, so circles with opposite
            // orientation give moments of opposite sign.
            var d6 = (int)(circle.Axis.Z / Math.Abs(circle.Axis.Z));
            switch (order)
            {
                case 0:
                    // Closed forms with a = circle.Angle and center x0: order 0 is πa², order 1 is
                    // πa²·x0, and order 2 is πa²x0² + πa⁴/4.
                    return Math.PI * d1 * d1 * d6;
                case 1:
                    return d1 * d1 * Math.PI * d2.X * d6;
                case 2:
                    return .25d * d1 * d1 * Math.PI * (4d * d2.X * d2.X
                    + d1 * d1) * d6;
                default:
                    return Moment(GeometryExtensions2.Discretize(circle, 0.01, 100), order, tolerance);
            }
        }
        /// <summary>
        /// Returns ∫ x^(n+1)/(n+1) dy along the straight segment, with x linear in y. Segments that
        /// are horizontal within tolerance contribute 0 for every order, before any order check.
        /// </summary>
        public static double SegmentMoment(Vector3D start, Vector3D end, int order, double tolerance = 1e-6)
        {
            double d1 = start.Y - end.Y, d2;
            if (Math.Abs(d1) < tolerance)
                return 0;
            switch (order)
            {
                case 0:
                    // For (1,0)→(3,2), d1 = -2 gives -(4)(-2)(0.5) = 4, which is the mean x of 2
                    // times a rise of 2.
                    return -(start.X + end.X) * d1 * 0.5d;
                case 1:
                    return (start.X * start.X + start.X * end.X + end.X * end.X) * (-d1) / 6d;
                case 2:
                    return -((start.X + end.X) * (start.X * start.X + end.X * end.X) * d1) / 12d;
                // Order -1 would divide by n+1 = 0, so it is refused.
                case -1:
                    Logger.LogError(GetCachedText721());
                    return 0;
                case -2:
                    // Order -2 integrates -1/x. The segment must not cross or touch x = 0 within
                    // tolerance, where the logarithm is undefined.
                    if ((start.X < 0d ^ end.X < 0d) || Math.Abs(start.X) < tolerance || Math.Abs(end.X) < tolerance)
                    {
                        Logger.LogError(GetCachedText722());
                        return 0;
                    }
                    d2 = start.X - end.X;
                    if (Math.Abs(d2) < tolerance)
                        return d1 / start.X;
                    return -d1 * Math.Log(end.X / start.X) / d2;
            }
            d2 = start.X - end.X;
            // With x constant along the segment, the integral is simply x^(n+1)·Δy/(n+1).
            if (Math.Abs(d2) < tolerance)
                return -(Math.Pow(start.X, order + 1) * d1) / (order + 1);
            double d3 = (order + 1) * (order + 2),
                d4 = Math.Pow(end.X, order + 2) - Math.Pow(start.X, order + 2);
            // General case: Δy/Δx·(x₂^(n+2) - x₁^(n+2))/((n+1)(n+2)). For (0,0)→(1,1) and n = 3
            // this gives (-1)(1)/(20·-1) = 0.05, which is ∫ y⁴/4 dy from 0 to 1.
            return d1 * d4 / (d3 * d2);
        }
        public static List<CompositeCurve> MergeChains(this List<CompositeCurve> curves, double tolerance = 1e-6)
        {
            List<CompositeCurve> chains = new List<CompositeCurve>();
            foreach (CompositeCurve obj in curves)
            {
                // Every member curve becomes its own one-curve chain, so joining works per curve
                // rather than per input composite.
                foreach (Curve2 item in GeometryExtensions3.ExpandInstrument((Curve2)obj))
                {
                    chains.Add(new CompositeCurve() { Curves = new List<Curve2>() { item } });
                }
            }

            // Ends are compared by squared distance against tolerance squared, which avoids square
            // roots.
            double d1 = tolerance * tolerance;
            for (int i1 = 0; i1 < chains.Count; i1++)
            {
                for (int i2 = i1 + 1; i2 < chains.Count; i2++)
                {
                    // For each chain i1, the first later chain i2 with a touching end absorbs it,
                    // and i1 is removed. The i1-- makes the outer loop revisit the same index,
                    // which now holds the next chain, and break ends the inner scan. The four
                    // cases pair start or end of i2 with start or end of i1.
                    if (GeometryExtensions3.DistanceSquared(GeometryExtensions3.GetValue(chains[i2]), GeometryExtensions3.GetValue(chains[i1])) <= d1)
                    {
                        // Before prepending, chain i1 is turned around: the curve order is
                        // reversed and each curve is reversed.
                        chains[i1].Curves = GeometryExtensions2.Reverse(chains[i1]).Curves;
                        chains[i2].Curves.InsertRange(0, chains[i1].Curves);
                        chains.RemoveAt(i1--);
                        break;
                    }
                    if (GeometryExtensions3.DistanceSquared(GeometryExtensions3.GetValue(chains[i2]), GeometryExtensions3.EndPoint(chains[i1])) <= d1)
                    {
                        chains[i2].Curves.InsertRange(0, chains[i1].Curves);
                        chains.RemoveAt(i1--);
                        break;
                    }
                    if (GeometryExtensions3.DistanceSquared(GeometryExtensions3.EndPoint(chains[i2]), GeometryExtensions3.GetValue(chains[i1])) <= d1)
                    {
                        chains[i2].Curves.AddRange(chains[i1].Curves);
                        chains.RemoveAt(i1--);
                        break;
                    }
                    if (GeometryExtensions3.DistanceSquared(GeometryExtensions3.EndPoint(chains[i2]), GeometryExtensions3.EndPoint(chains[i1])) <= d1)
                    {
                        chains[i1].Curves = GeometryExtensions2.Reverse(chains[i1]).Curves;
                        chains[i2].Curves.AddRange(chains[i1].Curves);
                        chains.RemoveAt(i1--);
                        break;
                    }
                }
            }

            return chains;
        }
        public static List<Polyline> MergeChains(this List<LineSegment> segments, double tolerance = 1e-6)
        {
            // Each segment becomes a polyline through PolylineFromEdge and then goes through the
            // polyline merge.
            List<Polyline> chains = segments.Select(DelegateCache.DelegateInstance.PolylineFromEdge).ToList();
            return chains.MergeChains(tolerance);
        }
        public static List<Polyline> MergeChains(this List<Polyline> polylines, double tolerance = 1e-6)
        {
            // The merge works on ClonePolyline results. Every polyline needs at least one corner,
            // since Corners[0] and Last() are read.
            List<Polyline> chains = polylines.Select(DelegateCache.DelegateInstance.ClonePolyline).ToList();

            double d1 = tolerance * tolerance;
            for (int i1 = 0; i1 < chains.Count; i1++)
            {
                for (int i2 = i1 + 1; i2 < chains.Count; i2++)
                {
                    // The shared corner is kept once. For i1 = [A,B,C] and i2 = [A,D], i1 becomes
                    // [B,C], reversed to [C,B], and is prepended to give [C,B,A,D].
                    if (GeometryExtensions3.DistanceSquared(chains[i2].Corners[0], chains[i1].Corners[0]) <= d1)
                    {
                        List<Vector3D> d2 = chains[i1].Corners.Skip(1).ToList();
                        d2.Reverse();
                        chains[i2].Corners.InsertRange(0, d2);
                        chains.RemoveAt(i1--);
                        break;
                    }
                    if (GeometryExtensions3.DistanceSquared(chains[i2].Corners[0], chains[i1].Corners.Last()) <= d1)
                    {
                        // i1's list becomes the joined list: [A,B,C] with i2 = [C,D] gives
                        // [A,B,C,D].
                        List<Vector3D> d2 = chains[i1].Corners;
                        d2.AddRange(chains[i2].Corners.Skip(1).ToList());
                        chains[i2].Corners = d2;
                        chains.RemoveAt(i1--);
                        break;
                    }
                    if (GeometryExtensions3.DistanceSquared(chains[i2].Corners.Last(), chains[i1].Corners[0]) <= d1)
                    {
                        chains[i2].Corners.AddRange(chains[i1].Corners.Skip(1).ToList());
                        chains.RemoveAt(i1--);
                        break;
                    }
                    if (GeometryExtensions3.DistanceSquared(chains[i2].Corners.Last(), chains[i1].Corners.Last()) <= d1)
                    {
                        // For end-to-end contact, i1 is reversed in place, then its corners after
                        // the shared one are appended to i2.
                        chains[i1].Corners.Reverse();
                        chains[i2].Corners.AddRange(chains[i1].Corners.Skip(1).ToList());
                        chains.RemoveAt(i1--);
                        break;
                    }
                }
            }

            return chains;
        }
    }
}
