/*
 * Turns a closed polyline or a point list into a cluster point whose features are the X, Y and Z
 * of each offset vertex. The polyline entry returns null for null, too-short or open input, then
 * drops the closing point and continues through the point-list entry.
 */
using System.Collections.Generic;
using System.Linq;
using Clustering;
using Geometry.Model;

namespace Geometry.Offsetting
{
    public static class OffsetExtensions
    {
        public static ClusterPoint OffsetPolygon(this Polyline polyline, double distance, bool keepDistance, bool project)
        {
            if (polyline == null) return null;
            if (polyline.Points == null) return null;
            // Four points is the smallest closed loop: a triangle plus its repeated first point.
            if (polyline.Points.Count < 4) return null;
            if (!polyline.IsClosed2(1e-06)) return null;

            var points = new List<Point2>();
            // Skips the last point, which duplicates the first, so that vertex is not offset
            // twice.
            for (var i = 0; i < polyline.Points.Count - 1; i++) points.Add(polyline.Points[i]);
            return points.OffsetPoints(distance, keepDistance, project);
        }
        public static ClusterPoint OffsetPoints(this List<Point2> points, double distance, bool keepDistance, bool project)
        {
            points = OffsetOps.OffsetVertices(points, distance, keepDistance, project);
            return new ClusterPoint
            {
                Features = points.Select(mc => new FeatureValues
                {
                    Values = new List<double> { mc.X, mc.Y, mc.Z }
                }).ToList()
            };
        }
    }
}
