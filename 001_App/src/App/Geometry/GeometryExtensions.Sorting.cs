/*
 * Orders lists of points against a base curve, and cuts, outlines, renumbers and merges polylines.
 * DispatchSort picks a sorter from the curve's runtime type. ChainAlongShape calls SortByDirection
 * once per piece of a polyline and joins the results. ClipWithBoundaries and BuildOutline follow
 * the same sequence: explode the polyline into segments, find crossings, collapse nearby crossings
 * into knots, split the segments at the knots, then assemble polygons. MergeShapes scales the
 * shapes, rounds their X values to shared levels, and splits every shape at those levels.
 * BuildMergedShape then walks the hits in sorted order, calling FindNeighbors for each coincident
 * pair.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.CSharp.RuntimeBinder;
using App.Contracts3;
using Diagnostics;
using Geometry;
using Resources;

namespace App.Geometry
{
    public static partial class GeometryExtensions
    {
        #region By Methods
        #region By Ellipse
        /// <summary>
        /// Method to sort a collection of points based on proximity to a base ellipse
        /// </summary>
        /// <param name="lns"></param>
        /// <param name="base"></param>
        /// <param name="xyThreshold"></param>
        /// <param name="zThreshold"></param>
        /// <returns></returns>
        public static List<Vector3D> SortAlongLine(this List<Vector3D> lns, Ellipse2 @base, double xyThreshold = 1e-6, double zThreshold = 1e-6)
        {
            //squib validate
            if (lns == null) { return null; }
            // A null list yields null, while an empty list yields a new empty list rather than the
            // caller's instance.
            if (lns.Count == 0) { return new List<Vector3D>(); }
            // When the null check on the ellipse reports, the method returns null instead of
            // throwing.
            if (GeometryExtensions3.ReportIfNull(@base, StringTable.Text010(), StringTable.GetCachedText733())) { return null; }
            // A degenerate ellipse, with both radii within xyThreshold, gives no distance
            // ordering, so the caller's own list is returned in its original order.
            if (@base.MajorRadius <= xyThreshold && @base.MinorRadius <= xyThreshold) { return lns; }

            //squib main function
            var dlns = lns.Select(ln => new Tuple<Vector3D, double>(ln, @base.DistanceTo(ln))).ToList();
            {
                // List.Sort is unstable, so points at equal distance from the ellipse may come out
                // in any relative order.
                dlns.Sort((a, b) => a.Item2.CompareTo(b.Item2));
                // Only the points are kept, for example distances 3, 1 and 2 give the points in
                // the order 1, 2, 3.
                return dlns.Select(dln => dln.Item1).ToList();
            }
        }
        #endregion

        #region By LineSegment
        /// <summary>
        /// Method to Sort a list of points along the direction of a given base segment
        /// </summary>
        /// <param name="lns"></param>
        /// <param name="base"></param>
        /// <param name="xyThreshold"></param>
        /// <param name="zThreshold"></param>
        /// <returns></returns>
        public static List<Vector3D> SortByDirection(this List<Vector3D> lns, LineSegment @base, double xyThreshold = 1e-6, double zThreshold = 1e-6)
        {
            //squib validate
            if (GeometryExtensions3.SegmentLength(@base) <= xyThreshold) { return lns; }
            // The unit direction decides which coordinate is used as the sort key and whether the
            // order is reversed.
            var n = GeometryExtensions3.UnitEdgeVector(@base, 1e-6);

            //squib main function
            var pairer = new MirrorPairer { Anchor = @base };
            // Each point is paired with a vector computed against the anchor segment, and that
            // vector's coordinates (Item2) are the sort keys.
            var dlns = lns.Select(pairer.PairWithProjection).ToList();
            {
                // The first axis whose direction component exceeds zThreshold in magnitude is the
                // key, tested in the order X, Y, Z.
                if (Math.Abs(n.X) > zThreshold)
                {
                    dlns.Sort((a, b) => a.Item2.X.CompareTo(b.Item2.X));
                    // Reversing makes the order follow the segment's direction: with n.X = -0.8,
                    // ascending X becomes descending X.
                    if (n.X < 0) { dlns.Reverse(); }
                }
                else if (Math.Abs(n.Y) > zThreshold)
                {
                    dlns.Sort((a, b) => a.Item2.Y.CompareTo(b.Item2.Y));
                    if (n.Y < 0) { dlns.Reverse(); }
                }
                else
                {
                    // This branch is reached only when both X and Y of the direction are within
                    // zThreshold, so a near-vertical segment is ordered by Z.
                    dlns.Sort((a, b) => a.Item2.Z.CompareTo(b.Item2.Z));
                    if (n.Z < 0) { dlns.Reverse(); }
                }
                // The original points are returned in the new order, not the keys they were sorted
                // by.
                return dlns.Select(dln => dln.Item1).ToList();
            }
        }
        #endregion

        #region By CompositeCurve
        /// <summary>
        /// Method to Sort a list of points based on proximity to a given base composite curve
        /// </summary>
        /// <param name="lns"></param>
        /// <param name="base"></param>
        /// <param name="xyThreshold"></param>
        /// <param name="zThreshold"></param>
        /// <returns></returns>
        public static List<Vector3D> SortByProjection(this List<Vector3D> lns, CompositeCurve @base, double xyThreshold = 1e-6, double zThreshold = 1e-6)
        {
            //squib main funcion
            var dlns = lns.Select(o => new Tuple<Vector3D, double>(o, @base.DistanceTo(o))).ToList();
            {
                dlns.Sort((a, b) => a.Item2.CompareTo(b.Item2));
                return dlns.Select(o => o.Item1).ToList();
            }
        }
        #endregion

        #region By Polyline
        /// <summary>
        /// Method to chain a list of points along a given base polyline, piece by piece
        /// </summary>
        /// <param name="lns"></param>
        /// <param name="base"></param>
        /// <param name="xyThreshold"></param>
        /// <param name="zThreshold"></param>
        /// <returns></returns>
        public static List<Vector3D> ChainAlongShape(this List<Vector3D> lns, Polyline @base, double xyThreshold = 1e-6, double zThreshold = 1e-6)
        {
            //squib validate
            var @continue = new List<Vector3D>();
            // Only points within xyThreshold of the polyline take part, so points off the shape
            // are dropped from the result.
            var flns = lns.Where(o => GeometryExtensions3.LiesOn(o, @base, xyThreshold)).ToList();
            // With no points on the shape the result is empty, and a single point is returned
            // without any sorting.
            if (!flns.Any()) { return @continue; }
            else if (flns.Count == 1) { return flns; }
            // On a closed polyline, repeated points (as Vector3D equality judges them) are removed
            // before chaining.
            if (GeometryExtensions3.IsClosed2(@base, 1e-6)) { flns = flns.Distinct().ToList(); }


            //squib main function
            var t = new List<Vector3D>();
            // Pieces are visited in the order the polyline yields them, so the output follows the
            // polyline from piece to piece.
            foreach (var o in GeometryExtensions3.ExpandInstrument(@base))
            {
                foreach (var ln in flns)
                {
                    // A point at a shared vertex lies on two neighbouring pieces and is collected
                    // for both of them.
                    if (GeometryExtensions3.LiesOnDynamic(ln, o, xyThreshold))
                    { t.Add(ln); }
                }
                // SortByDirection returns a new list, so t is reassigned here and the collected
                // points come out ordered along the current piece.
                t = t.SortByDirection(o as LineSegment);
                if (@continue.Any() && t.Any())
                {
                    // This removes the duplicate at a joint: for pieces A→B then B→C with a point
                    // at B, B ends the first batch and starts the second, so the earlier copy is
                    // removed.
                    if (GeometryExtensions3.IsProximate(@continue[@continue.Count - 1], t[0], 1e-6)) { @continue.RemoveAt(@continue.Count - 1); }
                }
                @continue.AddRange(t);
                // Clearing t before the next piece keeps its points from leaking into the next
                // batch.
                t.Clear();
            }
            return @continue;
        }
        #endregion

        #region dynamic Base (overloaded)
        /// <summary>
        /// The first matching case wins, and the four known curve types are bound at compile time;
        /// any other type falls through to runtime binding.
        /// </summary>
        public static List<Vector3D> DispatchSort(this List<Vector3D> lns, Curve2 @base, double xyThreshold = 1e-6, double zThreshold = 1e-6)
        {
            switch (@base)
            {
                case Ellipse2 ellipse: return lns.SortAlongLine(ellipse, xyThreshold, zThreshold);
                case LineSegment segment: return lns.SortByDirection(segment, xyThreshold, zThreshold);
                case CompositeCurve composite: return lns.SortByProjection(composite, xyThreshold, zThreshold);
                case Polyline polyline: return lns.ChainAlongShape(polyline, xyThreshold, zThreshold);
                default:
                    // The dynamic cast defers overload resolution of OrderAlongDirection to the
                    // runtime type. If no overload fits, the binder throws and the shape is
                    // rejected.
                    try { return OrderAlongDirection(lns, (dynamic)@base, xyThreshold, zThreshold); }
                    catch (RuntimeBinderException) { return RejectUnsupportedShape(lns, @base, xyThreshold, zThreshold); }
            }
        }

        private static List<Vector3D> RejectUnsupportedShape(this List<Vector3D> lns, Curve2 @base, double xyThreshold = 1e-6, double zThreshold = 1e-6)
        {
            // The log message includes the unsupported type's name, and callers receive null as
            // the result.
            Logger.Write(StringTable.GetCachedText734() + @base.GetType().Name + StringTable.Text166());
            return null;
        }
        #endregion

        #endregion

        #region Sort (Vector3D) Overloads
        /// <summary>
        /// Method to sort in ascending order based on the value of the first axis that differs:
        /// X,
        /// Y,
        /// Z
        /// </summary>
        /// <param name="lns"></param>
        /// <param name="tolerance"></param>
        /// <returns></returns>
        public static List<Vector3D> SortByDominantAxis(this List<Vector3D> lns, double tolerance = 1e-6)
        {
            // Working on a copy leaves the caller's list in its original order.
            var slns = new List<Vector3D>(lns);
            // Each point is compared with the first point, and the first difference found picks
            // the axis. For (0,0), (0,5), (3,0), the point at index 1 differs only in Y, so the
            // list is sorted by Y even though X differs at index 2.
            for (int i = 1; i < slns.Count; i++)
            {
                if (Math.Abs(slns[0].X - slns[i].X) > tolerance)
                {
                    slns.Sort((a, b) => a.X.CompareTo(b.X));
                    break;
                }
                if (Math.Abs(slns[0].Y - slns[i].Y) > tolerance)
                {
                    slns.Sort((a, b) => a.Y.CompareTo(b.Y));
                    break;
                }
                if (Math.Abs(slns[0].Z - slns[i].Z) > tolerance)
                {
                    slns.Sort((a, b) => a.Z.CompareTo(b.Z));
                    break;
                }
            }
            // With fewer than two points, or all points within tolerance of the first, the copy
            // comes back unsorted.
            return slns;
        }
        #endregion

        #region Ungroup
        /// <summary>
        /// Method to decompose a given polyline into one or more polyline(s) based on a given list of segments
        /// 
        /// the segments should also lie inside the original polyline
        /// </summary>
        /// <param name="base"></param>
        /// <param name="sgs"></param>
        /// <param name="tolerance"></param>
        /// <returns></returns>
        public static List<Polyline> ClipWithBoundaries(this Polyline @base, List<LineSegment> sgs, double tolerance = 1e-6)
        {
            // The context carries the tolerance, curve, intervals, transform, knots and candidates
            // that its predicate and splitting methods read when passed as delegates below.
            var ctx = new SegmentFilterContext();
            ctx.Tolerance = tolerance;
            ctx.Curve = @base;
            ctx.Intervals = sgs;

            //squib validate constraints
            if (GeometryExtensions3.ReportIfNull(ctx.Curve, StringTable.Text010(), StringTable.GetCachedText735())
                || Cloner.ReportIfNull(ctx.Intervals, StringTable.Text010(), StringTable.GetCachedText735())) { return null; }
            // Invalid and self-intersecting polylines are logged and give null, so the later steps
            // can assume a simple polyline.
            if (!GeometryExtensions3.IsValid(ctx.Curve, ctx.Tolerance)) { Logger.Write(StringTable.GetCachedText736()); return null; }
            if (GeometryExtensions3.IsSelfIntersecting(ctx.Curve, ctx.Tolerance)) { Logger.Write(StringTable.GetCachedText737()); return null; }

            //squib constrain segments lie inside the polyline
            ctx.Transform = BuildTransform(ctx.Curve, ctx.Tolerance);
            // The count before filtering is what reveals whether any segments were discarded.
            var cnt = ctx.Intervals.Count;
            // Segments that fail the coverage test are dropped. This only raises a warning, and
            // processing goes on with the rest.
            ctx.Intervals = ctx.Intervals.Where(ctx.IsCovered).ToList();
            if (cnt != ctx.Intervals.Count) { Logger.Warn(StringTable.GetCachedText738()); }

            //squib normalize segments
            ctx.Intervals = BuildRegions(ctx.Intervals, ctx.Tolerance, true);
            // Intervals are first combined by BuildRegions, then each is subdivided, and only
            // pieces passing ContainsMidpoint are kept.
            ctx.Intervals = ctx.Intervals.SelectMany(ctx.SubdivideInterval).ToList();
            ctx.Intervals = ctx.Intervals.Where(ctx.ContainsMidpoint).ToList();
            // When no interval survives, the input polyline itself is returned as the only piece.
            if (ctx.Intervals.Count == 0) { return new List<Polyline>() { ctx.Curve }; }

            // squib refine
            ctx.Knots = CollapseClusters(GeometryExtensions3.IntersectAllSegments(ctx.Intervals, false, ctx.Tolerance), ctx.Tolerance);
            // Knots are the crossings among the intervals with clusters collapsed within
            // tolerance, and every interval is split at them.
            var inner = ctx.Intervals.SelectMany(ctx.SplitByKnots).ToList();
            // The polyline's own segments form the outer boundary set, expanded through
            // ExpandNeighbors.
            var outer = GeometryExtensions3.ToPeriods(ctx.Curve).SelectMany(ctx.ExpandNeighbors).ToList();
            var all = inner.Union(outer).ToList();
            // Endpoints of all edges are clustered at a fixed 1e-6 rather than the given
            // tolerance, and SnapEndpoints then moves the edge ends onto these shared points.
            var ends = CollapseClusters(all.Select(DelegateCache.DelegateInstance.EdgeFromPoint).Union(all.Select(DelegateCache.DelegateInstance.EdgeToPoint)).ToList(), 1e-6);
            SnapEndpoints(all, ends, ctx.Tolerance);

            // Only the first merged chain is used as the shell, and First throws if MergeChains
            // yields nothing.
            var shell = MergeChains(outer, ctx.Tolerance).First();
            ctx.Candidates = inner.Union(outer).ToList();
            // The result of RemoveDanglingEdges is not assigned, so its effect reaches IsCandidate
            // through ctx.Candidates, which then prunes the inner edges.
            RemoveDanglingEdges(ctx.Candidates, ctx.Tolerance);
            inner = inner.Where(ctx.IsCandidate).ToList();
            return DecomposeCycleClasses(shell, inner, ctx.Tolerance);
        }
        #endregion

        #region Outline
        /// <summary>
        /// Method to split a closed polyline at its own crossings and build the resulting polygons
        /// </summary>
        /// <param name="pln"></param>
        /// <param name="tolerance"></param>
        /// <returns></returns>
        public static List<Polyline> BuildOutline(this Polyline pln, double tolerance = 1e-6)
        {
            // The window carries the tolerance and the knots that SplitWithKnots reads for each
            // segment.
            var window = new SampleWindow();
            window.Tolerance = tolerance;

            //squib validate
            if (GeometryExtensions3.ReportIfNull(pln, StringTable.Text010(), StringTable.GetCachedText739())) { return null; }
            // Only closed, valid polylines are processed, and failures are logged and give null.
            if (!GeometryExtensions3.IsClosed2(pln, window.Tolerance)) { Logger.Write(StringTable.GetCachedText740()); return null; }
            if (!GeometryExtensions3.IsValid(pln, window.Tolerance)) { Logger.Write(StringTable.GetCachedText741()); return null; }

            //squib main function
            var sgs = GeometryExtensions3.ToPeriods(pln);
            // Crossings between the polyline's own segments become knots after clustering within a
            // fixed 1e-6.
            window.Knots = CollapseClusters(GeometryExtensions3.IntersectAllSegments(sgs, false, window.Tolerance), 1e-6);
            // Splitting every segment at the knots makes crossings into shared endpoints, which
            // BuildPolygons needs in order to close loops.
            sgs = sgs.SelectMany(window.SplitWithKnots).ToList();
            return BuildPolygons(sgs, window.Tolerance);
        }
        #endregion

        #region Remap
        /// <summary>
        /// The non-generic form passes no values and discards the second half of the pair, so T is
        /// only a placeholder here.
        /// </summary>
        public static PointIndexSet RemapIndices(this PointIndexSet set, List<IndexRange> ranges)
        {
            return RemapIndices<int>(set, ranges, null).First;
        }

        /// <summary>
        /// Method to keep only the positions referenced by the given ranges and renumber the ranges to match;
        /// per-position values are reduced alike when they match the positions in count
        /// </summary>
        public static PairHolder<PointIndexSet, List<T>> RemapIndices<T>(this PointIndexSet set, List<IndexRange> ranges, List<T> values)
        {
            var pts = new List<Vector3D>();
            var rgs = new List<IndexRange>();
            // Distinct drops repeated indices, so each referenced position is copied once.
            var ids = ranges.SelectMany(IndexPairCache<T>.IndexInstance.ExpandIndex).Distinct();
            // The map sends each old index to its new position. For referenced indices 7, 2, 7, 5,
            // the ids are 7, 2, 5 and the map is {7:0, 2:1, 5:2}.
            var map = ids.Select((o, i) => new Tuple<int, int>(o, i)).ToDictionary(o => o.Item1, o => o.Item2);

            foreach (var id in ids)
            {
                // An index outside Positions throws, so every range must reference existing
                // positions.
                pts.Add(set.Positions[id]);
            }
            // Values are reduced only when they align one-to-one with the positions; otherwise
            // they come back unchanged, possibly null.
            if (values != null && values.Count == set.Positions.Count)
            {
                values = ids.Select(o => values[o]).ToList();
            }
            foreach (var rg in ranges)
            {
                // Every index field is looked up in the map, and one not produced by ExpandIndex
                // throws KeyNotFoundException.
                var nrg = new IndexRange { SourceIndex = map[rg.SourceIndex], TargetIndex = map[rg.TargetIndex], SourceOffset = map[rg.SourceOffset] };
                // TargetOffset is remapped only for quad ranges; otherwise it keeps the
                // initializer's default.
                if (GeometryExtensions3.IsQuad(rg)) { nrg.TargetOffset = map[rg.TargetOffset]; }
                rgs.Add(nrg);
            }
            return new PairHolder<PointIndexSet, List<T>> { First = new PointIndexSet { Positions = pts, Ranges = rgs }, Second = values };
        }
        #endregion

        #region Merge
        public static Polyline MergeShapes(List<Polyline> plns, double tolerance = 1e-6)
        {
            // All shapes are scaled by the tolerance before their X values are rounded.
            var scaler = new ScaledPointTransform();
            scaler.Scale = tolerance;
            var splns = plns.Select(scaler.ScaleCurveUniform).ToList();
            // The decimal count comes from the tolerance: 0.01 gives 2, so X values are rounded to
            // two places.
            var digits = (int)Math.Floor(-Math.Log10(tolerance));

            //squib collect distinct x values
            var xs = new List<decimal>();
            foreach (var pln in splns)
            {
                // Rounding goes through decimal and writes X back into the scaled shapes' corners,
                // so equal levels compare exactly afterwards.
                foreach (var pt in pln.Corners) { pt.X = Convert.ToDouble(Math.Round(Convert.ToDecimal(pt.X), digits)); }
                xs.AddRange(pln.Corners.Select(DelegateCache.DelegateInstance.PointToDecimal));
            }
            // Distinct rounded X values become the split levels, sorted ascending.
            var levels = xs.Distinct().Select(DelegateCache.DelegateInstance.DecimalToDouble).ToList();
            levels.Sort();

            //squib split every shape at the levels
            var hits = new List<Tuple<Vector3D, int, int>>();
            var pcs = new List<Polyline>();
            for (int i = 0; i < splns.Count; i++)
            {
                // Each split fills hits with (point, shape index, corner index) entries through
                // the shared list, using half the tolerance.
                pcs.Add(SplitPolyline(splns[i], ref hits, levels, i, tolerance * 0.5));
            }
            hits.Sort(DelegateCache.DelegateInstance.CompareIndexedPoints);
            return BuildMergedShape(hits, pcs, tolerance);
        }

        private static Polyline BuildMergedShape(List<Tuple<Vector3D, int, int>> hits, List<Polyline> pcs, double tolerance = 1e-6)
        {
            var pln = new Polyline();
            var half = tolerance * 0.5;
            double upper = 0;
            double lower = 0;
            int i = 0;
            while (i < hits.Count)
            {
                // A hit with no neighbour within half in X gives a single corner at that X with Y
                // left at its default.
                if (i == hits.Count - 1 || Math.Abs(hits[i + 1].Item1.X - hits[i].Item1.X) > half)
                {
                    pln.Corners.Add(new Vector3D { X = hits[i].Item1.X });
                }
                else
                {
                    // A run of hits that share an X is handled pair by pair, and each pair adds to
                    // the running upper and lower values.
                    FindNeighbors(hits, pcs, i, out var prev, out var next, out var gap);
                    AccumulateWinding(hits[i].Item1, prev, next, gap, half, ref upper, ref lower);
                    // When the pair ends the run, corners are written and the accumulators reset.
                    // The extra increment, together with the one below, consumes both hits of the
                    // pair.
                    if (i + 2 == hits.Count || Math.Abs(hits[i + 2].Item1.X - hits[i].Item1.X) > half)
                    {
                        // If upper and lower agree within tolerance, one corner is enough;
                        // otherwise two corners at the same X form a vertical step.
                        if (Math.Abs(upper - lower) < tolerance)
                        {
                            pln.Corners.Add(new Vector3D { X = hits[i].Item1.X, Y = -upper });
                        }
                        else
                        {
                            pln.Corners.Add(new Vector3D { X = hits[i].Item1.X, Y = -upper });
                            pln.Corners.Add(new Vector3D { X = hits[i].Item1.X, Y = -lower });
                        }
                        upper = 0;
                        lower = 0;
                        i++;
                    }
                }
                i++;
            }
            // The shape closes by returning to the first hit's X, and an empty hits list would
            // throw here.
            pln.Corners.Add(new Vector3D { X = hits[0].Item1.X });
            return pln;
        }

        private static void FindNeighbors(List<Tuple<Vector3D, int, int>> hits, List<Polyline> pcs, int index, out Vector3D prev, out Vector3D next, out double gap)
        {
            var shape = hits[index].Item2;
            var corner = hits[index].Item3;
            // The indices wrap past the last and first corners. With 5 corners, corner 0 takes
            // index 3 as previous and corner 4 takes index 1 as next.
            var iprev = corner - 1 < 0 ? pcs[shape].Corners.Count - 2 : corner - 1;
            var inext = corner + 1 > pcs[shape].Corners.Count - 1 ? 1 : corner + 1;
            prev = pcs[shape].Corners[iprev];
            next = pcs[shape].Corners[inext];
            // The gap is the Y distance to the next sorted hit, which exists because the caller
            // only comes here when index + 1 is in range.
            gap = Math.Abs(hits[index + 1].Item1.Y - hits[index].Item1.Y);
        }
        #endregion
    }
}
