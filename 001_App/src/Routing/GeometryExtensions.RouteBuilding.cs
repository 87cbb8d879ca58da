/*
 * Builds candidate placements for a selection of cells as chains of Cell2 segments stacked across
 * a rectangular area around the cells' label bounds, then sorts cells into routed groups and
 * leftovers. The public Route on a list of cells is the entry point: it asks CreateRouteCandidates
 * for placements of the whole selection. It assigns the cells those candidates cover, then
 * recurses on the rest, or on clusters and groups of the selection when nothing fits and splitting
 * is allowed. CreateRouteCandidates turns the cells' width and height ranges into sizing values
 * for the search overload of Route. That overload walks outward in rings and along cross lines
 * found by FindNearestPoints, calling BuildSegment once per cell and stacking the results. Table
 * data, limits and the view config come from SharedState.Instance, so that state must be set up
 * before any routing call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using App.Geometry;
using Configuration2;
using Diagram.Model;
using Geometry;
using RouteResult = App.Contracts3.PairHolder<System.Collections.Generic.List<System.Collections.Generic.List<Diagram.Model.Cell2>>, System.Collections.Generic.List<Diagram.Model.Cell>>;

namespace Routing
{
    public static partial class GeometryExtensions
    {

        /// <summary>
        /// Returns at most two points: first the nearest hit on the table's rule polylines in the
        /// +Footer direction from origin, then the nearest in the −Footer direction. Either is
        /// absent when nothing is hit, so callers must check the count.
        /// </summary>
        public static List<Vector3D> FindNearestPoints(this Vector3D origin, Table table)
        {
            NeighborQuery query = new NeighborQuery();
            query.Origin = origin;
            // Options holds the table's Footer vector, which sets the search direction; the
            // million-fold scale stretches each search segment far enough to reach any rule
            // polyline in practice.
            query.Options = table.Footer;
            List<Vector3D> points = new List<Vector3D>();
            List<Polyline> rules = table.Rules;  // Edges
            query.Region = new LineSegment()
            {
                First = query.Origin,
                Second = query.Origin + (query.Options * 1000000)
            };
            // Every rule polyline is intersected with the forward segment and all hits are
            // flattened into one list, so a polyline crossed more than once adds several points.
            List<Vector3D> forwardHits = rules.SelectMany<Polyline, Vector3D>(query.FindInRegion).ToList();
            // The hit ordered first by MeasureFromOrigin becomes the forward point; FirstOrDefault
            // gives null when there are no hits, which the check below skips.
            Vector3D forward = forwardHits.OrderBy(query.MeasureFromOrigin).FirstOrDefault();
            if (forward != null)
            {
                points.Add(forward);
            }
            // The backward search mirrors the forward one through OtherRegion, FindInOtherRegion
            // and MeasureToOrigin, so the two directions never share a region.
            query.OtherRegion = new LineSegment()
            {
                First = query.Origin,
                Second = query.Origin - (query.Options * 1000000)
            };
            List<Vector3D> backwardHits = rules.SelectMany<Polyline, Vector3D>(query.FindInOtherRegion).ToList();
            Vector3D backward = backwardHits.OrderBy(query.MeasureToOrigin).FirstOrDefault();
            if (backward != null)
            {
                points.Add(backward);
            }
            // The forward point, when present, always comes before the backward one, and Route
            // uses them in that order as the two ends of its cross line.
            return points;
        }

        /// <summary>
        /// Builds one segment for cell with its centre on the line from start along direction,
        /// pushed sideways along normal by half the tag width. It returns null when the cell has no
        /// usable size range or when CreateSection yields nothing. Route calls it once per cell
        /// while stacking a column of tags.
        /// </summary>
        public static Cell2 BuildSegment(this Cell cell, Vector3D start, Vector3 normal, double penalty, double angle, double margin, Vector3D anchor, FlagOptions options, Vector3 direction)
        {
            Table table = SharedState.Instance.Root.Root;
            // The three range kinds supply the tag size: MinValue is used as the width and
            // MaxValue as the height.
            RangeSettings leftRange = FindByKind(cell.Block, SharedKindP.Kind4);
            RangeSettings upperRange = FindByKind(cell.Block, SharedKindP.Kind5);
            RangeSettings lowerRange = FindByKind(cell.Block, SharedKindP.Kind6);
            double width = double.NaN;
            double height = double.NaN;
            SharedKindO alignment = SharedKindO.Kind6;
            // The left range is used only when the pair of upper and lower ranges is incomplete;
            // once both upper and lower exist they win, even if a left range also exists.
            if (leftRange != null && (upperRange == null || lowerRange == null))
            {
                width = leftRange.MinValue;    // left width
                height = leftRange.MaxValue;    // left height
                alignment = SharedKindO.Kind6;     // alignment
            }
            else if (upperRange != null && lowerRange != null)
            {
                width = upperRange.MinValue;    // upper width
                height = upperRange.MaxValue;    // upper height
                alignment = SharedKindO.Kind7;     // centre
                // When normal lies within 90 degrees of the table Header, the lower range and its
                // alignment replace the upper ones. The flipped normal from Route's other pass
                // keeps the upper range.
                if (GeometryExtensions3.VectorAngle(normal, table.Header) < Math.PI / 2)
                {
                    width = lowerRange.MinValue;    // lower width
                    height = lowerRange.MaxValue;    // lower height
                    alignment = SharedKindO.Kind8;     // right-ish
                }
            }
            // Width or height stays NaN when no matching range was found, for example a cell with
            // only an upper range and no left or lower range.
            if (double.IsNaN(width) || double.IsNaN(height))
            {
                return null;
            }
            // The centre sits half a tag height along direction from start; with height 4 and a
            // unit direction it is 2 units from start.
            Vector3D centre = start + (direction * height / 2d);
            Cell2 segment = cell.CreateSection(options, centre, penalty, angle, null, alignment);
            if (segment == null)
            {
                return null;
            }
            // Shifting by normal × width/2 puts the tag beside the stacking line rather than
            // across it; a width of 6 moves it 3 units along normal.
            PathExtensions.ShiftRoute(segment, options.Render.AllowableAngleDeviation, normal * width / 2d, null, true);
            Vector3D end;
            double deviation = options.Render.AllowableAngleDeviation;
            // The allowed angle deviation picks the segment end: 0 leaves no end point, 90 uses an
            // intersection, and any other value steps back from the centre by margin along normal.
            if (deviation == 0d)
            {
                end = null;
            }
            else if (deviation == 90d)
            {
                // For 90 degrees the end is where the line from the centre through anchor meets
                // the direction formed as the cross product of normal and the table Border.
                Vector3 crossDirection = GeometryExtensions3.Cross(normal, table.Border);
                end = FindIntersection(centre, anchor, normal, crossDirection);
            }
            else
            {
                end = centre - (normal * margin);
            }
            // The endpoints are set only after the shift above, so they are computed from the
            // unshifted centre.
            PathExtensions.SetRouteEndpoints(segment, end, anchor, null);
            segment.Profile = alignment;
            return segment;
        }

        /// <summary>
        /// Returns the candidate lists in First and the cells that got no placement in Second.
        /// Every input cell ends up either in a candidate of First or in Second.
        /// </summary>
        public static RouteResult Route(this List<Cell> cells, FlagOptions options, bool splitOnFailure = false)
        {
            List<Cell> combined = new List<Cell>();
            List<List<Cell2>> segments = new List<List<Cell2>>();
            // A null or empty selection returns two empty lists, which also stops the recursive
            // calls below.
            if (cells == null || cells.Count == 0)
            {
                return new RouteResult { First = segments, Second = combined };  // Return segments, combined ris
            }
            // Generate segment for entire selection
            List<Cell2> candidates = cells.CreateRouteCandidates(options);
            // Splitting is tried only when the whole selection produced no candidate and the
            // caller asked for it. The recursive calls inside use the default false, so splitting
            // never nests.
            if (!candidates.Any() & splitOnFailure)
            {
                // Either ris not on same row or no common tag position found
                // Try breaking selection into shorter pieces
                for (int clusterCount = 4; clusterCount <= 12; clusterCount++)
                {
                    // Cluster counts from 4 to 12 are tried in order, and the first count whose
                    // clusters yield any segment is returned at once; clusters that routed nothing
                    // add their cells to the combined list.
                    List<List<Cell>> clusters = PartitionIntoClusters(cells, clusterCount);
                    if (clusters == null || !clusters.Any())
                    {
                        continue;
                    }
                    List<List<Cell2>> clusterSegments = new List<List<Cell2>>();
                    List<Cell> clusterCombined = new List<Cell>();
                    foreach (List<Cell> cluster in clusters)
                    {
                        // Each cluster is routed independently, so its placements can overlap
                        // those of other clusters until AssignSharedMembers runs over them.
                        RouteResult result = cluster.Route(options);
                        clusterSegments.AddRange(result.First);
                        clusterCombined.AddRange(result.Second);
                    }
                    if (clusterSegments.Any())
                    {
                        AssignSharedMembers(clusterSegments);
                        segments.AddRange(clusterSegments);
                        combined.AddRange(clusterCombined);
                        return new RouteResult { First = segments, Second = combined };  // Return segments, combined ris
                    }
                }
                // The second fallback regroups cells with a tolerance that starts at Epsilon and
                // halves each pass; from 0.001 it runs about ten passes before stopping at or
                // below 1e-6.
                double tolerance = options.Render.Epsilon;
                while (tolerance > 0.000001d)
                {
                    // Halving happens before grouping, so the first grouping already uses half of
                    // Epsilon; a NaN or tiny Epsilon skips this loop entirely.
                    tolerance = tolerance / 2d;
                    List<List<Cell>> groups = GroupByCluster(cells, tolerance);
                    List<Cell> groupCombined = new List<Cell>();
                    List<List<Cell2>> groupSegments = new List<List<Cell2>>();
                    foreach (List<Cell> group in groups)
                    {
                        RouteResult groupResult = group.Route(options);
                        groupSegments.AddRange(groupResult.First);
                        groupCombined.AddRange(groupResult.Second);
                    }
                    if (groupSegments.Any())
                    {
                        AssignSharedMembers(groupSegments);
                        segments.AddRange(groupSegments);
                        combined.AddRange(groupCombined);
                        return new RouteResult { First = segments, Second = combined };  // Return segments, combined ris
                    }
                }
                // When neither fallback found a segment, the whole selection is reported as
                // unplaced and no segments are returned.
                combined.AddRange(cells);
                return new RouteResult { First = segments, Second = combined };  // Return segments, combined ris
            }
            // Here no candidates were found and splitting was not requested, so every cell is
            // treated as unplaced.
            if (!candidates.Any())
            {
                combined.AddRange(cells);  // Add entire selection to combined segment
            }
            else
            {
                CandidateSet candidateSet = new CandidateSet();
                // The owners of the first candidate's children define which cells count as placed;
                // the later candidates are alternatives for the same cells and are not used to
                // widen this set.
                candidateSet.Values = candidates.First().Children.Select(DelegateCache.Instance2.OwnerOf).ToList();  // Affected ris
                // AssignValues is run for each candidate with the same owner list, so every
                // alternative refers to the same placed cells.
                candidates.ForEach(candidateSet.AssignValues);
                segments.Add(candidates);

                // See if we can match more from the ones we couldn't fit before
                List<Cell> remaining = cells.Except<ISharedSettings>(candidateSet.Values).Cast<Cell>().ToList();  // non-target ris
                // Cells outside the chosen owner set are routed again on their own; each recursion
                // adds one more candidate list to segments.
                if (remaining.Any())
                {
                    RouteResult remainingResult = remaining.Route(options);
                    segments.AddRange(remainingResult.First);
                    combined.AddRange(remainingResult.Second);
                }

            }
            return new RouteResult { First = segments, Second = combined };  // Return segments, combined ris
        }
        /// <summary>
        /// Turns the cells' size ranges into the spacing values the search overload needs and
        /// returns its candidates. An empty list comes back when no cell passes IsNotZero or none
        /// has a size range.
        /// </summary>
        public static List<Cell2> CreateRouteCandidates(this List<Cell> cells, FlagOptions options)
        {
            Table table = SharedState.Instance.Root.Root;
            Viewport2 config = SharedState.Instance.Config;
            // Only cells passing IsNotZero take part, and their label boxes alone make up the
            // search bounds.
            List<Cell> usable = cells.Where(DelegateCache.Instance2.IsNotZero).ToList();
            if (!usable.Any())
            {
                return new List<Cell2>();
            }
            List<double> widths = new List<double>();
            List<double> heights = new List<double>();
            List<BoundingBox> boxes = new List<BoundingBox>();
            foreach (Cell cell in usable)
            {
                boxes.Add(cell.Label);
                // Every present range of the three kinds adds a width and a height, so a cell with
                // all three adds three heights to the totals below.
                foreach (SharedKindP kind in new[] { SharedKindP.Kind4, SharedKindP.Kind5, SharedKindP.Kind6 })
                {
                    RangeSettings range = FindByKind(cell.Block, kind);
                    if (range != null)
                    {
                        widths.Add(range.MinValue);
                        heights.Add(range.MaxValue);
                    }
                }
            }
            if (!widths.Any() || !heights.Any())
            {
                return new List<Cell2>();
            }
            double buffer = options.Render.TagBuffer;  // Buffer between gaps
            // A NaN TagBuffer falls back to a quarter of the tallest height; with heights 2, 3 and
            // 5 the buffer becomes 1.25.
            if (double.IsNaN(buffer))
            {
                buffer = heights.Max() / 4d;  // Buffer between tags
            }
            double maxWidth = widths.Max();  // Max tag width
            // This is the height of every tag stacked with a buffer between neighbours: for 2, 3
            // and 5 with buffer 1.25 it gives 10 + 2.5 = 12.5.
            double totalHeight = heights.Sum() + (buffer * (heights.Count - 1));  // Max summed tag height
            // Start points further than five times the larger of the widest tag and the full stack
            // height are rejected; with 12.5 that limit is 62.5.
            double maxDistance = Math.Max(maxWidth, totalHeight) * 5d;
            // The step along each cross line is a third of the stack height, 12.5 / 3 ≈ 4.17 in
            // the example.
            double step = totalHeight / 3d;
            BoundingBox bounds = GeometryExtensions3.BoundsOfBoxes(boxes);
            return usable.Route(bounds, maxWidth, step, buffer, maxDistance, options);
        }
        /// <summary>
        /// Searches outward from the centre of bounds in rings on both sides of the Header
        /// direction. It tries start points along a cross line in each ring and stacks one segment
        /// per cell at each, turning each surviving stack into a candidate. Only candidates in the
        /// highest-ranked group by child count are returned.
        /// </summary>
        public static List<Cell2> Route(this List<Cell> cells, BoundingBox bounds, double maxWidth, double step, double buffer, double maxDistance, FlagOptions options)
        {
            ConnectionMapper mapper = new ConnectionMapper();
            mapper.Source = SharedState.Instance.Root.Root;
            int maxSegmentCount = SharedState.Instance.Config.Source.Limits.MaxSegmentCount;  // maxnumberofsegments
            int maxSegmentsReturned = SharedState.Instance.Config.Source.Limits.MaxSegmentsReturned;  // maxsegmentsreturned
            List<Cell2> results = new List<Cell2>();
            Vector3D centre = GeometryExtensions3.CenterOfBox(bounds);  // Centroid
            // The two limits are the bounds corners in the table's plane; their separation along
            // Header is the thickness the rings grow out from.
            Endpoints limits = GetBoundingBox(bounds, mapper.Source);  // poslims in-plane WCS
            Vector3D firstLimit = limits.Upper;  // pt1
            Vector3D secondLimit = limits.Destination;  // pt2
            double thickness = GeometryExtensions3.DistanceAlong(firstLimit, secondLimit, mapper.Source.Header);  // Thickness of in-plane box
            double clearance = 0d;
            double angleDeviation = options.Render.AllowableAngleDeviation;  // allowableAngleDeviation
            List<Cell> orderedCells = new List<Cell>();
            List<Vector3D> anchors = new List<Vector3D>();
            // For a 90-degree deviation the cell order and anchors depend on each start point and
            // are rebuilt inside the loop; otherwise they are fixed once here.
            if (angleDeviation == 90d)
            {
                double heightRatio = options.Render.ColumnHeightRatios.First().Value;  // minimumColumnHeightRatio
                // The clearance is at least twice the first column height ratio; a ratio of 0.5
                // with a configured clearance of 0.6 gives 1.0.
                clearance = Math.Max(options.Render.ColumnBoundaryClearance, heightRatio * 2d);  // columnBoundaryClearance
            }
            else
            {
                // Take the non-inclined ris to divide into columns and calculate boundary lines
                orderedCells = PathExtensions.SortByAngle(cells, mapper.Source.Footer);
                // Anchors are built in the same order as orderedCells, and the inner loop relies
                // on this to pair each cell with its anchor.
                anchors = orderedCells.Select(mapper.SelectPrimary).ToList();    // edge(s)
            }
            // Rings start at 1, so there are maxSegmentCount − 1 rings at most.
            for (int ring = 1; ring < maxSegmentCount; ring++)
            {
                // The limit is checked only at the start of a ring, so one ring can push results
                // well past maxSegmentsReturned.
                if (results.Count > maxSegmentsReturned)
                {
                    break;    // Rather than keep going - just return what we've got now
                }
                // Each ring moves the cross line half a tag width further out: with thickness 10
                // and width 4, ring 1 sits 7 from the centre and ring 2 sits 9.
                double offset = (thickness / 2d) + (ring * maxWidth / 2d);  // Expand rectangular tag/gap area (normal to orientation)
                // Both sides of the centre along Header are tried in each ring; the sign of normal
                // also decides which size range BuildSegment picks.
                foreach (Vector3 normal in new[] { mapper.Source.Header, -mapper.Source.Header })
                {
                    Vector3D linePoint = centre + (normal * offset);
                    List<Vector3D> intersections = linePoint.FindNearestPoints(mapper.Source);
                    // A cross line needs both a forward and a backward hit; with only one side
                    // bounded, the ring is skipped on that side.
                    if (intersections.Count != 2)
                    {
                        continue;  // Parallel line not intersecting in-plane box
                    }
                    LineSegment crossLine = new LineSegment()        // Segment line that comes in-plane normal
                    {
                        First = intersections.First(),
                        Second = intersections.Last()
                    };
                    // The projection gives where the ring's line point falls on the cross line as
                    // a 0–1 parameter.
                    double centreParameter = GeometryExtensions3.ProjectOntoSegment(crossLine, linePoint, 1e-06);
                    // The increment is the step as a fraction of the cross line's length: a
                    // 30-unit line with step 5 gives 1/6.
                    double increment = 1d / (GeometryExtensions3.SegmentLength(crossLine) / step);  // This ensures that when moving by 'a', the thing that can't move more than 'b' is bisected
                    // The parameters spread out on both sides of the centre parameter, limited to
                    // the range 0 to 1.
                    List<double> parameters = SymmetricSequence(centreParameter, 0d, 1d, increment);  // alongLineDists
                    bool skipBelow = false;
                    bool skipAbove = false;
                    // Candidates in the first half of the parameter list are always kept; past
                    // that, a valid-angle result ends the search on its side.
                    int minimumIndex = Math.Max(1, parameters.Count / 2);  // Minimum 'number of segments to return'
                    // The loop stops one short of the end, so the last parameter is never tried.
                    for (int index = 0; index < parameters.Count - 1; index++)
                    {
                        DistanceCheck check = new DistanceCheck();
                        check.Mapper = mapper;
                        double parameter = parameters[index];  // xp
                        // Once a side is marked done, the remaining parameters on that side of the
                        // centre are skipped.
                        if ((parameter < centreParameter && skipBelow) || (parameter > centreParameter && skipAbove))
                        {
                            continue;
                        }
                        Vector3D start = GeometryExtensions3.PointAtParameter(crossLine, parameter);
                        if (GeometryExtensions3.Distance(start, centre) > maxDistance)
                        {
                            continue;
                        }
                        if (angleDeviation == 90d)
                        {
                            // Signed offsets of the start point from each limit along Footer are
                            // computed; opposite signs mean the start lies between the limits,
                            // inside the label area.
                            double firstOffset = DotWithDirection(start, firstLimit, check.Mapper.Source.Footer);
                            double secondOffset = DotWithDirection(start, secondLimit, check.Mapper.Source.Footer);
                            if (firstOffset * secondOffset < 0d)
                            {
                                continue;
                            }
                            // Starts closer than the clearance to either limit are rejected, which
                            // keeps a gap between the column and the labels.
                            if (Math.Min(Math.Abs(firstOffset), Math.Abs(secondOffset)) < clearance)
                            {
                                continue;
                            }
                        }
                        // The penalty grows with the ring and with the distance from the centre
                        // parameter: ring 2 at 0.3 against a centre of 0.5 gives 2.2.
                        double penalty = ring + Math.Abs(centreParameter - parameter);  // Extra Penalty for being off-centre
                        Vector3 bisector = start - centre;  // Vector of bisector from orientation point centroid
                        Vector3 normalOffset = linePoint - centre;
                        // The angle is measured between the start's offset from the centre and the
                        // ring's offset along Header.
                        double angle = GeometryExtensions3.AcuteVectorAngle(bisector, normalOffset);  // Angle from centroid bisector to bisector
                        if (double.IsNaN(angle))
                        {
                            angle = 0d;  // Bisector colinear with normal
                        }
                        check.Point = start;
                        // Start from within in-plane rectange going along bisector making columns
                        List<ElementNode> nodes = new List<ElementNode>();
                        // The stacking direction is the start's offset from the centre, projected
                        // onto Footer and normalised.
                        Vector3 direction = GeometryExtensions2.Normalize(GeometryExtensions2.ProjectVectorOntoVector(start - centre, check.Mapper.Source.Footer));  // cu projected onto tag orientation -> direction
                        if (angleDeviation == 90d)
                        {
                            double side = DotWithDirection(start, centre, check.Mapper.Source.Footer);
                            Vector3 sideNormal = side > 0d ? normal : -normal;
                            // For 90 degrees, cells are re-sorted on the side of the centre where
                            // this start lies, so the stack order follows that side.
                            orderedCells = PathExtensions.SortByProjection(cells, sideNormal, check.Mapper.Source.Footer, 0.005);
                            anchors = orderedCells.Select(check.Mapper.SelectPrimary).ToList();
                        }
                        IEnumerable<double> distances = anchors.Select(check.MeasureDistance);  // alongLineDistances
                        // The margin is half the distance to the nearest anchor, capped at the
                        // widest tag; a nearest anchor 6 away with width 4 gives 3.
                        double margin = Math.Min(maxWidth, distances.Min() / 2d);    // Start with half the theoretical boundary
                        for (int i = 0; i < orderedCells.Count; i++)
                        {
                            Vector3D anchor = anchors[i];
                            Cell cell = orderedCells[i];
                            // Every cell is placed at the current stack point, which moves forward
                            // after each placed tag, so skipped cells leave no gap.
                            Cell2 segment = cell.BuildSegment(check.Point, normal, penalty, angle, margin, anchor, options, direction);
                            if (segment == null)
                            {
                                continue;
                            }
                            // For 90 degrees, a segment whose start-to-end extent along Footer is
                            // shorter than the clearance is dropped.
                            if (angleDeviation == 90d && GeometryExtensions3.DistanceAlong(segment.Style.Start, segment.Style.End, check.Mapper.Source.Footer) < clearance)
                            {
                                continue;
                            }
                            // Adding the segment length divided by maxDistance breaks ties between
                            // equal penalties in favour of shorter lines.
                            segment.Heat += TotalLength(segment) / maxDistance;    // gap width for ties in segment line length
                            // Every segment records the full ordered cell list, not just its own
                            // cell.
                            segment.Contents = orderedCells.Cast<ISharedSettings>().ToList();
                            nodes.Add(segment);
                            SharedKindP kind = ToCategory(segment.Profile);
                            // The next tag's spacing uses the MaxValue of the range matching this
                            // segment's profile, read from the owner's Secondary block.
                            double depth = FindByKind(segment.Owner.Secondary, kind).MaxValue;  // next depth
                            // The stack point moves along +Footer by that depth plus the buffer; a
                            // depth of 3 with buffer 1.25 moves it 4.25.
                            check.Point = check.Point + (check.Mapper.Source.Footer * (depth + buffer));   // Position for center of next tag
                        }
                        if (!nodes.Any())
                        {
                            continue;
                        }
                        // Layout runs only for stacks whose angles pass IsValidAngle; other stacks
                        // keep their positions as built.
                        if (IsValidAngle(nodes, angleDeviation))
                        {
                            PathExtensions.LayoutSequence(nodes.Cast<Cell2>().ToList(), check.Mapper.Source, buffer, options);
                        }
                        // A whole stack is dropped if any of its segments crosses an already
                        // placed node.
                        if (nodes.Any(DelegateCache.Instance2.CrossesPlacedNode))
                        {
                            continue;
                        }
                        // The candidate takes its profile from its first segment.
                        Cell2 candidate = new Cell2() { Children = nodes, Profile = (nodes.First() as Cell2).Profile };
                        if (index <= minimumIndex)
                        {
                            results.Add(candidate);
                        }
                        else if (IsValidAngle(nodes, angleDeviation))
                        {
                            // A valid stack past the first half is not added; it only marks its
                            // side of the centre as done.
                            if (parameter < centreParameter)
                            {
                                skipBelow = true;
                            }
                            else
                            {
                                skipAbove = true;
                            }
                        }
                        else
                        {
                            results.Add(candidate);
                        }
                    }
                }
            }
            // The lateral limit applies only to deviations other than 0 and 90.
            if (angleDeviation != 0d && angleDeviation != 90d)
            {
                ApplyLateralLimit(results, options);
            }
            if (results.Any())
            {
                // Results are grouped by child count and only the group ranked first by GroupKey
                // in descending order is kept, so candidates from other groups are dropped.
                results = results.GroupBy(DelegateCache.Instance2.CountChildren).OrderByDescending(DelegateCache.Instance2.GroupKey).First().ToList();
            }
            return results;
        }
    }
}
