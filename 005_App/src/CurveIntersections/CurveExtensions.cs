/*
 * Finds placements and intersection results for a curve, using the grid and search settings in
 * Runtime2.Current. FindGridPlacements walks every pair of grid steps and turns each into a
 * candidate point. It keeps a candidate only if it passes the bounds or constraint tests, then
 * builds a placement fragment from it. The three route methods seed routes with BuildRoutes and
 * evaluate each route in all directions, forward only, or the backward half of a split. They
 * filter the results through FilterIntersections or IsBlocked, and the forward and reverse methods
 * also align results to the route's region. All three score the results against the curve, and
 * they read Runtime2.Current without a null check, so callers must set it first.
 */
using System.Collections.Generic;
using System.Linq;
using CurveGeometry;

namespace CurveIntersections;

public static partial class CurveExtensions
{
    /// <summary>
    /// Returns an empty list if the curve, its settings, its grid point set or the runtime config
    /// and search are missing. When steps are missing it falls back to a single placement at the
    /// start point. Otherwise it returns every accepted grid placement, or a single exact fit found
    /// on the way.
    /// </summary>
    public static List<Presentation.IntersectionResult2> FindGridPlacements(this Presentation.Curve2 curve, Contracts.SolverContext context, bool keepAll)
    {
        if (curve == null || context == null) return [];
        Presentation.CurveSettings settings = curve.Settings;
        if (settings == null) return [];
        Presentation.PointSet pointSet = settings.GetPointSet(Presentation.DisplayMode.Grid);
        if (pointSet == null) return [];
        if (Runtime2.Current?.Config == null || Runtime2.Current.Search == null)
        {
            AssemblyHooks.Logger.Warn(App.Strings.StringTable.MissingContext());
            return [];
        }
        Presentation.GridSettings grid = Runtime2.Current.Config.Grid;
        Contracts.SearchContext search = Runtime2.Current.Search;
        List<Presentation.Boundary>? boundaries = Runtime2.Current.Boundaries;
        Presentation.CurveKind kind = Runtime2.Current.Search.Options.Kind;
        // This uses the search options' kind, not the curve's own Kind, which is tested later in
        // the bounds branch.
        bool isLinear = kind == Presentation.CurveKind.Linear || kind == Presentation.CurveKind.Polyline;
        // This is the reference point for each candidate's distance ratio.
        Geometry.Point2 closest = curve.FindClosestOnPath(grid);
        Geometry.BoundingVolume? bounds;
        // With UseBounds the search area is the curve's info bounds. Otherwise it is the combined
        // bounds of every constraint's bounding volume, and having no constraints ends the search
        // empty.
        if (grid.UseBounds)
        {
            bounds = curve.Info?.Bounds;
        }
        else
        {
            if (curve.Constraints == null || !curve.Constraints.Any())
            {
                AssemblyHooks.Logger.Warn(App.Strings.StringTable.MissingConstraints());
                return [];
            }
            bounds = curve.Constraints.Select(static constraint => constraint.GetBoundingVolume()).ToList().GetBounds();
        }
        if (bounds == null)
        {
            AssemblyHooks.Logger.Warn(App.Strings.StringTable.MissingBounds());
            return [];
        }
        var placements = new List<Presentation.IntersectionResult2>();
        // If there are no steps at all, one placement is made at the start point with zero
        // distance ratio and zero overlap. If there is no start point, the result is empty.
        Core.Pair<List<double>, List<double>>? steps = curve.GetGridSteps(grid, search);
        if (steps == null)
        {
            if (curve?.StartPoint == null) return placements;
            return [curve.CreatePlacement(curve.StartPoint, 0, 0)];
        }
        // If either step list is missing, no grid can be formed, so the empty list is returned.
        if (steps.First == null || steps.Second == null)
        {
            AssemblyHooks.Logger.Warn(App.Strings.StringTable.MissingGridSteps());
            return placements;
        }
        // This lets the early-exit break in the inner loop also stop the outer loop.
        bool done = false;
        // The bounds diagonal is used to normalize distances, so each ratio is relative to the
        // size of the search area.
        double extent = CurveGeometry.GeometryExtensions.Distance(bounds.Min, bounds.Max);
        foreach (double stepX in steps.First)
        {
            if (done)
            {
                break;
            }
            foreach (double stepY in steps.Second)
            {
                // A candidate is the sum of the axes scaled by the steps, mapped through the grid
                // transform. For example, stepX 2 and stepY 3 give 2·AxisX + 3·AxisY before the
                // transform.
                var candidate = (Geometry.Point2.Origin + (grid.AxisX * stepX) + (grid.AxisY * stepY)).Transform(grid.Transform);
                // A point lying on the curve itself, within 1e-6, is never a placement.
                if (!candidate.IsValid() || candidate.IsOnCurve((Presentation.CurveBase)curve, 1e-06))
                {
                    continue;
                }
                // In bounds mode the point must lie inside the curve bounds. A non-linear curve
                // must also satisfy its local constraints after the point is mapped into its local
                // frame, and the point is rejected if that frame or those constraints are missing.
                if (grid.UseBounds)
                {
                    if (curve.Info?.Bounds == null || !candidate.IsInside(curve.Info.Bounds, 1e-06))
                    {
                        continue;
                    }
                    if (curve.Kind != Presentation.CurveKind.Linear)
                    {
                        if (curve.LocalTransform == null || curve.LocalConstraints == null)
                        {
                            continue;
                        }
                        var local = candidate.Transform(curve.LocalTransform);
                        if (!local.SatisfiesConstraints(curve.LocalConstraints, 1e-06))
                        {
                            continue;
                        }
                    }
                }
                else
                {
                    // The tolerance depends on whether the curve info is precise, and a missing
                    // Info counts as not precise.
                    double tolerance = (curve.Info?.IsPrecise == true) ? 1e-06 : -0.001;
                    if (curve.Constraints == null || !candidate.SatisfiesConstraints(curve.Constraints, tolerance))
                    {
                        continue;
                    }
                }
                // This check applies only once a placement exists. It skips a candidate when some
                // boundary's point sequence is exactly that single point.
                if (placements.Any() && boundaries != null)
                {
                    var points = new List<Geometry.Point2> { candidate };
                    if (boundaries.Any(boundary => Enumerable.SequenceEqual(points, boundary.Points))) continue;
                }
                // For example, a candidate 5 units from the closest point inside bounds with a
                // 20-unit diagonal gets a ratio of 0.25.
                double distanceRatio = CurveGeometry.GeometryExtensions.Distance(candidate, closest) / extent;
                // The cell is a pointSet.Width by pointSet.Height footprint laid along the grid
                // axes at the candidate. Its overlap with the curve is passed into the placement.
                List<Geometry.Point2> cell = candidate.BuildCell(pointSet.Width, pointSet.Height, grid.AxisX, grid.AxisY);
                double overlap = cell.ComputeOverlap(curve, grid, true);
                // Only a valid, non-empty Fragment is accepted, and any other result type is
                // skipped.
                if (curve.CreatePlacement(candidate, distanceRatio, overlap) is not Presentation.Fragment fragment || !fragment.IsValid() || fragment.IsEmpty())
                {
                    continue;
                }
                // As with the boundary-point check above, overlap with boundaries is tested only
                // after the first placement.
                if (placements.Any() && fragment.Overlaps(boundaries, false))
                {
                    continue;
                }
                // For a linear or polyline search without keepAll, a fragment with zero overlap
                // and zero exact deviation replaces all earlier placements. The search then stops,
                // so the result holds just that fragment.
                if (isLinear && !keepAll && overlap == 0 && fragment.GetDeviation(Presentation.Tolerance.Exact) == 0)
                {
                    placements = [fragment];
                    done = true;
                    break;
                }
                placements.Add(fragment);
            }
        }
        return placements;
    }

