/*
 * Computes the common region of two closed boundaries. Each boundary is split at their mutual
 * intersection points, only the pieces whose midpoint lies inside the other boundary are kept, and
 * the surviving pieces are joined back into loops. The Polyline and Curve2 overloads run the same
 * pipeline: closure and touch checks, splitting, a midpoint containment test, removal of
 * duplicated pieces along shared edges, chain merging, and a final drop of loops with negligible
 * area. The list overloads repeat the work across many curves, advancing one input curve per pass.
 * The LineSegment helpers project collinear segments onto one direction and work on 1D intervals.
 * BuildRegions keeps the boundary pieces of overlapping polylines that no other curve covers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Diagnostics;
using Resources;
using Geometry;

namespace App.Geometry
{
    public static partial class GeometryExtensions
    {
        /// <summary>
        /// Returns an empty list, not null, when either polyline is open or the two do not touch;
        /// otherwise it returns the loops of the shared region.
        /// </summary>
        public static List<Polyline> Intersection(this Polyline first, Polyline second, double tolerance = 1e-06, double pointTolerance = 1e-06)
        {
            var scaler = new ScaleClosure { Scale = tolerance };

            // 幾何的にエラー
            if (!first.IsClosed2(tolerance) || !second.IsClosed2(tolerance))
            {
                // The warning is the only sign of open input, since the returned empty list looks
                // the same as the result for two closed polylines that do not touch.
                Logger.Warn(StringTable.GetCachedText701());
                return new List<Polyline>();
            }

            // 接しているか
            if (!first.Touches(second, tolerance)) return new List<Polyline>();

            // ポイントの半径の2乗
            double rr = tolerance * tolerance;

            // 戻り値の格納先
            var separatedCurves = new List<Polyline>();

            // The same intersection points split both polylines, so pieces from first and second
            // end at identical points, which the endpoint comparison in IsCoincident needs.
            List<Vector3D> lns = first.IntersectPolylines(second, tolerance, pointTolerance);

            var xis = first.SplitAtIntersections(lns, tolerance);
            var xys = second.SplitAtIntersections(lns, tolerance);

            // 相手に重なっているかどうか
            foreach (var xi in xis)
            {
                // Pieces run between intersection points, so one sample at the middle is taken to
                // stand for the whole piece when testing containment in the other polygon.
                var ts = new List<Vector3D>() { xi.PointAt(0.5) };
                bool xk = second.IsWithinRegion(ts, true, tolerance);
                if (xk) separatedCurves.Add(xi);
            }

            foreach (var xy in xys)
            {
                var ts = new List<Vector3D>() { xy.PointAt(0.5) };
                bool xk = first.IsWithinRegion(ts, true, tolerance);
                if (xk) separatedCurves.Add(xy);
            }

            // 重複を削除
            var isOverlap = false;

            // isOverlap is true when the two polygon normals point the same way (dot product
            // within tolerance of 1); with opposite winding the dot is near -1, the flag stays
            // false, and the duplicate rule below is flipped.
            if (Math.Abs(first.PolygonNormal(1e-06).Dot(second.PolygonNormal(1e-06)) - 1) <= tolerance)
                isOverlap = true;

            // A shared edge yields one piece from each polyline; this pass finds such pairs and
            // either keeps one copy or drops both. Removals shift later elements down, hence the
            // manual index adjustments.
            for (int t = 0; t < separatedCurves.Count; t++)
            {
                for (int i = 0; i < separatedCurves.Count; i++)
                {
                    // 自身でなく かつ 重複してたら
                    if (t != i && IsCoincident(separatedCurves[t], separatedCurves[i], tolerance))
                    {
                        var sameMidpoint = GeometryExtensions3.IsAlmostEqual(separatedCurves[t].ValueAtFraction(0.5, 1e-06), separatedCurves[i].ValueAtFraction(0.5, 1e-06), 1e-06);

                        // One copy is kept when the midpoints agree under matching normals, or
                        // differ under opposite normals; any other combination removes both
                        // pieces.
                        if (isOverlap && sameMidpoint || !isOverlap && !sameMidpoint)
                        {
                            // After removing the lower index, if t was the higher one its curve
                            // now sits at t-1, so t is decremented to stay on it.
                            separatedCurves.RemoveAt(Math.Min(i, t));

                            if (t > i)
                                t--;
                            else
                                i = 0;
                        }
                        else
                        {
                            // The higher index is removed first so the lower index still points at
                            // its curve for the second RemoveAt.
                            separatedCurves.RemoveAt(Math.Max(i, t));

                            separatedCurves.RemoveAt(Math.Min(i, t));

                            if (t > 0)
                                t--;
                            else
                                i = 0;
                        }
                    }
                }
            }

            // Joins the kept pieces end to end into loops, then passes each through the
            // tolerance-based scaler.
            List<Polyline> merged = MergeChains(separatedCurves, tolerance).Select(x => scaler.ScaleCurve(x)).ToList();

            int index = 0;
            while (index < merged.Count)
            {
                // Area is compared with tolerance squared, e.g. tolerance 1e-3 drops loops of area
                // 1e-6 or less, clearing slivers left by near-tangent contact.
                if (merged[index].Area(1e-06) <= rr) merged.RemoveAt(index);
                else index++;
            }

            return merged;
        }

        /// <summary>
        /// Starting from the first curve, each pass rebuilds result from the pieces
        /// AppendSubdivided yields for every current result curve, with merge.Index naming the next
        /// input curve.
        /// </summary>
        public static List<Polyline> Intersection(this List<Polyline> curves, double tolerance = 1e-06)
        {
            var state = new CurveListState { Curves = curves, Tolerance = tolerance };

            // With fewer than two curves the caller's own list comes back, not a copy.
            if (state.Curves.Count < 2) return state.Curves;

            var result = new List<Polyline>();

            foreach (var curve in state.Curves)
            {
                // A single curve with area at or below tolerance (not its square) returns the
                // result as it stands here, which is still empty.
                if (curve.Area(1e-06) <= state.Tolerance) return result;
            }

            result.Add(state.Curves[0]);

            var merge = new MergeState { Input = state, Index = 1 };

            while (merge.Index < merge.Input.Curves.Count)
            {
                var step = new MergeStep { State = merge, Pieces = new List<Polyline>() };
                // AppendSubdivided fills step.Pieces; once a pass produces no pieces, result is
                // empty and every later pass keeps it empty.
                result.ForEach(x => step.AppendSubdivided(x));
                result = step.Pieces;
                merge.Index++;
            }

            return result;
        }

        /// <summary>
        /// Only line-like Curve2 types are accepted: a ParametricCurve or Ellipse2 on either side
        /// returns null, while open or non-touching curves return an empty list, so callers must
        /// handle both.
        /// </summary>
        public static List<CompositeCurve> Intersection(this Curve2 first, Curve2 second, double tolerance = 1e-06)
        {
            var scaler = new RadiusScaler { Radius = tolerance };

            // 曲線的なクラスが渡されたらエラー
            if (first is ParametricCurve || first is Ellipse2 || second is ParametricCurve || second is Ellipse2)
            {
                Logger.Warn(StringTable.GetCachedText702());
                return null;
            }

            // 幾何的にエラー
            if (!first.IsClosedLoop(tolerance) || !second.IsClosedLoop(tolerance))
            {
                Logger.Warn(StringTable.GetCachedText703());
                return new List<CompositeCurve>();
            }

            // 接しているか
            if (!first.Touches(second, tolerance)) return new List<CompositeCurve>();

            // ポイントの半径の2乗
            double rr = tolerance * tolerance;

            // 戻り値の格納先
            var separatedCurves = new List<Curve2>();

            List<Vector3D> lns = first.IntersectPaths(second, tolerance);

            var xis = new List<Curve2>();
            var xys = new List<Curve2>();

            // Without intersection points the whole curves stand as single pieces, so a loop lying
            // inside the other is still kept by the midpoint test.
            if (lns.Count == 0)
            {
                xis.Add(first);
                xys.Add(second);
            }
            else
            {
                xis.AddRange(first.SplitItem(lns, tolerance));
                xys.AddRange(second.SplitItem(lns, tolerance));
            }

            // 相手に重なっているかどうか
            foreach (var xi in xis)
            {
                var ts = new List<Vector3D>() { xi.PointAt(0.5) };
                bool xk = second.InvokeIsWithinRegion(ts, true, tolerance);
                if (xk) separatedCurves.Add(xi);
            }
            foreach (var xy in xys)
            {
                var ts = new List<Vector3D>() { xy.PointAt(0.5) };
                bool xk = first.InvokeIsWithinRegion(ts, true, tolerance);
                if (xk) separatedCurves.Add(xy);
            }

            // 重複を削除
            var isOverlap = false;

            // Same orientation test as the polyline overload, here taken from the DispatchCentroid
            // vectors.
            if (Math.Abs(first.DispatchCentroid(1e-06).Dot(second.DispatchCentroid(1e-06)) - 1) <= tolerance)
                isOverlap = true;

            for (int t = 0; t < separatedCurves.Count; t++)
            {
                for (int i = 0; i < separatedCurves.Count; i++)
                {
                    // 自身でなく かつ 重複してたら
                    if (t != i && IsCoincident(separatedCurves[t], separatedCurves[i], tolerance))
                    {
                        var sameMidpoint = GeometryExtensions3.IsAlmostEqual(separatedCurves[t].ValueAtFractionDynamic(0.5, 1e-06), separatedCurves[i].ValueAtFractionDynamic(0.5, 1e-06), 1e-06);

                        if (isOverlap && sameMidpoint || !isOverlap && !sameMidpoint)
                        {
                            separatedCurves.RemoveAt(Math.Min(i, t));

                            if (t > i)
                                t--;
                            else
                                i = 0;
                        }
                        else
                        {
                            separatedCurves.RemoveAt(Math.Max(i, t));

                            separatedCurves.RemoveAt(Math.Min(i, t));

                            if (t > 0)
                                t--;
                            else
                                i = 0;
                        }
                    }
                }
            }

            // MergeCloseChains joins the surviving pieces; unlike the polyline overload, the
            // filter below also drops any merged result that is not a closed loop.
            var merged = MergeCloseChains(separatedCurves, tolerance).Select(x => scaler.ScaleCurve(x)).ToList();

            int index = 0;
            while (index < merged.Count)
            {
                if (merged[index].Area(1e-06) <= rr || !merged[index].IsClosedLoop(tolerance)) merged.RemoveAt(index);
                else index++;
            }

            return merged;
        }

        /// <summary>
        /// Non-composite inputs are wrapped into a CompositeCurve built from ExpandInstrument, so
        /// every pass works on one type.
        /// </summary>
        public static List<CompositeCurve> Intersection(this IEnumerable<Curve2> curves, double tolerance = 1e-06)
        {
            var input = new ScaledCurveInput { Tolerance = tolerance };
            var curveList = curves.ToList();

            input.Curves = new List<CompositeCurve>();

            foreach (var curve in curveList)
            {
                if (curve is CompositeCurve)
                    input.Curves.Add(curve as CompositeCurve);
                else
                    input.Curves.Add(new CompositeCurve() { Curves = curve.ExpandInstrument().ToList() });
            }

            // Fewer than two curves returns the wrapped list directly.
            if (input.Curves.Count < 2) return input.Curves;

            var result = new List<CompositeCurve>();

            foreach (var item in input.Curves)
            {
                // As in the polyline list overload, one curve with near-zero area returns the
                // still-empty result.
                if (item.Area(1e-06) <= input.Tolerance) return result;
            }

            result.Add(input.Curves[0]);

            var state = new ScaledCurveState { Input = input, Index = 1 };

            for (; state.Index < state.Input.Curves.Count; state.Index++)
            {
                // ToList matters inside the loop: SelectMany is lazy and the lambda reads
                // state.Index, so without materializing here every deferred expansion would run
                // later with the final index.
                result = result.SelectMany(x => state.ExpandCurve(x)).ToList();
            }

            return result;
        }

        /// <summary>
        /// Two curves count as coincident when their endpoints match pairwise in either direction
        /// and their PointAt(0.5) samples also match, all compared as squared distances against
        /// tolerance squared.
        /// </summary>
        private static bool IsCoincident(this Curve2 first, Curve2 second, double tolerance = 1e-06)
        {
            // ポイントの半径の2乗
            double rr = tolerance * tolerance;

            var firstEnd = first.GetValue();
            var secondEnd = second.GetValue();

            var firstStart = first.EndPoint();
            var secondStart = second.EndPoint();

            // The second clause accepts a piece traced the other way round, e.g. A to B against B
            // to A.
            if (firstEnd.DistanceSquared(secondEnd) <= rr && firstStart.DistanceSquared(secondStart) <= rr ||
                firstEnd.DistanceSquared(secondStart) <= rr && firstStart.DistanceSquared(secondEnd) <= rr)
            {
                var firstMiddle = first.PointAt(0.5);
                var secondMiddle = second.PointAt(0.5);

                // Matching ends alone are not enough: two different paths between the same points
                // differ at the middle.
                return firstMiddle.DistanceSquared(secondMiddle) <= rr;
            }

            return false;
        }

        /// <summary>
        /// Returns the stretches where two sets of segments overlap after projection onto the
        /// direction of first[0], so first must be non-empty and the result is only meaningful for
        /// segments along that line.
        /// </summary>
        private static List<LineSegment> Overlap(this List<LineSegment> first, List<LineSegment> second, double tolerance)
        {
            var factory = new ParametricPointFactory();
            factory.Step = first[0].UnitEdgeVector(1e-06);

            var firstSpan = GetSpanEndpoints(first, factory.Step, tolerance);

            var secondSpan = GetSpanEndpoints(second, factory.Step, tolerance);

            // The origin is whichever span start comes earlier along the step direction, so
            // parameters on both sides are measured from the same point.
            factory.Origin = (firstSpan.Item1 - secondSpan.Item1).Dot(factory.Step) < 0 ? firstSpan.Item1 : secondSpan.Item1;

            var firstIntervals = ProjectIntervals(first, factory.Origin, tolerance);
            var secondIntervals = ProjectIntervals(second, factory.Origin, tolerance);

            var firstMerged = MergeIntervals(firstIntervals, tolerance);
            var secondMerged = MergeIntervals(secondIntervals, tolerance);

            var overlaps = new List<(double, double)>();

            int index = 0;

            foreach (var interval in firstMerged)
            {
                // index is not reset between outer intervals: the sweep only moves forward through
                // secondMerged, so both merged lists need to run in ascending order.
                for (; index < secondMerged.Count; index++)
                {
                    // Overlap needs more than tolerance on both sides, e.g. [0,5] against [3,8]
                    // gives (3,5), while [0,5] against [5,8] only touches and is skipped.
                    if (interval.Item1 - secondMerged[index].Item2 < -tolerance && interval.Item2 - secondMerged[index].Item1 > tolerance) overlaps.Add((Math.Max(interval.Item1, secondMerged[index].Item1), Math.Min(interval.Item2, secondMerged[index].Item2)));
                    // Stops without advancing when the second interval reaches past the end of the
                    // current one, since that interval may also overlap the next one from first;
                    // in the example above index stays on [3,8].
                    if (interval.Item2 - secondMerged[index].Item2 < tolerance) break;
                }
            }

            // Each parameter pair is turned into a segment by the factory, which holds the origin
            // and step set above.
            return overlaps.Select(x => factory.CreateInterval(x)).ToList();
        }

        /// <summary>
        /// Returns the stretch shared by all segments after fitting one line through their
        /// endpoints, or null when that stretch is no longer than tolerance.
        /// </summary>
        private static LineSegment Overlap(this List<LineSegment> segments, double tolerance)
        {
            var line = FitLine(segments.Select(x => DelegateCache.DelegateInstance.EdgeOrigin(x))
                    .Union(segments.Select(x => DelegateCache.DelegateInstance.EdgeTerminal(x))), tolerance);

            var direction = line.UnitEdgeVector(tolerance);

            var span = GetSpanEndpoints(segments, direction, tolerance);
            var origin = line.ClosestPoint(span.Item1, true);

            var intervals = ProjectIntervals(segments, origin, tolerance);

            // The shared part starts at the highest interval start and ends at the lowest interval
            // end, e.g. [0,4] and [1,6] give start 1 and end 4, a segment of length 3.
            double start = intervals.Select(x => DelegateCache.DelegateInstance.FirstItem(x)).OrderByDescending(x => DelegateCache.DelegateInstance.Identity(x)).First();
            double end = intervals.Select(x => DelegateCache.DelegateInstance.SecondItem(x)).OrderBy(x => DelegateCache.DelegateInstance.IdentityValue(x)).First();
            if (end - start > tolerance)
                return new LineSegment() { First = origin + direction * start, Second = origin + direction * end };
            else return null;
        }

        /// <summary>
        /// Segments failing IsAboveThreshold against tolerance squared are dropped first;
        /// SliceSegments runs only when IsSameArc holds for the original pair, even if one of them
        /// was just filtered out.
        /// </summary>
        public static List<LineSegment> BuildRegions(this LineSegment first, LineSegment second, double tolerance = 1e-06, bool invert = false)
        {
            var threshold = new SquaredToleranceState { Threshold = tolerance * tolerance };

            // ポイントだったら除外
            var segments = new LineSegment[] { first, second }.Where(x => threshold.IsAboveThreshold(x)).ToList();
            if (first.IsSameArc(second, tolerance)) segments = SliceSegments(segments, tolerance, invert);

            return segments;
        }

        public static List<LineSegment> BuildRegions(this List<LineSegment> segments, double tolerance = 1e-06, bool invert = false)
        {
            var filter = new SegmentFilterState { Tolerance = tolerance, IsInverted = invert };

            // ポイントの半径の2乗
            filter.Threshold = filter.Tolerance * filter.Tolerance;

            // Filters out segments below the squared limit, groups the rest into collinear sets,
            // prunes each set through the filter state and flattens the groups back into a single
            // list.
            return GroupCollinearSegments(segments.Where(x => filter.IsAboveLimit(x)).ToList(), filter.Tolerance)
                .Select(x => filter.PruneCandidates(x))
                .SelectMany(x => DelegateCache.DelegateInstance.AsEdgeEnumerable(x))
                .ToList();
        }

        /// <summary>
        /// Works in place: the caller's list loses every curve found within another before
        /// grouping. Fewer than two curves, or any curve for which IsOutsideTolerance holds,
        /// returns the input unchanged.
        /// </summary>
        public static List<Polyline> BuildRegions(this List<Polyline> curves, double tolerance = 1e-06)
        {
            var state = new CurveSetState { Tolerance = tolerance };

            if (curves.Count < 2) return curves;

            else if (curves.Any(x => state.IsOutsideTolerance(x)))
            {
                Logger.Warn(StringTable.GetCachedText701());
                return curves;
            }

            // 完全に重なっているのがあったら削除
            for (int t = 0; t < curves.Count; t++)
            {
                for (int i = 0; i < curves.Count; i++)
                {
                    // 自身でなく かつ 重複してたら
                    if (t != i && curves[t].IsWithinRegion(curves[i], true, tolerance))
                    {
                        // After a removal t is set to -1 so the outer loop restarts from 0,
                        // because indices past the removed curve have shifted.
                        curves.RemoveAt(i);
                        t = -1;
                        break;
                    }
                }
            }

            var result = new List<Polyline>();

            double rr = tolerance * tolerance;

            foreach (var group in GroupOverlapping(curves, tolerance))
            {
                // 方向を調整
                var normal = group[0].DispatchCentroid(1e-06);

                // Every curve in the group is made counter-clockwise against the first curve's
                // DispatchCentroid vector, so all windings agree.
                for (int t = 0; t < group.Count; t++)
                    if (!group[t].IsCounterClockwise(normal, 1e-06))
                        group[t] = group[t].Reverse();

                var lines = new List<Polyline>();

                var boundaries = new List<Vector3D>[group.Count];

                for (int t = 0; t < boundaries.Length; t++)
                {
                    boundaries[t] = new List<Vector3D>();
                }

                // Boxes are taken before smoothing and serve as a cheap filter ahead of the exact
                // intersection and containment tests.
                var boxes = group.Select(x => DelegateCache.DelegateInstance.PolylineBoundsOf(x)).ToList();

                // 総当たりで
                for (int t = 0; t < group.Count - 1; t++)
                {
                    // Curves are smoothed in place before intersection, so split pieces come from
                    // the smoothed shapes.
                    group[t] = group[t].Smooth(tolerance, 1e-06);
                    for (int i = t + 1; i < group.Count; i++)
                    {
                        group[i] = group[i].Smooth(tolerance, 1e-06);

                        if (boxes[t].Intersects(boxes[i], 1e-06))
                        {
                            var common = group[t].IntersectPolylines(group[i], tolerance, 1e-06);

                            // The intersection points are recorded on both curves, so each curve
                            // is later split at every point it shares with any other.
                            boundaries[t].AddRange(common);
                            boundaries[i].AddRange(common);
                        }
                    }
                }

                // もし分離が必要なら
                for (int t = 0; t < group.Count; t++)
                {
                    // A curve with at most one intersection point is kept whole; with more, it is
                    // cut at all of them.
                    if (boundaries[t].Count() > 1)
                    {
                        var pieces = group[t].SplitAtIntersections(boundaries[t], 1e-06);

                        foreach (var piece in pieces)
                        {
                            bool keep = true;

                            var midpoints = new List<Vector3D>() { piece.PointAtParameter(0.5) };

                            // 自分では無いものとかぶっていたらダメ
                            for (int i = 0; i < group.Count; i++)
                            {
                                // A piece survives only if its midpoint lies inside no other
                                // curve, so only boundary not covered by another curve is kept;
                                // the box test skips the region test for distant curves.
                                if (t != i && boxes[i].ContainsAllVertices(midpoints, true, 1e-06) && group[i].IsWithinRegion(midpoints, false, tolerance))
                                {
                                    keep = false;
                                    break;
                                }
                            }

                            if (keep)
                                lines.Add(piece);
                        }
                    }
                    else
                        result.Add(group[t]);
                }

                // 完全に重なっているのがあったら削除
                for (int t = 0; t < lines.Count; t++)
                {
                    for (int i = 0; i < lines.Count; i++)
                    {
                        // 自身でなく かつ 重複してたら
                        if (t != i && IsCoincident(lines[t], lines[i], tolerance))
                        {
                            // Here matching midpoints keep one copy and differing ones drop both,
                            // like the isOverlap case of Intersection, since all curves were given
                            // the same winding above.
                            if (GeometryExtensions3.IsAlmostEqual(lines[t].ValueAtFraction(0.5, 1e-06), lines[i].ValueAtFraction(0.5, 1e-06), 1e-06))
                            {
                                lines.RemoveAt(Math.Min(i, t));

                                if (t > i)
                                    t--;
                                else
                                    i = 0;
                            }
                            else
                            {
                                lines.RemoveAt(Math.Max(i, t));

                                lines.RemoveAt(Math.Min(i, t));

                                if (t > 0)
                                    t--;
                                else
                                    i = 0;
                            }
                        }
                    }
                }

                // Loops merged from the split pieces join the untouched curves already in result.
                result.AddRange(MergeChains(lines, tolerance));
            }

            int index = 0;
            while (index < result.Count)
            {
                // Same area filter with tolerance squared, applied to untouched and merged curves
                // alike.
                if (result[index].Area(1e-06) <= rr) result.RemoveAt(index);
                else index++;
            }

            return result;
        }
    }
}
