/*
 * Moves each vertex of a closed loop along its corner bisector to offset the polygon, and can then
 * project the result onto a fitted line. The vertex routine takes the loop's orientation from
 * summed cross products about the mean point. It flips a corner's step when that corner turns
 * against this orientation, so concave and convex corners shift consistently. The polyline and
 * shape wrappers remove the closing point, offset the rest and close the loop again. The shape
 * wrapper accepts only straight segments and merges them into a polyline first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Chains;
using Contouring.Text;
using Diagnostics2;
using Geometry.Model;
using Shape = Topology.Shape;
using Coordinate = Topology.Coordinate;

namespace Geometry.Offsetting
{
    public static class OffsetOps
    {
        public static List<Point2> OffsetVertices(this List<Point2> points, double distance, bool keepDistance, bool project)
        {
            // A zero distance skips offsetting; without projection the caller's own list instance
            // is returned, not a copy.
            if (distance == 0d)
            {
                if (!project) return points;
                var axis = GeometryExtensions2.ToAxis(points, 1e-06);
                return points.Select(p => CurveExtensions2.ProjectPointOntoLine(p, axis)).ToList();
            }

            var center = GeometryExtensions3.Mean((IEnumerable<Point2>)points);
            var normal = new Vector();
            for (var i = 0; i < points.Count; i++) normal += GeometryExtensions3.Cross(points[i] - center, points[(i + 1) % points.Count] - center);
            normal = CurveExtensions2.Normalize(normal);
            distance *= -1d;

            // Writes into a separate list so every corner reads its neighbours' original
            // positions, not already-moved ones.
            var result = new List<Point2>(points);
            for (var k = 0; k < points.Count; k++)
            {
                // Indices wrap around, so the first and last vertices are treated as neighbours.
                var previous = k == 0 ? points.Count - 1 : k - 1;
                var next = k == points.Count - 1 ? 0 : k + 1;
                var toPrevious = CurveExtensions2.Normalize(points[previous] - points[k]);
                var toNext = CurveExtensions2.Normalize(points[next] - points[k]);
                var cornerNormal = CurveExtensions2.Normalize(GeometryExtensions3.Cross(toPrevious, toNext));
                var step = distance;
                // Lengthens the step along the bisector so the edges end up the given distance
                // away: for a 90-degree corner the half angle's sine is about 0.707, so a distance
                // of 1 becomes a step of about 1.414.
                if (keepDistance)
                {
                    var halfAngle = GeometryExtensions3.ArcAngle(toPrevious, toNext) / 2d;
                    step /= Math.Sin(halfAngle);
                }
                // A corner whose turn opposes the loop's overall normal is concave, so its step is
                // reversed to keep the offset on the same side.
                if (GeometryExtensions3.Dot(normal, cornerNormal) < 0d) step *= -1d;
                // The sum of the two unit edge directions points along the corner's bisector.
                var direction = toPrevious + toNext;
                direction = CurveExtensions2.Normalize(direction) * step;
                result[k] += direction;
            }

            if (project)
            {
                var axis = GeometryExtensions2.ToAxis(result, 1e-06);
                result = result.Select(p => CurveExtensions2.ProjectPointOntoLine(p, axis)).ToList();
            }
            return result;
        }

        /// <summary>
        /// Does no null or length checks, so it expects a closed polyline whose last point repeats
        /// the first.
        /// </summary>
        public static Polyline OffsetClosedPolygon(this Polyline polyline, double distance, bool keepDistance, bool project)
        {
            var points = new List<Point2>();
            for (var i = 0; i < polyline.Points.Count - 1; i++) points.Add(polyline.Points[i]);
            var offset = OffsetVertices(points, distance, keepDistance, project);
            // Appends the first offset point again so the returned polyline stays closed.
            offset.Add(offset[0]);
            return new Polyline { Points = offset };
        }

        public static Shape OffsetShape(this Shape shape, double distance, bool keepDistance, bool project)
        {
            var curves = NodeAccess.GetCurves(shape, true).ToList();
            // Any curve that is not a segment makes it log an error and return the shape
            // unchanged.
            if (curves.Any(c => !(c is Segment)))
            {
                Logger.LogError(StringTable.GetUnsupportedCurvesMessage());
                return shape;
            }

            // Only the first polyline produced by the merge is offset.
            var merged = GeometryExtensions2.MergeOverlaps(curves.Cast<Segment>().ToList(), 1e-06).First();
            var polyline = OffsetClosedPolygon(merged, distance, keepDistance, project);
            return PolynomialExtensions.WithTerms(shape, GeometryExtensions3.GetVertices(polyline).Cast<Coordinate>().ToList());
        }
    }
}
