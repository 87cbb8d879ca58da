/*
 * Turns a path segment into scored route legs, and splits groups of paths into cut groups and
 * single path sets. ExpandPrimaryRoutes and ExpandSecondaryRoutes follow the same chain:
 * CreateRouteCandidates builds one or more start candidates, each is expanded into legs,
 * FilterLegs drops legs that cross obstacles, ApplyRouteDetails scores the kept legs, and
 * ConvertToResultLegs builds the results. The table read from SharedState.Instance.Root.Root
 * decides, through IsVisible, whether start points come from sampled intersection points inside
 * the brush outlines or from the segment anchor. SplitRouteGroups stands apart and works on path
 * groups through PlanCuts.
 */
using System.Collections.Generic;
using System.Linq;
using App.Contracts3;
using App.Geometry;
using Configuration2;
using Diagnostics;
using Diagram.Model;
using Geometry;

namespace Routing
{
    public static partial class GeometryExtensions
    {

        /// <summary>
        /// Samples points along the leg's root curve and returns true at the first point that falls
        /// inside any blocked box or obstacle outline. Boxes are tested before obstacles for each
        /// point.
        /// </summary>
        public static bool HasBlockedEdge(this Cell2 leg,
            List<Polyline> obstacles, List<BoundingBox> blockedBoxes)
        {
            foreach (var point in GeometryExtensions3.SamplePoints(leg.Style.Root))
            {
                if (blockedBoxes.Any(box => box.Contains(point))
                    || obstacles.Any(obstacle => obstacle.Contains(point)))
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Builds a new list and leaves the input list unchanged. A leg whose first or last corner
        /// matches one of the marker curves is kept without any obstacle test. Every other leg is
        /// kept only when none of its sampled points is blocked.
        /// </summary>
        public static List<Cell2> FilterLegs(this
            List<Cell2> legs, List<Geometry.Curve2> markerCurves,
            List<Polyline> obstacles, List<BoundingBox> blockedBoxes)
        {
            var kept = new List<Cell2>();

            foreach (var leg in legs)
            {
                if (markerCurves.Any(curve => curve == leg.Style.Root.Corners.First() || curve == leg.Style.Root.Corners.Last()))
                {
                    kept.Add(leg);
                    continue;
                }

                if (!leg.HasBlockedEdge(obstacles, blockedBoxes)) kept.Add(leg);
            }

            return kept;
        }

        /// <summary>
        /// Sets each leg's Energy to the distance from its last corner to the centre of the
        /// candidate's label box, divided by that box's extent length. For example, a centre at
        /// (0,0,0), a last corner at (3,4,0) and an extent of 10 give 5 / 10 = 0.5.
        /// </summary>
        public static void ApplyRouteDetails(
            this List<Cell2> legs, Cell candidate)
        {
            var reference = GeometryExtensions3.CenterOfBox(candidate.Label);
            var divisor = GetExtentLength(candidate.Label);
            legs.ForEach(leg => leg.Energy = (leg.Style.Root.Corners.Last() - reference).Length / divisor);
        }

        /// <summary>
        /// Samples a grid of (u, v) coordinates over the table plane and returns the points that
        /// pass three tests. A null coordinate set gives an empty list.
        /// </summary>
        public static List<Vector3D> FindIntersectionPoints(
            this PathSegment segment, Table table)
        {
            var points = new List<Vector3D>();

            Viewport2 viewport = SharedState.Instance.Config;
            var coordinates = ComputeSampledCoordinates(segment, table, viewport);

            if (coordinates == null) return points;

            foreach (var u in coordinates.First)
            {
                foreach (var v in coordinates.Second)
                {
                    // Each sample is Header·u + Footer·v, projected onto the plane given by
                    // table.Left. With u = 2 and v = 3 it is 2·Header + 3·Footer before the
                    // projection.
                    var point = GeometryExtensions2.ProjectPointOntoPlane(Vector3D.Zero +
                                table.Header * u +
                                table.Footer * v, table.Left);

                    // A point is kept only when it is fully covered, is not already reachable from
                    // the segment within 1e-06, and lies inside at least one of the segment's
                    // handle regions.
                    if (!IsFullyCovered(point)) continue;

                    if (IsReachable(point, segment, 1e-06)) continue;

                    if (!LiesWithinAnyRegion(point, segment.Handles, 1e-06)) continue;

                    points.Add(point);
                }
            }

            return points;
        }


        /// <summary>
        /// Gives each label edge its own attempt, starting at start, and moves every failing
        /// attempt halfway toward that edge's midpoint. The loop runs at most 10 rounds, checking
        /// edges in order each round, and returns the first attempt that is fully covered and
        /// inside a marker region. If none passes, or the label has no edges, start is returned
        /// unchanged.
        /// </summary>
        public static Vector3D RefineEndpoint(this
            Cell candidate, Vector3D start, PathSegment segment)
        {
            var midpoints = candidate.Tags6.Select(edge => edge.Midpoint).ToList();
            var attempts = Enumerable.Repeat(start, midpoints.Count).ToList();
            for (int round = 0; round < 10; round++)
            {
                for (int index = 0; index < attempts.Count; index++)
                {
                    var attempt = attempts[index];
                    if (IsFullyCovered(attempt) && LiesWithinAnyRegion(attempt, segment.Markers, 1e-06))
                    {
                        return attempt;
                    }

                    // For a start at (0,0) and a midpoint at (8,0), the attempt moves to 4, then
                    // 6, then 7. After 10 rounds it lies within 8/1024 of the midpoint.
                    attempts[index] = (midpoints[index] + attempt) / 2.0;
                }
            }

            return start;
        }

        /// <summary>
        /// Builds candidates for the current table and expands each into opposite sections, using
        /// the section count from the layout config. The kept legs of all candidates are then
        /// converted together.
        /// </summary>
        public static List<Transform2> ExpandPrimaryRoutes(this PathSegment segment,
            DefaultOptions options, List<Polyline> obstacles, List<BoundingBox> blockedBoxes)
        {
            Table table = SharedState.Instance.Root.Root;
            var candidates = segment.CreateRouteCandidates(table);
            var legs = new List<Cell2>();

            // Groups whose Children is null contribute no marker curves. The remaining children
            // are flattened into one list that FilterLegs uses to exempt legs.
            var markerCurves = segment.Markers.Where(group => group.Children != null).SelectMany(group => group.Children).ToList();

            int sectionCount = SharedState.Instance.Config.Source.Layout.SectionCount;

            foreach (var candidate in candidates)
            {
                // A fresh FlagOptions is created for each candidate, carrying only the Render
                // setting from options.
                var flags = new FlagOptions
                {
                    Render = options.Render
                };
                var sections = GenerateOppositeSections(candidate, flags, SharedKindO.Kind2, sectionCount);

                var kept = FilterLegs(sections, markerCurves, obstacles, blockedBoxes);
                // The legs are scored against this candidate's own label box, so legs from
                // different candidates use different reference centres.
                ApplyRouteDetails(kept, candidate);

                legs.AddRange(kept);
            }

            var result = ConvertToResultLegs(legs, segment);
            return result;
        }


        /// <summary>
        /// When the table is visible and the brush has outlines, each outline gives its centre plus
        /// every intersection point lying inside it, shifted along table.Footer by its
        /// DistanceAlong from the centre. An outline that contains no intersection point adds no
        /// candidate at all, not even its centre. In every other case a single candidate starts at
        /// the segment anchor.
        /// </summary>
        public static List<Cell> CreateRouteCandidates(
            this PathSegment segment, Table table)
        {
            var records = new List<Cell>();

            if (table.IsVisible)
            {
                var points = segment.FindIntersectionPoints(table);

                var outlines = segment.Brush.Edges;
                if (outlines.Any())
                {
                    foreach (var outline in outlines)
                    {
                        var direction = table.Footer;
                        var center = GeometryExtensions3.CenterOfBox(GeometryExtensions3.BoundsOfShapeGroupWrapper(outline));
                        var starts = new List<Vector3D> { center };

                        var nearby = points.Where(point => outline.Contains(point)).ToList();
                        if (nearby.Any())
                        {
                            foreach (var point in nearby)
                            {
                                double distance = GeometryExtensions3.DistanceAlong(point, center, direction);
                                starts.Add(point + direction * distance);
                            }

                            starts.ForEach(start => records.Add(segment.CreateRouteCandidate(start, outline)));
                        }
                    }
                }
                else
                {
                    records.Add(segment.CreateRouteCandidate(segment.Anchor));
                }
            }
            else
            {
                records.Add(segment.CreateRouteCandidate(segment.Anchor));
            }

            return records;
        }


        /// <summary>
        /// Copies brush and visibility from the segment and deep-clones its Block, so that
        /// candidates do not share that block. The label is the bounding box of the given outline,
        /// or the brush bounds when no outline is passed.
        /// </summary>
        public static Cell CreateRouteCandidate(this PathSegment segment,
            Vector3D start, Polyline outline = null)
        {
            var candidate = new Cell();

            candidate.Brush = segment.Brush;
            candidate.Visible = segment.Visible;
            candidate.Block = Cloner.DeepClone<Block2>(segment.Block);

            if (outline != null)
                candidate.Label = GeometryExtensions3.BoundsOfShapeGroupWrapper(outline);
            else
                candidate.Label = segment.Brush.Bounds;

            var table = SharedState.Instance.Root.Root;

            // When the start is not fully covered, the code intersects each table cell with a
            // boundary curve. That curve is the closed box of the brush bounds on a visible table,
            // or the markers' parent curves otherwise. The start moves to the centroid of a
            // covered piece.
            if (!IsFullyCovered(start))
            {
                var curves = new List<Geometry.Curve2>();

                if (table.IsVisible)
                {
                    var bounds = segment.Brush.Bounds;
                    var corners = GetCornerPoints(bounds.Min, bounds.Max, table);
                    curves.Add(GeometryExtensions2.CloseLoop(new Polyline
                    {
                        Corners = corners
                    }, 1e-06));
                }
                else
                    curves = segment.Markers.Select(group => group.Parent).ToList();

                foreach (var cellOutline in table.Cells)
                {
                    foreach (var curve in curves)
                    {
                        var pieces = App.Geometry.GeometryExtensions.Intersection(curve, cellOutline, 1e-06);
                        foreach (var piece in pieces)
                        {
                            var centroid = GeometryExtensions3.Centroid(piece, 1e-06);
                            if (IsFullyCovered(centroid))
                            {
                                start = centroid;
                                // This break leaves only the loop over pieces, so a later curve or
                                // cell with a covered centroid replaces the start again.
                                break;
                            }
                        }
                    }
                }
            }

            // Tags6 must be set from the closed label rectangle before RefineEndpoint runs,
            // because RefineEndpoint reads the edge midpoints from it.
            var outlinePoints = GetCornerPoints(candidate.Label.Min, candidate.Label.Max, table);

            candidate.Tags6 = GeometryExtensions3.ToPeriods(GeometryExtensions2.CloseLoop(new Polyline
            {
                Corners = outlinePoints
            }, 1e-06));

            // Refinement applies only on a hidden table, and only when the start is outside every
            // marker region.
            if (!table.IsVisible && !LiesWithinAnyRegion(start, segment.Markers, 1e-06))
                start = candidate.RefineEndpoint(start, segment);

            candidate.Anchor = start;
            candidate.Collection = segment.Collection;

            return candidate;
        }

        
        /// <summary>
        /// Chooses the centre of the brush bounds on a visible table and the segment anchor
        /// otherwise. On a hidden table, an uncovered start is replaced by a covered centroid of a
        /// marker curve clipped to a table cell, using the same search as CreateRouteCandidate.
        /// </summary>
        public static Vector3D ResolveStartPoint(this PathSegment segment, Table table)
        {
            var start = default(Vector3D);
            
            if(table.IsVisible)
                start = GeometryExtensions3.CenterOfBox(segment.Brush.Bounds);
            else
                start = segment.Anchor;

            if (!table.IsVisible && !IsFullyCovered(start))
            {
                var curves = segment.Markers.Select(group => group.Parent).ToList();
                foreach (var cellOutline in table.Cells)
                {
                    foreach (var curve in curves)
                    {
                        var pieces = App.Geometry.GeometryExtensions.Intersection(curve, cellOutline, 1e-06);
                        foreach (var piece in pieces)
                        {
                            var centroid = GeometryExtensions3.Centroid(piece, 1e-06);
                            if (IsFullyCovered(centroid))
                            {
                                start = centroid;
                                break;
                            }
                        }
                    }
                }
            }

            return start;
        }

        /// <summary>
        /// Returns true without looking at the parts when the options are not filled. Otherwise the
        /// longest part's length is compared with options.Opacity: a longest length of 4 passes a
        /// value of 4 but fails a value of 5.
        /// </summary>
        public static bool HasLongPart(
            this IEnumerable<Diagram.Model.Curve2> parts, LineOptions options)
        {
            if (!options.IsFilled) return true;

            var longest = parts.Max(part => part.Length);

            return longest >= options.Opacity;
        }
    

        /// <summary>
        /// Each result copies the leg's owner and style. Its Pitch is a penalty counted over the
        /// leg's corners and its Rotation is 1 plus the leg's energy, so an energy of 0.5 gives
        /// 1.5.
        /// </summary>
        public static List<Transform2> ConvertToResultLegs(this
            List<Cell2> legs, PathSegment segment)
        {
            var table = SharedState.Instance.Root.Root;
            var results = new List<Transform2>();

            foreach (var leg in legs)
            {
                var points = new List<Vector3D>(leg.Style.Root.Corners);
                // The first corner is removed before the penalty is counted, so the starting point
                // does not count toward it.
                points.RemoveAt(0);
                var penalty = CountPenalty(points, segment, table, false);

                var result = new Transform2
                {
                    Owner = leg.Owner,
                    Style = leg.Style,
                    Pitch = penalty,
                    Rotation = 1.0 + leg.Energy
                };

                // Profile Kind0 maps to Kind1, Kind2 to Kind2, and Kind3 or Kind5 to Kind3. Every
                // other profile maps to Kind0.
                if (leg.Profile == SharedKindO.Kind0)
                {
                    result.Placement = SharedKindK.Kind1;
                }
                else if (leg.Profile == SharedKindO.Kind2)
                {
                    result.Placement = SharedKindK.Kind2;
                }
                else if (leg.Profile == SharedKindO.Kind3 || leg.Profile == SharedKindO.Kind5)
                {
                    result.Placement = SharedKindK.Kind3;
                }
                else
                    result.Placement = SharedKindK.Kind0;

                results.Add(result);
            }

            return results;
        }

        /// <summary>
        /// Follows the same chain as ExpandPrimaryRoutes, but it expands each candidate with
        /// GenerateSegments in Kind0 mode and keeps only the First list of the result.
        /// </summary>
        public static List<Transform2> ExpandSecondaryRoutes(this PathSegment segment,
            DefaultOptions options, List<Polyline> obstacles, List<BoundingBox> blockedBoxes)
        {
            var legs = new List<Cell2>();

            Table table = SharedState.Instance.Root.Root;
            var candidates = segment.CreateRouteCandidates(table);
            var markerCurves = segment.Markers.Where(group => group.Children != null).SelectMany(group => group.Children).ToList();

            foreach (var candidate in candidates)
            {
                // On a visible table with a brush origin, the candidate's Padding becomes the
                // first non-null handle normal projected onto the table plane, or null when no
                // handle has one.
                if (table.IsVisible && candidate.Brush?.Origin != null)
                {
                    // The filter log handler is subscribed only while the normals are computed and
                    // is removed straight after.
                    Logger.Subscribe(RoutingExtensions.LogWhenFiltered);
                    var direction = segment.Handles.Select(handle => GeoClustering.GeometryExtensions.GetNormal(handle.Parent)).FirstOrDefault(vector => vector != null);
                    Logger.Unsubscribe(RoutingExtensions.LogWhenFiltered);
                    candidate.Padding = direction != null ? GeometryExtensions2.ProjectVectorOntoPlane(direction, table.Left) : null;
                }

                var flags = new FlagOptions
                {
                    Render = options.Render
                };

                var segments = GenerateSegments(candidate, flags, SharedKindO.Kind0);

                var kept = FilterLegs(segments.First, markerCurves, obstacles, blockedBoxes);
                ApplyRouteDetails(kept, candidate);

                legs.AddRange(kept);
            }

            var result = ConvertToResultLegs(legs, segment);
            return result;
        }

        /// <summary>
        /// Separates path groups into cut node groups and single path sets, all carrying the
        /// group's target. A path with one part, or one that PlanCuts cannot cut, becomes one
        /// PathSet.
        /// </summary>
        public static App.Contracts3.PairHolder<List<List<ElementNode>>, List<PathSet>> SplitRouteGroups(this
            List<PathGroup> groups)
        {
            var singles = new List<PathSet>();
            var splitGroups = new List<List<ElementNode>>();

            foreach (var group in groups)
            {
                var target = group.Target;

                foreach (var parts in group.Paths)
                {
                    if (parts.Count == 1)
                    {
                        singles.Add(new PathSet
                        {
                            Curves = parts,
                            Target = target
                        });
                    }
                    else
                    {
                        var cuts = PlanCuts(parts, target);
                        if (cuts == null)
                        {
                            singles.Add(new PathSet
                            {
                                Curves = parts,
                                Target = target
                            });
                        }
                        else
                        {
                            var nodes = cuts.First;
                            // For a filled target, nodes are dropped when none of their children
                            // reaches the target's length threshold. An empty node list is not
                            // added.
                            if (target.IsFilled)
                                nodes = nodes.Where(node => node.Children.HasLongPart(target)).ToList();

                            if (nodes.Any()) splitGroups.Add(nodes);

                            var rest = cuts.Second;
                            // The remainder is cut again until one of these happens: a single part
                            // is left, which becomes its own set; no part is long enough, and the
                            // remainder is dropped; PlanCuts returns null; or the first node of
                            // the new cut has only one child. In the last two cases the whole
                            // remainder is kept as one set.
                            while (rest.Any())
                            {
                                if (rest.Count == 1)
                                {
                                    singles.Add(new PathSet
                                    {
                                        Curves = new List<Diagram.Model.Curve2> { rest[0] },
                                        Target = target
                                    });
                                    break;
                                }

                                if (!rest.HasLongPart(target)) break;

                                var nextCuts = PlanCuts(rest, target);
                                if (nextCuts == null)
                                {
                                    // With no further cut, the whole remainder is kept as one
                                    // set.
                                    singles.Add(new PathSet
                                    {
                                        Curves = rest,
                                        Target = target
                                    });
                                    break;
                                }

                                var nextNodes = nextCuts.First;
                                if (nextNodes.First().Children.Count > 1)
                                {
                                    splitGroups.Add(nextNodes);
                                    rest = nextCuts.Second;
                                }
                                else
                                {
                                    singles.Add(new PathSet
                                    {
                                        Curves = rest,
                                        Target = target
                                    });
                                    break;
                                }
                            }
                        }
                    }
                }
            }

            var result = new App.Contracts3.PairHolder<List<List<ElementNode>>, List<PathSet>>
            {
                First = splitGroups,
                Second = singles
            };

            return result;
        }
    }
}
