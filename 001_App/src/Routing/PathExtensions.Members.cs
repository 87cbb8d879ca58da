using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using App.Geometry;
using Configuration2;
using Diagram.Model;
using Geometry;
using Element = Autodesk.Revit.DB.Element;
using LocationCurve = Autodesk.Revit.DB.LocationCurve;

namespace Routing
{
    public static partial class PathExtensions
    {
        /// <summary>
        /// Joins, in place, the groups that share an element into the first of them, until no two
        /// groups share one (the adjacency candidates of MergeAdjacentGroups overlap).
        /// App.RebarGeometry GroupElementsRecursive runs it when it groups pipe and cable tray runs
        /// by direction.
        /// </summary>
        public static void MergeSharedGroups<T>(List<List<T>> groups)
        {
            for (int i = 0; i < groups.Count; i++)
            {
                for (int j = groups.Count - 1; j > i; j--)
                {
                    if (!groups[j].Intersect(groups[i]).Any()) continue;
                    groups[i].AddRange(groups[j].Except(groups[i]).ToList());
                    groups.RemoveAt(j);
                    // The grown group may now share an element with a group already passed.
                    j = groups.Count;
                }
            }
        }

        /// <summary>
        /// An element with its run length (the length of its location curve: the weight
        /// the caller's "one third of the longest run" cut-off is taken of). No curve weighs 0.
        /// </summary>
        internal static Pair2<Element, double> ToWeightedElement(Element element)
        {
            double length = (element.Location as LocationCurve)?.Curve?.Length ?? 0d;
            return new Pair2<Element, double>(element, length);
        }

        /// <summary>The cells in the order their anchors lie along the column direction.</summary>
        public static List<Cell> SortByAngle(List<Cell> cells, Vector3 direction)
        {
            return cells.OrderBy(cell => GeometryExtensions.DotWithDirection(Vector3D.Zero, cell.Anchor, direction)).ToList();
        }

        /// <summary>
        /// The cells in the order their anchors lie along the column direction; anchors level within
        /// the tolerance come nearest the side first.
        /// </summary>
        public static List<Cell> SortByProjection(List<Cell> cells, Vector3 side, Vector3 direction, double tolerance)
        {
            return cells.OrderBy(cell => System.Math.Round(GeometryExtensions.DotWithDirection(Vector3D.Zero, cell.Anchor, direction) / tolerance))
                .ThenByDescending(cell => GeometryExtensions.DotWithDirection(Vector3D.Zero, cell.Anchor, side)).ToList();
        }

        /// <summary>
        /// The tags of a column, in order, each kept at least the buffer after the one before
        /// along the table's Footer: a tag whose outline starts sooner is moved on (its head,
        /// outline and box, as ShiftRoute moves them).
        /// </summary>
        public static void LayoutSequence(List<Cell2> nodes, Table table, double buffer, FlagOptions options)
        {
            for (int i = 1; i < nodes.Count; i++)
            {
                Polyline previous = nodes[i - 1].Style.Root;
                Polyline current = nodes[i].Style.Root;
                if (previous == null || current == null) continue;
                double end = previous.Corners.Max(corner => GeometryExtensions.DotWithDirection(Vector3D.Zero, corner, table.Footer));
                double start = current.Corners.Min(corner => GeometryExtensions.DotWithDirection(Vector3D.Zero, corner, table.Footer));
                double gap = end + buffer - start;
                if (gap > 1e-06) ShiftRoute(nodes[i], options.Render.AllowableAngleDeviation, GeometryExtensions2.Normalize(table.Footer) * gap, null, true);
            }
        }

        /// <summary>Adds each item to the bag (the merge steps of GeometryExtensions.Wires add to a state's bags).</summary>
        public static void AddRange<T>(ConcurrentBag<T> bag, IEnumerable<T> items)
        {
            foreach (T item in items) bag.Add(item);
        }

        /// <summary>
        /// The node's tag moved by offset: its head, outline, the outline's periods and box. The
        /// callers build a section at a point and move it so that its edge, not its centre, sits
        /// on the search line; the angle, direction and flag they pass change nothing a call shows.
        /// </summary>
        public static void ShiftRoute(ElementNode node, double angle, Vector3 offset, Vector3 direction, bool moveOutline)
        {
            if (node == null || offset == null) return;
            Frame2 style = node.Style;
            if (style.Start != null) style.Start = style.Start + offset;
            if (style.Root == null) return;
            style.Root = new Polyline { Corners = style.Root.Corners.Select(corner => corner + offset).ToList() };
            style.Links = GeometryExtensions3.ToPeriods(style.Root);
            style.Cursor = GeometryExtensions3.BoundsOfShapeGroupWrapper(style.Root);
        }

