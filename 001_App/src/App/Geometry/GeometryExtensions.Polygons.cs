/*
 * Turns loose line segments into planar polylines, and splits a chain of points (SeriesOptions)
 * and nodes (AxisOptions) wherever offsetting brings a point too close. BuildPolygons first cleans
 * the segments: it builds regions, splits segments at crossings, snaps their endpoints and removes
 * overlaps. It then groups touching segments, strips dangling branches, fits and projects onto a
 * plane, and hands each group to the cycle helpers. SplitByEvents lowers each point's Maximum by
 * the offset and pairs the points that fall below minDist with their node. GroupLoops nests those
 * pairs into index lists, BuildSubChain turns each list into new point and node lists, and
 * TraceOffsetCurves continues on each. ResolveEdge and IsEdgeVisible edit the chain around one
 * point, either inserting a zero-offset joint or removing the point and rebuilding a neighbouring
 * node.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Geometry;
using Mechanics;
using Resources;
using Diagnostics;
using DataBuilders;
using App.Contracts3;

namespace App.Geometry;

public static partial class GeometryExtensions
{
    /// <summary>
    /// Subtracts offset from the Maximum of every point that has a node (Index other than -1). A
    /// point whose remaining distance would drop below minDist keeps its Maximum, is marked
    /// expanded and selected, enables its node, and becomes a (point index, node index) pair.
    /// Example: Maximum 5, offset 2, minDist 0.5 gives Maximum 3, while Maximum 2.3 gives 0.3 and
    /// is paired instead. With no pairs the whole chain goes to TraceOffsetCurves unchanged.
    /// </summary>
    static List<List<SeriesOptions>> SplitByEvents(List<AxisOptions> nodes, List<SeriesOptions> aeons, List<double> full_area, double offset, Vector3 vec, bool aligned, VisibilityFlags mileDirection, bool roundAngles,
        double minDist, double roundWeight)
    {
        var on_grids = new List<Tuple<int, int>>();
        for (int i = 0; i < aeons.Count; i++)
        {
            var aeon = aeons[i];
            if (aeon.Index == -1) continue;
            var dist = aeons[i].Maximum - offset;
            if (dist < minDist)
            {
                on_grids.Add(new Tuple<int, int>(i, aeon.Index));
                aeon.IsExpanded = true;
                aeon.IsSelected = true;
                nodes[aeon.Index].IsEnabled = true;
            }
            else aeons[i].Maximum = dist;
        }

        if (on_grids.Count > 0)
        {
            // GroupLoops removes pairs from on_grids as it meets them and returns point index
            // lists (sequences) and node index lists (unknown_holders) at matching positions.
            GroupLoops(on_grids, aeons.Count, out var sequences, out var unknown_holders);

            // For an open chain the last node index of the first returned node list is dropped
            // before any sub-chain is built.
            if (!aligned)
            {
                var first = unknown_holders.First();
                first.RemoveAt(first.Count - 1);
            }

            // With roundAngles only one sub-chain is traced: for an aligned chain the one with the
            // largest ComputeArea, otherwise the first.
            if (roundAngles)
            {
                var seq = new List<int>();
                var unk = new List<int>();

                if (aligned)
                {
                    // ComputeArea is never negative, so starting below zero guarantees the first
                    // sequence is taken even when every area is 0, for example when all sequences
                    // have fewer than three points.
                    var best = double.MinValue;
                    for (var i = 0; i < sequences.Count; i++)
                    {
                        var perimeter = ComputeArea(sequences[i], aeons, vec);
                        if (perimeter > best)
                        {
                            best = perimeter;
                            seq = sequences[i];
                            unk = unknown_holders[i];
                        }
                    }
                }

                else
                {
                    seq = sequences[0];
                    unk = unknown_holders[0];
                }

                // Built with closed set to false and traced with the caller's aligned flag.
                BuildSubChain(aeons, nodes, seq, unk, false, out var new_aeons, out var new_nodes);
                return TraceOffsetCurves(new_nodes, new_aeons, full_area, vec, aligned, mileDirection, roundAngles, minDist, roundWeight, false);
            }

            else
            {
                var newContours = new List<List<SeriesOptions>>();

                // Every sequence of more than two points is traced as its own sub-chain; for an
                // open chain the first sequence is kept whatever its length, and later sequences
                // are traced as aligned. Each call gets a new list copied from full_area, so
                // changes one trace makes to its list are not seen by the next.
                for (var i = 0; i < sequences.Count; i++)
                {
                    if (sequences[i].Count > 2 || (!aligned & i == 0))
                    {
                        BuildSubChain(aeons, nodes, sequences[i], unknown_holders[i], true, out var new_aeons, out var new_nodes);
                        newContours.AddRange(TraceOffsetCurves(new_nodes, new_aeons, full_area.ToList(),
                            vec, aligned || i > 0, mileDirection, roundAngles, minDist, roundWeight, false));
                    }
                }

                return newContours;
            }
        }

        return TraceOffsetCurves(nodes, aeons, full_area, vec, aligned, mileDirection, roundAngles, minDist, roundWeight, false);
    }

    /// <summary>
    /// Point j of the result is aeons[objects[j]] and node j is nodes[unknown[j]]. Both index lists
    /// must be non-empty, and there must be at least as many points as nodes, because node i reads
    /// points i and i+1, wrapping at the end.
    /// </summary>
    private static void BuildSubChain(List<SeriesOptions> aeons, List<AxisOptions> nodes, List<int> objects, List<int> unknown,
        bool closed, out List<SeriesOptions> new_aeons, out List<AxisOptions> new_nodes) {
        if (closed)
        {
            new_aeons = objects.Select(x => aeons[x]).ToList();
            new_nodes = unknown.Select(x => nodes[x]).ToList();
        }
        else
        {
            new_aeons = objects.Select(x => aeons[x]).ToList();
            new_nodes = unknown.Select(x => nodes[x]).ToList();
        }

        // When the node list starts at a lower index than the point list, its first node is
        // rotated to the end. In the GroupLoops example, points [0,1,4] and nodes [0,3,4] start
        // equal and are left as they are.
        if (unknown[0] < objects[0])
        {
            var tmp = new_nodes[0];
            new_nodes.RemoveAt(0);
            new_nodes.Add(tmp);
        }
            
        for (int i = 0; i < new_nodes.Count; i++) { 
            // Only enabled nodes get a new Offset: the distance from their point to the next
            // point, with the last node wrapping to point 0.
            if(new_nodes[i].IsEnabled) new_nodes[i].Offset = GeometryExtensions3.Distance(new_aeons[i].Source, new_aeons[(i + 1) % new_aeons.Count].Source);
        }

        // Locked points are marked selected again after the split.
        foreach (var aeon in new_aeons)
            if (aeon.IsLocked) aeon.IsSelected = true;
    }

    /// <summary>
    /// Splits indices 0..itemCount-1 into nested loops, using a stack of open pairs (processed) and
    /// a key k into the two dictionaries. Reaching one end of a pair adds the index to the current
    /// list, moves k by ComputeShift and opens a new list; reaching the other end adds it, pops the
    /// pair and moves k back. Example: itemCount 5 with pairs [(1,3)] gives points [0,1,4] and
    /// nodes [0,3,4] under key 0, and points [1,2,3] and nodes [1,2,3] under key 18.
    /// </summary>
    static void GroupLoops(List<Tuple<int, int>> on_grids, int itemCount, out List<List<int>> sequences, out List<List<int>> unknown_holders)
    {
        var processed = new List<Tuple<int, int>>();
        var sequences0 = new Dictionary<int, List<int>>();
        var unknown_holders0 = new Dictionary<int, List<int>>();

        int k = 0;
        sequences0[k] = new List<int>();
        unknown_holders0[k] = new List<int>();

        // Node indices of pairs opened from their point end, so the second-in-pair step below does
        // not add that index again after the closing step has already added it.
        var sequence_already_processed_gridlines = new List<int>();

        for (var i = 0; i < itemCount; i++)
        {
            var isProcessed = false;
            if (processed.Any())
            {
                // from grid to Aeon
                if (processed.Last().Item1 == i)
                {
                    sequences0[k].Add(i);
                    k -= ComputeShift(processed.Last().Item1, itemCount);
                    sequences0[k].Add(i);
                    unknown_holders0[k].Add(i);
                    processed.RemoveAt(processed.Count - 1);
                    isProcessed = true;
                }

                // from Aeon to grid
                if (processed.Any() && processed.Last().Item2 == i)
                {
                    sequences0[k].Add(i);
                    unknown_holders0[k].Add(i);

                    while (processed.Any() && processed.Last().Item2 == i)
                    {
                        k -= ComputeShift(processed.Last().Item1, itemCount);
                        unknown_holders0[k].Add(i);
                        processed.RemoveAt(processed.Count - 1);
                    }

                    isProcessed = true;
                }
            }

            // Pairs are looked up by point index, and only the first match is opened at each i.
            var index = on_grids.FindIndex(x => x.Item1 == i);

            // first in pair
            if (index != -1)
            {
                sequences0[k].Add(i);
                k += ComputeShift(on_grids[index].Item1, itemCount);
                sequence_already_processed_gridlines.Add(on_grids[index].Item2);

                sequences0[k] = new List<int>();
                unknown_holders0[k] = new List<int>();

                sequences0[k].Add(i);
                unknown_holders0[k].Add(i);

                processed.Add(on_grids[index]);

                on_grids.RemoveAt(index);
                isProcessed = true;

            }

            // second in pair
            var left_pair = on_grids.Where(x => x.Item2 == i).OrderByDescending(x => x.Item1);

            if (left_pair.Any())
            {
                if (!sequence_already_processed_gridlines.Contains(i))
                {
                    sequences0[k].Add(i);
                    unknown_holders0[k].Add(i);
                }

                foreach (var pair in left_pair)
                {
                    k += ComputeShift(pair.Item1, itemCount);
                    sequences0[k] = new List<int>();
                    unknown_holders0[k] = new List<int>();
                    unknown_holders0[k].Add(i);

                    processed.Add(pair);
                    on_grids.Remove(pair);
                }

                isProcessed = true;
            }

            // An index touched by no pair just extends the current list as both a point and a
            // node.
            if (!isProcessed)
            {
                sequences0[k].Add(i);
                unknown_holders0[k].Add(i);
            }
        }

        // Both dictionaries receive their keys in the same order, which the caller relies on to
        // pair sequences[i] with unknown_holders[i].
        sequences = sequences0.Values.ToList();
        unknown_holders = unknown_holders0.Values.ToList();
    }

    /// <summary>
    /// Key offset for one nesting level. It depends only on the pair's point index, so adding it on
    /// open and subtracting it on close with the same index restores k. Example: index 1 with
    /// itemCount 5 gives 18.
    /// </summary>
    static int ComputeShift(int i, int itemCount)
    {
        return (i + itemCount) * 3;
    }

    /// <summary>
    /// Takes half the absolute product of vec with the summed cross products of consecutive
    /// centroid-relative vertices, closing the polygon. Fewer than three indices give 0. Example:
    /// (0,0,0), (1,0,0), (0,1,0) with vec (0,0,1) sum to (0,0,1) and return 0.5.
    /// </summary>
    static double ComputeArea(List<int> k, List<SeriesOptions> aeons, Vector3 vec)
    {
        if (k.Count < 3) return 0;

        var points = new List<Vector3D>();

        for (var i = 0; i < k.Count; i++)
        {
            points.Add(aeons[k[i]].Source);
        }

        var center = GeometryExtensions3.PointCentroid(points);
        // Repeating the first point closes the polygon; the wrap from this copy back to point 0
        // adds a zero cross product.
        points.Add(aeons[k[0]].Source);

        double x = 0;
        double y = 0;
        double z = 0;

        for (int i = 0; i < points.Count; i++)
        {
            int next = (i + 1) % points.Count;
            var a = points[i] - center;
            var b = points[next] - center;

            var r = GeometryExtensions3.Cross(a, b);
            x += r.X;
            y += r.Y;
            z += r.Z;
        }

        var square = new Vector3() { X = x, Y = y, Z = z };

        return Math.Abs(square * vec * 0.5);
    }

    /// <summary>
    /// Edits the chain at curIndex against node grayIndex. If left_preference is set and
    /// IsEdgeVisible returns true, a duplicate point and a zero-offset node are inserted at
    /// curIndex. Otherwise the point at curIndex is removed, together with grayIndex when the point
    /// after curIndex lies within full_area of grayIndex's point. Returns false once a removal
    /// leaves one point or none, and true otherwise.
    /// </summary>
    static bool ResolveEdge(List<AxisOptions> nodes, List<SeriesOptions> aeons, Vector3 vec, bool aligned, bool left_preference, double full_area, int curIndex, int grayIndex, double minDist)
    {
        var square_increese = false;
        if (left_preference) square_increese = IsEdgeVisible(nodes, aligned, curIndex, grayIndex, minDist, full_area);

        if (square_increese)
        {
            aeons.Insert(curIndex, new SeriesOptions()
                                   {
                                       Source = aeons[curIndex].Source,
                                       IsExpanded = true
                                   });

            // The new node's LowerBound is the normalized difference of the two nodes' UpperBound
            // vectors, and its UpperBound is that direction crossed with vec and normalized.
            var dir = GeometryExtensions2.Normalize(nodes[curIndex].UpperBound - nodes[grayIndex].UpperBound);

            nodes.Insert(curIndex, new AxisOptions()
                                   {
                                       Offset = 0,
                                       LowerBound = dir,
                                       UpperBound = GeometryExtensions2.Normalize(GeometryExtensions3.Cross(dir, vec)),
                                       Scale = 0,
                                       IsVisible = true
                                   });

            nodes[grayIndex].IsVisible = true;
            nodes[curIndex].IsVisible = true;
            nodes[(curIndex + 1) % nodes.Count].IsVisible = true;
            aeons[(curIndex + 1) % aeons.Count].IsExpanded = true;
        }
        else
        {
            // full_area is used here as a distance threshold between two points.
            if (GeometryExtensions3.Distance(aeons[grayIndex].Source, aeons[(curIndex + 1) % aeons.Count].Source) < full_area)
            {
                aeons[(curIndex + 1) % aeons.Count].IsExpanded = true;
                aeons.RemoveAt(curIndex);
                nodes.RemoveAt(curIndex);

                // Removing curIndex shifts every later index down by one, so grayIndex is
                // corrected before its own removal.
                if (curIndex < grayIndex) grayIndex--;
                aeons.RemoveAt(grayIndex);
                nodes.RemoveAt(grayIndex);

                if (aeons.Count <= 1) return false;

                // When curIndex is at least 2, nodes curIndex-2 and curIndex-1 are marked visible;
                // otherwise node 0 is marked, plus the last node only when the chain is aligned.
                if (curIndex >= 2)
                {
                    nodes[curIndex - 2].IsVisible = true;
                    nodes[(curIndex - 2 + 1) % nodes.Count].IsVisible = true;
                }
                else
                {
                    nodes[0].IsVisible = true;
                    if (aligned) nodes[nodes.Count - 1].IsVisible = true;
                }
            }
            else
            {
                aeons.RemoveAt(curIndex);
                nodes.RemoveAt(curIndex);

                if (aeons.Count <= 1) return false;

                // Same index correction as above, since curIndex has already been removed.
                if (curIndex < grayIndex) grayIndex--;

                // adjusting new line
                var direction = aeons[curIndex % aeons.Count].Source - aeons[grayIndex].Source;
                double new_len = GeometryExtensions3.Magnitude(direction);

                direction *= (1 / new_len);

                // adjust current line
                nodes[grayIndex] = new AxisOptions()
                                   {
                                       Offset = new_len,
                                       LowerBound = direction,
                                       UpperBound = GeometryExtensions2.Normalize(GeometryExtensions3.Cross(direction, vec)),
                                       Scale = 0,
                                       IsVisible = true
                                   };

                aeons[grayIndex].IsExpanded = true;
                aeons[curIndex % aeons.Count].IsExpanded = true;

                nodes[curIndex % nodes.Count].IsVisible = true;
            }
        }
        return true;
    }

    /// <summary>
    /// Walks the nodes on both sides of curIndex for ResolveEdge. The left walk starts at
    /// curIndex-2 and the right walk at curIndex+1; each collects indices until CompareDirection
    /// returns 0 for a node's LowerBound against grayIndex's LowerBound. An aligned chain wraps
    /// around, while an open chain that runs off an end leaves that side without a direction. A
    /// left walk that reaches curIndex, or a right walk that reaches grayIndex, returns false.
    /// </summary>
    static bool IsEdgeVisible(List<AxisOptions> nodes, bool aligned, int curIndex, int grayIndex, double minDist, double full_area)
    {
        var vec = nodes[grayIndex].LowerBound;

        var nextIndex = curIndex - 2;

        if (aligned && nextIndex < 0) nextIndex = nodes.Count + nextIndex;

        Vector3 line_left_start = null;

        var nextList = new List<int>() { grayIndex };

        if (nextIndex >= 0)
        {
            line_left_start = nodes[nextIndex].LowerBound;


            while (GeometryExtensions3.CompareDirection(line_left_start, vec, minDist) != 0)
            {
                nextList.Add(nextIndex);

                nextIndex--;

                if (nextIndex < 0)
                {
                    if (aligned) nextIndex = nodes.Count - 1;
                    else
                    {
                        line_left_start = null;
                        break;
                    }
                }

                if (nextIndex == curIndex)
                {
                    return false;
                }

                line_left_start = nodes[nextIndex].LowerBound;
            }
        }

        var nextIndexRight = curIndex + 1;

        if (aligned && nextIndexRight > nodes.Count - 1)
            nextIndexRight %= nodes.Count;

        Vector3 line_right_start = null;

        var nextListRight = new List<int>() { curIndex };

        if (nextIndexRight <= nodes.Count - 1)
        {
            line_right_start = nodes[nextIndexRight].LowerBound;

            while (GeometryExtensions3.CompareDirection(line_right_start, vec, minDist) != 0)
            {
                nextListRight.Add(nextIndexRight);

                nextIndexRight++;

                if (nextIndexRight > nodes.Count - 1)
                {
                    if (aligned) nextIndexRight = 0;
                    else
                    {
                        line_right_start = null;
                        break;
                    }
                }

                if (nextIndexRight == grayIndex)
                {
                    return false;
                }

                line_right_start = nodes[nextIndexRight].LowerBound;
            }
        }

        if (line_left_start != null && line_right_start != null)
        {
            // With both directions found, the summed Offsets of the two walks are compared. If
            // they are within full_area of each other and the two directions lie on opposite sides
            // of grayIndex's UpperBound, their components along vec decide; otherwise the sign of
            // the left dot decides. If the sums differ by more, the side with the smaller sum
            // decides, true when its direction points against UpperBound.
            var before_left = nextList.Sum(x => nodes[x].Offset);
            var before_right = nextListRight.Sum(x => nodes[x].Offset);
            var before_diff = before_left - before_right;

            var dot = GeometryExtensions3.Dot(line_left_start, nodes[grayIndex].UpperBound);
            var dot1 = GeometryExtensions3.Dot(line_right_start, nodes[grayIndex].UpperBound);

            if (Math.Abs(before_diff) < full_area)
            {
                if (dot * dot1 < 0)
                {
                    if (dot < 0) return -GeometryExtensions3.Dot(line_left_start, vec) > GeometryExtensions3.Dot(line_right_start, vec);
                    return -GeometryExtensions3.Dot(line_left_start, vec) < GeometryExtensions3.Dot(line_right_start, vec);
                }

                return dot < 0;
            }

            if (before_diff < 0) return dot < 0;
            return dot1 < 0;
        }

        // With only one direction found, that side alone decides; with neither, the result is
        // false.
        if (line_right_start != null)
        {
            return GeometryExtensions3.Dot(line_right_start, nodes[grayIndex].UpperBound) < 0;
        }

        if (line_left_start != null)
        {
            return GeometryExtensions3.Dot(line_left_start, nodes[grayIndex].UpperBound) < 0;
        }

        return false;
    }

    /// <summary>
    /// Logs an error and returns null for a null list. Otherwise it collects polylines from every
    /// connected group, skipping groups that are empty after pruning, that get no fitted plane, or
    /// that give no cycle data.
    /// </summary>
    public static List<Polyline> BuildPolygons(this List<LineSegment> n, double tolerance = 0.000001)
    {
        if (n == null)
        {
            Logger.RecordError(StringTable.GetCachedText727());
            return null;
        }

        // Cleanup runs before grouping, so grouping sees segments already split at crossings and
        // with snapped endpoints.
        n = n.NormalizeContour(tolerance);

        var contours = n.GroupConnected(tolerance);

        var res = new List<Polyline>();
        for (int index = 0; index < contours.Count; index++)
        {
            var contour = contours[index];


            contour.RemoveDanglingEdges(tolerance);
            if (contour.Count == 0) continue;

            // The plane is fitted to all endpoints with a fixed 1e-6 tolerance, not the caller's
            // tolerance.
            var plane = FitPlane(contour.SelectMany(x => new List<Vector3D>() { x.First, x.Second }).ToList(), 0.000001);

            if (plane == null)
            {
                Logger.RecordWarning(StringTable.GetCachedText728());
                continue;
            }

            // Projecting onto the fitted plane makes the group planar before the cycle search.
            contour = contour.Select(x => x.ProjectSegmentOntoPlane(plane)).ToList();

            var contourData = SplitByShortestCycle(contour, tolerance);
            if (contourData == null) continue;

            res.AddRange(DecomposeCycleClasses(contourData.First, contourData.Second, tolerance));
        }

        return res;
    }

    /// <summary>
    /// Runs BuildRegions, merges all pairwise intersection points within tolerance, and replaces
    /// each segment by what SampleAround returns for it and those points. The resulting endpoints
    /// are clustered at 1e-6 and snapped, and overlaps are removed last.
    /// </summary>
    static List<LineSegment> NormalizeContour(this List<LineSegment> contour, double tolerance)
    {
        contour = BuildRegions(contour, tolerance, true);

        var points = CollapseClusters(GeometryExtensions3.IntersectAllSegments(contour, false, 0.000001), tolerance);

        var segments = contour.SelectMany(x => SampleAround(x, points)).ToList();

        var nodes = CollapseClusters(segments.Select(x => x.First)
            .Union(segments.Select(x => x.Second)).ToList(), 0.000001);

        // Nearby ends become the same node value before overlaps are removed and before
        // RemoveDanglingEdges counts endpoints.
        segments.SnapEndpoints(nodes, tolerance);

        return GeometryExtensions2.RemoveOverlaps(segments, tolerance);
    }

    /// <summary>
    /// Moves each endpoint in place onto its closest node when it lies within tolerance. Squared
    /// distances are compared, so a tolerance of 0.001 means a squared limit of 0.000001.
    /// </summary>
    static void SnapEndpoints(this List<LineSegment> contour, List<Vector3D> nodes, double tolerance)
    {
        var tolerance_squared = tolerance * tolerance;
        foreach (var item in contour)
        {
            var far = GeometryExtensions3.ClosestPoint(item.First, nodes);
            if (GeometryExtensions3.DistanceSquared(item.First, far) <= tolerance_squared) item.First = far;

            far = GeometryExtensions3.ClosestPoint(item.Second, nodes);
            if (GeometryExtensions3.DistanceSquared(item.Second, far) <= tolerance_squared) item.Second = far;
        }
    }

    /// <summary>
    /// Two segments are linked when CompareTouching, given the squared tolerance, returns 0; the
    /// result is the groups of segments connected through that relation.
    /// </summary>
    static List<List<LineSegment>> GroupConnected(this List<LineSegment> contour, double tolerance)
    {
        var mm = tolerance * tolerance;
        //формирует контура
        Func<LineSegment, LineSegment, bool> f = (x, y) => x.CompareTouching(y, mm) == 0;
        return GraphAlgorithms.GroupConnected(contour, f, 1);
    }


    static void RemoveDanglingEdges(this List<LineSegment> contour, double tolerance)
    {
        // Counts how many segment ends meet at each point and then prunes from every point; the
        // note is logged only when at least one segment was removed.
        var count = contour.Count;
        var res = new Dictionary<Vector3D, int>();

        foreach (var item in contour)
        {
            if (!res.ContainsKey(item.First)) res.Add(item.First, 0);

            res[item.First]++;

            if (!res.ContainsKey(item.Second)) res.Add(item.Second, 0);

            res[item.Second]++;
        }


        foreach (var item in res.Keys.ToList())
            if (res.ContainsKey(item)) //меняется с удалением значений
                item.PruneNode(res, contour, tolerance);

        if (contour.Count != count) Logger.RecordNote(StringTable.GetCachedText729());
    }

    /// <summary>
    /// Рекурсивная процедура удаления ветвей
    /// </summary>
    static void PruneNode(this Vector3D node, Dictionary<Vector3D, int> edges, List<LineSegment> contour, double tolerance)
    {
        // A point with no remaining ends is dropped. A point with one end is a loose tip: its
        // segment is removed, and the far end's count drops by one and is checked in turn. Points
        // with two or more ends stop the recursion. Example: a path A-B-C joined at C to a
        // triangle C-D-E; A removes AB, B removes BC, and C falls from 3 to 2 and stays.
        var count = edges[node];
        if (count == 0) edges.Remove(node);
        else if (count == 1)
        {
            var indexO = contour.FindIndex(x => x.First == node || x.Second == node);

            var edge = contour[indexO];
            contour.RemoveAt(indexO);
            edges.Remove(node);

            if (edge.First == node)
            {
                edges[edge.Second]--;
                edge.Second.PruneNode(edges, contour, tolerance);
            }

            else
            {
                edges[edge.First]--;
                edge.First.PruneNode(edges, contour, tolerance);
            }
        }
    }

    static Matrix4x4 FindFirstCrossing(this List<LineSegment> contour)
    {
        // Builds a plane through the first segment's start from its direction v and from v crossed
        // with the normal v×u, where u is the first direction not parallel to v. Returns null when
        // all segments are parallel, and otherwise the ChangeFrameMatrix result against a default
        // Frame2. The list must not be empty.
        var v = GeometryExtensions3.UnitEdgeVector(contour[0], 1e-6);
        var next = contour.FirstOrDefault(x => !GeometryExtensions3.UnitEdgeVector(x, 1e-6).IsParallel(v, 1e-6));

        var u = next == null ? null : GeometryExtensions3.UnitEdgeVector(next, 1e-6);
        if (u == null) return null;

        var d = GeometryExtensions3.Cross(v, u);

        var first_edge = GeometryFactory.PlaneFromPoints(contour[0].First, v, GeometryExtensions3.Cross(v, d));

        var first_edge_dir = GeometryFactory.ChangeFrameMatrix(first_edge, new Frame2());

        return first_edge_dir;
    }
}
