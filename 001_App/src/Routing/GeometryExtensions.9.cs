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
        /// Returns up to two points, the nearest rule hit forward along Footer first, then the
        /// nearest hit backward. A missing side gives fewer than two points.
        /// </summary>
        public static List<Vector3D> FindNearestPoints(this Vector3D origin, Table table)
        {
            NeighborQuery query = new NeighborQuery();
            query.Origin = origin;
            query.Options = table.Footer;
            List<Vector3D> points = new List<Vector3D>();
            List<Polyline> rules = table.Rules;  // Edges
            query.Region = new LineSegment()
            {
                First = query.Origin,
                Second = query.Origin + (query.Options * 1000000)
            };
            List<Vector3D> forwardHits = rules.SelectMany<Polyline, Vector3D>(query.FindInRegion).ToList();
            Vector3D forward = forwardHits.OrderBy(query.MeasureFromOrigin).FirstOrDefault();
            if (forward != null)
            {
                points.Add(forward);
            }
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
            return points;
        }
    }
}
