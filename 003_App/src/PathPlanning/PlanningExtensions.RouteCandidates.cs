/*
 * Builds placement candidates for a PlacementItem in two ways: a sweep over a (u, v) parameter
 * grid, and route searches over the request's network that start from seeds made by
 * BuildRouteCandidates. The grid sweep projects each parameter pair onto the document base line.
 * It discards points outside the target's bounds or groups, or already occupied, then scores each
 * survivor by its normalised distance to a reference point and by weighted sample hits. Each route
 * method searches from every seed with its own RouteOptions, filters step endpoints against
 * curves, obstacles and blocked areas, and converts the combined steps with ToResults. Settings
 * and configuration are read from Session.Current.
 */
using Diagnostics2;
using Geometry;
using Geometry.Model;
using Routing;
using Model;
using App.Core;
using System;
using System.Collections.Generic;
using System.Linq;
using Contouring.Text;

namespace PathPlanning
{
    public static partial class PlanningExtensions
    {

        /// <summary>
        /// 通过交线+整体参数生成候选点。
        /// </summary>
        public static List<PlacementCandidate> FindNearbyRoutes(this PlacementItem target, RouteRequest request, bool keepAll)
        {
            // Every early exit returns a new empty list rather than null, so callers can enumerate
            // the result without a null check.
            if (target == null || request == null) return new List<PlacementCandidate>();
            ScaleEntry scale = target.Scale;
            if (scale == null) return new List<PlacementCandidate>();
            // The primary scale item's width and height set the size of the sampling pattern built
            // around each grid point further down.
            ScaleItem scaleItem = FindScaleItem(scale, ScaleItemKind.Primary);
            if (scaleItem == null) return new List<PlacementCandidate>();

            // Unlike the silent null checks above, missing session state is logged before
            // returning empty.
            if (Session.Current?.Model == null || Session.Current.Config == null)
            {
                Logger.LogWarning(StringTable.NoActiveSession());
                return new List<PlacementCandidate>();
            }
            DocumentSettings settings = Session.Current.Model.Settings;
            if (settings == null)
            {
                Logger.LogWarning(StringTable.NoDocumentSettings());
                return new List<PlacementCandidate>();
            }

            ProjectConfig config = Session.Current.Config;
            List<Workspace> workspaces = Session.Current.Workspaces;
            PlacementOptions options = Session.Current.Config.Placement;
            PlacementMode mode = options?.Mode ?? PlacementMode.Standard;
            // Only Free and Aligned modes allow stopping at the first perfect candidate; when the
            // placement options are null, the mode falls back to Standard and the sweep always
            // runs to the end.
            bool singleBest = mode == PlacementMode.Free || mode == PlacementMode.Aligned;

            Point2 referencePoint = GetReferencePoint(target, settings);

            BoundingBox bounds = null;
            // The bounds come either from the node's source box or from the union of all group
            // bounds, matching the containment test used for each point in the loop.
            if (settings.UseNodeBounds)
            {
                bounds = target.Node?.Source;
            }
            else
            {
                if (target.Groups == null || !target.Groups.Any())
                {
                    Logger.LogWarning(StringTable.NoGroups());
                    return new List<PlacementCandidate>();
                }
                bounds = target.Groups.Select(group => group.Bounds).ToList().BoundingBox();
            }

            if (bounds == null || bounds.Min == null || bounds.Max == null)
            {
                Logger.LogWarning(StringTable.InvalidBounds());
                return new List<PlacementCandidate>();
            }

            List<PlacementCandidate> candidates = new List<PlacementCandidate>();

            // A null grid is not an error: the target's anchor becomes the single candidate, with
            // distance 0 and 0 hits, or the result is empty when there is no anchor.
            Pair<List<double>, List<double>> grid = GetParameterGrid(target, settings, config);
            if (grid == null)
            {
                if (target?.Anchor == null) return candidates;
                return new List<PlacementCandidate> { CreateEndpointResult(target, target.Anchor, 0.0, 0.0) };
            }

            if (grid.First == null || grid.Second == null)
            {
                Logger.LogWarning(StringTable.NoParameterGrid());
                return candidates;
            }

            // The inner break leaves only the v loop, so this flag is what stops the u loop after
            // an early single-best match.
            bool done = false;
            // The diagonal of the bounds normalises distances; for example, Min (0,0) and Max
            // (3,4) give a span of 5, so a point 2.5 from the reference scores 0.5. A zero span
            // makes every point skip at the reference check.
            double span = bounds.Min.Distance(bounds.Max);
            foreach (double u in grid.First)
            {
                if (done) break;
                foreach (double v in grid.Second)
                {
                    // Each grid point is the origin moved u along AxisU and v along AxisV, then
                    // projected onto the base line before any test.
                    Point2 point = (Point2.Origin + settings.AxisU * u + settings.AxisV * v).ProjectPointOntoLine(settings.BaseLine);

                    if (!point.IsValid() || point.IsExcluded(target, 1e-6)) continue;

                    if (settings.UseNodeBounds)
                    {
                        if (target.Node?.Source == null || !point.Overlaps(target.Node.Source, 1e-6))
                            continue;
                        // For anchored targets, the point must also fall inside the target
                        // outlines once it is projected onto the target frame.
                        if (target.Kind != AnchorKind.None)
                        {
                            if (target.Frame == null || target.Outlines == null)
                                continue;
                            Point2 local = point.ProjectPointOntoLine(target.Frame);
                            if (!local.IsInsideGroups(target.Outlines, 1e-6))
                                continue;
                        }
                    }
                    else
                    {
                        // A dirty node is tested with a 1e-6 tolerance, and any other node with
                        // -0.001.
                        double tolerance = (target.Node?.IsDirty ?? false) ? 1e-6 : -0.001;
                        if (target.Groups == null || !point.IsInsideGroups(target.Groups, tolerance))
                            continue;
                    }

                    // The occupancy test is skipped while the list is empty, so the first
                    // surviving point is never rejected for lying inside a workspace.
                    if (candidates.Any() && workspaces != null)
                    {
                        List<Point2> points = new List<Point2> { point };
                        if (workspaces.Any(workspace => IsOccupied(workspace, points)))
                            continue;
                    }

                    if (referencePoint == null || span <= 0) continue;
                    double distance = point.Distance(referencePoint) / span;
                    List<Point2> samples = SampleAround(point, scaleItem.Width, scaleItem.Height, settings.AxisU, settings.AxisV);
                    if (samples == null) continue;
                    double hits = CountWeightedHits(samples, target, settings, true);

                    PlacementCandidate candidate = CreateEndpointResult(target, point, distance, hits);
                    if (candidate == null || !IsValid(candidate) || IsRejected(candidate))
                        continue;

                    // The conflict check against workspaces also runs only once a candidate
                    // exists, just like the occupancy test above.
                    if (candidates.Any() && ConflictsWith(candidate, workspaces, false))
                        continue;

                    // A candidate with zero sample hits and zero overlap conflicts wins outright
                    // in single-best mode unless keepAll is set.
                    if (singleBest && !keepAll && hits == 0 && MeasureConflicts(candidate, ConflictKind.Overlap) == 0)
                    {
                        // The list is replaced, not appended to, so candidates collected before
                        // the winner are dropped.
                        candidates = new List<PlacementCandidate> { candidate };
                        done = true;
                        break;
                    }
                    else
                    {
                        candidates.Add(candidate);
                    }
                }
            }
            return candidates;
        }