    /// <summary>
    /// Routes are evaluated without a bearing and their results are not aligned to the route
    /// region, unlike the forward and reverse variants.
    /// </summary>
    public static List<Presentation.IntersectionResult2> FindRouteIntersections(this Presentation.Curve2 curve, Contracts.SolverContext context, List<Geometry.Barrier>? barriers, List<Geometry.BoundingVolume>? volumes)
    {
        if (curve == null || context == null) return [];
        Presentation.GridSettings grid = Runtime2.Current.Config.Grid;
        List<Presentation.RouteResult>? routes = curve.BuildRoutes(grid);
        if (routes == null || !routes.Any()) return [];
        var intersections = new List<Presentation.Intersection>();
        // When the curve has no constraints this is null, and every intersection then depends only
        // on the blocking test.
        List<Geometry.Curve2>? curves = curve.Constraints?.SelectMany(static constraint => constraint.GetCurves()).ToList();
        int maxResults = Runtime2.Current.Search.Options.Limits.MaxResults;
        foreach (var route in routes)
        {
            if (route == null) continue;
            // A fresh evaluation context carrying only the document is made for each route.
            var evalContext = new Contracts.EvalContext { Document = context.Document };
            List<Presentation.Intersection>? found = route.Evaluate(evalContext, maxResults);
            if (found == null) continue;
            var kept = new List<Presentation.Intersection>();
            foreach (var intersection in found)
            {
                if (intersection == null) continue;
                // An intersection matching any constraint curve is kept even if it is blocked.
                if (curves != null && curves.Any(item => Presentation.IntersectionHelper.Matches(item, intersection))) kept.Add(intersection);
                else if (!intersection.IsBlocked(barriers, volumes)) kept.Add(intersection);
            }
            intersections.AddRange(kept);
        }
        // The scored candidates are copied into a new list.
        return [.. intersections.ScoreCandidates(curve)];
    }

