/*
 * Turns sets of planar curves into merged regions, and collects line segments, poses, polylines
 * and composite curves into groups. BuildRegions checks and wraps its input, drops curves that
 * InvokeIsWithinRegion matches against another, and groups the rest with GroupLinkedShapes. Within
 * each group it orients the curves, splits them at their crossings, and keeps only the pieces
 * whose midpoints fall outside the other curves. It then drops coincident pieces, chains the
 * survivors with MergeCloseChains and discards near-zero areas. SliceSegments runs collinear
 * segments through GetSpanEndpoints, ProjectIntervals, MergeIntervals and optionally
 * SubtractIntervals, in that order. ToPolyline samples each child curve by type and joins the
 * samples with MergeChains.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Diagnostics;
using Geometry;
using Resources;

namespace App.Geometry
{
    /// <summary>
    /// Enumerable extensions.
    /// </summary>
    public static partial class GeometryExtensions
    {
        /// <summary>
        /// Union together the items in the input.
        /// </summary>
        /// <param name="items">Geometric items to union.</param>
        /// <param name="tolerance">The tolerance of the union.</param>
        /// <returns>The unioned items.</returns>
        public static List<CompositeCurve> BuildRegions(this IEnumerable<Curve2> items, double tolerance = 0.000001)
        {
            // ToList yields a new list, so the RemoveAt calls below change only this copy and
            // never the caller's sequence.
            List<Curve2> curves = items.ToList();
            // One bare LineSegment or CircularArc anywhere rejects the whole input with null,
            // while an empty input gives an empty list, so callers must tell null apart from
            // empty.
            if (curves.Any(item => item is LineSegment || item is CircularArc))
            {
                Logger.Error(StringTable.GetCachedText704());
                return null;
            }

            List<CompositeCurve> result = new List<CompositeCurve>();
            if (curves.Count == 0)
                return result;
            if (curves.Count == 1)
            {
                // A single CompositeCurve is returned as the same instance; any other single curve
                // is wrapped in a new composite built from ExpandInstrument.
                if (curves[0] is CompositeCurve)
                {
                    result.Add(curves[0] as CompositeCurve);
                    return result;
                }
                else
                {
                    result.Add(new CompositeCurve { Curves = GeometryExtensions3.ExpandInstrument(curves[0]).ToList() });
                    return result;
                }
            }
            else
            {
                // The Z extent is tested per item; with the default tolerance of 1e-6, one curve
                // spanning Z 0 to 0.01 sends every input down this path, where each is wrapped but
                // nothing is unioned or filtered by area.
                if (curves.Any(item => GeometryExtensions3.DynamicBounds(item).Max.Z - GeometryExtensions3.DynamicBounds(item).Min.Z > tolerance))
                {
                    Logger.Error(StringTable.GetCachedText701());

                    foreach (Curve2 curve in curves)
                    {
                        if (curve is CompositeCurve) result.Add(curve as CompositeCurve);
                        else
                        {
                            result.Add(new CompositeCurve { Curves = GeometryExtensions3.ExpandInstrument(curve).ToList() });
                        }
                    }
                    return result;
                }

                // When the pair (outer, inner) passes InvokeIsWithinRegion, the curve at inner
                // (the second argument) is removed and outer is set to -1, so after the increment
                // the scan starts again at 0; this repeats until no pair matches.
                for (int outer = 0; outer < curves.Count; outer++)
                {
                    for (int inner = 0; inner < curves.Count; inner++)
                    {
                        if (outer == inner)
                            continue;
                        if (GeometryExtensions3.InvokeIsWithinRegion(curves[outer], curves[inner], true, tolerance))
                        {
                            curves.RemoveAt(inner);
                            outer = -1;
                            break;
                        }
                    }
                }

                List<Curve2> untouched = new List<Curve2>();
                // The area floor is the tolerance squared, so the default 1e-6 drops results whose
                // Area is at most 1e-12.
                double minArea = tolerance * tolerance;
                foreach (List<Curve2> group in curves.GroupLinkedShapes(tolerance))
                {
                    // Every curve in the group is compared with the centroid of the group's first
                    // curve and reversed when IsAngleInside fails, giving the group a shared
                    // orientation before splitting and before the direction test on coincident
                    // pieces.
                    Vector3 center = GeometryExtensions3.DispatchCentroid(group[0], 1e-06);
                    for (int i = 0; i < group.Count; i++)
                        if (!GeometryExtensions3.IsAngleInside(group[i], center, 1e-06))
                            group[i] = GeometryExtensions2.ReverseAsSegment(group[i]);

                    List<Curve2> pieces = new List<Curve2>();

                    // One crossing list per group index, kept parallel to group and to bounds.
                    var crossings = new List<Vector3D>[group.Count];
                    for (int i = 0; i < crossings.Length; i++)
                    {
                        crossings[i] = new List<Vector3D>();
                    }

                    // The bounds are computed once and used twice: as a cheap overlap filter
                    // before IntersectPaths, and as a cheap filter before the midpoint test.
                    var bounds = group.Select(item => GeometryExtensions3.DynamicBounds(item)).ToList();
                    // Each unordered pair is visited once, and its points are appended to both
                    // curves' lists, so a curve gathers crossings from every partner; repeated
                    // points are not removed.
                    for (int first = 0; first < group.Count - 1; first++)
                    {
                        for (int second = first + 1; second < group.Count; second++)
                        {
                            if (GeometryExtensions3.Intersects(bounds[first], bounds[second], 1e-06))
                            {
                                var points = GeometryExtensions3.IntersectPaths(group[first], group[second], tolerance);
                                crossings[first].AddRange(points);
                                crossings[second].AddRange(points);
                            }
                        }
                    }
                    for (int index = 0; index < group.Count; index++)
                    {
                        // Only curves with two or more crossings are split; a curve with zero or
                        // one crossing goes whole into untouched, even when other curves in its
                        // group are split.
                        if (crossings[index].Count() > 1)
                        {
                            var parts = GeometryExtensions2.SplitItem(group[index], crossings[index], 1e-06);
                            foreach (Curve2 part in parts)
                            {
                                bool keep = true;
                                // The probe is the piece's point at parameter 0.5; the piece is
                                // dropped as soon as the probe passes the bounds check and
                                // InvokeIsWithinRegion (with false) for any other curve of the
                                // group.
                                var probe = new List<Vector3D>() { GeometryExtensions3.PointAtParameterDynamic(part, 0.5) };
                                for (int other = 0; other < group.Count; other++)
                                {
                                    if (index != other)
                                    {
                                        if (GeometryExtensions3.ContainsAllVertices(bounds[other], probe, true, 1e-06) && GeometryExtensions3.InvokeIsWithinRegion(group[other], probe, false, tolerance))
                                        {
                                            keep = false;
                                            break;
                                        }
                                    }
                                }
                                if (keep)
                                    pieces.Add(part);
                            }
                        }
                        else
                            untouched.Add(group[index]);
                    }

                    // A pair of coincident pieces with the same direction at their midpoints loses
                    // only the lower index; if that was below i, i is decremented to keep pointing
                    // at the same piece, otherwise j is set to 0 before the loop's increment. A
                    // pair with opposite directions loses both pieces.
                    for (int i = 0; i < pieces.Count; i++)
                    {
                        for (int j = 0; j < pieces.Count; j++)
                        {
                            if (i != j)
                            {
                                if (!IsCoincident(pieces[i], pieces[j], tolerance))
                                    continue;
                                if (GeometryExtensions3.IsSameDirection(GeometryExtensions3.ValueAtFractionDynamic(pieces[i], 0.5, 1e-06), GeometryExtensions3.ValueAtFractionDynamic(pieces[j], 0.5, 1e-06), 1e-06))
                                {
                                    pieces.RemoveAt(Math.Min(j, i));
                                    if (i > j)
                                        i--;
                                    else
                                        j = 0;
                                }
                                else
                                {
                                    // The higher index is removed first so the lower index stays
                                    // valid; for example, with five pieces, i=1 and j=3, pieces 3
                                    // and 1 go, i becomes 0, and after the break and increment i=1
                                    // holds what was piece 2.
                                    pieces.RemoveAt(Math.Max(j, i));
                                    pieces.RemoveAt(Math.Min(j, i));
                                    i = Math.Min(j, i) - 1;
                                    break;
                                }
                            }
                        }
                    }

                    // Each group's surviving pieces are chained separately, so pieces from
                    // different groups are never joined.
                    result.AddRange(MergeCloseChains(pieces, tolerance));
                }
                // Untouched curves are appended after all groups' merged chains, and are wrapped
                // the same way as in the single-curve case.
                foreach (Curve2 leftover in untouched)
                {
                    if (leftover is CompositeCurve) result.Add(leftover as CompositeCurve);
                    else
                    {
                        result.Add(new CompositeCurve { Curves = GeometryExtensions3.ExpandInstrument(leftover).ToList() });
                    }
                }
                // i advances only when nothing is removed, so the element that shifts into slot i
                // is tested as well.
                for (int i = 0; i < result.Count; )
                {
                    if (GeometryExtensions3.Area(result[i], 1e-06) <= minArea)
                        result.RemoveAt(i);
                    else
                        i++;
                }
                return result;
            }
        }

        /// <summary>
        /// Returns the two extreme endpoints along direction, with the first being the one furthest
        /// back; an empty segment list throws in points.Last().
        /// </summary>
        static (Vector3D, Vector3D) GetSpanEndpoints(this List<LineSegment> segments, Vector3 direction, double tolerance)
        {
            var starts = segments.Select(segment => segment.First).ToList();
            var ends = segments.Select(segment => segment.Second).ToList();

            List<Vector3D> points;
            // The sort axis is the first of X, Y, Z whose direction component exceeds tolerance,
            // so a direction almost along Z still sorts by Z.
            if (Math.Abs(direction.X) > tolerance)
                points = starts.Union(ends).OrderBy(point => point.X).ToList();
            else if (Math.Abs(direction.Y) > tolerance)
                points = starts.Union(ends).OrderBy(point => point.Y).ToList();
            else
                points = starts.Union(ends).OrderBy(point => point.Z).ToList();

            // Sorting is always ascending, so a negative dot product flips the order; for
            // direction (-1,0,0) and sorted X values 0..5, the dot is -5 and the pair comes back
            // as (X=5, X=0).
            if (GeometryExtensions3.Dot(points.Last() - points[0], direction) < 0)
                points.Reverse();
            return (points[0], points.Last());
        }

        /// <summary>
        /// Converts each segment into an unsigned distance range from origin, written low to high,
        /// and sorts the ranges by start; this is the sort order MergeIntervals depends on.
        /// </summary>
        static List<(double, double)> ProjectIntervals(this List<LineSegment> segments, Vector3D origin, double tolerance)
        {
            var starts = segments.Select(segment => segment.First).ToList();
            var ends = segments.Select(segment => segment.Second).ToList();

            var intervals = new List<(double, double)>();
            for (int i = 0; i < segments.Count; i++)
            {
                double startDistance = GeometryExtensions3.Distance(starts[i], origin);
                double endDistance = GeometryExtensions3.Distance(ends[i], origin);

                var interval = startDistance > endDistance ? (endDistance, startDistance) : (startDistance, endDistance);
                intervals.Add(interval);
            }
            intervals.Sort((i1, i2) => i1.Item1.CompareTo(i2.Item1));
            return intervals;
        }

        /// <summary>
        /// Needs a non-empty list sorted by start; a gap of up to tolerance counts as touching. For
        /// example, with tolerance 1e-6, (0,2), (2.0000005,3) and (4,5) merge into (0,3) and (4,5).
        /// </summary>
        static List<(double, double)> MergeIntervals(this List<(double, double)> intervals, double tolerance)
        {
            var merged = new List<(double, double)>();

            var current = intervals[0];
            for (int i = 1; i < intervals.Count; i++)
            {
                if (current.Item2 - (intervals[i].Item1) >= -tolerance)
                {
                    // current is a local tuple copy, so widening its end changes only the merged
                    // range being built.
                    if (intervals[i].Item2 > current.Item2)
                        current.Item2 = intervals[i].Item2;
                }
                else
                {
                    merged.Add(current);
                    current = intervals[i];
                }
            }
            merged.Add(current);

            return merged;
        }

        /// <summary>
        /// Fits one line through all the endpoints, measures every segment as a distance range from
        /// the span's start projected onto that line, and merges the ranges. With splitAtEnds
        /// false, each merged range becomes a single segment at origin plus step times distance.
        /// </summary>
        static List<LineSegment> SliceSegments(this List<LineSegment> segments, double tolerance, bool splitAtEnds)
        {
            var points = segments.Select(segment => segment.First).Union(segments.Select(segment => segment.Second)).ToList();

            var line = FitLine(points, tolerance);

            var step = GeometryExtensions3.UnitEdgeVector(line, tolerance);
            var span = segments.GetSpanEndpoints(step, tolerance);

            var origin = GeometryExtensions3.ClosestPoint(line, span.Item1, true);
            var intervals = segments.ProjectIntervals(origin, tolerance);

            var merged = intervals.MergeIntervals(tolerance);
            if (splitAtEnds)
            {
                // With splitAtEnds true, merged ranges are cut at the original endpoints, and each
                // cut point is snapped to the nearest anchor from CollapseClusters, so pieces end
                // exactly on clustered input points.
                var pieces = merged.SubtractIntervals(intervals, tolerance);
                var anchors = CollapseClusters(points, tolerance);

                return pieces.Select(piece =>
                {
                    return new LineSegment
                    {
                        First = GeometryExtensions3.ClosestPoint(origin + step * piece.Item1, anchors),
                        Second = GeometryExtensions3.ClosestPoint(origin + step * piece.Item2, anchors),
                    };
                }).ToList();
            }
            else
                return merged.Select(interval => new LineSegment { First = origin + step * interval.Item1, Second = origin + step * interval.Item2 }).ToList();
        }
        /// <summary>
        /// Cuts each merged range at every original endpoint that lies more than tolerance inside
        /// it. For example, merged (0,5) with intervals (0,2) and (1,5) gives values 0, 1, 2, 5 and
        /// pieces (0,1), (1,2), (2,5).
        /// </summary>
        static List<(double, double)> SubtractIntervals(this List<(double, double)> merged, List<(double, double)> intervals, double tolerance)
        {
            var values = intervals.Select(interval => interval.Item1).Union(intervals.Select(interval => interval.Item2)).ToList();
            values.Sort();

            int current = 0;
            var cuts = new Dictionary<int, List<double>>();
            cuts.Add(0, new List<double>());

            foreach (var value in values)
            {
                // values are sorted, so the walk only moves forward; each step past a range's end
                // opens a cut list for the next range, which gives every merged range a key.
                while (value - merged[current].Item2 > tolerance)
                {
                    current++;
                    cuts.Add(current, new List<double>());
                }

                if (value - merged[current].Item1 > tolerance)
                {
                    // A cut is skipped when it lies within tolerance of the range's end or within
                    // three tolerances of an earlier cut, which stops near-duplicate endpoints
                    // from making sliver pieces.
                    if ((merged[current].Item2 - value > tolerance) && cuts[current].All(existing => Math.Abs(existing - value) > tolerance * 3))
                        cuts[current].Add(value);
                }
            }

            var result = new List<(double, double)>();
            foreach (var key in cuts.Keys.OrderBy(k => k))
            {
                var start = merged[key].Item1;
                foreach (var cut in cuts[key])
                {
                    result.Add((start, cut));
                    start = cut;
                }
                result.Add((start, merged[key].Item2));
            }

            return result;
        }

        /// <summary>
        /// Group together the items in the input that intersect each other.
        /// </summary>
        /// <param name="items">Geometric items to group.</param>
        /// <param name="tolerance">The tolerance of the intersection.</param>
        /// <returns>The geometric items grouped together.</returns>
        public static List<List<LineSegment>> GroupCollinearSegments(this List<LineSegment> items, double tolerance = 0.000001)
        {
            // Grouping is greedy and compares each item only with a group's first member, so an
            // item matching a later member but not the first starts a new group, and the result
            // depends on input order.
            var groups = new List<List<LineSegment>>();
            foreach (var item in items)
            {
                bool found = false;
                foreach (var group in groups)
                {
                    if (GeometryExtensions3.IsSameArc(item, group[0], tolerance))
                    {
                        group.Add(item);
                        found = true;
                        break;
                    }
                }
                if (!found)
                    groups.Add(new List<LineSegment>() { item });
            }
            return groups;
        }

        /// <summary>
        /// Group together the items in the input that intersect each other.
        /// </summary>
        /// <param name="items">Geometric items to group.</param>
        /// <param name="tolerance">The tolerance of the intersection.</param>
        /// <param name="length">The length of the invisible 1D bounding box in which the objects is enclosed for intersection.</param>
        /// <returns>The geometric items grouped together.</returns>
        public static List<List<Pose>> GroupOverlapping(this List<Pose> items, double tolerance = 0.000001, double length = 0.000001)
        {
            // Same first-member greedy grouping, with the Overlaps test also given the length
            // argument.
            var groups = new List<List<Pose>>();
            foreach (var item in items)
            {
                bool found = false;
                foreach (var group in groups)
                {
                    if (GeometryExtensions3.Overlaps(item, group[0], tolerance, length))
                    {
                        group.Add(item);
                        found = true;
                        break;
                    }
                }
                if (!found)
                    groups.Add(new List<Pose>() { item });
            }
            return groups;
        }

        /// <summary>
        /// Group together the items in the input that intersect each other.
        /// </summary>
        /// <param name="items">Geometric items to group.</param>
        /// <param name="tolerance">The tolerance of the intersection.</param>
        /// <returns>The geometric items grouped together.</returns>
        public static List<List<Polyline>> GroupOverlapping(this List<Polyline> items, double tolerance = 0.000001)
        {
            // Same first-member greedy grouping, using the polyline Overlaps test.
            var groups = new List<List<Polyline>>();
            foreach (var item in items)
            {
                bool found = false;
                foreach (var group in groups)
                {
                    if (GeometryExtensions3.Overlaps(item, group[0], tolerance))
                    {
                        group.Add(item);
                        found = true;
                        break;
                    }
                }
                if (!found)
                    groups.Add(new List<Polyline>() { item });
            }
            return groups;
        }

        /// <summary>
        /// Group together the items in the input that intersect each other.
        /// </summary>
        /// <param name="items">Geometric items to group.</param>
        /// <param name="tolerance">The tolerance of the intersection.</param>
        /// <returns>The geometric items grouped together.</returns>
        public static List<List<CompositeCurve>> GroupOverlapping(this List<CompositeCurve> items, double tolerance = 0.000001)
        {
            // Same first-member greedy grouping, using the composite-curve Overlaps test.
            var groups = new List<List<CompositeCurve>>();
            foreach (var item in items)
            {
                bool found = false;
                foreach (var group in groups)
                {
                    if (GeometryExtensions3.Overlaps(item, group[0], tolerance))
                    {
                        group.Add(item);
                        found = true;
                        break;
                    }
                }
                if (!found)
                    groups.Add(new List<CompositeCurve>() { item });
            }
            return groups;
        }

        /// <summary>
        /// Group together the items in the input that intersect each other.
        /// </summary>
        /// <param name="items">Geometric items to group.</param>
        /// <param name="tolerance">The tolerance of the intersection.</param>
        /// <returns>The geometric items grouped together.</returns>
        public static List<List<Curve2>> GroupLinkedShapes(this List<Curve2> items, double tolerance = 0.000001)
        {
            // Same first-member greedy grouping with AreLinked; BuildRegions relies on these
            // groups to decide which curves are intersected with each other.
            var groups = new List<List<Curve2>>();
            foreach (var item in items)
            {
                bool found = false;
                foreach (var group in groups)
                {
                    if (GeometryExtensions3.AreLinked(item, group[0], tolerance))
                    {
                        group.Add(item);
                        found = true;
                        break;
                    }
                }
                if (!found)
                    groups.Add(new List<Curve2>() { item });
            }
            return groups;
        }

        /// <summary>
        /// Convert a composite curve into a single polyline.
        /// </summary>
        /// <param name="shape">The composite curve to convert.</param>
        /// <param name="maxEdgeLength">The max length of the polyline edges.</param>
        /// <param name="differenceRatio">The ratio to the object that sets the max difference between the polyline and the original curve.</param>
        /// <param name="maxSegments">The bound on the number of segments used for an arc.</param>
        /// <param name="size">The size of the object; when not positive it is taken from the bounding box.</param>
        /// <returns>The polyline.</returns>
        public static Polyline ToPolyline(this CompositeCurve shape, double maxEdgeLength = 0.04, double differenceRatio = 0.001, int maxSegments = 200, double size = 0)
        {
            // A non-positive edge length returns null; a negative ratio is clamped to 0, and a
            // ratio above 0.01 only logs a warning and is kept.
            if (maxEdgeLength <= 0)
                return null;

            if (differenceRatio < 0)
                differenceRatio = 0;
            else if (differenceRatio > 0.01)
                Logger.Warning(StringTable.GetCachedText705());
            // size defaults to half the larger of the X and Y extents, with Z ignored; a 10 by 4
            // box gives size 5 and deviation 5 × 0.001 = 0.005.
            double deviation;
            if (size <= 0)
            {
                var box = GeometryExtensions3.DynamicBounds(shape);
                var min = box.Min;
                var max = box.Max;
                var height = max.Y - min.Y;
                var width = max.X - min.X;
                size = Math.Max(height, width) / 2;
            }
            deviation = size * differenceRatio;
            // When the deviation is smaller than the edge length, the edge length is reduced by it,
            // so 0.04 becomes 0.035 in the example above. Nested composites are passed the already
            // reduced length and reduce it again.
            if (deviation < maxEdgeLength)
                maxEdgeLength -= deviation;

            var polylines = new List<Polyline>();
            // Children are sampled by type with the shared deviation; nested composites receive
            // the already computed size, so their deviation matches the parent's.
            foreach (var curve in shape.Curves)
            {
                if (curve is CompositeCurve)
                    polylines.Add((curve as CompositeCurve).ToPolyline(maxEdgeLength, differenceRatio, maxSegments, size));
                if (curve is LineSegment)
                    polylines.Add((curve as LineSegment).SampleSegment(deviation, maxEdgeLength, maxSegments));
                else if (curve is Polyline)
                    polylines.Add((curve as Polyline).SamplePolyline(deviation, maxEdgeLength, maxSegments));
                else if (curve is CircularArc)
                    polylines.Add((curve as CircularArc).SampleCircle(deviation, maxEdgeLength, maxSegments));
                else if (curve is Circle)
                    polylines.Add((curve as Circle).SampleArc(deviation, maxEdgeLength, maxSegments));
            }
            // The sampled pieces are joined with a fixed 1e-6 tolerance, and only the first
            // resulting chain is returned.
            return MergeChains(polylines, 1e-06)[0];
        }

        /// <summary>
        /// deviation, edgeLength and maxSegments are ignored; the result is just the segment's two
        /// endpoints.
        /// </summary>
        static Polyline SampleSegment(this LineSegment segment, double deviation, double edgeLength, int maxSegments = 200)
        {
            return new Polyline { Corners = new List<Vector3D> { segment.First, segment.Second } };
        }

        static Polyline SamplePolyline(this Polyline polyline, double deviation, double edgeLength, int maxSegments = 200)
        {
            return new Polyline { Corners = polyline.Corners };
        }

        /// <summary>
        /// The step passed to Discretize comes from ComputeStep applied to the radius, with
        /// maxSegments passed as the bound.
        /// </summary>
        static Polyline SampleCircle(this CircularArc arc, double deviation, double edgeLength, int maxSegments = 200)
        {
            return GeometryExtensions2.Discretize(arc, ComputeStep(arc.Radius, deviation, edgeLength), maxSegments);
        }

        static Polyline SampleArc(this Circle circle, double deviation, double edgeLength, int maxSegments = 200)
        {
            // The step is clamped between π/maxSegments and π/4; the point count is ceil(π/step),
            // rounded down to a multiple of 4. For example, a step of 0.1 gives ceil(31.42) = 32,
            // and a step of 0.3 gives 11, which becomes 8.
            double step = Math.Min(Math.PI / 4, Math.Max(Math.PI / maxSegments, ComputeStep(circle.Angle, deviation, edgeLength)));
            int count = Convert.ToInt32(Math.Ceiling(Math.PI / step));
            count += count < 4 ? 4 : 0;
            return GeometryExtensions2.Discretize(circle, 0, count - count % 4);
        }

        /// <summary>
        /// Returns deviation divided by size plus offset; for example, deviation 0.005, size 0.5
        /// and offset 0.035 give 0.01 + 0.035 = 0.045.
        /// </summary>
        static double ComputeStep(double size, double deviation, double offset)
        {
            return deviation / size + offset;
        }
    }
}
