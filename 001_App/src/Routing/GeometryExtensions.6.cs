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

        public static bool HasBlockedEdge(this Cell2 leg,
            List<Polyline> obstacles, List<BoundingBox> blockedBoxes)
        {
            foreach (var point in GeometryExtensions3.SamplePoints(leg.Style.Path))
            {
                if (blockedBoxes.Any(box => box.Contains(point))
                    || obstacles.Any(obstacle => obstacle.Contains(point)))
                    return true;
            }

            return false;
        }

        public static List<Cell2> FilterLegs(this
            List<Cell2> legs, List<Geometry.Curve2> markerCurves,
            List<Polyline> obstacles, List<BoundingBox> blockedBoxes)
        {
            var kept = new List<Cell2>();

            foreach (var leg in legs)
            {
                // Legs whose first or last corner is one of the segment's own marker curves are
                // kept without the obstacle test. Touching their own markers is expected, and
                // testing them would drop every leg that starts on its tag.
                if (markerCurves.Any(curve => curve == leg.Style.Path.Corners.First() || curve == leg.Style.Path.Corners.Last()))
                {
                    kept.Add(leg);
                    continue;
                }

                // A leg is dropped as soon as one sampled point falls inside any blocked box or
                // obstacle polyline. With both lists empty, every leg is kept.
                if (!leg.HasBlockedEdge(obstacles, blockedBoxes)) kept.Add(leg);
            }

            return kept;
        }

        public static void ApplyRouteDetails(
            this List<Cell2> legs, Cell candidate)
        {
            var reference = GeometryExtensions3.CenterOfBox(candidate.Label);
            var divisor = GetExtentLength(candidate.Label);
            // Energy is the distance from the leg's last corner to the label center, divided by
            // the label extent length. For example, a corner 3 units from the center of a label
            // with extent length 6 gets energy 0.5. A zero extent length gives infinity or NaN.
            legs.ForEach(leg => leg.Energy = (leg.Style.Path.Corners.Last() - reference).Length / divisor);
        }

        public static List<Vector3D> FindIntersectionPoints(
            this PathSegment segment, Table table)
        {
            var points = new List<Vector3D>();

            Viewport2 viewport = SharedState.Instance.Config;
            var coordinates = ComputeSampledCoordinates(segment, table, viewport);

            // A null coordinate set means there is nothing to sample, so the result is an empty
            // list, never null.
            if (coordinates == null) return points;

            foreach (var u in coordinates.First)
            {
                foreach (var v in coordinates.Second)
                {
                    var point = GeometryExtensions2.ProjectPointOntoPlane(Vector3D.Zero +
                                table.Header * u +
                                table.Footer * v, table.Left);

                    // A grid point is kept only if it is fully covered, not reachable, and inside
                    // a handle region. These checks run in order, cheapest rejection first.
                    if (!IsFullyCovered(point)) continue;

                    if (IsReachable(point, segment, 1e-06)) continue;

                    if (!LiesWithinAnyRegion(point, segment.Handles, 1e-06)) continue;

                    points.Add(point);
                }
            }

            return points;
        }


        public static Vector3D RefineEndpoint(this
            Cell candidate, Vector3D start, PathSegment segment)
        {
            var midpoints = candidate.Tags6.Select(edge => edge.Midpoint).ToList();
            var attempts = Enumerable.Repeat(start, midpoints.Count).ToList();
            // Each attempt moves halfway toward its own edge midpoint every round. After 10 rounds
            // it lies within 1/1024 of the original gap from that midpoint. Attempts are checked
            // before each move, so the unmoved start is tried first.
            for (int round = 0; round < 10; round++)
            {
                for (int index = 0; index < attempts.Count; index++)
                {
                    var attempt = attempts[index];
                    if (IsFullyCovered(attempt) && LiesWithinAnyRegion(attempt, segment.Markers, 1e-06))
                    {
                        return attempt;
                    }

                    attempts[index] = (midpoints[index] + attempt) / 2.0;
                }
            }

            // If no attempt becomes both covered and inside a marker region, the unrefined start
            // is returned unchanged.
            return start;
        }
    }
}