        /// <summary>
        /// 通过交线+点参生成候选点。
        /// </summary>
        public static List<PlacementCandidate> CollectLinkedRoutes(this PlacementItem target, RouteRequest request, List<Polyline> obstacles, List<BoundingBox> blockedAreas)
        {
            // Without a network or document settings there is nothing to route over, so the result
            // is empty.
            if (target == null || request == null) return new List<PlacementCandidate>();
            if (request.Network == null || Session.Current?.Model?.Settings == null) return new List<PlacementCandidate>();
            DocumentSettings settings = Session.Current.Model.Settings;

            List<RouteSeed> seeds = BuildRouteCandidates(target, settings);
            if (seeds == null || !seeds.Any()) return new List<PlacementCandidate>();

            List<RouteStep> steps = new List<RouteStep>();
            // When the target has no groups, this list is null and the keep-if-on-link rule below
            // is skipped, leaving only the obstacle test.
            List<Curve3> links = target.Groups?.SelectMany(group => group.Links).ToList();

            // The candidate cap passed to each point search defaults to 100 when any level of the
            // configuration is missing.
            int maxCandidates = Session.Current.Config?.Placement?.Limits?.MaxCandidates ?? 100;

            foreach (RouteSeed seed in seeds)
            {
                if (seed == null) continue;
                // A fresh RouteOptions per seed keeps settings from one search out of the next.
                RouteOptions routeOptions = new RouteOptions() { Network = request.Network };

                List<RouteStep> found = FindPointRoutes(seed, routeOptions, maxCandidates);
                if (found == null) continue;

                List<RouteStep> kept = new List<RouteStep>();
                foreach (RouteStep step in found)
                {
                    if (step == null) continue;
                    Point2 endpoint = step.Path?.EndPoint;
                    if (endpoint == null) continue;

                    // An endpoint lying on a group link is kept even when the step's outline
                    // touches an obstacle; this mirrors FilterRouteSteps but runs inline.
                    if (links != null && links.Any(link => link.ContainsAny(new List<Point2> { endpoint })))
                    {
                        kept.Add(step);
                        continue;
                    }
                    if (!IsBlockedByObstacle(step, obstacles, blockedAreas)) kept.Add(step);
                }

                steps.AddRange(kept);
            }

            // Steps from all seeds are pooled and converted in one call, so the results are not
            // grouped by seed.
            List<PlacementCandidate> results = ToResults(steps, target);
            return results;
        }

