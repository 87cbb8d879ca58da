/*
 * Merges polyline curves into paths and rebuilds sets of segments along one shared line, with
 * helpers that group elements by a pairwise test and tessellate paths into polylines.
 * MergeSegments prunes contained curves, groups the rest with GroupByProximity4, orients each
 * group against its first member's normal, splits curves at mutual intersections, drops pieces
 * lying inside other curves, resolves overlapping pieces and joins what remains with MergeChains,
 * then discards results of near-zero area. SplitAlongLine runs its helpers in a fixed order: an
 * oriented box gives the line direction, FindExtremePoints and the box give an origin,
 * ProjectIntervals turns segments into sorted distance intervals, MergeIntervals joins them, and
 * ClipIntervals optionally cuts them again at the original endpoints. FitShape tessellates each
 * curve of a path through ToSegment overloads chosen at run time, recursing into nested paths, and
 * merges the pieces.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Geometry.Model;

namespace Geometry
{
    public static partial class GeometryExtensions2
    {
        public static List<Path2> MergeSegments(this IEnumerable<Curve3> curves, double tolerance = 1e-6)
        {
            // The input is copied into a list so that items can be removed during containment
            // pruning without touching the caller's sequence.
            var items = curves.ToList();
            // Only Polyline and Path2 items are accepted; any other curve type logs an error and
            // the whole call returns null rather than an empty list.
            if (items.Any(x => x as Geometry.Model.Polyline == null && x as Geometry.Model.Path2 == null))
            {
                Diagnostics.Logger.LogError(Contouring.Text.StringTable.Text652());
                return null;
            }
            List<Path2> result = new List<Path2>();
            if (items.Count == 0)
                return result;
            // A single item is returned as one path without any merging; a polyline is wrapped in
            // a new Path2 built from its curves.
            if (items.Count == 1)
            {
                if (items[0] is Path2)
                {
                    result.Add(items[0] as Path2);
                }
                else
                {
                    result.Add(new Path2 { Curves = GeometryExtensions3.ToCurves(items[0]).ToList() });
                }
                return result;
            }
            // At this point every item is a Polyline or a Path2, so this branch fires when at
            // least one Path2 is present; the items are then logged and returned as paths without
            // merging.
            if (items.Any(x => x as Geometry.Model.Polyline == null))
            {
                Diagnostics.Logger.LogError(Contouring.Text.StringTable.Text649());
                foreach (var x in items)
                {
                    if (x as Geometry.Model.Path2 != null)
                    {
                        result.Add(x as Path2);
                    }
                    else
                    {
                        result.Add(new Path2 { Curves = GeometryExtensions3.ToCurves(x).ToList() });
                    }
                }
                return result;
            }
            // When the pair test reports that item i covers item j, item j is removed and i is set
            // to -1 so the outer loop restarts from 0, because removal shifts indices and earlier
            // pairs must be checked again.
            for (int i = 0; i < items.Count; i++)
            {
                for (int j = 0; j < items.Count; j++)
                {
                    if (i != j)
                    {
                        if (GeometryExtensions3.DispatchContainsPair(items[i], items[j], true, tolerance))
                        {
                            items.RemoveAt(j);
                            i = -1;
                            break;
                        }
                    }
                }
            }
            var standalone = new List<Geometry.Model.Curve3>();
            // Results whose area is at or below the square of the tolerance are discarded at the
            // end; with the default 1e-6 this bound is 1e-12.
            var minArea = tolerance * tolerance;
            foreach (var cluster in GroupByProximity4(items, tolerance))
            {
                // Each cluster takes the normal of its first curve, and any member that fails the
                // ContainsPoint test with that normal is reversed, so all members of a cluster
                // share the first curve's orientation before intersections are computed.
                var normal = GeometryExtensions3.PrimitiveNormal(cluster[0], 1e-6);
                for (int j = 0; j < cluster.Count; j++)
                    if (!GeometryExtensions3.ContainsPoint(cluster[j], normal, 1e-6))
                        cluster[j] = CurveExtensions2.Reverse(cluster[j]);
                var pieces = new List<Geometry.Model.Curve3>();
                // One list of split points per cluster member, indexed like cluster and boxes.
                var splitPoints = new List<Geometry.Model.Point2>[cluster.Count];
                for (int x = 0; x < splitPoints.Length; x++)
                    splitPoints[x] = new List<Geometry.Model.Point2>();
                var boxes = cluster.Select(x => GeometryExtensions3.GetBounds(x)).ToList();
                for (int i = 0; i < cluster.Count - 1; i++)
                {
                    for (int j = i + 1; j < cluster.Count; j++)
                    {
                        // The cheap bounding-box overlap check runs before IntersectSegments, and
                        // each intersection point is recorded for both curves of the pair.
                        if (GeometryExtensions3.Overlaps(boxes[i], boxes[j], 1e-6))
                        {
                            var points = GeometryExtensions3.IntersectSegments(cluster[i], cluster[j], tolerance);
                            splitPoints[i].AddRange(points);
                            splitPoints[j].AddRange(points);
                        }
                    }
                }
                for (int x = 0; x < cluster.Count; x++)
                {
                    // A curve with at most one split point is not cut; it goes to standalone and
                    // is added to the result unchanged after all clusters are done.
                    if (splitPoints[x].Count() > 1)
                    {
                        foreach (var y in CurveExtensions2.SplitCurve(cluster[x], splitPoints[x], 1e-6))
                        {
                            bool keep = true;
                            // A piece is judged by its point at parameter 0.5; it is dropped when
                            // that point lies inside any other curve of the cluster, with a
                            // bounding-box test used to skip curves whose box does not contain the
                            // point.
                            var midpoint = new List<Geometry.Model.Point2> { GeometryExtensions3.PointAtParameter(y, 0.5) };
                            for (int j = 0; j < cluster.Count; j++)
                                if (x != j)
                                    if (GeometryExtensions3.Contains(boxes[j], midpoint, true, 1e-6))
                                        if (GeometryExtensions3.DispatchContains(cluster[j], midpoint, false, tolerance))
                                        {
                                            keep = false;
                                            break;
                                        }
                            if (keep)
                                pieces.Add(y);
                        }

                    }
                    else
                    {
                        standalone.Add(cluster[x]);
                    }
                }
                // Overlapping pieces are resolved pairwise; i and j index the same list that is
                // being shrunk, so both indices are adjusted after each removal.
                for (int i = 0; i < pieces.Count; i++)
                {
                    for (int j = 0; j < pieces.Count; j++)
                    {
                        if (i != j)
                        {
                            if (AreOverlapping(pieces[i], pieces[j], tolerance))
                            {
                                // Overlapping pieces with coinciding midpoints are treated as
                                // duplicates and only the one at the lower index is removed; when
                                // that was i, i already points to the next piece, and when it was
                                // j, decrementing i keeps it on the same piece.
                                if (GeometryExtensions3.IsNearlyEqualPoint(GeometryExtensions3.PointAtParameterDynamic(pieces[i], 0.5, 1e-6), GeometryExtensions3.PointAtParameterDynamic(pieces[j], 0.5, 1e-6), 1e-6))
                                {
                                    pieces.RemoveAt(Math.Min(j, i));
                                    if (i > j) i--;
                                    else j = 0;
                                }
                                else
                                {
                                    // Overlapping pieces with different midpoints are both
                                    // removed, the higher index first so the lower index stays
                                    // valid; i is set to one before the lower index so the outer
                                    // loop resumes scanning there.
                                    pieces.RemoveAt(Math.Max(j, i));
                                    pieces.RemoveAt(Math.Min(j, i));
                                    i = Math.Min(j, i) - 1;
                                    break;
                                }
                            }
                        }
                    }
                }
                // Each cluster's surviving pieces are chained into paths separately, so pieces
                // from different clusters are never joined.
                result.AddRange(MergeChains(pieces, tolerance));
            }
            foreach (var x in standalone)
            {
                if (x as Geometry.Model.Path2 != null)
                {
                    result.Add(x as Path2);
                }
                else
                {
                    result.Add(new Path2 { Curves = GeometryExtensions3.ToCurves(x).ToList() });
                }
            }
            // The index advances only when nothing was removed, because RemoveAt shifts the next
            // result into position i.
            for (int i = 0; i < result.Count; )
                if (GeometryExtensions3.Area(((Geometry.Model.Surface3)(result[i])), 1e-6) <= minArea)
                {
                    result.RemoveAt(i);
                }
                else
                    i++;
            return result;
        }
        /// <summary>
        /// Returns the two endpoints that lie first and last along direction. Points are sorted by
        /// the first coordinate whose direction component exceeds the tolerance (X, then Y, else
        /// Z), which orders them along the line as long as that component is not near zero; an
        /// empty segment list makes Last() throw.
        /// </summary>
        private static (Point2 v1, Point2 v2) FindExtremePoints(this List<Segment> segments, Vector direction, double tolerance)
        {
            var starts = segments.Select(x => x.Start).ToList();
            var ends = segments.Select(x => x.End).ToList();
            var points = new List<Point2>();
            if (Math.Abs(direction.X) > tolerance)
                points = starts.Union(ends).OrderBy(x => x.X).ToList();
            else if (Math.Abs(direction.Y) > tolerance)
                points = starts.Union(ends).OrderBy(x => x.Y).ToList();
            else
                points = starts.Union(ends).OrderBy(x => x.Z).ToList();
            // The sort is ascending by coordinate, so when direction points toward decreasing
            // values the list is reversed; afterwards points[0] is the earliest point along
            // direction.
            if (GeometryExtensions3.Dot(points.Last() - points[0], direction) < 0)
                points.Reverse();
            return (points[0], points.Last());
        }
        /// <summary>
        /// Each segment becomes an interval of its endpoints' distances from origin, stored smaller
        /// value first; for example distances 5 and 2 give (2, 5). Distances are unsigned, so they
        /// grow steadily along the line only when origin lies at or before every endpoint.
        /// </summary>
        private static List<(double v1, double v2)> ProjectIntervals(this List<Segment> segments, Point2 origin, double tolerance)
        {
            var starts = segments.Select(x => x.Start).ToList();
            var ends = segments.Select(x => x.End).ToList();
            var intervals = new List<(double v1, double v2)>();
            for (int i = 0; i < segments.Count; i++)
            {
                var startDistance = GeometryExtensions3.Distance(starts[i], origin);
                var endDistance = GeometryExtensions3.Distance(ends[i], origin);
                var interval = startDistance > endDistance ? (endDistance, startDistance) : (startDistance, endDistance);
                intervals.Add(interval);
            }
            // Sorting by interval start is the precondition MergeIntervals relies on.
            intervals.Sort((first, second) => first.v1.CompareTo(second.v1));
            return intervals;
        }
        /// <summary>
        /// Joins sorted intervals that overlap or are separated by a gap of at most tolerance. For
        /// example, with tolerance 1e-6, (0, 2) and (2.0000005, 3) give (0, 3), and (0, 2) followed
        /// by (1, 1.5) stays (0, 2) because a contained interval does not extend the end. An empty
        /// list makes intervals[0] throw.
        /// </summary>
        private static List<(double v1, double v2)> MergeIntervals(this List<(double v1, double v2)> intervals, double tolerance)
        {
            var merged = new List<(double t1, double t2)>();
            var current = intervals[0];
            for (int i = 1; i < intervals.Count; i++)
            {
                if (current.v2 - intervals[i].v1 >= -tolerance)
                {
                    if (intervals[i].v2 > current.v2)
                        current.v2 = intervals[i].v2;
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
        /// Collapses segments into the covered runs along their common line. The origin is the
        /// first extreme endpoint projected onto the oriented box, and each run is rebuilt as
        /// origin + direction * distance, which reproduces the measured positions when direction
        /// has unit length.
        /// </summary>
        private static List<Segment> SplitAlongLine(this List<Segment> segments, double tolerance, bool snap)
        {
            var points = segments.Select(x => x.Start).Union(segments.Select(x => x.End)).ToList();
            var box = ComputeOrientedBox(points, tolerance);
            var direction = GeometryExtensions3.SegmentDirection(box, tolerance);
            var extremes = FindExtremePoints(segments, direction, tolerance);
            var origin = GeometryExtensions3.Project(box, extremes.v1, true);
            var intervals = ProjectIntervals(segments, origin, tolerance);
            var merged = MergeIntervals(intervals, tolerance);
            // With snap, each run is also cut at the interior endpoints of the original segments,
            // and each resulting endpoint is passed through Project against the distinct set of
            // original endpoints instead of being placed at the computed position.
            if (snap)
            {
                merged = ClipIntervals(merged, intervals, tolerance);
                var distinct = DistinctPoints(points, tolerance);
                var result = new List<Segment>();
                foreach (var x in merged)
                {
                    var start = GeometryExtensions3.Project(origin + direction * x.v1, distinct);
                    var end = GeometryExtensions3.Project(origin + direction * x.v2, distinct);
                    result.Add(new Segment { Start = start, End = end });
                }
                return result;
            }
            else
                return merged.Select(x => new Geometry.Model.Segment { Start = origin + direction * x.v1, End = origin + direction * x.v2 }).ToList();
        }
        /// <summary>
        /// Cuts each merged run at the original interval endpoints lying strictly inside it.
        /// Example: intervals (0, 2) and (1, 3) merge to (0, 3); the sorted values 0, 1, 2, 3 give
        /// interior cuts 1 and 2, producing (0, 1), (1, 2) and (2, 3).
        /// </summary>
        private static List<(double v1, double v2)> ClipIntervals(this List<(double v1, double v2)> merged, List<(double v1, double v2)> intervals, double tolerance)
        {
            var values = intervals.Select(x => x.Item1).Union(intervals.Select(x => x.Item2)).ToList();
            values.Sort();
            var index = 0;
            var cuts = new Dictionary<int, List<double>>();
            cuts.Add(0, new List<double>());
            foreach (var x in values)
            {
                // The values are sorted and the runs are in order, so index only moves forward; it
                // stays in range because merged comes from the same intervals, making the largest
                // value the end of the last run, and every run on the way gets an entry in cuts.
                while (x - merged[index].v2 > tolerance)
                {
                    index++;
                    cuts.Add(index, new List<double>());
                }
                // A value becomes a cut only when it is more than tolerance inside both ends of
                // the run and more than tolerance away from every cut already recorded, so
                // near-duplicate endpoints add one cut.
                if (x - merged[index].v1 > tolerance && merged[index].v2 - x > tolerance)
                    if (cuts[index].All(y => Math.Abs(x - y) > tolerance))
                        cuts[index].Add(x);
            }
            var result = new List<(double v1, double v2)>();
            foreach (var key in cuts.Keys.OrderBy(x => x))
            {
                double start = merged[key].v1;
                foreach (var y in cuts[key])
                {
                    result.Add((start, y));
                    start = y;
                }
                result.Add((start, merged[key].v2));
            }
            return result;
        }
        /// <summary>
        /// Greedy grouping: each segment joins the first group whose first member passes
        /// AreParallel with it, otherwise it starts a new group. Only the first member is compared,
        /// so the grouping depends on input order; empty input gives an empty list.
        /// </summary>
        public static List<List<Segment>> GroupByProximity(this List<Segment> segments, double tolerance = 1e-6)
        {
            var groups = new List<List<Segment>>();
            foreach (var x in segments)
            {
                var found = false;
                foreach (var y in groups)
                {
                    if (GeometryExtensions3.AreParallel(x, y[0], tolerance))
                    {
                        y.Add(x);
                        found = true;
                        break;
                    }
                }
                if (!found)
                    groups.Add(new List<Segment> { x });
            }
            return groups;
        }
        /// <summary>
        /// Same first-match grouping as the segment overload, using AreCollinearGroups with
        /// separate distance and angle tolerances.
        /// </summary>
        public static List<List<Line2>> GroupByProximity(this List<Line2> lines, double tolerance = 1e-6, double angleTolerance = 1e-6)
        {
            var groups = new List<List<Line2>>();
            foreach (var x in lines)
            {
                var found = false;
                foreach (var y in groups)
                {
                    if (GeometryExtensions3.AreCollinearGroups(x, y[0], tolerance, angleTolerance))
                    {
                        y.Add(x);
                        found = true;
                        break;
                    }
                }
                if (!found)
                    groups.Add(new List<Line2> { x });
            }
            return groups;
        }
        /// <summary>
        /// Same first-match grouping, comparing each polyline with a group's first member through
        /// AreCollinearChains.
        /// </summary>
        public static List<List<Polyline>> GroupByProximity2(this List<Polyline> polylines, double tolerance = 1e-6)
        {
            var groups = new List<List<Polyline>>();
            foreach (var x in polylines)
            {
                var found = false;
                foreach (var y in groups)
                {
                    if (GeometryExtensions3.AreCollinearChains(x, y[0], tolerance))
                    {
                        y.Add(x);
                        found = true;
                        break;
                    }
                }
                if (!found)
                    groups.Add(new List<Polyline> { x });
            }
            return groups;
        }
        /// <summary>
        /// Same first-match grouping for paths, using AreCollinearContours.
        /// </summary>
        public static List<List<Path2>> GroupByProximity2(this List<Path2> paths, double tolerance = 1e-6)
        {
            var groups = new List<List<Path2>>();
            foreach (var x in paths)
            {
                var found = false;
                foreach (var y in groups)
                {
                    if (GeometryExtensions3.AreCollinearContours(x, y[0], tolerance))
                    {
                        y.Add(x);
                        found = true;
                        break;
                    }
                }
                if (!found)
                    groups.Add(new List<Path2> { x });
            }
            return groups;
        }
        /// <summary>
        /// Same first-match grouping for general curves, using AreCollinearElements; MergeSegments
        /// uses it to form its clusters.
        /// </summary>
        public static List<List<Curve3>> GroupByProximity4(this List<Curve3> curves, double tolerance = 1e-6)
        {
            var groups = new List<List<Curve3>>();
            foreach (var x in curves)
            {
                var found = false;
                foreach (var y in groups)
                {
                    if (GeometryExtensions3.AreCollinearElements(x, y[0], tolerance))
                    {
                        y.Add(x);
                        found = true;
                        break;
                    }
                }
                if (!found)
                    groups.Add(new List<Curve3> { x });
            }
            return groups;
        }
        /// <summary>
        /// Overloads of ToSegment are chosen by the runtime type of the curve in FitShape; a
        /// segment becomes a two-point polyline and ignores the deviation, tolerance and
        /// segment-count arguments.
        /// </summary>
        private static Polyline ToSegment(this Segment segment, double deviation, double tolerance, int maxSegments = 200)
        {
            return new Polyline { Points = new List<Point2> { segment.Start, segment.End } };
        }
        private static Polyline ToSegment(this Polyline polyline, double deviation, double tolerance, int maxSegments = 200)
        {
            return new Polyline { Points = polyline.Points };
        }
        /// <summary>
        /// A circle is tessellated with the angular step from ComputeStep applied to its radius,
        /// with maxSegments passed through to Tessellate.
        /// </summary>
        private static Polyline ToSegment(this Circle circle, double deviation, double tolerance, int maxSegments = 200)
        {
            return CurveExtensions2.Tessellate(circle, ComputeStep(circle.Radius, deviation, tolerance), maxSegments);
        }
        private static Polyline ToSegment(this Ray ray, double deviation, double tolerance, int maxSegments = 200)
        {
            // The step is clamped between π/maxSegments and π/4. The count is ceil(π/step) rounded
            // down to a multiple of 4; for example a step of 0.3 gives ceil(10.47) = 11, then 11 -
            // 3 = 8. Since the step is at most π/4, the count is at least 4.
            var step = Math.Min(Math.PI / 4, Math.Max(Math.PI / maxSegments, ComputeStep(ray.Length, deviation, tolerance)));
            var count = Convert.ToInt32(Math.Ceiling(Math.PI / step));
            count += count < 4 ? 4 : 0;
            return CurveExtensions2.Tessellate(ray, 0, count - count % 4);
        }
        /// <summary>
        /// The step shrinks as radius grows for a fixed deviation; a zero radius with positive
        /// deviation gives positive infinity, which the ray overload clamps to π/4.
        /// </summary>
        private static double ComputeStep(double radius, double deviation, double tolerance) => deviation / radius + tolerance;
        public static Polyline FitShape(this Path2 path, double tolerance = 0.04, double ratio = 0.001, int maxSegments = 200, double size = 0)
        {
            // A tolerance of zero or below returns null. The subtraction further down runs only
            // when deviation is below the tolerance, so the reduced tolerance stays positive and
            // recursive calls never reach this return.
            if (tolerance <= 0)
                return null;
            // A negative ratio is treated as 0; a ratio above 0.01 only logs a warning and is
            // still used.
            if (ratio < 0)
                ratio = 0;
            else if (ratio > 0.01)
                Diagnostics.Logger.LogWarning(Contouring.Text.StringTable.Text653());
            // Without a given size, half the larger side of the bounding box is used; for a 10 by
            // 4 box, size is 5, and the default ratio 0.001 gives a deviation of 0.005, lowering
            // tolerance 0.04 to 0.035.
            if (size <= 0)
            {
                var bbox2 = GeometryExtensions3.GetBoundingBox(path);
                var min = bbox2.Min;
                var max = bbox2.Max;
                var width = max.X - min.X;
                size = Math.Max(max.Y - min.Y, width) / 2;
            }
            var deviation = size * ratio;
            // When the chord deviation is smaller than the tolerance, it is subtracted from it, so
            // nested paths fitted recursively use what is left.
            if (deviation < tolerance)
                tolerance -= deviation;
            var polylines = new List<Polyline>();
            foreach (var curve in path.Curves)
            {
                // Nested paths are fitted recursively with the same size, so they use the same
                // deviation as the outer path.
                if (curve as Path2 != null)
                    polylines.Add(FitShape(curve as Path2, tolerance, ratio, maxSegments, size));
                else
                    polylines.Add(ToSegment((dynamic)curve, deviation, tolerance, maxSegments));
            }
            // Only the first polyline returned by MergeOverlaps is kept as the result.
            return MergeOverlaps(polylines, 1e-6)[0];
        }
    }
}
