/*
 * Clusters, merges, subtracts and splits line edges and planar regions built from such edges, all
 * through static extension methods with no shared state. Edge merging runs as a pipeline:
 * ClusterShapeEdges or ClusterByRadius partition edges with PartitionClusters. Within each
 * cluster, GroupConnected links edges that pass IsNearbyEdge, and MergeGroupEdges gives each group
 * a centre line. Region splitting enters through the public SplitBy overloads, which turn lines,
 * planes, outlines or shapes into cutter segments and hand them to the private planar SplitBy.
 * That method splits boundary edges at the hits and traces closed loops by turning angle. The
 * remaining helpers subtract outlines, rebuild regions with holes, find close edges or points, and
 * prune duplicates; the Report methods log fixed messages.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

using Analytics;
using App.Configuration;
using App.Contracts3;
using App.Geometry;
using DataBuilders;
using Diagnostics;
using Geometry;
using Geometry.Sections;
using Records4;
using Resources;

namespace GeoClustering
{

    public static partial class PolygonClustering
    {
        /// <summary>
        /// Returns one labelled section per merged or untouched segment. Both maxOffset and maxGap
        /// are squared before being passed down, so IsNearbyEdge and MergeGroupEdges compare
        /// squared distances against squared limits; for example, maxOffset 0.1 becomes 0.01.
        /// </summary>
        public static IEnumerable<SettingEntry> ClusterShapeEdges(
            this IEnumerable<IDescribable> shapes,
            double maxOffset,
            double maxGap = 0,
            bool limitWidth = false,
            double tolerance = 1e-6,
            double minLength = 1e-6
        )
        {
            // Starts empty and grows through deferred Concat calls, so nothing is collected until
            // a later step enumerates the query.
            IEnumerable<LineSegment> segments = new List<LineSegment>();
            // Shapes that are IComponent are skipped. Each remaining shape's curves go through
            // ExpandInstrument and are cast with as, so any piece that is not a LineSegment
            // becomes null.
            foreach (var shape in shapes.Where(s => !(s is IComponent)))
            {
                segments = segments.Concat(((IEnumerable<Curve2>)ShapeExtensions.CollectSegmentsDynamic(shape, true)).SelectMany(c => c.ExpandInstrument()).Select(c => c as LineSegment));
            }

            // Non-line pieces produce one warning and are then filtered out instead of stopping
            // the clustering.
            if (segments.Any(s => s == null))
            {
                Logger.Warn(StringTable.CachedString1003());
                segments = segments.Where(s => s != null);
            }
            // Every segment goes through RebaseSegment against Pose.Forward before the length
            // filter, so the filter and the clustering both see the rebased geometry.
            segments = segments.Select(s => s.RebaseSegment(Pose.Forward));
            // The length test compares squares to avoid a square root: with minLength 1e-6 the
            // threshold is 1e-12. The comparison is strict, so a segment of exactly minLength is
            // dropped.
            double minLengthSquared = minLength * minLength;
            segments = segments.Where(s => s.SquaredSegmentLength() > minLengthSquared);

            List<LineSegment> merged = new List<LineSegment>();
            double offsetSquared = maxOffset * maxOffset;
            double gapSquared = maxGap * maxGap;
            // PartitionClusters decides the clusters, and each cluster is merged independently of
            // the others.
            IEnumerable<IEnumerable<Contact>> clusters = segments.SplitIntoClusters(tolerance);

            foreach (IEnumerable<Contact> cluster in clusters)
            {
                // A cluster holding one edge comes back unchanged from MergeNearbyEdges.
                merged.AddRange(MergeNearbyEdges(cluster, offsetSquared, gapSquared, limitWidth, tolerance, minLength));
            }
            return merged.Select(s => SectionFactory.CreateLabel(s, StringTable.Text010()));
        }

        /// <summary>
        /// Receives squared offset and gap values from ClusterShapeEdges. Each connected group with
        /// a centre line is replaced by a single segment along that line; groups without one are
        /// passed through untouched.
        /// </summary>
        private static IEnumerable<LineSegment> MergeNearbyEdges(
            IEnumerable<Contact> edges,
            double maxOffset,
            double maxGap = 0,
            bool limitWidth = false,
            double tolerance = 1e-6,
            double minLength = 1e-6
        )
        {
            // Entries that are not LineSegment become null here.
            List<LineSegment> segments = edges.Select(e => e.AsSegment() as LineSegment).ToList();
            // With zero or one edge there is nothing to merge, so the list is returned as it is.
            if (segments.Count() <= 1) return segments;
            List<LineSegment> result = new List<LineSegment>();
            // Two edges end up in the same group when a chain of IsNearbyEdge results links them,
            // even if the two are not nearby each other directly.
            List<List<LineSegment>> groups = GraphAlgorithms.GroupConnected(segments.ToList(), (a, b) => IsNearbyEdge(a, b, maxOffset, maxGap, tolerance, minLength), 1);
            foreach (List<LineSegment> group in groups)
            {
                LineSegment centre = MergeGroupEdges(group, maxOffset, maxGap, limitWidth, tolerance, minLength);
                // A null centre means the group has a single edge or failed the width limit, so
                // its original segments are kept.
                if (centre == null)
                {
                    result.AddRange(group);
                    continue;
                }
                // Every sample point of every group member is projected onto the centre line, and
                // points closer than 1e-6 are collapsed into one.
                List<Vector3D> points = group.SelectMany(s => s.SamplePoints().Select(p => p.ProjectPointOntoLine(centre))).ToList().CollapseClusters(1e-06);
                // After sorting along the dominant axis, the first and last points are the extreme
                // projections. For example, projections at 0, 1.5, 2 and 4 along x yield one
                // segment from 0 to 4 that spans the whole group.
                points = points.SortByDominantAxis(1e-06);
                result.Add(new LineSegment { First = points.First(), Second = points.Last() });
            }
            return result;
        }

        /// <summary>
        /// Expects at least one edge, because First is taken after the single-edge check. The plane
        /// is built from the first edge's GetCenter point and GetNormal, and the GetCenter point of
        /// every edge is projected into it. The returned segment comes from the centre of those
        /// points' bounding box along the plane normal.
        /// </summary>
        internal static LineSegment MergeGroupEdges(
            IEnumerable<Contact> edges,
            double maxOffset,
            double maxGap = 0,
            bool limitWidth = false,
            double tolerance = 1e-6,
            double minLength = 1e-6
        )
        {
            // A lone edge has nothing to merge with, so null tells the caller to keep it as it is.
            if (edges.Count() == 1) return null;
            Contact first = edges.First();
            Pose plane = new Pose { Location = first.GetCenter(), Normal = first.GetNormal() };
            List<Vector3D> points = edges.Select(e => e.GetCenter().ProjectPointOntoPlane(plane)).ToList().CollapseClusters(1e-06);
            BoundingBox box = points.BoundsOfBoxes();
            // The squared size of the box diagonal is checked against maxOffset, which callers
            // pass already squared. With limitWidth set, a group spread wider than the allowed
            // offset is refused with a warning.
            if (limitWidth && box.Direction().SquaredMagnitude() > maxOffset - minLength)
            {
                Logger.Warn(StringTable.CachedString1004());
                return null;
            }
            return GeometryFactory.CreateOffsetSegment(box.CenterOfBox(), plane.Normal);
        }

        /// <summary>
        /// Callers pass maxOffset and maxGap already squared, and minLength is added to them as
        /// slack. Only the start of the first edge is tested for offset. The edges then count as
        /// nearby if any of three projected points lies within the gap of the other segment.
        /// </summary>
        internal static bool IsNearbyEdge(
            this Contact edge,
            Contact other,
            double maxOffset,
            double maxGap,
            double tolerance = 1e-6,
            double minLength = 1e-6
        )
        {
            LineSegment first = edge.AsSegment() as LineSegment;
            LineSegment second = other.AsSegment() as LineSegment;
            if (first == null || second == null) return false;
            // IsClosed is switched on only for the projections onto second. It is set to false
            // afterwards, so both segments leave with IsClosed false regardless of their earlier
            // value.
            second.IsClosed = true;

            Vector3D start = first.First.ProjectPointOntoLine(second);
            Vector3D end = first.Second.ProjectPointOntoLine(second);
            second.IsClosed = false;

            // If the start of the first edge lies farther from its projection onto second than the
            // squared offset plus slack, the edges are not nearby, whatever the gaps.
            if (start.DistanceSquared(first.First) > maxOffset + minLength) return false;

            first.IsClosed = true;
            // The start of second is projected back onto first as well. This catches the case
            // where second lies within first's span while first's projected ends fall outside
            // second.
            Vector3D back = second.First.ProjectPointOntoLine(first);
            first.IsClosed = false;
            return end.DistanceSquaredToEdge(second, false) < maxGap + minLength || start.DistanceSquaredToEdge(second, false) < maxGap + minLength || back.DistanceSquaredToEdge(first, false) < maxGap + minLength;
        }

        // lines and surfaces

        public static List<Contact> SubtractEdges(
            Contact edge,
            List<Contact> cutters,
            double tolerance = 1e-6
        )
        {
            // An edge that is not a line cannot be cut, so it is logged and returned alone in the
            // list.
            LineSegment segment = edge.AsSegment() as LineSegment;
            if (segment == null)
            {
                ReportMissing();
                return new List<Contact> { edge };
            }
            List<LineSegment> cutterSegments = cutters.Select(c => c.AsSegment() as LineSegment).ToList();
            // Cutters that are not lines are dropped with a warning, and the rest are still
            // applied.
            if (cutterSegments.Any(c => c == null))
            {
                ReportDegenerate();
                cutterSegments = cutterSegments.Where(c => c != null).ToList();
            }

            // Difference removes the parts of the segment covered by the cutters within tolerance.
            // Each remaining piece is rewrapped with WithGeometry so it keeps the source edge's
            // data.
            List<LineSegment> remaining = new List<LineSegment> { segment }.Difference(cutterSegments, tolerance);

            List<Contact> result = new List<Contact>();
            foreach (LineSegment piece in remaining)
            {
                result.Add(edge.WithGeometry(piece));
            }
            return result;
        }

        /// <summary>
        /// If any cutter or region has no polyline outline, the whole call returns null instead of
        /// a partial result.
        /// </summary>
        public static List<IPersistable> SubtractPolygons(
            this List<IPersistable> regions,
            List<IPersistable> cutters,
            double tolerance = 1e-6)
        {
            List<Polyline> cutterOutlines = new List<Polyline>();
            List<Contact> cutterEdges = new List<Contact>();
            foreach (IPersistable cutter in cutters)
            {
                Polyline cutterOutline = CurveConversions.ToPolyline(cutter.ToContourOfRegion());
                if (cutterOutline == null)
                {
                    Logger.Error(StringTable.CachedString1005());
                    return null;
                }
                cutterOutlines.Add(cutterOutline);
                // The leaf edges of the cutters are collected so that result pieces running along
                // a cutter boundary can take that cutter edge's data.
                cutterEdges.AddRange(cutter.GetLeafNodes());
            }
            List<IPersistable> result = new List<IPersistable>();
            foreach (IPersistable region in regions)
            {
                Polyline outline = CurveConversions.ToPolyline(region.ToContourOfRegion());
                if (outline == null)
                {
                    Logger.Error(StringTable.CachedString1005());
                    return null;
                }
                List<Contact> edges = region.GetLeafNodes();
                // Cutter edges are appended to each region's own edges before matching, so a cut
                // boundary can match either source.
                edges.AddRange(cutterEdges);

                // Each piece left after subtracting every cutter outline becomes its own region,
                // built from the source region with the matched edges.
                foreach (Polyline piece in outline.Difference(cutterOutlines, 1e-06))
                {
                    List<Contact> pieceEdges = piece.ToPeriods().MatchOriginalEdges(edges, 1e-06);
                    result.Add(region.WithLeafNodes(pieceEdges));
                }
            }
            return result;
        }

        /// <summary>
        /// Returns null if any original is not a line. A piece is copied once for each original
        /// whose segment lies within tolerance of both of the piece's endpoints, so a piece lying
        /// on two overlapping originals appears twice. Unmatched pieces are added as bare segments.
        /// </summary>
        private static List<Contact> MatchOriginalEdges(
            this List<LineSegment> pieces,
            List<Contact> originals,
            double tolerance = 1e-6
        )
        {
            // Distances are compared squared: a tolerance of 1e-6 becomes 1e-12.
            double toleranceSquared = tolerance * tolerance;
            List<Contact> result = new List<Contact>();
            List<Tuple<Contact, LineSegment>> candidates = new List<Tuple<Contact, LineSegment>>();
            foreach (Contact original in originals)
            {
                LineSegment segment = original.AsSegment() as LineSegment;
                if (segment == null)
                {
                    Logger.Error(StringTable.CachedString1006());
                    return null;
                }
                candidates.Add(new Tuple<Contact, LineSegment>(original, segment));
            }
            foreach (LineSegment piece in pieces)
            {
                bool matched = false;
                foreach (Tuple<Contact, LineSegment> candidate in candidates)
                {
                    if (piece.First.DistanceSquaredToEdge(candidate.Item2, false) <= toleranceSquared && piece.Second.DistanceSquaredToEdge(candidate.Item2, false) <= toleranceSquared)
                    {
                        matched = true;
                        result.Add(candidate.Item1.WithGeometry(piece));
                    }
                }
                if (matched) continue;
                result.Add(piece);
            }
            return result;
        }

        /// <summary>
        /// Returns the overlapping parts of aligned edge pairs. Non-line edges are reported and
        /// skipped, so tree positions refer to the filtered segments list, not to edges.
        /// </summary>
        public static List<Curve2> ConnectEdges(
            this List<Contact> edges,
            double tolerance = 1e-6
        )
        {
            List<Curve2> result = new List<Curve2>();
            List<LineSegment> segments = new List<LineSegment>();
            foreach (Contact edge in edges)
            {
                LineSegment segment = edge.AsSegment() as LineSegment;
                if (segment == null) ReportDegenerate();
                else segments.Add(segment);
            }

            // A spatial tree is built over the segment bounding boxes, with each leaf holding the
            // segment's position in the list.
            TreeNode<int> index = Builders.BuildTree<int>(segments.Select((s, position) => Builders.CreateLeaf(position, CurveConversions.ToCurveSet(s.BoundsOfPointPair()))), 16, 16, 60);
            for (int i = 0; i < segments.Count - 1; i++)
            {
                foreach (int j in index.FindNearbyItems(CurveConversions.ToCurveSet(segments[i].BoundsOfPointPair()), tolerance))
                {
                    // Skipping j <= i tests each unordered pair once and never a segment against
                    // itself. Only pairs that AreAligned within 1e-6 are intersected.
                    if (j <= i || !segments[i].AreAligned(segments[j], 1e-6)) continue;

                    LineSegment overlap = segments[i].Intersection(segments[j], tolerance);
                    if (overlap != null) result.Add(overlap);
                }
            }
            return result;
        }

        /// <summary>
        /// Within each group of connected regions, this returns the stretches where two regions'
        /// outer outlines overlap, minus any part that falls in either region's holes.
        /// </summary>
        public static List<Curve2> ConnectEdges(
            this List<IPersistable> regions,
            double tolerance = 1e-6
        )
        {
            List<Curve2> result = new List<Curve2>();
            foreach (List<IPersistable> group in regions.GroupByPolygonOverlap(tolerance))
            {
                List<List<CompositeCurve>> rings = new List<List<CompositeCurve>>();
                foreach (IPersistable region in group)
                {
                    List<CompositeCurve> ring = new List<CompositeCurve>();
                    CompositeCurve outline = region.ToContourOfRegion();
                    // An invalid outer outline drops the region from its group. One invalid
                    // sub-path drops the whole region, not just that path.
                    if (!outline.IsValid(tolerance))
                    {
                        ReportInvalidRing();
                        continue;
                    }
                    ring.Add(outline);
                    bool valid = true;
                    foreach (CompositeCurve path in region.GetSubPaths())
                    {
                        if (!path.IsValid(tolerance))
                        {
                            valid = false;
                            ReportInvalidRing();
                            break;
                        }
                        else ring.Add(path);
                    }
                    if (valid) rings.Add(ring);
                }
                // Each ring list holds the outer outline at index 0 followed by the sub-paths, and
                // the tree is indexed by outer bounds.
                TreeNode<int> index = Builders.BuildTree<int>(rings.Select((r, position) => Builders.CreateLeaf(position, CurveConversions.ToCurveSet(r[0].BoundsOfShapeGroup()))), 16, 16, 60);
                for (int i = 0; i < rings.Count - 1; i++)
                {
                    CompositeCurve outer = rings[i][0];
                    List<CompositeCurve> holes = rings[i].Skip(1).ToList();
                    foreach (int j in index.FindNearbyItems(CurveConversions.ToCurveSet(outer.BoundsOfShapeGroup()), tolerance))
                    {
                        if (j <= i) continue;
                        CompositeCurve other = rings[j][0];
                        // The holes of both regions are pooled and passed through BuildRegions
                        // before being subtracted from each overlap of the two outlines.
                        List<CompositeCurve> allHoles = rings[j].Skip(1).ToList();
                        allHoles.AddRange(holes);
                        allHoles = allHoles.BuildRegions(tolerance);
                        foreach (CompositeCurve overlap in ((Curve2)outer).Intersection(other, tolerance))
                        {
                            result.AddRange(((Curve2)overlap).Difference(allHoles, tolerance));
                        }
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Grouping is greedy and depends on order: each edge is compared only with the first
        /// member of each group and joins the first match. If a aligns with b and b with c, but a
        /// not with c, then c starts a new group.
        /// </summary>
        public static List<List<Contact>> GroupByOverlap(
            this List<Contact> edges,
            double tolerance = 1e-6
        )
        {
            List<List<Contact>> groups = new List<List<Contact>>();
            foreach (Contact edge in edges)
            {
                bool added = false;
                foreach (List<Contact> group in groups)
                {
                    if (edge.AreAligned(group[0], tolerance))
                    {
                        group.Add(edge);
                        added = true;
                        break;
                    }
                }
                if (!added) groups.Add(new List<Contact> { edge });
            }
            return groups;
        }

        /// <summary>
        /// Uses the same greedy, order-dependent scheme as GroupByOverlap, testing AreConnected
        /// against each group's first region.
        /// </summary>
        public static List<List<IPersistable>> GroupByPolygonOverlap(
            this List<IPersistable> regions,
            double tolerance = 1e-6
        )
        {
            List<List<IPersistable>> groups = new List<List<IPersistable>>();
            foreach (IPersistable region in regions)
            {
                bool added = false;
                foreach (List<IPersistable> group in groups)
                {
                    if (region.AreConnected(group[0], false, tolerance))
                    {
                        group.Add(region);
                        added = true;
                        break;
                    }
                }
                if (!added) groups.Add(new List<IPersistable> { region });
            }
            return groups;
        }


        public static 
            IEnumerable<IEnumerable<Contact>> SplitIntoClusters(
            this IEnumerable<Contact> edges,
            double tolerance = 1e-6
        )
        {
            // Only the clusters are returned; the parallel index lists are dropped.
            return edges.PartitionClusters(tolerance).First;
        }

        /// <summary>
        /// Returns clusters together with index lists that run in parallel to them. Second[i][j] is
        /// the input position of First[i][j], which lets ClusterByRadius put edges back in their
        /// input order.
        /// </summary>
        internal static PairHolder<List<List<Contact>>, List<List<int>>> PartitionClusters(
            this IEnumerable<Contact> edges,
            double tolerance = 1e-6
        )
        {
            List<List<Contact>> clusters = new List<List<Contact>>();
            List<List<int>> indices = new List<List<int>>();
            List<Tuple<Contact, int>> indexed = edges.Select((e, position) => new Tuple<Contact, int>(e, position)).ToList();

            foreach (var item in indexed)
            {
                bool added = false;
                for (int i = 0; i < clusters.Count; i++)
                {
                    // A nonzero CompareSegments result against a cluster's first member puts the
                    // edge in that cluster; the first cluster that gives one wins.
                    if (item.Item1.CompareSegments(clusters[i][0], tolerance) != 0)
                    {
                        clusters[i].Add(item.Item1);
                        indices[i].Add(item.Item2);
                        added = true;
                        break;
                    }
                }
                if (!added)
                {
                    clusters.Add(new List<Contact> { item.Item1 });
                    indices.Add(new List<int> { item.Item2 });
                }
            }
            return new PairHolder<List<List<Contact>>, List<List<int>>> { First = clusters, Second = indices };
        }

        // Other

        public static List<List<A>> GroupNeighbours<A>(
            this IEnumerable<IDescribable> shapes,
            IEnumerable<A> candidates,
            bool useMinimumDistance = true,
            double tolerance = 1e-6
        )
        where A : IDescribable
        {
            // Returns one list per shape, in input order. Each list holds the candidates whose
            // boxes are near the shape's box and whose chosen distance to the shape is below
            // tolerance.
            TreeNode<A> index = SectionFactory.ToSectionGrid<A>(candidates, 16, 16, 60);
            if (useMinimumDistance) return shapes.Select(s => index.FindNearbyItems(CurveConversions.ToCurveSet(s.BoundingBoxDynamic()), tolerance).Where(c => s.MinDistanceBetween(c) < tolerance).ToList()).ToList();
            else return shapes.Select(s => index.FindNearbyItems(CurveConversions.ToCurveSet(s.BoundingBoxDynamic()), tolerance).Where(c => s.DistanceDynamic(c) < tolerance).ToList()).ToList();
        }

        /// <summary>
        /// Unlike GroupNeighbours, which builds a neighbour list per shape, this returns clusters
        /// of shapes linked transitively by the distance test.
        /// </summary>
        public static List<List<IDescribable>> GroupNeighboursByShape( // same as above but without generics
            this IEnumerable<IDescribable> shapes,
            bool useMinimumDistance = true,
            double tolerance = 1e-6
        )
        {
            double toleranceSquared = tolerance * tolerance;
            Func<IDescribable, IntervalVector> bounds = s => CurveConversions.ToCurveSet(s.BoundingBoxDynamic());
            // The box prefilter compares the squared gap with the squared tolerance; a tolerance
            // of 0.01 accepts boxes closer than 0.01. Pairs that pass are then checked with the
            // exact distance.
            Func<IntervalVector, IntervalVector, bool> near = (a, b) => SpatialExtensions.SquaredGapDistance(a, b) < toleranceSquared;
            if (useMinimumDistance) return GraphAlgorithms.ClusterByConnectivity<IDescribable>(shapes.ToList(), bounds, near, (a, b) => a.MinDistanceBetween(b) < tolerance, 1);
            else return GraphAlgorithms.ClusterByConnectivity<IDescribable>(shapes.ToList(), bounds, near, (a, b) => a.DistanceDynamic(b) < tolerance, 1);
        }


        /// <summary>
        /// Edges whose endpoints match in either direction are treated as duplicates, and only the
        /// earliest occurrence is kept.
        /// </summary>
        public static List<Contact> PruneOverlaps(
            this List<Contact> edges,
            double tolerance = 1e-6
        )
        {
            double toleranceSquared = tolerance * tolerance; // testing for equal lines, so use squares
            List<Contact> result = new List<Contact>(edges);
            // Both loops run backwards. RemoveAt(j) shifts only later items, so result[i] and the
            // indices still to visit stay valid.
            for (int i = result.Count - 2; i >= 0; i--)
            {
                LineSegment current = result[i].AsSegment() as LineSegment;
                if (current == null)
                {
                    // Non-line entries are kept, and the warning can repeat because the same entry
                    // is reached again for other values of i.
                    ReportDegenerate();
                    continue;
                }
                for (int j = result.Count - 1; j > i; j--)
                {
                    LineSegment other = result[j].AsSegment() as LineSegment;
                    if (other == null)
                    {
                        ReportDegenerate();
                        continue;
                    }
                    if ( current.First.DistanceSquared(other.First) <= toleranceSquared && current.Second.DistanceSquared(other.Second) <= toleranceSquared
                    || current.First.DistanceSquared(other.Second) <= toleranceSquared && current.Second.DistanceSquared(other.First) <= toleranceSquared) result.RemoveAt(j);
                }
            }
            return result;
        }

        public static List<List<Curve2>> FindCloseEdgePairs(
            this IEnumerable<IDescribable> shapes,
            double maxDistance,
            double tolerance = 1e-6
        )
        {
            // Pairs are formed between curves from all shapes, including two curves of the same
            // shape.
            List<Curve2> curves = shapes.CollectSegmentsOfShapes(true);
            List<List<Curve2>> pairs = new List<List<Curve2>>();
            TreeNode<int> index = Builders.BuildTree<int>(curves.Select((c, position) => Builders.CreateLeaf(position, CurveConversions.ToCurveSet(((Contact)c).GetBoundingBoxOfSegment()))), 16, 16, 60);
            for (int i = 0; i < curves.Count - 1; i++)
            {
                // The query box is inflated by maxDistance, so every curve that could lie within
                // that distance is a candidate.
                foreach (int j in index.FindNearbyItems(CurveConversions.ToCurveSet(((Contact)curves[i]).GetBoundingBoxOfSegment().Inflate(maxDistance)), 1e-06))
                {
                    if (j <= i) continue;
                    // The value returned by Length for the pair is used as their distance. Pairs
                    // at or below tolerance, meaning touching, are excluded, and so are pairs
                    // beyond maxDistance.
                    double distance = curves[i].Length(curves[j], 1e-06);
                    if (distance > tolerance && distance <= maxDistance) pairs.Add(new List<Curve2> { curves[i], curves[j] });
                }
            }
            return pairs;
        }

        /// <summary>
        /// Logs a fixed error message; the other Report methods work the same way with their own
        /// message and level.
        /// </summary>
        internal static void ReportMissing()
        {
            Logger.Error(StringTable.CachedString1005());
        }

        internal static void ReportInvalidShape()
        {
            Logger.Error(StringTable.CachedString1007());
        }

        internal static void ReportNoHoles()
        {
            Logger.Error(StringTable.CachedString1008());
        }

        /// <summary>
        /// The parameters run maxGap then maxOffset, the reverse of ClusterShapeEdges. The result
        /// holds the input edges in their original order, snapped onto centre lines where they were
        /// merged, followed by the new gap-filling edges.
        /// </summary>
        public static IEnumerable<Contact> ClusterByRadius(
            this IEnumerable<Contact> edges,
            double maxGap,
            double maxOffset,
            bool limitWidth = false,
            double tolerance = 1e-6,
            double minLength = 1e-6
        )
        {
            double offsetSquared = maxOffset * maxOffset;
            double gapSquared = maxGap * maxGap;
            PairHolder<List<List<Contact>>, List<List<int>>> partition = edges.PartitionClusters(tolerance);
            List<Contact> added = new List<Contact>();
            for (int i = 0; i < partition.First.Count; i++)
            {
                PairHolder<IEnumerable<Contact>, IEnumerable<Contact>> merged = MergeIndexedGroups(partition.First[i], offsetSquared, gapSquared, limitWidth, tolerance, minLength);
                partition.First[i] = merged.First.ToList();
                added.AddRange(merged.Second);
            }
            // The array is sized to the input count, and each edge is written back to its input
            // position through the parallel index lists. This relies on MergeIndexedGroups
            // returning each cluster in the order it was given.
            Contact[] ordered = new Contact[edges.Count()];
            for (int i = 0; i < partition.First.Count; i++)
            {
                for (int j = 0; j < partition.First[i].Count; j++) ordered[partition.Second[i][j]] = partition.First[i][j];
            }
            return ordered.Concat(added);
        }

        /// <summary>
        /// Returns the cluster's edges in their incoming order, snapped where a centre line exists,
        /// together with edges that span the gaps between the snapped pieces.
        /// </summary>
        private static PairHolder<IEnumerable<Contact>, IEnumerable<Contact>> MergeIndexedGroups(
            IEnumerable<Contact> edges,
            double maxOffset,
            double maxGap = 0,
            bool limitWidth = false,
            double tolerance = 1e-6,
            double minLength = 1e-6
        )
        {
            // A single edge or an empty set has nothing to merge and no gaps.
            if (edges.Count() <= 1) return new PairHolder<IEnumerable<Contact>, IEnumerable<Contact>> { First = edges, Second = new List<Contact>() };
            List<Tuple<Contact, int>> placed = new List<Tuple<Contact, int>>();
            List<Contact> added = new List<Contact>();
            List<Tuple<Contact, int>> indexed = edges.Select((e, position) => new Tuple<Contact, int>(e, position)).ToList();
            // Each edge is paired with its position in the cluster, so the order can be restored
            // after grouping.
            List<List<Tuple<Contact, int>>> groups = GraphAlgorithms.GroupConnected(indexed.ToList(), (a, b) => IsNearbyEdge(a.Item1, b.Item1, maxOffset, maxGap, tolerance, minLength), 1);
            foreach (List<Tuple<Contact, int>> group in groups)
            {
                LineSegment centre = MergeGroupEdges(group.Select(t => t.Item1).ToList(), maxOffset, maxGap, limitWidth, tolerance, minLength);
                if (centre == null)
                {
                    placed.AddRange(group);
                    continue;
                }
                // Each edge keeps its data but gets new geometry: its GetCenter and GetPosition
                // points projected onto the centre line, so all members of the group become
                // collinear.
                IEnumerable<Tuple<Contact, int>> snapped = group.Select(t => new Tuple<Contact, int>(t.Item1.WithGeometry(new LineSegment { First = t.Item1.GetCenter().ProjectPointOntoLine(centre), Second = t.Item1.GetPosition().ProjectPointOntoLine(centre) }), t.Item2));
                placed.AddRange(snapped);
                // RebuildSegments receives minLength as its tolerance for merging and endpoint
                // matching.
                added.AddRange(snapped.Select(t => t.Item1).ToList().RebuildSegments(minLength));
            }
            Contact[] ordered = new Contact[placed.Count];
            foreach (Tuple<Contact, int> item in placed)
            {
                ordered[item.Item2] = item.Item1;
            }
            return new PairHolder<IEnumerable<Contact>, IEnumerable<Contact>> { First = ordered, Second = added };
        }

        /// <summary>
        /// Needs at least two edges. The collinear edges are combined with BuildRegions, and the
        /// stretches between consecutive combined pieces are returned as new edges.
        /// </summary>
        private static List<Contact> RebuildSegments(
            this List<Contact> edges,
            double tolerance = 1e-6
        )
        {
            if (edges.Count <= 1) return new List<Contact>();
            double toleranceSquared = tolerance * tolerance;
            List<LineSegment> segments = edges.Select(e => e.AsSegment() as LineSegment).ToList();
            segments = segments.BuildRegions(tolerance, false);
            List<Vector3D> points = segments.SelectMany(s => s.SamplePoints()).ToList();
            points = points.SortByDominantAxis(1e-06);
            List<LineSegment> gaps = new List<LineSegment>();
            // Starting at index 1 and stepping by two pairs the end of one piece with the start of
            // the next. If each piece contributes its two ends, pieces 0–2 and 3–5 sort to 0, 2,
            // 3, 5 and give the gap 2–3.
            for (int i = 1; i < points.Count - 1; i += 2)
            {
                gaps.Add(new LineSegment { First = points[i], Second = points[i + 1] });
            }
            // When any edge is not a Component, each gap copies the data of the edges touching its
            // ends through FirstSharedGeometry. Otherwise the gaps are returned as plain segments.
            if (edges.Any(e => !(e is Component)))
            {
                List<Contact> result = new List<Contact>();
                foreach (LineSegment gap in gaps)
                {
                    List<Contact> touching = edges.Where(e => e.CollectPointOfSegment().Any(p => p.DistanceSquared(gap.First) < toleranceSquared || p.DistanceSquared(gap.Second) < toleranceSquared)).ToList();
                    Contact source = FirstSharedGeometry(touching);
                    result.Add(source.WithGeometry(gap));
                }
                return result;
            }
            return gaps.ToList<Contact>();
        }

        /// <summary>
        /// Each returned pair holds a shape point and the closest point on a nearby curve.
        /// </summary>
        public static List<List<Vector3D>> FindEdgeLinks(
            this IEnumerable<IDescribable> shapes,
            double maxDistance,
            double tolerance = 1e-6
        )
        {
            double maxSquared = maxDistance * maxDistance;
            double toleranceSquared = tolerance * tolerance;
            List<List<Vector3D>> links = new List<List<Vector3D>>();
            List<Vector3D> points = shapes.GatherPointsOfShapes();
            List<Curve2> curves = shapes.CollectSegmentsOfShapes(true);

            TreeNode<Curve2> index = SectionFactory.ToSectionGrid<Curve2>(curves, 16, 16, 60);
            foreach (Vector3D point in points)
            {
                foreach (Curve2 curve in index.FindNearbyItems(CurveConversions.ToCurveSet(point.BoundsOfPoint().Inflate(maxDistance)), 1e-06))
                {
                    Vector3D closest = GeometryExtensions3.ClosestPointDynamic(curve, point);
                    double distance = point.DistanceSquared(closest);
                    // The squared distance must exceed tolerance² and be at most maxDistance².
                    // This drops the point's own curve and any curve it lies on; for maxDistance
                    // 0.5, a point 0.3 from another curve gives a link.
                    if (distance > toleranceSquared && distance <= maxSquared) links.Add(new List<Vector3D> { point, closest });
                }
            }
            return links;
        }

        public static List<List<Vector3D>> FindLongChains(
            this IEnumerable<IDescribable> shapes,
            double maxDistance,
            double tolerance = 1e-6)
        {
            List<List<Vector3D>> chains = new List<List<Vector3D>>();
            List<Vector3D> points = shapes.GatherPointsOfShapes();
            // Points of all shapes are clustered with ClusterPoints. Each cluster's near-duplicate
            // points are collapsed, and only clusters with more than one distinct point are kept.
            List<List<Vector3D>> clusters = points.ClusterPoints(maxDistance, 2);
            foreach (List<Vector3D> cluster in clusters)
            {
                List<Vector3D> unique = cluster.CollapseClusters(tolerance);
                if (unique.Count > 1) chains.Add(unique);
            }
            return chains;
        }


        // Duplicates

        public static Contact FirstSharedGeometry( // elements with same start/end
            IEnumerable<Contact> edges
        )
        {
            // Needs at least one edge. The first edge is returned only if every other edge has the
            // same shape of segments; on any mismatch a warning is logged and an empty LineSegment
            // is returned.
            Contact first = edges.First();
            foreach (Contact other in edges.Skip(1))
            {
                if (first.SameShapeOfSegments(other)) continue;
                Logger.Warn(StringTable.CachedString1009());
                return new LineSegment();
            }
            return first;
        }

        /// <summary>
        /// Splits the outline and hole outlines at self-intersections and regroups them into outer
        /// loops with holes. Each group is rebuilt as a region whose edges take their data from the
        /// original hole or outer edges where they match.
        /// </summary>
        public static List<IPersistable> AssembleWithHoles(
            this IPersistable region,
            double tolerance = 1e-6
        )
        {
            List<IPersistable> result = new List<IPersistable>();
            Polyline outline = CurveConversions.ToPolyline(region.ToContourOfRegion());
            if (outline == null)
            {
                // A region without a polyline outline, or with such a hole, is returned unchanged
                // in a one-item list.
                ReportMissing();
                return new List<IPersistable> { region };
            }

            List<Polyline> outlines = outline.SplitSelfIntersections(tolerance);
            foreach (IPersistable hole in region.GetSubRegions())
            {
                Polyline holeOutline = CurveConversions.ToPolyline(hole.ToContourOfRegion());
                if (holeOutline == null)
                {
                    ReportMissing();
                    return new List<IPersistable> { region };
                }
                outlines.AddRange(holeOutline.SplitSelfIntersections(tolerance));
            }

            List<List<Polyline>> groups = outlines.GroupWithHoles(tolerance);

            // Walking backwards, each original group is replaced by the regrouped result of its
            // outer loop minus its holes. New groups are appended past i, so they are never
            // reprocessed, and RemoveAt(i) leaves the unvisited lower indices in place.
            for (int i = groups.Count - 1; i >= 0; i--)
            {
                List<Polyline> group = groups[i];
                groups.AddRange(group[0].Difference(group.Skip(1).ToList(), tolerance).GroupWithHoles(tolerance));
                groups.RemoveAt(i);
            }

            foreach (List<Polyline> group in groups)
            {
                List<Contact> edges = new List<Contact>();
                foreach (LineSegment piece in group[0].ToPeriods())
                {
                    // Hole edges are tried before outer edges, and the first edge that matches
                    // supplies the data; pieces with no match stay bare segments.
                    Contact match = null;
                    bool matched = false;
                    foreach (IPersistable hole in region.GetSubRegions())
                    {
                        if (matched) break;
                        match = piece.MatchEdge(hole.GetLeafNodes(), out matched, tolerance);
                    }
                    if (!matched)
                    {
                        match = piece.MatchEdge(region.GetLeafNodes(), out matched, tolerance);
                    }
                    if (matched) edges.Add(match);
                    else edges.Add(piece);
                }
                IPersistable shape = region.WithLeafNodes(edges);
                List<IPersistable> holes = new List<IPersistable>();
                // Inner loops are combined with BuildRegions, and each becomes a hole built from
                // region.AsRegion(), with its pieces matched only against the original holes'
                // edges.
                foreach (Polyline holeOutline in group.Skip(1).ToList().BuildRegions(tolerance))
                {
                    List<Contact> holeEdges = new List<Contact>();
                    Contact holeMatch = null;
                    IPersistable template = region.AsRegion();
                    foreach (LineSegment piece in holeOutline.ToPeriods())
                    {
                        bool holeMatched = false;
                        foreach (IPersistable hole in region.GetSubRegions())
                        {
                            if (holeMatched) break;
                            holeMatch = piece.MatchEdge(hole.GetLeafNodes(), out holeMatched, tolerance);
                        }
                        if (holeMatched) holeEdges.Add(holeMatch);
                        else holeEdges.Add(piece);
                    }

                    holes.Add(template.WithLeafNodes(holeEdges));
                }
                shape = shape.WithSubRegions(holes);
                result.Add(shape);
            }
            return result;
        }

        /// <summary>
        /// Returns a copy of the first edge whose line lies within tolerance of both segment
        /// endpoints, carrying the segment's geometry. Otherwise it returns null, with matched left
        /// false.
        /// </summary>
        private static Contact MatchEdge( // line with fuzzy hit tests
            this LineSegment segment,
            List<Contact> edges,
            out bool matched,
            double tolerance = 1e-6
        )
        {
            matched = false;
            double toleranceSquared = tolerance * tolerance;
            foreach (Contact edge in edges)
            {
                LineSegment line = edge.AsSegment() as LineSegment;
                if (GeometryExtensions.Project((Contact)line, segment.First).DistanceSquared(segment.First) <= toleranceSquared && GeometryExtensions.Project((Contact)line, segment.Second).DistanceSquared(segment.Second) <= toleranceSquared)
                {
                    matched = true;
                    return edge.WithGeometry(segment);
                }
            }
            return null;
        }

        private static List<Polyline> SplitSelfIntersections(this Polyline outline, double tolerance = 1e-6)
        {
            // Points where the outline crosses itself are found among its own segments, and the
            // outline is split there so every crossing becomes a segment end.
            List<Vector3D> crossings = outline.ToPeriods().IntersectAllSegments(false, tolerance);
            List<LineSegment> segments = new List<LineSegment>();

            double toleranceSquared = tolerance * tolerance;
            foreach (Polyline piece in outline.SplitAtIntersections(crossings, tolerance))   // split up edges
            {
                segments.AddRange(piece.ToPeriods());
            }

            int last = segments.Count - 1;
            for (int i = 0; i < last; i++)
            {
                LineSegment current = segments[i];
                for (int j = i + 1; j < segments.Count; j++)
                {
                    LineSegment other = segments[j];
                    // Two segments with swapped endpoints retrace the same stretch in opposite
                    // directions, so both are removed before MergeChains rejoins the rest into
                    // polylines.
                    if (current.First.DistanceSquared(other.Second) <= toleranceSquared && current.Second.DistanceSquared(other.First) <= toleranceSquared)
                    {
                        // Removing j before i keeps index i valid because j > i. Decrementing i
                        // makes the loop re-examine the segment that shifted into slot i, and last
                        // shrinks by the two removed segments.
                        segments.RemoveAt(j);
                        segments.RemoveAt(i);
                        i--; last -= 2;
                        break;
                    }
                }
            }
            return segments.MergeChains(tolerance);
        }



        // List<Contact> utilities

        public static List<Contact> DropSmallEdges(this List<Contact> edges, double minLength )
        {
            // Edges of exactly minLength are kept.
            List<Contact> result = new List<Contact>();
            foreach( Contact edge in edges )
            {
                if(edge.GetLength() >= minLength) result.Add(edge);
            }
            return result;
        }

        /// <summary>
        /// Regions with area below minArea are dropped. When minHoleArea is positive, holes are
        /// filtered by the same rule recursively, using minHoleArea for both thresholds.
        /// </summary>
        public static List<IPersistable> DropSmallShapes(this List<IPersistable> regions, double minArea = 0, double minHoleArea = 0)
        {
            List<IPersistable> result = new List<IPersistable>();
            foreach (IPersistable region in regions)
            {
                if (region.ComputeRegionArea() < minArea) 
                { 
                }
                else if (minHoleArea > 0)
                {
                    // For example, with minHoleArea 0.1, a region holding holes of area 0.05 and
                    // 0.5 keeps only the 0.5 hole.
                    List<IPersistable> holes = region.GetSubRegions().DropSmallShapes(minHoleArea, minHoleArea);
                    result.Add(region.WithSubRegions(holes));
                }
                else result.Add(region);
            }
            return result;
        }        

        public static List<LineSegment> SimplifyEdges(
            this List<LineSegment> segments,
            int decimals = 3
        )
        {
            if (segments == null)
            {
                Logger.Error(StringTable.CachedString1010());
                return new List<LineSegment>();
            }
            // Endpoints are rounded so nearly coincident ends compare equal. Any rounded point
            // that appears only once among all ends marks a dangling segment.
            List<Vector3D> ends = segments.Select(s => s.GetPosition().Round(decimals)).ToList();
            List<Vector3D> starts = segments.Select(s => s.GetCenter().Round(decimals)).ToList();
            ends.AddRange(starts);
            List<Vector3D> singles = ends.Where(p => ends.Count(q => q == p) == 1).ToList(); // find uniques
            // Segments with a dangling end are removed in a single pass; ends left dangling by
            // this removal are not revisited. For segments (0,0)-(1,0) and (1,0)-(1,1), both are
            // removed.
            return segments.Where(s => !singles.Contains(s.GetPosition().Round(decimals)) && !singles.Contains(s.GetCenter().Round(decimals))).ToList(); // remove those lines
        }

        // split and rejoin

        public static List<Contact> SplitBy(
            this Contact edge,
            List<Vector3D> points,
            double tolerance = 1e-6
        )
        {
            // With no split points the original edge is returned by itself.
            if (points.Count == 0) return new List<Contact> { edge };
            List<Curve2> pieces = edge.AsSegment().SplitItem(points, tolerance);
            List<Contact> result = new List<Contact>();
            foreach (Curve2 piece in pieces)
            {
                result.Add(edge.WithGeometry(piece));
            }
            // After splitting, each piece's child points are rebuilt with AsPoint. Any original
            // child within tolerance of a new point replaces it, so original point objects survive
            // the split at matching locations.
            List<IComponent> originals = edge.GetChildren();
            if (originals != null)
            {
                for (int i = 0; i < result.Count; i++)
                {
                    List<IComponent> children = result[i].GetChildren();
                    List<IComponent> replaced = new List<IComponent>();
                    foreach (IComponent child in children)
                    {
                        replaced.Add((IComponent)child.AsPoint());
                    }
                    foreach (IComponent original in originals)
                    {
                        Vector3D location = original.AsPoint();
                        for (int j = 0; j < replaced.Count; j++) 
                        {
                            Vector3D candidate = replaced[j].AsPoint();
                            if (location.DistanceSquared(candidate) < tolerance * tolerance) 
                            {
                                replaced[j] = original;
                            }
                        }
                    }
                    result[i] = result[i].WithPoints(replaced);
                }
            }
            return result;
        }

        public static List<Contact> SplitBy( // edge with lines
            this Contact edge,
            List<Curve2> curves,
            double tolerance = 1e-6
        )
        {
            List<Vector3D> points = new List<Vector3D>();
            foreach (Curve2 curve in curves)
            {
                // Intersection points with every curve are pooled, and one split is made at all of
                // them.
                points.AddRange(edge.AsSegment().IntersectPaths(curve, tolerance));
            }
            return SplitBy(edge, points, tolerance);
        }

        public static List<Contact> SplitBy( // edge with planes
            this Contact edge,
            List<Pose> planes,
            double tolerance = 1e-6
        )
        {
            List<Vector3D> points = new List<Vector3D>();
            foreach (Pose plane in planes)
            {
                // Each plane contributes the points where it slices the edge.
                points.AddRange(edge.AsSegment().SliceWithPlane(plane, tolerance));
            }
            return SplitBy(edge, points, tolerance);
        }

        public static List<Contact> SplitBy( // edge with shapes
            this Contact edge,
            IEnumerable<IDescribable> shapes,
            double tolerance = 1e-6
        )
        {
            List<Vector3D> points = new List<Vector3D>();
            foreach (var shape in shapes)
            {
                // Each shape contributes the points FindPathsTo returns for the edge.
                points.AddRange(GeometryExtensions.FindPathsTo(edge, shape, tolerance));
            }
            
            return SplitBy(edge, points, tolerance);
        }
        
        public static List<IPersistable> SplitBy( // region with planar edges
            this IPersistable region,
            List<LineSegment> cutters,
            double tolerance = 1e-6
        )
        {
            // A region with zero length is logged and returned unchanged. The other region
            // overloads do the same check.
            if (region.HasZeroLengthOfRegion(tolerance))
            {
                ReportNoHoles();
                return new List<IPersistable> { region };
            }
            // The region is aligned to its own direction, and that normal then drives the
            // angle-based loop tracing in the private overload.
            Vector3 normal = region.GetDirection();
            IPersistable aligned = region.AlignOrientation(normal, tolerance);
            return aligned.SplitBy(cutters, normal, tolerance);
        }


        public static List<IPersistable> SplitBy( // region with outlines
            this IPersistable region,
            List<Polyline> outlines,
            double tolerance = 1e-6
        )
        {
            if (region.HasZeroLengthOfRegion(tolerance))
            {
                ReportNoHoles();
                return new List<IPersistable> { region };
            }

            Pose plane = region.Summarize(false, 1e-06);
            // Without a fitted plane the outlines cannot be compared with the region, so an
            // exception is thrown.
            if (plane == null) throw new Exception(StringTable.CachedString1011());

            List<LineSegment> lines = new List<LineSegment>();
            foreach (Polyline outline in outlines)
            {
                // Only outlines whose fitted normal gives a nonzero CompareDirection result
                // against the region plane's normal contribute segments as cutters.
                if (plane.Normal.CompareDirection(outline.FitPlaneDynamic(tolerance).Normal, tolerance) != 0) lines.AddRange(outline.ToPeriods());
            }
            return SplitBy(region, lines, tolerance);
        }

        public static List<IPersistable> SplitBy( // region with planes
            this IPersistable region,
            List<Pose> planes,
            double tolerance = 1e-6
        )
        {
            if (region.HasZeroLengthOfRegion(tolerance))
            {
                ReportNoHoles();
                return new List<IPersistable> { region };
            }
            List<LineSegment> lines = new List<LineSegment>();
            foreach (Pose plane in planes)
            {
                // The lines where each plane meets the region become the cutters.
                lines.AddRange(region.IntersectLine(plane, tolerance, true));
            }

            return region.SplitBy(lines, tolerance);
        }

        public static List<IPersistable> SplitBy( // region with shapes
            this IPersistable region,
            IEnumerable<IDescribable> shapes,
            double tolerance = 1e-6
        )
        {
            if (region.HasZeroLengthOfRegion(tolerance))
            {
                ReportNoHoles();
                return new List<IPersistable> { region };
            }

            List<LineSegment> lines = new List<LineSegment>();
            foreach (var shape in shapes)
            {
                lines.AddRange(region.FindPathsTo(shape, false, tolerance, true));
            }
            
            return region.SplitBy(lines, tolerance);
        }

        public static List<IDescribable> ClusterDynamically(
           this IDescribable shape,
           IEnumerable<IDescribable> neighbours,
           double tolerance = 1e-6
       )
        {
            List<IDescribable> result = new List<IDescribable>();
            // dynamic selects the SplitBy overload from the runtime type of shape. Results that
            // are not IDescribable become null through the as cast.
            foreach (var piece in PolygonClustering.SplitBy((dynamic)shape, neighbours, tolerance))
            {
                result.Add(piece as IDescribable);
            }
            return result;
        }

        /// <summary>
        /// Splits a planar region along cutter lines. Boundary edges and cutters are split at all
        /// mutual hits, and the cutter pieces inside the outline are added in both directions.
        /// Closed loops are then traced by turning angle and grouped into regions with holes, and
        /// the original holes are split and reinserted into the regions that contain them.
        /// </summary>
        private static List<IPersistable> SplitBy( // planar region with lines, assumes all inputs are planar
            this IPersistable region,
            List<LineSegment> cutters,
            Vector3 normal,
            double tolerance
        )
        {
            // An open boundary cannot be traced into loops, so the region is logged and returned
            // unchanged.
            if (!region.IsClosedLoopOfRegion(false, 1e-06))
            {
                ReportInvalidShape();
                return new List<IPersistable> { region };
            }
            Polyline outline = CurveConversions.ToPolyline(region.ToContourOfRegion());
            if (outline == null)
            {
                ReportMissing();
                return null;
            }

            double toleranceSquared = tolerance * tolerance;
            List<IPersistable> result = new List<IPersistable>();
            List<Contact> edges = new List<Contact>();
            List<LineSegment> lines = cutters.BuildRegions(1e-06, false);

            // One hit list per combined cutter line, running in parallel with lines.
            List<List<Vector3D>> hits = lines.Select(x => new List<Vector3D>()).ToList();

            foreach (Contact edge in region.GetLeafNodes())
            {
                List<Vector3D> edgeHits = new List<Vector3D>();
                for (int i = 0; i < lines.Count; i++)
                {
                    // Each boundary hit is recorded both for splitting the edge and for splitting
                    // cutter line i, so both sides break at the same points.
                    List<Vector3D> lineHits = edge.TraceFromSegment(lines[i], false, tolerance);
                    edgeHits.AddRange(lineHits);
                    hits[i].AddRange(lineHits);
                }
                edges.AddRange(edge.SplitBy(edgeHits, tolerance));
            }

            // add any line to line hits

            for (int i = 0; i < lines.Count - 1; i++)
            {
                for (int j = i + 1; j < lines.Count; j++)
                {
                    // Crossings between two cutters are added to both lines, so each cutter is
                    // split where the other one crosses it.
                    Vector3D hit = lines[i].IntersectionPoint(lines[j], false, tolerance, 1e-06);
                    if (hit != null)
                    {
                        hits[i].Add(hit);
                        hits[j].Add(hit);
                    }
                }
            }

            // split and continue
            List<LineSegment> pieces = new List<LineSegment>();
            for (int i = 0; i < lines.Count; i++)
            {
                foreach (LineSegment piece in lines[i].SplitAtIntersections(hits[i], tolerance))
                {
                    // A cutter piece is kept only if the centroid of its sample points lies inside
                    // the outline, so the parts outside the region are discarded.
                    if (outline.IsWithinRegion(new List<Vector3D> { GeometryExtensions3.PointCentroid(piece.SamplePoints()) }, false, tolerance)) pieces.Add(piece);
                }
            }

            // No cutter piece lies inside the region, so the region is returned whole.
            if (pieces.Count == 0) return new List<IPersistable> { region };

            foreach (LineSegment piece in pieces)
            {
                Contact edge = piece;
                edges.Add(edge);
                // Each cutter piece is added in both directions so the loops on either side can
                // use it, while boundary edges appear once.
                edges.Add(edge.Reverse());
            }

            // directions runs in parallel with edges and is always added to or removed from at the
            // same index.
            List<Vector3> directions = edges.Select(x => x.GetNormal()).ToList();
            // A turn whose size is at least this value, just under π, means the path doubles back,
            // as onto a piece's own reverse.
            double maxAngle = Math.PI - 0.000001;

            List<IPersistable> holes = region.GetSubRegions();
            List<List<Contact>> loops = new List<List<Contact>>();

            // Each walk starts from the first remaining edge and keeps adding an edge whose
            // GetCenter point lies within tolerance of the current end, until the end meets one of
            // the path's start points.
            while (edges.Count > 0)
            {
                List<Contact> path = new List<Contact> { edges[0] };
                edges.RemoveAt(0);
                List<Vector3> pathDirections = new List<Vector3> { directions[0] };
                directions.RemoveAt(0);

                List<Vector3D> starts = new List<Vector3D> { path[0].GetCenter() };
                Vector3D end = path[0].GetPosition();

                int closedAt = -1;
                while (closedAt == -1) 
                {
                    // The candidate with the largest signed angle about the normal is chosen, and
                    // ties go to the later index. Turns that double back are only remembered as a
                    // fallback.
                    double bestAngle = -Math.PI; 
                    Vector3 lastDirection = pathDirections.Last();
                    int next = -1; int fallback = -1;
                    for (int i = 0; i < edges.Count; i++)
                    {
                        if (end.DistanceSquared(edges[i].GetCenter()) <= toleranceSquared)
                        {
                            double angle = lastDirection.SignedVectorAngle(directions[i], normal);
                            if (Math.Abs(angle) >= maxAngle) fallback = i;
                            else if (angle >= bestAngle)
                            {
                                bestAngle = angle;
                                next = i;
                            }
                        }
                    }
                    if (next == -1) next = fallback; // recover extreme but valid curves
                    // With neither a normal candidate nor a fallback the walk is at a dead end: its
                    // first edge is dropped and the rest go back to the pool.
                    if (next == -1)
                    {
                        path.RemoveAt(0);
                        pathDirections.RemoveAt(0);
                        closedAt = path.Count;
                        break;
                    }

                    path.Add(edges[next]);
                    pathDirections.Add(directions[next]);
                    edges.RemoveAt(next);
                    directions.RemoveAt(next);

                    starts.Add(path.Last().GetCenter());
                    end = path.Last().GetPosition();
                    // closedAt is the earliest start point the new end returns to. Edges before it
                    // form a lead-in that goes back to the pool. For a path e0, e1, e2, e3 where
                    // e3 ends at e1's start, closedAt is 1, e0 is returned and e1 to e3 form the
                    // loop.
                    closedAt = end.IndexOfNear(starts, toleranceSquared);
                }

                edges.AddRange(path.Take(closedAt));
                directions.AddRange(pathDirections.Take(closedAt));

                List<Contact> loop = path.Skip(closedAt).ToList();
                if (loop.Count != 0)
                {
                    CompositeCurve curve = new CompositeCurve { Curves = loop.Select(x => x.AsSegment()).ToList() };
                    List<Vector3D> points = curve.SamplePoints();
                    // A loop is kept only if its area exceeds tolerance² and IsWithinDistance
                    // reports its points for no existing hole. The holes themselves are split
                    // separately further down.
                    if (GeometryExtensions3.Area((Polygon)curve, 1e-06) > toleranceSquared && !holes.Any(h => points.IsWithinDistance(h, true, tolerance))) loops.Add(loop);
                }
            }

            bool hasRegion = region.AsRegion() != null;
            // GroupPeaks turns the loops into groups with the outer loop first; the rest become
            // holes only when region.AsRegion() is non-null.
            foreach (List<List<Contact>> group in loops.GroupPeaks(hasRegion, 1e-06))
            {
                IPersistable shape = region.WithLeafNodes(new List<Contact>(group[0]));

                List<IPersistable> innerHoles = new List<IPersistable>();
                foreach (List<Contact> hole in group.Skip(1))
                {
                    IPersistable template = region.AsRegion();
                    if (template != null) innerHoles.Add(template.WithLeafNodes(hole));
                }

                shape = shape.WithSubRegions(innerHoles);  // add holes
                result.Add(shape.AlignOrientation(normal, tolerance));
            }

            foreach (IPersistable hole in holes)
            {
                // Each original hole is split by the same lines, and each piece goes into the
                // first result region that contains it.
                foreach (IPersistable piece in hole.SplitBy(lines, normal, tolerance))
                {
                    piece.InsertAsHole(result, 1e-06);
                }
            }
            return result;
        }

        /// <summary>
        /// Returns the earliest point within the squared tolerance, or -1 if none is. Returning the
        /// earliest makes the loop trace cut off the shortest possible lead-in.
        /// </summary>
        private static int IndexOfNear( // use squares for hit testing
           this Vector3D point,
           List<Vector3D> points,
           double toleranceSquared
       )
        {
            for (int i = 0; i < points.Count; i++)
            {
                if (point.DistanceSquared(points[i]) <= toleranceSquared) return i;
            }
            return -1;
        }

        /// <summary>
        /// The hole is added to the first region whose outline contains it, replacing that region
        /// in the list with a copy. If no region contains it, the hole is discarded.
        /// </summary>
        private static void InsertAsHole( // add contained surfaces to holes
            this IPersistable hole,
            List<IPersistable> regions,
            double tolerance = 1e-6
        )
        {
            Curve2 outline = hole.ToContourOfRegion();
            for (int i = 0; i < regions.Count; i++)
            {
                IPersistable region = regions[i];
                if (region.ToContourOfRegion().IsWithinRegion(outline, true, tolerance))
                {
                    List<IPersistable> holes = region.GetSubRegions();
                    holes.Add(hole);
                    regions[i] = region.WithSubRegions(holes);
                    return;
                }
            }
        }


        // surface to planar loops

        public static List<IPersistable> SplitIntoLoops(this IPersistable region, double tolerance = 1e-6)
        {
            // An open boundary is logged and the region is returned unchanged.
            if (!region.IsClosedLoopOfRegion(false, 1e-06))
            {
                ReportInvalidShape();
                return new List<IPersistable> { region };
            }
            List<IPersistable> result = new List<IPersistable>();
            // Each traced loop becomes a region with no holes. The original holes are then split
            // the same way and inserted into whichever loop contains them.
            foreach (List<Contact> loop in SplitIntoLoops(region.GetLeafNodes(), tolerance))
            {
                IPersistable shape = region.WithLeafNodes(loop);
                result.Add(shape.WithSubRegions(new List<IPersistable>()));
            }
            foreach (IPersistable hole in region.GetSubRegions())
            {
                foreach (IPersistable piece in SplitIntoLoops(hole, tolerance))
                {
                    piece.InsertAsHole(result, 1e-06);
                }
            }
            return result;
        }

        /// <summary>
        /// Every edge is split where it meets any edge of the set. The pieces are then scanned in
        /// order with a stack of start points, so loops are found only when the pieces run in chain
        /// order along the boundary.
        /// </summary>
        private static List<List<Contact>> SplitIntoLoops(this List<Contact> edges, double tolerance = 1e-6)
        {
            List<List<Contact>> loops = new List<List<Contact>>();
            double toleranceSquared = tolerance * tolerance;
            List<Curve2> curves = edges.Select(e => e.AsSegment()).ToList();
            List<Contact> pieces = new List<Contact>();
            foreach (Contact edge in edges)
            {
                pieces.AddRange(edge.SplitBy(curves, tolerance));
            }
            List<Vector3D> ends = new List<Vector3D>();
            int current = 0;
            while (current < pieces.Count)
            {
                // The current piece's start is pushed before the test, so a piece whose end meets
                // its own start forms a one-piece loop.
                ends.Add(pieces[current].AsSegment().GetValue());
                for (int i = 0; i < ends.Count; i++) 
                {
                    Vector3D end = ends[i];
                    if (pieces[current].AsSegment().EndPoint().DistanceSquared(end) <= toleranceSquared) 
                    {
                        // Pieces from i to current form the loop. For example, when p3 ends at
                        // p1's start, count is 3 and the loop is p1 to p3. After removal, current
                        // becomes 0 and then 1, which is the next unvisited piece. Pieces that
                        // never close are not returned.
                        int count = current - i + 1;
                        current -= count;
                        List<Contact> loop = new List<Contact>(pieces.Skip(i).Take(count));
                        loops.Add(loop);
                        ends.RemoveRange(i, count);
                        pieces.RemoveRange(i, count);
                        break;
                    }
                }
                current++;
            }
            return loops;
        }

        public static List<IDescribable> ClusterSourceShapes(
            this IEnumerable<IDescribable> shapes,
            double tolerance = 1e-6
        )
        {
            List<IDescribable> result = new List<IDescribable>();
            TreeNode<IDescribable> index = SectionFactory.ToSectionGrid<IDescribable>(shapes, 16, 16, 60);
            foreach (var shape in shapes)
            {
                // Each shape is split by the shapes whose boxes are near it, and the grid query
                // can include the shape itself. All pieces are concatenated in shape order.
                result.AddRange(shape.ClusterDynamically(index.FindNearbyItems(CurveConversions.ToCurveSet(shape.BoundingBoxDynamic()), tolerance), tolerance));
            }
            return result;
        }

        internal static void ReportDegenerate()
        {
            // Logs a fixed warning; the same message is used when ClusterShapeEdges finds non-line
            // pieces.
            Logger.Warn(StringTable.CachedString1003());
        }

        internal static void ReportInvalidRing()
        {
            Logger.Warn(StringTable.CachedString1012());
        }

        internal static void ReportUnusable()
        {
            Logger.Warn(StringTable.CachedString1013());
        }
        
    }
}