        /// <summary>
        /// 通过交线+面参生成候选点。
        /// </summary>
        public static List<PlacementCandidate> CollectSegmentRoutes(this PlacementItem target, RouteRequest request, List<Polyline> obstacles, List<BoundingBox> blockedAreas)
        {
            if (target == null || request == null) return new List<PlacementCandidate>();
            if (request.Network == null || Session.Current?.Model?.Settings == null) return new List<PlacementCandidate>();
            DocumentSettings settings = Session.Current.Model.Settings;

            List<RouteSeed> seeds = BuildRouteCandidates(target, settings);
            if (seeds == null || !seeds.Any()) return new List<PlacementCandidate>();

            List<RouteStep> steps = new List<RouteStep>();
            List<Curve3> segments = target.Groups?.SelectMany(group => group.Segments).ToList();

            int maxCandidates = Session.Current.Config?.Placement?.Limits?.MaxCandidates ?? 100;

            foreach (RouteSeed seed in seeds)
            {
                if (seed == null) continue;
                RouteOptions routeOptions = new RouteOptions() { Network = request.Network };

                // Face routes use the same candidate cap as the point search, and segment curves
                // play the role that links do there.
                List<RouteStep> found = FindFaceRoutes(seed, routeOptions, RouteKind.Face, maxCandidates);
                if (found == null) continue;

                List<RouteStep> kept = FilterRouteSteps(found, segments, obstacles, blockedAreas);

                // The axis angle is computed against the current seed's bounds, so it is applied
                // before the steps are pooled with those of other seeds.
                ApplyRouteOffset(kept, seed);

                steps.AddRange(kept);
            }

            List<PlacementCandidate> results = ToResults(steps, target);
            return results;
        }

        /// <summary>
        /// 通过交线+棱边上参考方向参数生成候选点。
        /// </summary>
        public static List<PlacementCandidate> CollectEndpointRoutes(this PlacementItem target, RouteRequest request, List<Polyline> obstacles, List<BoundingBox> blockedAreas)
        {
            if (target == null || request == null) return new List<PlacementCandidate>();
            if (request.Network == null || Session.Current?.Model?.Settings == null) return new List<PlacementCandidate>();
            DocumentSettings settings = Session.Current.Model.Settings;

            List<RouteStep> steps = new List<RouteStep>();
            List<RouteSeed> seeds = BuildRouteCandidates(target, settings);
            if (seeds == null || !seeds.Any()) return new List<PlacementCandidate>();

            List<Curve3> segmentLinks = target.Groups?.SelectMany(group => group.SegmentLinks).ToList();

            foreach (RouteSeed seed in seeds)
            {
                if (seed == null) continue;

                // With node bounds and a seed that has a node target, the seed direction is
                // overwritten, and it becomes null when no outline has a direction.
                if (settings.UseNodeBounds && seed.Node?.Target != null)
                {
                    // The IgnoreEntry listener is attached only for the direction lookup and
                    // removed right after it, so logging returns to normal for the route search.
                    Logger.AddListener(LogFilters.IgnoreEntry);
                    Vector direction = target.Outlines?.Select(group => group.Direction).FirstOrDefault(vector => vector != null);
                    Logger.RemoveListener(LogFilters.IgnoreEntry);

                    seed.Direction = direction?.ProjectVectorOntoLine(settings.BaseLine);
                }

                RouteOptions routeOptions = new RouteOptions() { Network = request.Network };

                // Only the first list of the returned pair is used, and this search gets no
                // candidate cap.
                Pair<List<RouteStep>, List<RouteStep>> found = FindEdgeRoutes(seed, routeOptions, RouteKind.Edge);
                if (found?.First == null) continue;

                List<RouteStep> kept = FilterRouteSteps(found.First, segmentLinks, obstacles, blockedAreas);
                ApplyRouteOffset(kept, seed);

                steps.AddRange(kept);
            }

            List<PlacementCandidate> results = ToResults(steps, target);
            return results;
        }

