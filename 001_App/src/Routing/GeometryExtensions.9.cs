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

        public static Cell2 BuildSegment(this Cell cell, Vector3D start, Vector3 normal, double penalty, double angle, double margin, Vector3D anchor, FlagOptions options, Vector3 direction)
        {
            Table table = SharedState.Instance.Root.Table;
            RangeSettings leftRange = GetRange(cell.Block, SharedKindP.Kind4);
            RangeSettings upperRange = GetRange(cell.Block, SharedKindP.Kind5);
            RangeSettings lowerRange = GetRange(cell.Block, SharedKindP.Kind6);
            double width = double.NaN;
            double height = double.NaN;
            SharedKindO alignment = SharedKindO.Kind6;
            // The left range is used whenever the upper and lower pair is incomplete. Centre and
            // right alignment need both upper and lower.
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
                // When the normal is within 90 degrees of Header, the lower size and alignment are
                // used instead.
                if (GeometryExtensions3.VectorAngle(normal, table.Header) < Math.PI / 2)
                {
                    width = lowerRange.MinValue;    // lower width
                    height = lowerRange.MaxValue;    // lower height
                    alignment = SharedKindO.Kind8;     // right-ish
                }
            }
            // A cell with no usable range gets no segment.
            if (double.IsNaN(width) || double.IsNaN(height))
            {
                return null;
            }
            // The tag centre sits half a tag height along the column direction from the start.
            Vector3D centre = start + (direction * height / 2d);
            Cell2 segment = cell.CreateSection(options, centre, penalty, angle, null, alignment);
            if (segment == null)
            {
                return null;
            }
            // Shifts the tag half its width along the normal so that its edge, not its centre,
            // sits on the search line.
            PathExtensions.ShiftRoute(segment, options.Render.AllowableAngleDeviation, normal * width / 2d, null, true);
            Vector3D end;
            double deviation = options.Render.AllowableAngleDeviation;
            // A deviation of 0 gives no explicit end point. A deviation of 90 ends at the
            // intersection found from the anchor, and any other value ends the margin back along
            // the normal.
            if (deviation == 0d)
            {
                end = null;
            }
            else if (deviation == 90d)
            {
                Vector3 crossDirection = GeometryExtensions3.Cross(normal, table.Border);
                end = FindIntersection(centre, anchor, normal, crossDirection);
            }
            else
            {
                end = centre - (normal * margin);
            }
            PathExtensions.SetRouteEndpoints(segment, end, anchor, null);
            segment.Profile = alignment;
            return segment;
        }
    }
}