    /// <summary>
    /// Same flow as FindRouteIntersections, but routes are evaluated along the forward bearing.
    /// Results pass through FilterIntersections and are aligned to each route's region.
    /// </summary>
    public static List<Presentation.IntersectionResult2> FindForwardIntersections(this Presentation.Curve2 curve, Contracts.SolverContext context, List<Geometry.Barrier>? barriers, List<Geometry.BoundingVolume>? volumes)
    {
        if (curve == null || context == null) return [];
        Presentation.GridSettings grid = Runtime2.Current.Config.Grid;
        List<Presentation.RouteResult>? routes = curve.BuildRoutes(grid);
        if (routes == null || !routes.Any()) return [];
        var intersections = new List<Presentation.Intersection>();
        List<Geometry.Curve2>? curves = curve.Constraints?.SelectMany(static constraint => constraint.GetCurves()).ToList();
        int maxResults = Runtime2.Current.Search.Options.Limits.MaxResults;
        foreach (var route in routes)
        {
            if (route == null) continue;
            var evalContext = new Contracts.EvalContext { Document = context.Document };
            List<Presentation.Intersection>? found = route.EvaluateAlong(evalContext, Presentation.Bearing.Forward, maxResults);
            if (found == null) continue;
            List<Presentation.Intersection> kept = found.FilterIntersections(curves, barriers, volumes);
            kept.AlignToRegion(route);
            intersections.AddRange(kept);
        }
        return [.. intersections.ScoreCandidates(curve)];
    }

    /// <summary>
    /// Uses only the first part of each route's backward-bearing split. In bounds mode, routes with
    /// an anchor first get a direction.
    /// </summary>
    public static List<Presentation.IntersectionResult2> FindReverseIntersections(this Presentation.Curve2 curve, Contracts.SolverContext context, List<Geometry.Barrier>? barriers, List<Geometry.BoundingVolume>? volumes)
    {
        if (curve == null || context == null) return [];
        var intersections = new List<Presentation.Intersection>();
        Presentation.GridSettings grid = Runtime2.Current.Config.Grid;
        List<Presentation.RouteResult>? routes = curve.BuildRoutes(grid);
        if (routes == null || !routes.Any()) return [];
        List<Geometry.Curve2>? curves = curve.Constraints?.SelectMany(static constraint => constraint.GetCurves()).ToList();
        foreach (var route in routes)
        {
            if (route == null) continue;
            // The direction comes from the first non-null local constraint direction, mapped
            // through the grid transform. It becomes null when there is none.
            if (grid.UseBounds && route.Info?.Anchor != null)
            {
                // The ForwardFilteredLog subscription is active only while the direction lookup
                // runs.
                AssemblyHooks.Logger.Subscribe(RoutePlanner.ForwardFilteredLog);
                Geometry.Vector3? direction = curve.LocalConstraints?.Select(static constraint => constraint.Direction).FirstOrDefault(static vector => vector != null);
                AssemblyHooks.Logger.Unsubscribe(RoutePlanner.ForwardFilteredLog);
                route.Direction = direction?.Transform(grid.Transform);
            }
            var evalContext = new Contracts.EvalContext { Document = context.Document };
            Core.Pair<List<Presentation.Intersection>, List<Presentation.Intersection>>? split = route.SplitByBearing(evalContext, Presentation.Bearing.Backward);
            if (split?.First == null) continue;
            List<Presentation.Intersection> kept = split.First.FilterIntersections(curves, barriers, volumes);
            kept.AlignToRegion(route);
            intersections.AddRange(kept);
        }
        return [.. intersections.ScoreCandidates(curve)];
    }

    /// <summary>
    /// Entries without a segment start are dropped. An entry is kept if its start matches any
    /// constraint curve, otherwise only if it is not blocked. Input order is kept.
    /// </summary>
    public static List<Presentation.Intersection> FilterIntersections(this List<Presentation.Intersection> intersections, List<Geometry.Curve2>? curves, List<Geometry.Barrier>? barriers, List<Geometry.BoundingVolume>? volumes)
    {
        var kept = new List<Presentation.Intersection>();
        if (intersections == null) return kept;
        foreach (Presentation.Intersection intersection in intersections)
        {
            var start = intersection?.Segment?.Start;
            if (start == null) continue;
            if (curves != null && curves.Any(item => Presentation.IntersectionHelper.Matches(start, item))) kept.Add(intersection);
            else if (!intersection.IsBlocked(barriers, volumes)) kept.Add(intersection);
        }
        return kept;
    }