        /// <summary>
        /// The node's leader from the end point it tags (LeaderEnd) to the tag: the first segment
        /// (Edge) runs from the end to the bend, when one is given or already set (Intersection), or
        /// straight to the tag; the second (Connector) from the bend to the tag. The point on the tag
        /// is the one given, else EndPoint when set, else where the line from the last leader point
        /// to the head meets the outline, else the head. Each segment gets its box (Label, Marker),
        /// Focus holds them all. Without an end point, or with a first segment of no length, the
        /// node is left without a base segment.
        /// </summary>
        public static void SetRouteEndpoints(ElementNode node, Vector3D bend, Vector3D end, Vector3D attach)
        {
            Frame2 style = node.Style;
            if (bend != null) style.Extent = bend;
            style.End = end;
            style.Edge = null;
            style.Connector = null;
            style.Label = null;
            style.Marker = null;
            style.Focus = null;
            if (end == null) return;
            bend = style.Extent;
            Vector3D from = bend ?? end;
            Vector3D onTag = attach ?? style.EndPoint;
            if (onTag == null && style.Root != null && style.Start != null)
                onTag = GeometryExtensions3.IntersectPolyline(style.Root, new LineSegment { First = from, Second = style.Start }, false, 1e-06)
                    .OrderBy(point => GeometryExtensions3.Distance(point, from)).FirstOrDefault();
            onTag = onTag ?? style.Start;
            if (onTag == null) return;
            var first = new LineSegment { First = end, Second = bend ?? onTag };
            if (GeometryExtensions3.Distance(first.First, first.Second) < 1e-06) return;
            style.Edge = first;
            style.Label = GeometryExtensions3.BoundsOfPointPair(first);
            var points = new List<Vector3D> { end, first.Second };
            if (bend != null && GeometryExtensions3.Distance(bend, onTag) >= 1e-06)
            {
                style.Connector = new LineSegment { First = bend, Second = onTag };
                style.Marker = GeometryExtensions3.BoundsOfPointPair(style.Connector);
                points.Add(onTag);
            }
            style.Focus = GeometryExtensions3.BoundsOfBoxes(points);
        }

        /// <summary>
        /// Side i of a closed outline moved outward (away from the outline's centre, square to the
        /// side) by offsets[i]; as many sides as both lists hold.
        /// </summary>
        public static List<LineSegment> OffsetPoints(List<LineSegment> sides, List<double> offsets)
        {
            var moved = new List<LineSegment>();
            if (sides == null || !sides.Any()) return moved;
            double x = sides.Average(side => side.First.X), y = sides.Average(side => side.First.Y), z = sides.Average(side => side.First.Z);
            var centre = new Vector3D { X = x, Y = y, Z = z };
            for (int i = 0; i < sides.Count && i < offsets.Count; i++)
            {
                LineSegment side = sides[i];
                Vector3 along = side.Second - side.First;
                Vector3 away = GeometryExtensions3.PointAtParameter(side, 0.5) - centre;
                // The part of the way out of the centre square to the side.
                Vector3 normal = away - along * (away.Dot(along) / along.Dot(along));
                Vector3 shift = GeometryExtensions2.Normalize(normal) * offsets[i];
                moved.Add(new LineSegment { First = side.First + shift, Second = side.Second + shift });
            }
            return moved;
        }

        /// <summary>
        /// OffsetRing with the plane given by its normal (through the ring's first corner). Generic
        /// so that a call passing a null plane still picks the Pose overload.
        /// </summary>
        public static Polyline OffsetRing<TNormal>(Polyline ring, List<double> distances, TNormal normal, double tolerance) where TNormal : Vector3
            => OffsetRing(ring, distances, normal == null || !ring.Corners.Any() ? null : GeometryFactory.CreatePlaneRay(ring.Corners[0], normal), tolerance);
    
        /// <summary>
        /// BuildRoutesAlongSegment: the route built at the hit is moved off the target segment as
        /// BuildRoutes moves a cell's section (same steps): by 0.75 of the larger of the
        /// setting's minimum and the spacing, along the axis when it runs with the segment, else
        /// along the direction's part on the table header; plus half the setting's minimum (along
        /// the header) or maximum along the direction.
        /// </summary>
        public static void ApplyOffsetDelta(Layer route, LineSegment segment, Vector3 axis, Vector3 direction, Vector3D hit, LineSegment ray,
            double angle, OptionsBase options, Vector3D origin, SharedKindL kind)
        {
            RangeSettings setting = route.Owner is Diagram.Model.Curve2 curve ? GeometryExtensions.Lookup(curve, kind) : null;
            if (setting == null) return;
            Table table = SharedState.Instance.Root.Root;
            double offset = Math.Max(setting.MinValue, GeometryExtensions.ResolveSpacing(options.Render, setting)) * 0.75;
            Vector3 along = GeometryExtensions.GetLineDirection(segment);
            double toAxis = GeometryExtensions3.AcuteVectorAngle(along, axis);
            if (GeometryExtensions3.CompareDirection(along, axis, 1e-06) == 1) toAxis = 0d;
            Vector3 shift = toAxis < 1e-06 ? axis * offset
                : GeometryExtensions2.Normalize(GeometryExtensions2.ProjectVectorOntoVector(direction, table.Header)) * offset;
            shift += GeometryExtensions3.AcuteVectorAngle(direction, table.Header) < 1e-06 ? direction * setting.MinValue / 2d : direction * setting.MaxValue / 2d;
            ShiftRoute(route, angle, shift, null, true);
        }
    }
}
