/*
 * Offsets polygon vertices and stores each result point as a CoordinateGroup item holding X, Y and
 * Z in that order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using App.Groups;
using Geometry;
using GeometryUtil;

namespace Offsetting
{
    public static class PolygonOffsetGroups
    {
        public static CoordinateGroup OffsetToGroup(this Barrier polygon, double offset, bool joint, bool isMultiU)
        {
            // With fewer than four points, dropping the last point below leaves under three
            // vertices; null, short or invalid polygons yield null instead of an exception.
            if (polygon == null || polygon.Points == null || polygon.Points.Count < 4) { return null; }
            if (!GeometryExtensions.IsValidPolygon(polygon, 1e-06)) { return null; }
            var vertices = new List<Point2>();
            for (int i = 0; i < polygon.Points.Count - 1; i++) { vertices.Add(polygon.Points[i]); }
            return vertices.OffsetToGroup(offset, joint, isMultiU);
        }

        /// <summary>
        /// This overload does no validation of its own.
        /// </summary>
        public static CoordinateGroup OffsetToGroup(this List<Point2> polygon, double offset, bool joint, bool isMultiU)
        {
            var outcome = polygon.Offset(offset, joint, isMultiU);
            return new CoordinateGroup() { Items = outcome.Select(p => new CoordinateItem() { Values = new List<double> { p.X, p.Y, p.Z } }).ToList() };
        }
        
    }
}