    /// <summary>
    /// Changes segment endpoints in place toward the region center and returns nothing. A missing
    /// region or a zero signed span leaves everything unchanged.
    /// </summary>
    public static void AlignToRegion(this List<Presentation.Intersection> intersections, Presentation.RouteResult route)
    {
        if (intersections == null || route?.Region == null) return;
        var region = new { Center = route.Region.GetCenter(), Span = route.Region.GetSignedSpan() };
        if (region.Span == 0) return;
        intersections.ForEach(intersection =>
        {
            // A positive span means Forward and a negative span means Backward. The value is the
            // same for every intersection.
            Presentation.Bearing bearing = region.Span > 0 ? Presentation.Bearing.Forward : Presentation.Bearing.Backward;
            // Segment start and end are dereferenced without checks, so each entry needs both.
            // FilterIntersections guarantees only the start.
            CurveGeometry.GeometryExtensions.AlignTo(intersection.Segment.Start!, [region.Center], bearing, 1e-6);
            Presentation.IntersectionHelper.AlignTo(intersection.Segment.End!, region.Center, bearing);
        });
    }

    /// <summary>
    /// In bounds mode with barriers, routes start from barrier-derived points. In bounds mode
    /// without barriers, one route starts at the bounds center. Otherwise one route starts at the
    /// start point, or there is none. A null curve or grid yields an empty list.
    /// </summary>
    public static List<Presentation.RouteResult> BuildRoutes(this Presentation.Curve2 curve, Presentation.GridSettings grid)
    {
        var state = new { Source = curve, Routes = new List<Presentation.RouteResult>() };
        if (state.Source == null || grid == null) return state.Routes;
        if (grid.UseBounds)
        {
            List<Geometry.Point2>? candidates = state.Source.GenerateCandidates(grid);
            List<Geometry.Barrier>? barriers = state.Source.Info?.Barriers;
            if (barriers != null && barriers.Any())
            {
                foreach (Geometry.Barrier? barrier in barriers)
                {
                    if (barrier == null) continue;
                    Geometry.Vector3? axis = grid.AxisY;
                    Geometry.Point2? center = barrier.GetBounds().GetCenter();
                    var points = new List<Geometry.Point2> { center };
                    // The center comes from GetBounds(), while membership is tested against
                    // barrier.Bounds.
                    List<Geometry.Point2> near = candidates.Where(point => point != null && point.IsInside(barrier.Bounds, 1e-6)).ToList();
                    // A barrier with no grid candidates inside it adds no route, not even one from
                    // its center.
                    if (!near.Any()) continue;
                    foreach (Geometry.Point2 point in near)
                    {
                        if (point == null) continue;
                        // Each inner candidate is shifted along AxisY by its projected distance to
                        // the barrier center. The shifted points join the center in the seed list.
                        double distance = CurveGeometry.GeometryExtensions.ProjectDistance(point, center!, axis!);
                        points.Add(point + (axis * distance));
                    }
                    // Seeds within 1e-6 of each other are merged before routes are made. For
                    // example, a center plus two coinciding shifted points gives at most two
                    // routes.
                    CurveGeometry.LineFitter.Deduplicate(points, 1e-6).ForEach(point => state.Routes.Add(state.Source.FindRoute(point, null)));
                }
            }
            else
            {
                Geometry.Point2? center = state.Source.Info?.Bounds?.GetCenter();
                if (center != null) state.Routes.Add(state.Source.FindRoute(center, null));
            }
        }
        else
        {
            if (state.Source.StartPoint != null) state.Routes.Add(state.Source.FindRoute(state.Source.StartPoint, null));
        }
        return state.Routes;
    }

    /// <summary>
    /// An intersection whose segment has no barrier is never blocked. Otherwise it is blocked when
    /// any barrier point lies inside a volume or near another barrier, within 1e-6. A null list
    /// skips its test.
    /// </summary>
    public static bool IsBlocked(this Presentation.Intersection intersection, List<Geometry.Barrier>? barriers, List<Geometry.BoundingVolume>? volumes)
    {
        Geometry.Barrier? segmentBarrier = intersection?.Segment?.Barrier;
        if (segmentBarrier == null) return false;
        foreach (Geometry.Point2 point in segmentBarrier.GetPoints())
        {
            if (point == null) continue;
            if (volumes != null && volumes.Any(volume => point.IsInside(volume, 1e-6))) return true;
            if (barriers != null && barriers.Any(barrier => barrier.IsNear(point, 1e-06))) return true;
        }
        return false;
    }
}
