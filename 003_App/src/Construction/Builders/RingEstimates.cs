/*
 * Estimates area-weighted values for segments and networks from single-valued attributes on their
 * extents and nodes, and offers geometric helpers that match shapes, paths and points within a
 * tolerance of 1e-06. Each per-segment calculator (ring, node, bridge, topology) reads its
 * attributes through Cloner.FindAttributes, rejects missing or repeated ones by logging and
 * returning null, and builds trapezoid edge strips from each node and its two neighbours around a
 * closed loop. Network fusion starts from ComputeBaseValue and folds in the ring or bridge values
 * of the network's links, weighted by area. The list averages call these calculators per item and
 * weight each result by the item's area. No state is shared, so the methods can be called in any
 * order.
 */
using App.Core;
using Chains;
using Contouring.Text;
using Diagnostics2;
using Elements;
using Geometry;
using Geometry.Model;
using Measurements;
using Networks;
using Parameters;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Construction.Builders
{
    /// <summary>
    /// Holds no fields; every method is static and works only on its arguments and the objects
    /// reached through them.
    /// </summary>
    public static class RingEstimates
    {
        /// <summary>
        /// Finds the shapes whose path matches the path of the given shape.
        /// </summary>
        /// 
        /// <param name="shape">Shape to be checked.</param>
        /// <param name="candidates">Other shapes to be checked.</param>
        /// 
        /// <returns>List of matching shapes, or null if an input is null.</returns>
        public static List<Shape> FilterSameRingMembers(this Shape shape, IEnumerable<Shape> candidates)
        {
            // The list is created before the null check but is returned only when both inputs are
            // given; an empty candidate set yields an empty list, not null.
            List<Shape> matches = new List<Shape>();
            if (shape == null || candidates == null)
            {
                Logger.LogWarning(StringTable.NullArgumentsWarning());
                return null;
            }

            // The reference path and each candidate's path are cast to Curve3 and compared at
            // 1e-06. Nothing excludes the shape itself, so it is matched if it appears among the
            // candidates, and matches keep the candidates' order.
            Path2 path = NodeAccess.GetPath(shape);

            foreach (Shape candidate in candidates)
            {
                if (SpatialExtensions.AreEquivalent((Curve3)NodeAccess.GetPath(candidate), (Curve3)path, 1e-06))
                {
                    matches.Add(candidate);
                }
            }

            return matches;
        }

        /// <summary>
        /// Finds the shapes whose path matches the merged path of the given point.
        /// </summary>
        /// 
        /// <param name="point">Point to be checked.</param>
        /// <param name="candidates">Shapes to be checked.</param>
        /// 
        /// <returns>List of matching shapes, or null if an input is null.</returns>
        public static List<Shape> FilterSameRingMembers(this Coordinate point, IEnumerable<Shape> candidates)
        {
            List<Shape> matches = new List<Shape>();
            if (point == null || candidates == null)
            {
                Logger.LogWarning(StringTable.NullArgumentsWarning());
                return null;
            }

            // The point's curves are merged into chains and only the first chain becomes the
            // reference path; any further chains from the merge take no part in the comparison.
            Path2 path = GeometryExtensions2.MergeChains(NodeAccess.GetCurves(point, true), 1e-06)[0];

            foreach (Shape candidate in candidates)
            {
                if (SpatialExtensions.AreEquivalent((Curve3)NodeAccess.GetPath(candidate), (Curve3)path, 1e-06))
                {
                    matches.Add(candidate);
                }
            }

            return matches;
        }

        /// <summary>
        /// Finds the points equivalent to the given point.
        /// </summary>
        /// 
        /// <param name="point">Point to be checked.</param>
        /// <param name="candidates">Other points to be checked.</param>
        /// 
        /// <returns>List of equivalent points, or null if an input is null.</returns>
        public static List<Coordinate> FilterSameRingMembers(this Coordinate point, IEnumerable<Coordinate> candidates)
        {
            if (point == null || candidates == null)
            {
                Logger.LogWarning(StringTable.NullArgumentsWarning());
                return null;
            }

            // Keeps the candidates within 1e-06 of the point in their original order; a point
            // given twice in the input appears twice in the result.
            return candidates.Where(candidate => SpatialExtensions.AreEquivalent(candidate, point, 1e-06)).ToList();
        }

        /// <summary>
        /// Splits the area of a segment into the part outside its boundary polygon and the part covered by it.
        /// </summary>
        /// 
        /// <param name="segment">Segment to be processed.</param>
        /// 
        /// <returns>Excess area as first value, shared area as second value (NaN for both if segment is null).</returns>
        public static Pair<double, double> ComputeExcessAndShare(this Segment segment)
        {
            if (segment == null)
            {
                Logger.LogWarning(StringTable.NullSegmentWarning());
                return new Pair<double, double> { First = double.NaN, Second = double.NaN };
            }

            // Shared area is the boundary polygon's area only when the polygon comes back as a
            // Group; any other result leaves shared at zero, so the whole segment area counts as
            // excess.
            var boundary = SpatialExtensions.BuildBoundaryPolygon(segment);
            double shared = 0d;
            if (boundary is Group polygonGroup)
            {
                shared = GeometryExtensions3.Area(polygonGroup, 1e-06);
            }

            // The two parts always sum to the segment's area. E.g. a segment of area 10 with a
            // boundary group of area 4 gives excess 6 and shared 4.
            double excess = NodeAccess.Area(segment) - shared;
            return new Pair<double, double> { First = excess, Second = shared };
        }

        /// <summary>
        /// Finds the vertices of the given shapes that are equivalent to a point, together with their shapes.
        /// </summary>
        /// 
        /// <param name="point">Point to be matched.</param>
        /// <param name="shapes">Shapes whose vertices are checked.</param>
        /// <param name="tolerance">Matching tolerance.</param>
        /// 
        /// <returns>Matching vertices and their shapes, or null if an input is null.</returns>
        public static Pair<List<Coordinate>, List<Shape>> FindMatchingPaths(this Coordinate point, IEnumerable<Shape> shapes, double tolerance = 1e-06)
        {
            if (point == null || shapes == null)
            {
                Logger.LogWarning(StringTable.NullArgumentsWarning());
                return null;
            }

            // The two lists stay parallel: entry i of the points is the matching vertex and entry
            // i of the shapes is its owner, so a shape with two vertices near the point appears
            // twice.
            List<Coordinate> matchedPoints = new List<Coordinate>();
            List<Shape> matchedShapes = new List<Shape>();

            foreach (Shape shape in shapes)
            {
                foreach (Coordinate vertex in NodeAccess.GetVertices(shape))
                {
                    if (SpatialExtensions.AreEquivalent(vertex, point, 1e-06))
                    {
                        // The stored coordinate is the other shape's own vertex, not the given
                        // point, so callers receive the candidate's exact position.
                        matchedPoints.Add(vertex);
                        matchedShapes.Add(shape);
                    }
                }
            }

            return new Pair<List<Coordinate>, List<Shape>> { First = matchedPoints, Second = matchedShapes };
        }

        /// <summary>
        /// Sums the excess areas of the given items by key and the shared area of all segments.
        /// </summary>
        /// 
        /// <param name="items">Networks, plan groups and segments to be processed.</param>
        /// 
        /// <returns>Areas per key, the keys, and the total shared area.</returns>
        public static Triple<List<double>, List<string>, double> SummarizeContributions(this IEnumerable<NetworkItem> items)
        {
            if (items == null)
            {
                Logger.LogError(StringTable.NullItemsError());
                // On null input a new triple is returned with none of its members set.
                return new Triple<List<double>, List<string>, double>();
            }

            // allItems starts with the given items and is extended below, so the later Distinct
            // removes a segment or link reached both directly and through its plan group or
            // network.
            List<NetworkItem> allItems = items.ToList();
            // Items of any other type only trigger a warning; they remain in the list but match
            // neither branch in the loop and add nothing.
            if (items.Any(item => !(item is Network) && !(item is Segment) && !(item is PlanGroup)))
            {
                Logger.LogWarning(StringTable.UnsupportedItemsWarning());
            }

            Dictionary<string, double> totals = new Dictionary<string, double>();
            double sharedTotal = 0d;

            // Plan groups are expanded into their segments; the groups themselves match neither
            // branch below and add no area of their own.
            foreach (PlanGroup planGroup in items.OfType<PlanGroup>().ToList())
            {
                allItems.AddRange(planGroup.Segments);
            }

            // Each network later adds its whole area under its own key, and its links, added here,
            // each add their excess under their own keys.
            foreach (Network network in items.OfType<Network>().ToList())
            {
                allItems.AddRange(network.Links);
            }

            // Totals are pooled per key, so items sharing a key are summed. E.g. two segments with
            // the same key and excess 3 and 2 give a single entry of 5.
            foreach (NetworkItem item in allItems.Distinct().ToList())
            {
                if (item is Network network)
                {
                    double area = NodeAccess.Area(network);
                    string key = SpatialExtensions.GetKey(network);
                    if (totals.ContainsKey(key))
                    {
                        totals[key] = totals[key] + area;
                    }
                    else
                    {
                        totals.Add(key, area);
                    }
                }
                else if (item is Segment segment)
                {
                    // Only segments feed the shared total; a segment's shared part goes into the
                    // third result and never into its key's total.
                    Pair<double, double> split = ComputeExcessAndShare(segment);
                    sharedTotal += split.Second;
                    double excess = split.First;
                    string key = SpatialExtensions.GetKey(segment);
                    if (totals.ContainsKey(key))
                    {
                        totals[key] = totals[key] + excess;
                    }
                    else
                    {
                        totals.Add(key, excess);
                    }
                }
            }

            // Keys and Values of one dictionary enumerate in the same order, so values[i] is the
            // total for keys[i].
            List<string> keys = totals.Keys.ToList();
            List<double> values = totals.Values.ToList();
            return new Triple<List<double>, List<string>, double> { First = values, Second = keys, Third = sharedTotal };
        }

        /// <summary>
        /// Groups the shapes that touch each other at shared vertices or inner curves.
        /// </summary>
        /// 
        /// <param name="shapes">Shapes to be processed (links of networks are included).</param>
        /// <param name="splitByOrientation">Whether group keys are prefixed by the orientation of the shared element.</param>
        /// 
        /// <returns>Group keys, the first and second shared elements, and the first and second shapes of each group.</returns>
        public static Quint<List<string>, List<List<Coordinate>>, List<List<Shape>>, List<List<Coordinate>>, List<List<Shape>>> EnumerateRingFragments(IEnumerable<Shape> shapes, bool splitByOrientation = false)
        {
            if (shapes == null)
            {
                Logger.LogError(StringTable.NullShapesError());
                // On null input a new quint is returned with none of its members set.
                return new Quint<List<string>, List<List<Coordinate>>, List<List<Shape>>, List<List<Coordinate>>, List<List<Shape>>>();
            }

            List<Shape> allShapes = shapes.ToList();
            List<string> keys = new List<string>();
            // keys and groups stay parallel: a new key is always added together with an empty
            // group, so keys.IndexOf(key) finds that key's group.
            List<List<IValued>> groups = new List<List<IValued>>();
            List<List<Coordinate>> firstPoints = new List<List<Coordinate>>();
            List<List<Coordinate>> secondPoints = new List<List<Coordinate>>();
            List<List<Shape>> firstShapes = new List<List<Shape>>();
            List<List<Shape>> secondShapes = new List<List<Shape>>();

            // Links of networks are added as shapes of their own, while the networks themselves
            // stay in the list too.
            foreach (Network network in shapes.OfType<Network>().ToList())
            {
                allShapes.AddRange(network.Links);
            }

            List<Shape> distinctShapes = allShapes.Distinct().ToList();

            foreach (Shape shape in distinctShapes)
            {
                // A shape is compared only with the other distinct shapes, so it never matches its
                // own vertices; a contact between two shapes is therefore reached once from each
                // of them.
                List<Shape> others = distinctShapes.Except(new List<Shape> { shape }).ToList();

                // Every vertex of another shape that lies on this vertex opens or extends a group
                // under a key built from the prefix and the pair text of both points and both
                // shapes.
                foreach (ICollectionOwner vertex in NodeAccess.GetVertices(shape))
                {
                    Pair<List<Coordinate>, List<Shape>> matches = FindMatchingPaths(vertex, others, 1e-06);
                    for (int index = 0; index < matches.First.Count; index++)
                    {
                        string prefix = StringTable.GetString1();
                        List<Coordinate> points = new List<Coordinate> { vertex, matches.First[index] };
                        List<Shape> touching = new List<Shape> { shape, matches.Second[index] };
                        if (splitByOrientation)
                        {
                            // With splitByOrientation, the tangent of the vertex's curve picks the
                            // prefix: an absolute Z above 0.707 gives the vertical prefix,
                            // anything else the horizontal one. E.g. Z = -0.9 is vertical and Z =
                            // 0.5 is horizontal.
                            prefix = Math.Abs(GeometryExtensions3.DynamicTangent(vertex.Curve).Z) > 0.707 ? StringTable.VerticalPrefix() : StringTable.HorizontalPrefix();
                        }

                        string key = prefix + SpatialExtensions.JoinSortedPairs(points, touching);
                        // Members are stored four at a time in a fixed order: this point, the
                        // matched point, this shape, the matched shape. The split after the outer
                        // loop depends on exactly this order.
                        List<IValued> members = new List<IValued> { (IValued)vertex, (IValued)matches.First[index], (IValued)shape, (IValued)matches.Second[index] };
                        if (!keys.Contains(key))
                        {
                            keys.Add(key);
                            groups.Add(new List<IValued>());
                        }

                        int position = keys.IndexOf(key);
                        groups[position].AddRange(members);
                    }
                }

                // Inner curves are merged into paths at 1e-06 and exploded into single curves;
                // each curve is then matched against the other shapes' vertices and grouped the
                // same way as a vertex.
                if (NodeAccess.GetInnerCurves(shape).Count > 0)
                {
                    List<Path2> paths = GeometryExtensions2.MergeSegments(NodeAccess.GetInnerCurves(shape), 1e-06);
                    List<Curve3> curves = new List<Curve3>();
                    foreach (Path2 path in paths)
                    {
                        curves.AddRange(GeometryExtensions3.Explode(path));
                    }

                    foreach (Curve3 curve in curves)
                    {
                        Pair<List<Coordinate>, List<Shape>> matches = FindMatchingPaths(curve, others, 1e-06);
                        for (int index = 0; index < matches.First.Count; index++)
                        {
                            string prefix = StringTable.GetString1();
                            List<Coordinate> points = new List<Coordinate> { curve, matches.First[index] };
                            List<Shape> touching = new List<Shape> { shape, matches.Second[index] };
                            if (splitByOrientation)
                            {
                                prefix = Math.Abs(GeometryExtensions3.DynamicTangent(curve).Z) > 0.707 ? StringTable.VerticalPrefix() : StringTable.HorizontalPrefix();
                            }

                            string key = prefix + SpatialExtensions.JoinSortedPairs(points, touching);
                            // Same quadruple order as for vertices, with the inner curve taking
                            // the place of the first point.
                            List<IValued> members = new List<IValued> { (IValued)curve, (IValued)matches.First[index], (IValued)shape, (IValued)matches.Second[index] };
                            if (!keys.Contains(key))
                            {
                                keys.Add(key);
                                groups.Add(new List<IValued>());
                            }

                            int position = keys.IndexOf(key);
                            groups[position].AddRange(members);
                        }
                    }
                }
            }

            // Each group is a flat run of quadruples, so positions modulo 4 recover the four
            // roles. E.g. a group of 8 members yields two entries per output list, taken from
            // positions 0 and 4, 1 and 5, 2 and 6, 3 and 7.
            foreach (List<IValued> group in groups)
            {
                List<IValued> phaseZero = group.Where((member, position) => position % 4 == 0).ToList();
                List<IValued> phaseOne = group.Where((member, position) => position % 4 == 1).ToList();
                List<IValued> phaseTwo = group.Where((member, position) => position % 4 == 2).ToList();
                List<IValued> phaseThree = group.Where((member, position) => position % 4 == 3).ToList();
                firstPoints.Add(phaseZero.Cast<Coordinate>().ToList());
                secondPoints.Add(phaseOne.Cast<Coordinate>().ToList());
                firstShapes.Add(phaseTwo.Cast<Shape>().ToList());
                secondShapes.Add(phaseThree.Cast<Shape>().ToList());
            }

            // The result orders the lists as keys, first points, first shapes, second points,
            // second shapes, which differs from the order they were filled; entry i of every list
            // belongs to keys[i].
            return new Quint<List<string>, List<List<Coordinate>>, List<List<Shape>>, List<List<Coordinate>>, List<List<Shape>>>
            {
                First = keys,
                Second = firstPoints,
                Third = firstShapes,
                Fourth = secondPoints,
                Fifth = secondShapes
            };
        }

        /// <summary>
        /// Area-weighted average of the fused values of networks and the ring values of segments.
        /// </summary>
        /// 
        /// <param name="items">Items to be averaged.</param>
        /// 
        /// <returns>Weighted average, or null if nothing could be weighted.</returns>
        public static Measurement ComputeWeightedAverage(this List<NetworkItem> items)
        {
            // Networks contribute their fused value and segments their ring value with the narrow
            // band unless the segment's mode forces the wide one; each value is weighted by the
            // item's own area.
            double weightedSum = 0d;
            double totalArea = 0d;

            foreach (NetworkItem item in items)
            {
                double area = 0d;
                double? value = 0d;
                if (item is Network network)
                {
                    area = NodeAccess.Area(network);
                    value = ComputeFusedValue(network)?.Score;
                }
                else if (item is Segment segment)
                {
                    area = NodeAccess.Area(segment);
                    value = ComputeRingValue(segment, false)?.Score;
                }
                else
                {
                    // Items of any other type are skipped with a warning and add no area.
                    Logger.LogWarning(string.Format(StringTable.UnknownItemTypeWarning(), item.Key));
                    continue;
                }

                // An item without a value is left out of both sums. E.g. values 2 and 4 on areas 1
                // and 3 give (2 + 12) / 4 = 3.5, and if the second value is missing the result is
                // 2.
                if (!value.HasValue)
                {
                    Logger.LogWarning(string.Format(StringTable.MissingValueWarning(), item.Key));
                }
                else
                {
                    weightedSum += value.Value * area;
                    totalArea += area;
                }
            }

            // A weighted sum of exactly zero also yields null, so a set whose values are all zero
            // gives null rather than 0.
            if (totalArea == 0d || weightedSum == 0d)
            {
                Logger.LogError(StringTable.NoWeightedValueError());
                return null;
            }

            // The Measurement lists the keys of every input item, including the ones that were
            // skipped.
            return new Measurement(weightedSum / totalArea, items.Select(item => (IComparable)item.Key).ToList());
        }

        /// <summary>
        /// Computes the value of a segment from its own parameters and the parameters of its nodes, with an edge band along the inner length.
        /// </summary>
        /// 
        /// <param name="segment">Segment to be processed.</param>
        /// <param name="wide">Whether the wide edge band is used (always used for wide segments).</param>
        /// 
        /// <returns>Value of the segment, or null if its parameters are missing or conflicting.</returns>
        public static Measurement ComputeRingValue(this Segment segment, bool wide = false)
        {
            if (segment == null)
            {
                Logger.LogError(StringTable.NullSegmentError());
                return null;
            }

            // Disabled segments stop here; modes other than Standard, Wide and Narrow only warn
            // and are then computed like the others.
            if (segment.Mode == SegmentMode.Disabled)
            {
                Logger.LogError(StringTable.DisabledModeError());
                return null;
            }

            if (!new List<SegmentMode> { SegmentMode.Standard, SegmentMode.Wide, SegmentMode.Narrow }.Contains(segment.Mode))
            {
                Logger.LogWarning(StringTable.UnexpectedModeWarning());
            }

            // Wide mode forces the wide band regardless of the argument, so passing false has no
            // effect for such segments.
            if (segment.Mode == SegmentMode.Wide)
            {
                wide = true;
            }

            // Four attribute kinds are read from the segment's extent; at least one must be
            // present and each at most once, and any violation below returns null.
            List<AttributeInfo> intensities = Cloner.FindAttributes(segment.Extent, typeof(Intensity));
            List<AttributeInfo> resolutions = Cloner.FindAttributes(segment.Extent, typeof(Resolution));
            List<AttributeInfo> sensitivities = Cloner.FindAttributes(segment.Extent, typeof(Sensitivity));
            List<AttributeInfo> tolerances = Cloner.FindAttributes(segment.Extent, typeof(Tolerance));
            double responsiveness = 0d;
            double slack = 0d;
            double strength = 0d;
            double precision = 0d;

            if (intensities.Count <= 0 && resolutions.Count <= 0 && sensitivities.Count <= 0 && tolerances.Count <= 0)
            {
                Logger.LogError(string.Format(StringTable.MissingParametersError(), segment.Id));
                return null;
            }

            // A resolution without an intensity is rejected. An intensity without a segment
            // resolution passes, but then every node needs its own nonzero resolution, and the
            // inner value falls back to the slack because the segment precision stays 0.
            if (intensities.Count <= 0 && resolutions.Count == 1)
            {
                Logger.LogError(string.Format(StringTable.ResolutionWithoutIntensityError(), segment.Id));
                return null;
            }

            if (sensitivities.Count > 1)
            {
                Logger.LogError(string.Format(StringTable.MultipleSensitivityError(), segment.Id));
                return null;
            }

            if (tolerances.Count > 1)
            {
                Logger.LogError(string.Format(StringTable.MultipleToleranceError(), segment.Id));
                return null;
            }

            if (intensities.Count > 1)
            {
                Logger.LogError(string.Format(StringTable.MultipleIntensityError(), segment.Id));
                return null;
            }

            if (resolutions.Count > 1)
            {
                Logger.LogError(string.Format(StringTable.MultipleResolutionError(), segment.Id));
                return null;
            }

            // Attributes that are absent leave their value at 0, which the combination steps below
            // treat as absent.
            if (sensitivities.Count == 1) responsiveness = (sensitivities[0] as Sensitivity).Responsiveness;
            if (tolerances.Count == 1) slack = (tolerances[0] as Tolerance).Slack;
            if (intensities.Count == 1) strength = (intensities[0] as Intensity).Strength;
            if (resolutions.Count == 1) precision = (resolutions[0] as Resolution).Precision;

            List<Waypoint> nodes = segment.Nodes;
            List<double> edgeAreas = new List<double>();
            List<double> slopes = new List<double>();
            List<double> bandAreas = new List<double>();
            List<double> nodePrecisions = new List<double>();
            int previous, next;
            // The band width is 0.254 with the wide band and 0.0635 otherwise.
            double band = wide ? 0.254 : 0.0635;
            double bandTotal = 0d;
            double edgeTotal = 0d;

            // Nodes form a closed loop: the first node's previous neighbour is the last node, and
            // the last node's next neighbour is the first. With three nodes, node 0 uses 2 and 1,
            // and node 2 uses 1 and 0.
            for (int index = 0; index < nodes.Count; index++)
            {
                if (index == 0)
                {
                    previous = nodes.Count - 1;
                    next = index + 1;
                }
                else if (index == nodes.Count - 1)
                {
                    previous = index - 1;
                    next = 0;
                }
                else
                {
                    previous = index - 1;
                    next = index + 1;
                }

                double length = NodeAccess.Length(nodes[index]);
                double depth = SpatialExtensions.GetOriginY(nodes[index].Path);
                double previousDepth = SpatialExtensions.GetOriginY(nodes[previous].Path);
                double nextDepth = SpatialExtensions.GetOriginY(nodes[next].Path);
                // Each node's edge strip is a trapezoid whose outer side is the node's length,
                // whose inner side is that length minus both neighbours' depths, and whose height
                // is the node's own depth. E.g. length 10, depth 1 and neighbour depths 1 and 1
                // give inner length 8 and edge area 1 * (10 + 8) / 2 = 9.
                double innerLength = length - nextDepth - previousDepth;
                double edgeArea = depth * (length + innerLength) / 2d;
                // The band is a second trapezoid inside the strip, narrowed by the band width at
                // each end. With inner length 8 and band 0.0635, the inner side is 7.873 and the
                // band area is 0.0635 * 15.873 / 2, about 0.504.
                double bandInnerLength = innerLength - 2d * band;
                double bandArea = band * (innerLength + bandInnerLength) / 2d;
                edgeAreas.Add(edgeArea);
                bandAreas.Add(bandArea);
                bandTotal += bandArea;
                edgeTotal += edgeArea;

                // Every node needs exactly one gradient; a missing or repeated one ends the whole
                // calculation with null, even after earlier nodes were processed.
                List<AttributeInfo> gradients = Cloner.FindAttributes(nodes[index].Path, typeof(Gradient));
                if (gradients.Count <= 0)
                {
                    Logger.LogError(string.Format(StringTable.MissingGradientError(), segment.Id));
                    return null;
                }

                if (gradients.Count > 1)
                {
                    Logger.LogError(string.Format(StringTable.MultipleGradientError(), segment.Id));
                    return null;
                }

                slopes.Add((gradients[0] as Gradient).Slope);

                double nodePrecision = 0d;
                // A node's own resolution sets the precision of its band; without one the segment
                // precision is used.
                List<AttributeInfo> nodeResolutions = Cloner.FindAttributes(nodes[index].Path, typeof(Resolution));
                if (nodeResolutions.Count > 0) nodePrecision = (nodeResolutions[0] as Resolution).Precision;
                if (nodeResolutions.Count <= 0) nodePrecision = precision;
                if (nodeResolutions.Count > 1)
                {
                    Logger.LogError(string.Format(StringTable.MultipleNodeResolutionError(), segment.Id));
                    return null;
                }

                // When an intensity is set, a zero band precision on any node is rejected.
                if (intensities.Count == 1 && nodePrecision == 0d)
                {
                    Logger.LogError(string.Format(StringTable.ZeroResolutionError(), segment.Id));
                    return null;
                }

                nodePrecisions.Add(nodePrecision);
            }

            double area = NodeAccess.Area(segment);
            // A zero area is logged but does not stop the calculation.
            if (area == 0d)
            {
                Logger.LogError(string.Format(StringTable.ZeroAreaError(), segment.Id));
            }

            // coreArea is what remains after both edge strips and bands are removed, innerArea
            // what remains after the edge strips only.
            double coreArea = area - bandTotal - edgeTotal;
            double innerArea = area - edgeTotal;
            double edgeSum = 0d;
            double bandSum = 0d;
            for (int index = 0; index < slopes.Count; index++) edgeSum += slopes[index] * edgeAreas[index];
            for (int index = 0; index < nodePrecisions.Count; index++) bandSum += nodePrecisions[index] * bandAreas[index];

            double innerValue = 0d;
            // Core and bands are used only when the segment precision and strength are both
            // positive. A positive slack is then combined harmonically with the strength, e.g.
            // slack 2 and strength 2 give 1 / (1/2 + 1/2) = 1, and the inner value mixes core
            // strength and band precisions over innerArea. Otherwise the whole inner area takes
            // the slack.
            if (precision > 0d && strength > 0d)
            {
                if (slack > 0d) strength = 1d / (1d / slack + 1d / strength);
                innerValue = (coreArea * strength + bandSum) / innerArea;
            }
            else
            {
                innerValue = slack;
            }

            // The inner value is weighted by innerArea and each edge strip by its slope, all
            // divided by the segment's area.
            double combined = (innerValue * innerArea + edgeSum) / area;
            double result = 0d;
            // A zero responsiveness leaves the combined value as it is, a zero inner value returns
            // the responsiveness alone, and otherwise the two are combined harmonically. E.g.
            // combined 4 and responsiveness 4 give 2.
            if (responsiveness == 0d) result = combined;
            else if (innerValue == 0d) result = responsiveness;
            else result = 1d / (1d / combined + 1d / responsiveness);

            return new Measurement(result, new List<IComparable> { (IComparable)segment.Id });
        }

        /// <summary>
        /// Computes the value of a segment from its excess area, its intensity and the minimum and gradient parameters of its nodes.
        /// </summary>
        /// 
        /// <param name="segment">Segment to be processed.</param>
        /// 
        /// <returns>Value of the segment, or null if its parameters are missing or conflicting.</returns>
        public static Measurement ComputeNodeValue(this Segment segment)
        {
            if (segment == null)
            {
                Logger.LogWarning(StringTable.NullNodeSegmentWarning());
                return null;
            }

            // The excess area, the part outside the boundary polygon, is later weighted by the
            // segment's single intensity; the shared part takes no part in this value.
            double excess = ComputeExcessAndShare(segment).First;
            List<AttributeInfo> intensities = Cloner.FindAttributes(segment.Extent, typeof(Intensity));
            if (intensities.Count <= 0)
            {
                Logger.LogError(string.Format(StringTable.MissingIntensityError(), segment.Id));
                return null;
            }

            if (intensities.Count > 1)
            {
                Logger.LogError(string.Format(StringTable.MultipleIntensityError(), segment.Id));
                return null;
            }

            double strength = (intensities[0] as Intensity).Strength;
            List<Waypoint> nodes = segment.Nodes;
            List<double> edgeAreas = new List<double>();
            List<double> slopes = new List<double>();
            List<double> innerLengths = new List<double>();
            List<double> floors = new List<double>();
            int previous, next;

            // Neighbours wrap around as in ComputeRingValue, but here the trapezoids are sized by
            // GetHeight instead of GetOriginY, and no band is cut out.
            for (int index = 0; index < nodes.Count; index++)
            {
                if (index == 0)
                {
                    previous = nodes.Count - 1;
                    next = index + 1;
                }
                else if (index == nodes.Count - 1)
                {
                    previous = index - 1;
                    next = 0;
                }
                else
                {
                    previous = index - 1;
                    next = index + 1;
                }

                double length = NodeAccess.Length(nodes[index]);
                double height = SpatialExtensions.GetHeight(nodes[index].Path);
                double previousHeight = SpatialExtensions.GetHeight(nodes[previous].Path);
                double nextHeight = SpatialExtensions.GetHeight(nodes[next].Path);
                double innerLength = length - nextHeight - previousHeight;
                double edgeArea = height * (length + innerLength) / 2d;
                edgeAreas.Add(edgeArea);
                innerLengths.Add(innerLength);

                // Each node needs exactly one gradient and exactly one minimum; the first node
                // that fails either check makes the result null.
                List<AttributeInfo> gradients = Cloner.FindAttributes(nodes[index].Path, typeof(Gradient));
                if (gradients.Count <= 0)
                {
                    Logger.LogError(string.Format(StringTable.MissingGradientError(), segment.Id));
                    return null;
                }

                if (gradients.Count > 1)
                {
                    Logger.LogError(string.Format(StringTable.DuplicateGradientError(), segment.Id));
                    return null;
                }

                slopes.Add((gradients[0] as Gradient).Slope);

                List<AttributeInfo> minimums = Cloner.FindAttributes(nodes[index].Path, typeof(Minimum));
                if (minimums.Count <= 0)
                {
                    Logger.LogError(string.Format(StringTable.MissingMinimumError(), segment.Id));
                    return null;
                }

                if (minimums.Count > 1)
                {
                    Logger.LogError(string.Format(StringTable.MultipleMinimumError(), segment.Id));
                    return null;
                }

                floors.Add((minimums[0] as Minimum).Floor);
            }

            // Each node's inner length is weighted by its floor, and each edge strip by its slope.
            double innerSum = 0d;
            double edgeSum = 0d;
            for (int index = 0; index < innerLengths.Count; index++)
            {
                innerSum += innerLengths[index] * floors[index];
                edgeSum += slopes[index] * edgeAreas[index];
            }

            double area = NodeAccess.Area(segment);
            if (area == 0d)
            {
                Logger.LogError(string.Format(StringTable.ZeroAreaError(), segment.Id));
            }

            // E.g. excess 6, strength 2, inner sum 4, edge sum 10 and area 10 give (12 + 4 + 10) /
            // 10 = 2.6. A zero area is only logged above.
            return new Measurement((excess * strength + innerSum + edgeSum) / area, new List<IComparable> { (IComparable)segment.Id });
        }

        /// <summary>
        /// Computes the value of a segment from its intensity and sensitivity and the maximum parameters of its nodes.
        /// </summary>
        /// 
        /// <param name="segment">Segment to be processed.</param>
        /// 
        /// <returns>Value of the segment, or null if its parameters are missing or conflicting.</returns>
        public static Measurement ComputeBridgeValue(this Segment segment)
        {
            if (segment == null)
            {
                Logger.LogWarning(StringTable.NullNodeSegmentWarning());
                return null;
            }

            // The segment needs exactly one intensity; sensitivity is optional here and tolerance
            // is not read.
            double area = NodeAccess.Area(segment);
            List<AttributeInfo> intensities = Cloner.FindAttributes(segment.Extent, typeof(Intensity));
            if (intensities.Count <= 0)
            {
                Logger.LogError(string.Format(StringTable.MissingBridgeIntensityError(), segment.Id));
                return null;
            }

            if (intensities.Count > 1)
            {
                Logger.LogError(string.Format(StringTable.MultipleBridgeIntensityError(), segment.Id));
                return null;
            }

            double strength = (intensities[0] as Intensity).Strength;
            List<AttributeInfo> sensitivities = Cloner.FindAttributes(segment.Extent, typeof(Sensitivity));
            // Only a single sensitivity is combined harmonically with the strength; otherwise the
            // strength stays as read. E.g. strength 3 and responsiveness 6 give 1 / (1/3 + 1/6) =
            // 2.
            if (sensitivities.Count == 1)
            {
                double responsiveness = (sensitivities[0] as Sensitivity).Responsiveness;
                strength = 1d / (1d / strength + 1d / responsiveness);
            }

            List<Waypoint> nodes = segment.Nodes;
            List<double> ceilings = new List<double>();
            List<double> lengths = new List<double>();
            // Every node needs exactly one maximum, and its ceiling is weighted by the node's full
            // length, not an inner length.
            foreach (Waypoint node in nodes)
            {
                List<AttributeInfo> maximums = Cloner.FindAttributes(node.Path, typeof(Maximum));
                if (maximums.Count <= 0)
                {
                    Logger.LogError(string.Format(StringTable.MissingMaximumError(), segment.Id));
                    return null;
                }

                if (maximums.Count > 1)
                {
                    Logger.LogError(string.Format(StringTable.MultipleMaximumError(), segment.Id));
                    return null;
                }

                ceilings.Add((maximums[0] as Maximum).Ceiling);
                lengths.Add(NodeAccess.Length(node));
            }

            double edgeSum = 0d;
            for (int index = 0; index < lengths.Count; index++) edgeSum += lengths[index] * ceilings[index];

            // The result equals strength plus edgeSum / area. E.g. area 10, strength 3, and node
            // lengths 2 and 3 with ceilings 1 and 2 give edgeSum 8 and (30 + 8) / 10 = 3.8.
            return new Measurement((area * strength + edgeSum) / area, new List<IComparable> { (IComparable)segment.Id });
        }

        /// <summary>
        /// Area-weighted average of the ring values of the given segments.
        /// </summary>
        public static Measurement AverageOverNodes(this List<Segment> segments)
        {
            // Each segment's ring value, with the narrow band unless its mode forces the wide one,
            // is weighted by its area; the keys of the result list every segment, including
            // skipped ones.
            double weightedSum = 0d;
            double totalArea = 0d;
            foreach (Segment segment in segments)
            {
                double area = NodeAccess.Area(segment);
                // The ring value can return null for a segment. Such a segment is skipped.
                Measurement ringValue = ComputeRingValue(segment, false);
                if (ringValue == null) continue;
                weightedSum += ringValue.Score * area;
                totalArea += area;
            }

            // Null is returned when no segment contributed area, which includes an empty list.
            if (totalArea == 0d)
            {
                Logger.LogError(StringTable.ZeroTotalAreaError());
                return null;
            }

            return new Measurement(weightedSum / totalArea, segments.Select(segment => (IComparable)segment.Id).ToList());
        }

        /// <summary>
        /// Area-weighted average of the node values of the given segments.
        /// </summary>
        public static Measurement AverageByNodeValue(this List<Segment> segments)
        {
            // Same weighting as AverageOverNodes, with ComputeNodeValue as the per-segment value;
            // skipped segments still appear in the keys.
            double weightedSum = 0d;
            double totalArea = 0d;
            foreach (Segment segment in segments)
            {
                double area = NodeAccess.Area(segment);
                // A segment without a node value is skipped.
                Measurement nodeValue = ComputeNodeValue(segment);
                if (nodeValue == null) continue;
                weightedSum += nodeValue.Score * area;
                totalArea += area;
            }

            if (totalArea == 0d)
            {
                Logger.LogError(StringTable.ZeroTotalAreaError());
                return null;
            }

            return new Measurement(weightedSum / totalArea, segments.Select(segment => (IComparable)segment.Id).ToList());
        }

        /// <summary>
        /// Area-weighted average of the bridge values of the given segments, which must all be separated.
        /// </summary>
        public static Measurement AverageCheckedNodes(this List<Segment> segments)
        {
            // The separation check covers the whole list first; if it fails, no segment value is
            // computed at all.
            if (!SpatialExtensions.AllSeparated(segments))
            {
                Logger.LogError(StringTable.NotSeparatedError());
                return null;
            }

            // Each segment's bridge value is weighted by its area, and segments without one are
            // left out of both sums.
            double weightedSum = 0d;
            double totalArea = 0d;
            foreach (Segment segment in segments)
            {
                double area = NodeAccess.Area(segment);
                // A segment without a bridge value is skipped.
                Measurement bridgeValue = ComputeBridgeValue(segment);
                if (bridgeValue == null) continue;
                weightedSum += bridgeValue.Score * area;
                totalArea += area;
            }

            if (totalArea == 0d)
            {
                Logger.LogError(StringTable.ZeroTotalAreaError());
                return null;
            }

            return new Measurement(weightedSum / totalArea, segments.Select(segment => (IComparable)segment.Id).ToList());
        }

        /// <summary>
        /// Combines the base value of a network with the ring values of its links, weighted by area.
        /// </summary>
        /// 
        /// <param name="network">Network to be processed.</param>
        /// 
        /// <returns>Fused value of the network, or null if it cannot be computed.</returns>
        public static Measurement ComputeFusedValue(this Network network)
        {
            if (network == null)
            {
                Logger.LogError(StringTable.NullNetworkError());
                return null;
            }

            // A zero network area stops here, before the base value is read.
            double area = NodeAccess.Area(network);
            if (area == 0d)
            {
                Logger.LogError(string.Format(StringTable.ZeroNetworkAreaError(), network.Id));
                return null;
            }

            // ComputeBaseValue signals failure with NaN after logging, which becomes null here.
            double baseValue = ComputeBaseValue(network);
            if (double.IsNaN(baseValue)) return null;

            // Without links the base value is returned unchanged.
            double value = baseValue;
            List<Segment> links = network.Links;
            if (links.Count > 0)
            {
                // The network's own area weights the base value, and each link adds its ring value
                // weighted by its own area. A link whose ring value is null makes the result null.
                double weightedSum = baseValue * area;
                double totalArea = area;
                foreach (Segment link in links)
                {
                    double linkArea = NodeAccess.Area(link);
                    // The ring value can return null on missing or conflicting parameters. Such a
                    // link makes the fused value null.
                    Measurement linkValue = ComputeRingValue(link, false);
                    if (linkValue == null) return null;
                    weightedSum += linkValue.Score * linkArea;
                    totalArea += linkArea;
                }

                if (totalArea == 0d)
                {
                    Logger.LogError(StringTable.ZeroTotalAreaError());
                    return null;
                }

                // E.g. network area 10 with base value 2 and one link of area 5 and ring value 5
                // give (20 + 25) / 15 = 3.
                value = weightedSum / totalArea;
            }

            return new Measurement(value, new List<IComparable> { (IComparable)network.Id });
        }

        /// <summary>
        /// Reads a network's value from its extent: an intensity or resolution there is rejected,
        /// and sensitivity and tolerance, at most one of each and not both absent, are combined
        /// harmonically when both exist or used alone otherwise. Any rejection is logged and
        /// returns NaN, so callers test the result with double.IsNaN.
        /// </summary>
        private static double ComputeBaseValue(this Network network)
        {
            Label2 extent = network.Extent;
            if (Cloner.FindAttributes(extent, typeof(Intensity)).Count > 0)
            {
                Logger.LogError(string.Format(StringTable.NetworkIntensityError(), network.Id));
                return double.NaN;
            }

            if (Cloner.FindAttributes(extent, typeof(Resolution)).Count > 0)
            {
                Logger.LogError(string.Format(StringTable.NetworkResolutionError(), network.Id));
                return double.NaN;
            }

            List<AttributeInfo> sensitivities = Cloner.FindAttributes(extent, typeof(Sensitivity));
            List<AttributeInfo> tolerances = Cloner.FindAttributes(extent, typeof(Tolerance));
            double responsiveness = 0d;
            double slack = 0d;
            double value = 0d;

            if (sensitivities.Count <= 0 && tolerances.Count <= 0)
            {
                Logger.LogError(string.Format(StringTable.MissingNetworkParametersError(), network.Id));
                return double.NaN;
            }

            if (sensitivities.Count > 1)
            {
                Logger.LogError(string.Format(StringTable.MultipleNetworkSensitivityError(), network.Id));
                return double.NaN;
            }

            if (tolerances.Count > 1)
            {
                Logger.LogError(string.Format(StringTable.MultipleNetworkToleranceError(), network.Id));
                return double.NaN;
            }

            // After the checks above each count is 0 or 1 and not both 0, so exactly one of the
            // three branches applies. E.g. responsiveness 2 and slack 2 give 1 / (1/2 + 1/2) = 1.
            if (sensitivities.Count == 1 && tolerances.Count == 1)
            {
                responsiveness = (sensitivities[0] as Sensitivity).Responsiveness;
                slack = (tolerances[0] as Tolerance).Slack;
                value = 1d / (1d / responsiveness + 1d / slack);
            }

            if (sensitivities.Count == 1 && tolerances.Count <= 0)
            {
                responsiveness = (sensitivities[0] as Sensitivity).Responsiveness;
                value = responsiveness;
            }

            if (sensitivities.Count <= 0 && tolerances.Count == 1)
            {
                slack = (tolerances[0] as Tolerance).Slack;
                value = slack;
            }

            // Gradients on junctions are only reported with a warning; they never change the
            // value.
            List<Waypoint> junctions = network.Junctions;
            for (int index = 0; index < junctions.Count; index++)
            {
                if (Cloner.FindAttributes(junctions[index].Path, typeof(Gradient)).Count > 0)
                {
                    Logger.LogWarning(string.Format(StringTable.JunctionGradientWarning(), network.Id));
                }
            }

            return value;
        }

        /// <summary>
        /// Combines the base value of a network with the bridge values of its links, weighted by area.
        /// </summary>
        /// 
        /// <param name="network">Network to be processed.</param>
        /// 
        /// <returns>Fused value of the network, or null if it cannot be computed.</returns>
        public static Measurement ComputeFusedValueLogged(this Network network)
        {
            if (network == null)
            {
                Logger.LogError(StringTable.NullNetworkError());
                return null;
            }

            double area = NodeAccess.Area(network);
            if (area == 0d)
            {
                Logger.LogError(string.Format(StringTable.ZeroNetworkAreaError(), network.Id));
                return null;
            }

            double baseValue = ComputeBaseValue(network);
            if (double.IsNaN(baseValue)) return null;

            // The info message is written only after the area and base value checks have passed.
            Logger.LogInfo(StringTable.FusedValueInfo());

            double value = baseValue;
            // Links use ComputeBridgeValue here, so each link needs an intensity and one maximum
            // per node instead of the ring parameters; any link without a value makes the whole
            // result null.
            List<Segment> links = network.Links;
            if (links.Count > 0)
            {
                double weightedSum = baseValue * area;
                double totalArea = area;
                foreach (Segment link in links)
                {
                    double linkArea = NodeAccess.Area(link);
                    // The bridge value can return null on missing parameters. Such a link makes
                    // the fused value null.
                    Measurement linkValue = ComputeBridgeValue(link);
                    if (linkValue == null) return null;
                    weightedSum += linkValue.Score * linkArea;
                    totalArea += linkArea;
                }

                if (totalArea == 0d)
                {
                    Logger.LogError(StringTable.ZeroTotalAreaError());
                    return null;
                }

                value = weightedSum / totalArea;
            }

            return new Measurement(value, new List<IComparable> { (IComparable)network.Id });
        }

        /// <summary>
        /// Area-weighted average of the fused values of networks and the bridge values of segments.
        /// </summary>
        /// 
        /// <param name="items">Items to be averaged.</param>
        /// 
        /// <returns>Weighted average, or null if nothing could be weighted.</returns>
        public static Measurement WeightedAverageOfList(this List<NetworkItem> items)
        {
            double weightedSum = 0d;
            double totalArea = 0d;

            // Same weighting as ComputeWeightedAverage, except that networks use
            // ComputeFusedValueLogged and segments use ComputeBridgeValue.
            foreach (NetworkItem item in items)
            {
                double area = 0d;
                double? value = 0d;
                if (item is Network network)
                {
                    area = NodeAccess.Area(network);
                    value = ComputeFusedValueLogged(network)?.Score;
                }
                else if (item is Segment segment)
                {
                    area = NodeAccess.Area(segment);
                    value = ComputeBridgeValue(segment)?.Score;
                }
                else
                {
                    Logger.LogWarning(string.Format(StringTable.UnknownItemTypeWarning(), item.Key));
                    continue;
                }

                if (!value.HasValue)
                {
                    Logger.LogWarning(string.Format(StringTable.MissingValueWarning(), item.Key));
                }
                else
                {
                    weightedSum += value.Value * area;
                    totalArea += area;
                }
            }

            // A weighted sum of exactly zero also yields null, so all-zero values give null rather
            // than 0.
            if (totalArea == 0d || weightedSum == 0d)
            {
                Logger.LogError(StringTable.NoWeightedValueError());
                return null;
            }

            return new Measurement(weightedSum / totalArea, items.Select(item => (IComparable)item.Key).ToList());
        }

        /// <summary>
        /// Computes the value of a segment with a fixed edge band, where intensity and resolution must be given together.
        /// </summary>
        /// 
        /// <param name="segment">Segment to be processed.</param>
        /// 
        /// <returns>Value of the segment, or null if its parameters are missing or conflicting.</returns>
        public static Measurement ComputeTopologyValue(this Segment segment)
        {
            if (segment == null)
            {
                Logger.LogError(StringTable.NullSegmentError());
                return null;
            }

            // Unlike ComputeRingValue, this reads no segment mode and no node resolutions, and
            // always uses a band width of 0.254.
            List<AttributeInfo> intensities = Cloner.FindAttributes(segment.Extent, typeof(Intensity));
            List<AttributeInfo> resolutions = Cloner.FindAttributes(segment.Extent, typeof(Resolution));
            List<AttributeInfo> sensitivities = Cloner.FindAttributes(segment.Extent, typeof(Sensitivity));
            List<AttributeInfo> tolerances = Cloner.FindAttributes(segment.Extent, typeof(Tolerance));
            double responsiveness = 0d;
            double slack = 0d;
            double strength = 0d;
            double precision = 0d;

            if (intensities.Count <= 0 && resolutions.Count <= 0 && sensitivities.Count <= 0 && tolerances.Count <= 0)
            {
                Logger.LogError(string.Format(StringTable.MissingParametersError(), segment.Id));
                return null;
            }

            // Intensity and resolution must come together: with the checks here and below, either
            // both are present exactly once or both are absent.
            if (intensities.Count == 1 && resolutions.Count <= 0)
            {
                Logger.LogError(string.Format(StringTable.IntensityWithoutResolutionError(), segment.Id));
                return null;
            }

            if (intensities.Count <= 0 && resolutions.Count == 1)
            {
                Logger.LogError(string.Format(StringTable.ResolutionWithoutIntensityError(), segment.Id));
                return null;
            }

            if (sensitivities.Count > 1)
            {
                Logger.LogError(string.Format(StringTable.MultipleSensitivityError(), segment.Id));
                return null;
            }

            if (tolerances.Count > 1)
            {
                Logger.LogError(string.Format(StringTable.MultipleToleranceError(), segment.Id));
                return null;
            }

            if (intensities.Count > 1)
            {
                Logger.LogError(string.Format(StringTable.MultipleIntensityError(), segment.Id));
                return null;
            }

            if (resolutions.Count > 1)
            {
                Logger.LogError(string.Format(StringTable.MultipleResolutionError(), segment.Id));
                return null;
            }

            if (sensitivities.Count == 1) responsiveness = (sensitivities[0] as Sensitivity).Responsiveness;
            if (tolerances.Count == 1) slack = (tolerances[0] as Tolerance).Slack;
            // Given the checks above, reaching this branch means both an intensity and a
            // resolution are present, so both lists have an entry at index 0.
            if (intensities.Count == 1 || resolutions.Count == 1)
            {
                strength = (intensities[0] as Intensity).Strength;
                precision = (resolutions[0] as Resolution).Precision;
            }

            List<Waypoint> nodes = segment.Nodes;
            List<double> edgeAreas = new List<double>();
            List<double> slopes = new List<double>();
            List<double> bandAreas = new List<double>();
            int previous, next;
            double band = 0.254;
            double bandTotal = 0d;
            double edgeTotal = 0d;

            // Nodes wrap around as a closed loop, and each node adds an edge trapezoid and a band
            // trapezoid sized as in ComputeRingValue.
            for (int index = 0; index < nodes.Count; index++)
            {
                if (index == 0)
                {
                    previous = nodes.Count - 1;
                    next = index + 1;
                }
                else if (index == nodes.Count - 1)
                {
                    previous = index - 1;
                    next = 0;
                }
                else
                {
                    previous = index - 1;
                    next = index + 1;
                }

                double length = NodeAccess.Length(nodes[index]);
                double depth = SpatialExtensions.GetOriginY(nodes[index].Path);
                double previousDepth = SpatialExtensions.GetOriginY(nodes[previous].Path);
                double nextDepth = SpatialExtensions.GetOriginY(nodes[next].Path);
                double innerLength = length - nextDepth - previousDepth;
                double edgeArea = depth * (length + innerLength) / 2d;
                double bandInnerLength = innerLength - 2d * band;
                double bandArea = band * (innerLength + bandInnerLength) / 2d;
                edgeAreas.Add(edgeArea);
                bandAreas.Add(bandArea);
                bandTotal += bandArea;
                edgeTotal += edgeArea;

                // Every node needs exactly one gradient; a missing or repeated one returns null.
                List<AttributeInfo> gradients = Cloner.FindAttributes(nodes[index].Path, typeof(Gradient));
                if (gradients.Count <= 0)
                {
                    Logger.LogError(string.Format(StringTable.MissingGradientError(), segment.Id));
                    return null;
                }

                if (gradients.Count > 1)
                {
                    Logger.LogError(string.Format(StringTable.DuplicateGradientError(), segment.Id));
                    return null;
                }

                slopes.Add((gradients[0] as Gradient).Slope);
            }

            double area = NodeAccess.Area(segment);
            if (area == 0d)
            {
                // A zero area is logged but does not stop the calculation.
                Logger.LogError(string.Format(StringTable.ZeroAreaError(), segment.Id));
            }

            double coreArea = area - bandTotal - edgeTotal;
            double innerArea = area - edgeTotal;
            double bandSum = 0d;
            double innerValue = 0d;
            if (precision > 0d && strength > 0d)
            {
                if (slack > 0d) strength = 1d / (1d / slack + 1d / strength);
                // Every band is weighted by the same segment precision, so bandSum equals
                // precision times the summed band area.
                for (int index = 0; index < bandAreas.Count; index++) bandSum += precision * bandAreas[index];
                innerValue = (coreArea * strength + bandSum) / innerArea;
            }
            else
            {
                // Without a positive strength and precision, the whole inner area takes the slack.
                innerValue = slack;
            }

            double innerTotal = innerValue * innerArea;
            double edgeSum = 0d;
            for (int index = 0; index < slopes.Count; index++) edgeSum += slopes[index] * edgeAreas[index];
            double combined = (innerTotal + edgeSum) / area;
            double result = 0d;
            // Combined with responsiveness in the same three ways as in ComputeRingValue:
            // unchanged when responsiveness is 0, the responsiveness alone when the inner value is
            // 0, otherwise harmonically.
            if (responsiveness == 0d) result = combined;
            else if (innerValue == 0d) result = responsiveness;
            else result = 1d / (1d / combined + 1d / responsiveness);

            return new Measurement(result, new List<IComparable> { (IComparable)segment.Id });
        }
    }
}