        /// <summary>
        /// 筛选候选点。
        /// </summary>
        public static List<RouteStep> FilterRouteSteps(this List<RouteStep> steps, List<Curve3> curves, List<Polyline> obstacles, List<BoundingBox> blockedAreas)
        {
            // A new list is returned and the input is left unchanged; null steps and steps without
            // an endpoint are dropped.
            List<RouteStep> kept = new List<RouteStep>();
            if (steps == null) return kept;

            foreach (RouteStep step in steps)
            {
                Point2 endpoint = step?.Path?.EndPoint;
                if (endpoint == null) continue;

                if (curves != null && curves.Any(curve => curve.ContainsAny(new List<Point2> { endpoint })))
                {
                    kept.Add(step);
                    continue;
                }
                if (!IsBlockedByObstacle(step, obstacles, blockedAreas)) kept.Add(step);
            }
            return kept;
        }

        /// <summary>
        /// 为导引面参候选点附加“与圆柱轴夹角”。
        /// </summary>
        public static void ApplyRouteOffset(this List<RouteStep> steps, RouteSeed seed)
        {
            // Nothing is set when the seed has no bounds or a zero diagonal, so AxisAngle keeps
            // its earlier value on those steps.
            if (steps == null || seed?.Bounds == null) return;
            Point2 center = GeometryExtensions3.Center(seed.Bounds);
            double length = GeometryExtensions3.DiagonalLength(seed.Bounds);
            if (length == 0) return;

            steps.ForEach(step =>
            {
                Point2 point = step?.Path?.EndPoint;
                if (point == null) return;
                // Taking the absolute cosine keeps the angle between 0 and 90 degrees: a cosine of
                // ±1 gives 0°, and 0 gives 90°.
                step.AxisAngle = Math.Acos(Math.Abs(VectorMath.AxisCosine(center - point, length))) * Con.Rad2Deg;
            });
        }

        /// <summary>
        /// 获取候选导向内容。
        /// </summary>
        public static List<RouteSeed> BuildRouteCandidates(this PlacementItem target, DocumentSettings settings)
        {
            List<RouteSeed> seeds = new List<RouteSeed>();
            if (target == null || settings == null) return seeds;

            // With node bounds, seeds come from input edges, or from the node source centre;
            // otherwise the anchor is the only seed.
            if (settings.UseNodeBounds)
            {
                List<Point2> anchorPoints = GetCandidatePoints(target, settings);
                List<Polyline> edges = target.Node?.InputEdges;
                if (edges != null && edges.Any())
                {
                    foreach (Polyline edge in edges)
                    {
                        if (edge == null) continue;
                        BoundingBox box = edge.BoundingBox();
                        if (box == null) continue;

                        Vector axis = settings.AxisV;
                        Point2 center = box.Center();
                        if (center == null) continue;

                        List<Point2> points = new List<Point2> { center };
                        // Only candidate points lying on this edge count, and an edge with none
                        // produces no seeds, not even one at its centre.
                        List<Point2> nearby = anchorPoints.Where(candidate => edge.Contains(candidate)).ToList();
                        if (!nearby.Any()) continue;

                        foreach (Point2 point in nearby)
                        {
                            if (point == null) continue;
                            // Each nearby point is moved along AxisV by its offset relative to the
                            // edge centre and added next to the centre.
                            double offset = point.OffsetAlong(center, axis);
                            points.Add(point + axis * offset);
                        }

                        // Points within 1e-6 of each other are merged, so each distinct location
                        // produces one seed tied to this edge.
                        foreach (Point2 distinctPoint in GeometryExtensions2.DistinctByTolerance(points, 1e-6))
                        {
                            RouteSeed seed = CreateRouteSeed(target, distinctPoint, edge);
                            if (seed != null) seeds.Add(seed);
                        }
                    }
                }
                else
                {
                    // With no input edges, one seed at the centre of the node source box stands
                    // in, with no edge attached.
                    Point2 center = target.Node?.Source?.Center();
                    if (center != null) seeds.Add(CreateRouteSeed(target, center, null));
                }
            }
            else
            {
                if (target.Anchor != null) seeds.Add(CreateRouteSeed(target, target.Anchor, null));
            }
            return seeds;
        }

        /// <summary>
        /// Returns true at the first outline vertex inside any blocked area or obstacle, checking
        /// blocked areas first; a step without an outline counts as unblocked.
        /// </summary>
        public static bool IsBlockedByObstacle(this RouteStep step, List<Polyline> obstacles, List<BoundingBox> blockedAreas)
        {
            Polyline outline = step?.Path?.Outline;
            if (outline == null) return false;

            foreach (Point2 sample in outline.Vertices())
            {
                if (sample == null) continue;
                if (blockedAreas != null && blockedAreas.Any(area => area.Contains(sample))) return true;
                if (obstacles != null && obstacles.Any(obstacle => obstacle.Contains(sample))) return true;
            }
            return false;
        }
    }
}
