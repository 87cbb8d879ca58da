/*
 * Plans parallel cut segments for a group of curves and collects plain routes per curve. PlanCuts
 * is the entry point: it orders the curves along each of two side directions and asks the first
 * curve for routes. It then hands each route to GenerateSegments, which uses GetStartDirections,
 * GetCandidateDirections and FindEdgeDirection to place one candidate layer per curve. Table and
 * obstacle data come from SharedState.Instance, so that shared state must be populated before
 * these methods run.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Diagram.Model;
using Geometry;
using App.Geometry;
using Configuration2;
using Curve2 = Diagram.Model.Curve2;
using ShapeGroup = Diagram.Model.ShapeGroup;

namespace Routing
{
    public static partial class GeometryExtensions
    {

        /// <summary>
        /// Returns the curves sorted by where their midpoints fall along the axis, measured from
        /// origin. Array.Sort reorders the curve copy in step with the key array. The input list is
        /// left untouched, and curves with equal keys have no guaranteed relative order.
        /// </summary>
        public static List<Curve2> OrderByProjection(
            this List<Curve2> curves,
            Vector3 axis,
            Vector3D origin)
        {
            var projections = new List<double>();
            foreach (Curve2 curve in curves)
            {
                // The curve midpoint at parameter 0.5 stands for the whole curve; the sort key is
                // the dot product of its offset from origin, projected onto the axis, with that
                // axis.
                Vector3D midpoint = curve.Curvature.PointAt(0.5);
                Vector3 offset = midpoint - origin;
                Vector3 projected = offset.ProjectVectorOntoVector(axis);
                projections.Add(projected.Dot(axis));
            }

            var keys = projections.ToArray();
            var sorted = curves.ToArray();
            Array.Sort(keys, sorted);

            return sorted.ToList();
        }

        /// <summary>
        /// Yields one stacking direction when the layer edge is not aligned with table.Header,
        /// otherwise both senses of table.Footer, so GenerateSegments tries each.
        /// </summary>
        public static List<Vector3> GetStartDirections(
            this Layer layer,
            Table table)
        {
            List<Vector3> directions = new List<Vector3>();
            Vector3 axis = layer.Style.Edge.GetLineDirection();
            // Only an angle above 1e-06 counts as misaligned. Near-aligned edges take the
            // two-direction branch, because their projection onto Footer could be degenerate.
            if (axis.AcuteVectorAngle(table.Header) > 1e-06)
            {
                directions.Add(axis.ProjectVectorOntoVector(table.Footer).Normalize());
            }
            else
            {
                directions.Add(table.Footer);
                directions.Add(-table.Footer);
            }

            return directions;
        }

        /// <summary>
        /// An empty result makes GenerateSegments skip this start direction entirely.
        /// </summary>
        public static List<Vector3> GetCandidateDirections(
            this Layer layer,
            Table table,
            Vector3 start,
            Vector3 axis)
        {
            Vector3 guide = layer.Style.Connector?.GetLineDirection();
            List<Vector3> directions = new List<Vector3>();
            // A connector guide parallel to the start direction cannot open a side offset, so the
            // start is rejected.
            if (guide != null && guide.IsParallel(start, 1e-06))
                return new List<Vector3>();
            if (guide != null) directions.Add(guide);
            else
            {
                // With no connector, the side comes from the edge axis projected onto
                // table.Header. If the axis is parallel to Footer, both senses of Header are tried
                // instead.
                if (axis.IsParallel(table.Footer, 1e-06) == false)
                {
                    guide = axis.ProjectVectorOntoVector(table.Header).Normalize();
                    directions.Add(guide);
                }
                else
                {
                    directions.Add(table.Header);
                    directions.Add(-table.Header);
                }
            }

            return directions;
        }

        /// <summary>
        /// Builds one ElementNode per start/side pair, filled with a candidate layer for each curve
        /// in order. A node is kept only if at least one curve produced a candidate.
        /// </summary>
        public static List<ElementNode> GenerateSegments(
            this Layer layer,
            List<Curve2> curves,
            Vector3 direction,
            LineOptions options,
            SharedKindL kind)
        {
            Table table = SharedState.Instance.Root.Root;
            List<ShapeGroup> obstacles = SharedState.Instance.Nodes;
            Vector3 axis = layer.Style.Edge.GetLineDirection();
            // The ray length grows with the curve count; it is multiplied by 100 again at the ray,
            // so it reaches well past every stacked slot.
            double reach = options.Render.Depth * (curves.Count() + 2);
            RangeSettings range = layer.Owner.Secondary.FindByKind(kind.ToCategory());
            var profiles = curves.Select(item => item.Block.FindByKind(kind.ToCategory())).ToArray();

            // A NaN render width means no gap was configured; the gap then becomes a quarter of
            // the largest profile MaxValue, e.g. profiles 4 and 6 give 1.5.
            double gap = options.Render.Width;
            if (double.IsNaN(gap))
            {
                double largest = profiles.Max(profile => profile.MaxValue);
                gap = largest / 4;
            }

            List<ElementNode> result = new List<ElementNode>();
            foreach (Vector3 start in layer.GetStartDirections(table))
            {
                foreach (Vector3 side in layer.GetCandidateDirections(table, start, axis))
                {
                    Vector3 edge = side.FindEdgeDirection(direction, start, table, options, range);

                    // The cursor starts half a range width back along side and half a range depth
                    // back along start. Each slot is then laid out forward from there.
                    Vector3D cursor = layer.Style.Start - (side * (range.MinValue / 2));
                    cursor -= start * range.MaxValue / 2;

                    Vector3D anchor = layer.Style.Midpoint;
                    // The edge midpoint is the fallback anchor when the style has no explicit
                    // midpoint.
                    if (anchor == null) anchor = layer.Style.Edge.PointAt(0.5);

                    ElementNode node = new ElementNode();
                    for (int index = 0; index < curves.Count; index++)
                    {
                        RangeSettings profile = profiles[index];
                        Curve2 curve = curves[index];

                        // Slots are packed along start with the gap only between them. For
                        // MaxValues 4 and 6 with gap 1, the cursor moves +4, then +7, and each
                        // position sits at the slot centre (cursor −2, then cursor −3).
                        if (index == 0) cursor += start * profile.MaxValue;
                        else cursor += start * (profile.MaxValue + gap);
                        Vector3D position = cursor - (start * profile.MaxValue / 2);
                        position += side * profile.MinValue / 2;
                        Layer candidate = curve.BuildCandidate(
                            layer.Opacity, position, layer.Thickness, options,
                            SharedKindL.Kind2);
                        // Each break stops this node's loop, so later curves get no candidate once
                        // an earlier one fails. Candidates already added are kept.
                        if (candidate == null || candidate.IsFullyCovered() == false)
                        {
                            break;
                        }

                        // Without an intersection this curve is skipped, but the following curves
                        // are still tried.
                        Vector3D hit = anchor.FindIntersection(position, edge, table.Header);
                        if (hit == null)
                        {
                            continue;
                        }
                        // A hit on the candidate's cursor vertices that also lies inside its root
                        // ring ends the sequence.
                        if (candidate.Style.Cursor.ContainsVertex(hit, true, 1e-06)
                            && candidate.Style.Root.IsInsideRingDefault(new List<Vector3D> { hit }, true, 1e-06))
                        {
                            break;
                        }

                        LineSegment ray = new LineSegment
                        {
                            First = hit,
                            Second = hit - axis * reach * 100
                        };
                        // Only the first crossing of the ray with the curve is used; it becomes
                        // the far endpoint of the route.
                        var crossing = ray.IntersectPaths(curve.Curvature, 1e-06).FirstOrDefault();
                        if (crossing == null
                            || crossing.IsFullyCovered() == false
                            || crossing.IsReachable(curve, 1e-06))
                        {
                            break;
                        }

                        PathExtensions.SetRouteEndpoints(candidate, hit, crossing, null);

                        // Only candidates that avoid all shared obstacles and have no matching
                        // face are kept. Each one records the whole curve group as its members.
                        if (candidate.Crosses(obstacles, false) == false
                            && candidate.HasMatchingFace() == false)
                        {
                            candidate.Members = curves.Cast<ISharedSettings>().ToList();
                            node.Children.Add(candidate);
                        }
                    }

                    if (node.Children.Any()) result.Add(node);
                }
            }

            return result;
        }

        /// <summary>
        /// Derives the edge direction for a side. It starts from the reversed side projected onto
        /// the line direction, turned so it leans away from side, and enforces a minimum opening
        /// angle from start.
        /// </summary>
        public static Vector3 FindEdgeDirection(
            this Vector3 side,
            Vector3 direction,
            Vector3 start,
            Table table,
            LineOptions options,
            RangeSettings range)
        {
            // If the projection is non-zero and already parallel to start, it is used unchanged.
            Vector3 projected = (-side).ProjectVectorOntoVector(direction).Normalize();
            if (projected.Magnitude() != 0
                && projected.IsParallel(start, 1e-06))
                return projected;

            Vector3 edge = start.Slerp(projected);
            // Angles under π/2 mean the blend leans toward side, so the opposite projection is
            // blended instead.
            if (edge.VectorAngle(side) < Math.PI / 2)
            {
                edge = start.Slerp(-projected);
            }

            // A non-zero Floor repeats the slerp toward start 180/Floor times, pulling the edge
            // closer to start each pass.
            double step = options.Render.Floor;
            if (step != 0)
            {
                for (int index = 0; index < 180 / step; index++)
                    edge = start.Slerp(edge);
            }

            Vector3 pivot = table.Border;
            // Angles beyond π are re-measured the other way round, and the rotation pivot is
            // flipped to match.
            double angle = start.PlaneRelativeAngle(edge, table.Left);
            if (angle > Math.PI)
            {
                angle = edge.PlaneRelativeAngle(start, table.Left);
                pivot = -pivot;
            }

            double gap = options.Render.Width;
            if (double.IsNaN(gap)) gap = range.MaxValue / 4;
            // With the default gap of MaxValue/4 the minimum is atan(0.25), about 0.245 rad;
            // smaller angles are raised to it by rotating start.
            var minimum = Math.Atan(gap / range.MaxValue);
            if (angle < minimum)
            {
                edge = start.RotateAroundAxis(minimum, pivot);
            }

            return edge;
        }
    

        /// <summary>
        /// Returns null when no side yields routes, no candidates exist, or every candidate covers
        /// only one curve. Otherwise it returns the matching candidates plus the curves they leave
        /// out. curves must be non-empty, since First throws otherwise.
        /// </summary>
        public static App.Contracts3.PairHolder<List<ElementNode>, List<Curve2>> PlanCuts(
            this List<Curve2> curves,
            LineOptions options)
        {
            bool found = false;
            Table table = SharedState.Instance.Root.Root;
            Vector3 direction = curves.First().Curvature.GetLineDirection().Normalize();
            // The two sides are perpendicular to the line direction and table.Border, in opposite
            // senses.
            var sides = new[] { direction.Cross(table.Border), direction.Cross(-table.Border) };

            List<ElementNode> candidates = new List<ElementNode>();
            Vector3D centroid = curves.Select(item => item.Curvature.PointAt(0.5)).PointCentroid();
            foreach (Vector3 side in sides)
            {
                List<Curve2> ordered = curves.OrderByProjection(side, centroid);
                Curve2 first = ordered.First();

                List<Layer> routes = first.FindRoutes(options, SharedKindL.Kind2, side);
                if (routes != null) found = true;
                else continue;

                foreach (Layer route in routes)
                {
                    List<ElementNode> segments = route.GenerateSegments(ordered, direction, options, SharedKindL.Kind2);
                    if (segments.Any())
                    {
                        candidates.AddRange(segments);
                    }
                }
            }

            if (found == false
                || candidates.Any() == false
                || candidates.All(node => node.Children.Count == 1))
            {
                return null;
            }

            List<ElementNode> selected = new List<ElementNode>();
            // Candidates are grouped by child count, largest first, so the fullest cuts are
            // preferred.
            var groups = candidates.GroupBy(node => node.Children.Count)
                .OrderByDescending(group => group.Key)
                .Select(group => group.ToList())
                .ToList();
            // Groups whose first node has all children enabled come first; if there are none, all
            // groups are used.
            var preferred = groups.Where(group => group[0].Children.All(child => child.Enabled));
            if (preferred.Any() == false) preferred = groups;
            // The owners of the chosen node's children form the signature that other candidates
            // must match.
            ISharedSettings[] signature = preferred.First().First().Children.Select(child => child.Owner).ToArray();
            foreach (ElementNode candidate in candidates)
            {
                ISharedSettings[] owners = candidate.Children.Select(child => child.Owner).ToArray();
                // A match needs the same owner count and no signature owner missing from the
                // candidate under KeyComparer.
                if (signature.Length == owners.Length
                    && signature.Except(owners, new KeyComparer()).Count() == 0)
                {
                    selected.Add(candidate);
                }
            }

            // Curves found in the signature are removed, using the default equality of Contains.
            // The rest are returned for later planning.
            List<Curve2> remaining = curves.Where(item => signature.Contains(item) == false).ToList();

            return new App.Contracts3.PairHolder<List<ElementNode>, List<Curve2>>
            {
                First = selected,
                Second = remaining
            };
        }

        /// <summary>
        /// Gathers, for each curve in each path set, the routes found with that set's Target
        /// options. Curves with null or empty routes add nothing.
        /// </summary>
        public static List<List<Layer>> CollectPaths(
            this List<PathSet> pathSets)
        {
            var paths = new List<List<Layer>>();

            foreach (PathSet pathSet in pathSets)
            {
                LineOptions options = pathSet.Target;
                foreach (Curve2 curve in pathSet.Curves)
                {
                    List<Layer> routes = curve.FindRoutes(options, SharedKindL.Kind3, null);
                    if (routes != null && routes.Any())
                    {
                        paths.Add(routes);
                    }
                }
            }

            return paths;
        }
    }
}
