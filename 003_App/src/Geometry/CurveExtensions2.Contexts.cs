/*
 * Maps geometry onto a reference Line2 in two ways. ApplyContext projects points with
 * ProjectPointOntoLine, while Intersect slides each point along a vector L until Direction·X
 * equals Direction·Origin. Point-level overloads do the arithmetic. Container overloads rebuild a
 * new object and send each child back through DynamicApplyContext, DynamicIntersect or
 * ApplyTransform. The Dynamic* helpers cast to dynamic, so the overload is picked by each child's
 * runtime type rather than its declared base type.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Geometry
{
    public static partial class CurveExtensions2
    {
        /// <summary>
        /// Each child goes through runtime dispatch, so nested containers recurse until a
        /// point-level overload is reached; an empty curve list gives an empty path.
        /// </summary>
        public static Geometry.Model.Path2 ApplyContext(this Geometry.Model.Path2 source, Geometry.Model.Line2 v) => new Geometry.Model.Path2 { Curves = source.Curves.Select(o => o.DynamicApplyContext(v)).ToList() };
        /// <summary>
        /// Points are projected one by one, so count and order match the source.
        /// </summary>
        public static Geometry.Model.Polyline ApplyContext(this Geometry.Model.Polyline source, Geometry.Model.Line2 v) => new Geometry.Model.Polyline { Points = source.Points.Select(o => o.ProjectPointOntoLine(v)).ToList() };
        /// <summary>
        /// The base curve is dispatched by runtime type, the normal is projected as a vector rather
        /// than a point, and Distance carries over unchanged.
        /// </summary>
        public static Geometry.Model.OffsetCurve ApplyContext(this Geometry.Model.OffsetCurve source, Geometry.Model.Line2 v) => new Geometry.Model.OffsetCurve
        {
            Curve = source.Curve.DynamicApplyContext(v),
            Normal = source.Normal.ProjectVectorOntoLine(v),
            Distance = source.Distance
        };
        public static Geometry.Model.Composite ApplyContext(this Geometry.Model.Composite source, Geometry.Model.Line2 v) => new Geometry.Model.Composite { Curves = source.Curves.Select(o => o.DynamicApplyContext(v)).ToList() };
        /// <summary>
        /// Only control points and edges move; degrees, knots and weights are passed through, so
        /// the surface keeps its parameterisation.
        /// </summary>
        public static Geometry.Model.Surface2 ApplyContext(this Geometry.Model.Surface2 source, Geometry.Model.Line2 v) => new Geometry.Model.Surface2(source.ControlPoints.Select(o => o.ProjectPointOntoLine(v)), source.DegreeU, source.DegreeV, source.KnotsU, source.KnotsV, source.Weights,
            source.OuterEdges.Select(o => o.ApplyContext(v)).ToList(), source.InnerEdges.Select(o => o.ApplyContext(v)).ToList());
        /// <summary>
        /// The outline and every member curve are dispatched separately, each by its own runtime
        /// type.
        /// </summary>
        public static Geometry.Model.Group ApplyContext(this Geometry.Model.Group source, Geometry.Model.Line2 v) => new Geometry.Model.Group(source.Outline.DynamicApplyContext(v), source.Curves.Select(o => o.DynamicApplyContext(v)).ToList());
        public static Geometry.Model.Blend ApplyContext(this Geometry.Model.Blend source, Geometry.Model.Line2 v) => new Geometry.Model.Blend { Surfaces = source.Surfaces.Select(o => o.DynamicApplyContext(v)).ToList() };
        /// <summary>
        /// Vertex order is kept and Faces is copied into a new list with the same entries, so faces
        /// still line up with the same vertex positions.
        /// </summary>
        public static Geometry.Model.Mesh2 ApplyContext(this Geometry.Model.Mesh2 source, Geometry.Model.Line2 v) => new Geometry.Model.Mesh2
        {
            Vertices = source.Vertices.Select(o => o.ProjectPointOntoLine(v)).ToList(),
            Faces = source.Faces.ToList()
        };
        /// <summary>
        /// Projects a box and re-boxes the result. Min and Max alone suffice when the direction is
        /// parallel to a coordinate axis, because every corner then projects to the same place as
        /// Min or Max. Otherwise an extreme projection can come from another corner.
        /// </summary>
        public static Geometry.Model.BoundingBox ApplyContext(this Geometry.Model.BoundingBox source, Geometry.Model.Line2 v)
        {
            var b = new List<Geometry.Model.Point2> { source.Min, source.Max };
            // ParallelSign returning 0 for X, Y and Z means the direction matched no axis within
            // 1e-06, as with (1,1,0).
            if (v.Direction.ParallelSign(Geometry.Model.Vector.XAxis, 1e-06) == 0 &&
                v.Direction.ParallelSign(Geometry.Model.Vector.YAxis, 1e-06) == 0 &&
                v.Direction.ParallelSign(Geometry.Model.Vector.ZAxis, 1e-06) == 0)
            {
                Diagnostics.Logger.LogError(Contouring.Text.StringTable.Text781());
                // In that case all box corners are used, so the projected box still covers the
                // whole source box.
                b = source.BoxCorners();
            }
            // Each candidate corner is projected, and the bounding box of those projected points
            // is returned.
            return b.Select(o => o.ProjectPointOntoLine(v)).ToList().BoundingBox();
        }
        public static Geometry.Model.Face3 ApplyContext(this Geometry.Model.Face3 source, Geometry.Model.Line2 v) => new Geometry.Model.Face3 { Shapes = source.Shapes.Select(o => o.DynamicApplyContext(v)).ToList() };
        /// <summary>
        /// Dynamic binding sends a Shape that is really a Polyline to the Polyline overload; if no
        /// ApplyContext overload fits, the runtime binder throws. The dynamic result is converted
        /// back to Shape on return.
        /// </summary>
        public static Geometry.Model.Shape DynamicApplyContext(this Geometry.Model.Shape v1, Geometry.Model.Line2 v2) => CurveExtensions2.ApplyContext
            (v1 as dynamic, v2);

        /// <summary>
        /// Same runtime dispatch, for values typed as Curve3.
        /// </summary>
        public static Geometry.Model.Curve3 DynamicApplyContext(this Geometry.Model.Curve3 v1, Geometry.Model.Line2 v2) =>
           CurveExtensions2.ApplyContext(v1 as dynamic, v2);

        /// <summary>
        /// Same runtime dispatch, for values typed as Surface.
        /// </summary>
        public static Geometry.Model.Surface DynamicApplyContext(this Geometry.Model.Surface v1, Geometry.Model.Line2 v2) =>
            CurveExtensions2.ApplyContext(v1 as dynamic, v2);
        /// <summary>
        /// Reports the runtime type name after a string-table message and returns null instead of a
        /// shape.
        /// </summary>
        private static Geometry.Model.Shape LogUnsupportedNode(this Geometry.Model.Shape source, Geometry.Model.Line2 _)
        {
            Diagnostics.Logger.LogError(Contouring.Text.StringTable.Text782() + source.GetType().Name);
            return null;
        }
        /// <summary>
        /// The target set is every X with Direction·X = Direction·Origin, the set through v.Origin
        /// perpendicular to v.Direction; P1 moves along L, not along that normal.
        /// </summary>
        public static Geometry.Model.Point2 Intersect(
            this Geometry.Model.Point2 P1,
            Geometry.Model.Line2 v, Geometry.Model.Vector L)
        {
            // If L is within 1e-06 of perpendicular to the direction, the denominator below is
            // near zero, so null is returned.
            if (Math.Abs(
            L.Dot(v.Direction)) <= 1e-06) return null;
            // Example: Origin (0,0,5), Direction (0,0,1), P1 (1,2,0), L (1,0,1) gives d = 5/1 = 5
            // and result (6,2,5).
            var d = v.Direction * (v.Origin - P1) / (v.Direction * L);
            return (P1 + d * L);
        }

        public static Geometry.Model.Point2 Intersect(
            this Geometry.Model.Point2 P,
            Geometry.Model.Segment v, Geometry.Model.Vector l, double e = 1e-06)
        {
            // The probe runs from P to P + l, so its reach is the length of l.
            var l1 = new Geometry.Model.Segment { Start = P, End = P + l };
            return v.IntersectWith(l1, true, e, 1e-06);
        }

        public static Geometry.Model.Line2 Intersect(
            this Geometry.Model.Line2 v,
            Geometry.Model.Line2 v2, Geometry.Model.Vector L)
        {
            // Near-perpendicular directions are rejected with null, using the same 1e-06 tolerance
            // as the point case.
            var o = v.Direction.Dot(v2.Direction);
            if (Math.Abs(o) <= 1e-06) return null;
            // v2's direction is flipped when needed to agree with v; for example v (1,0,0) and v2
            // (-1,0,0) give o = -1, so the result points along (1,0,0).
            var l = o > 0 ? v2.Direction : v2.Direction.Reverse();
            // The new origin is v.Origin slid along L onto v2.
            return new Geometry.Model.Line2 { Origin = v.Origin.Intersect(v2, L), Direction = l };
        }

        /// <summary>
        /// The circle is converted with CurveExtensions.ToCurve, and the result's own Intersect
        /// does the work.
        /// </summary>
        public static Geometry.Model.Curve3 Intersect(
            this Geometry.Model.Circle mx0,
            Geometry.Model.Line2 v, Geometry.Model.Vector L)
            => CurveExtensions.ToCurve(mx0).Intersect(v, L);
        public static Geometry.Model.Curve3 Intersect(
            this Geometry.Model.Ray arc,
            Geometry.Model.Line2 v, Geometry.Model.Vector L)
        {
            // When the normal is parallel to the direction in either sense, only the center moves;
            // normal and length are kept.
            if (arc.Normal.ParallelSign(v.Direction, 1e-06) != 0)
                return new Geometry.Model.Ray
                {
                    Center = arc.Center.Intersect(v, L),
                    Normal = arc.Normal,
                    Length = arc.Length
                };
            // Any other orientation is handed, with a projection transform built from v and L, to
            // LogUnsupportedTransform, and its result is cast to Curve3.
            Geometry.Model.Transform2 la = CurveFactory.ProjectionTransform(v, L);
            return (Geometry.Model.Curve3)LogUnsupportedTransform(arc, la);
        }
        public static Geometry.Model.Curve3 Intersect(
            this Geometry.Model.Arc el,
            Geometry.Model.Line2 v, Geometry.Model.Vector L)
        {
            // Arcs always take the transform route, with no direct case.
            Geometry.Model.Transform2 la = CurveFactory.ProjectionTransform(v, L);
            return (Geometry.Model.Curve3)LogUnsupportedTransform(el, la);
        }

        /// <summary>
        /// The null guard depends only on v and L, so both endpoints are null together or neither
        /// is.
        /// </summary>
        public static Geometry.Model.Segment Intersect(
            this Geometry.Model.Segment el,
            Geometry.Model.Line2 v, Geometry.Model.Vector L)
            => new Geometry.Model.Segment
            {
                Start = el.Start.Intersect(v, L),
                End = el.End.Intersect(v, L)
            };

        /// <summary>
        /// Control points slide along L, while knots and degree are reused.
        /// </summary>
        public static Geometry.Model.NurbsCurve Intersect(
            this Geometry.Model.NurbsCurve mm,
            Geometry.Model.Line2 v, Geometry.Model.Vector L)
            => new Geometry.Model.NurbsCurve
            {
                ControlPoints = mm.ControlPoints.Select(o => o.Intersect(v, L)).ToList(),
                Knots = mm.Knots,
                Degree = mm.Degree
            };
        /// <summary>
        /// Child curves go through ApplyTransform with the same v and L.
        /// </summary>
        public static Geometry.Model.Path2 Intersect(
            this Geometry.Model.Path2 pl,
            Geometry.Model.Line2 v, Geometry.Model.Vector L)
            => new Geometry.Model.Path2
            {
                Curves = pl.Curves.Select(o => o.ApplyTransform(v, L)).ToList()
            };
        /// <summary>
        /// Each point slides along L, and all become null together when L is near-perpendicular to
        /// the direction.
        /// </summary>
        public static Geometry.Model.Polyline Intersect(
            this Geometry.Model.Polyline pm,
            Geometry.Model.Line2 v, Geometry.Model.Vector L)
            => new Geometry.Model.Polyline
            {
                Points = pm.Points.Select(o => o.Intersect(v, L)).ToList()
            };

        /// <summary>
        /// The base curve slides along L, but the normal is projected onto the line as in
        /// ApplyContext; Distance is kept.
        /// </summary>
        public static Geometry.Model.OffsetCurve Intersect(
            this Geometry.Model.OffsetCurve ml,
            Geometry.Model.Line2 v, Geometry.Model.Vector L)
            => new Geometry.Model.OffsetCurve
            {
                Curve = ml.Curve.DynamicIntersect(v, L),
                Normal = ml.Normal.ProjectVectorOntoLine(v),
                Distance = ml.Distance
            };
        /// <summary>
        /// Like Path2, each child goes through ApplyTransform.
        /// </summary>
        public static Geometry.Model.Composite Intersect(
            this Geometry.Model.Composite me,
            Geometry.Model.Line2 v, Geometry.Model.Vector L)
            => new Geometry.Model.Composite
            {
                Curves = me.Curves.Select(o => o.ApplyTransform(v, L)).ToList()
            };
        /// <summary>
        /// Control points and both edge lists move along L, and the U and V degrees, knots and
        /// weights pass through.
        /// </summary>
        public static Geometry.Model.Surface2 Intersect(
            this Geometry.Model.Surface2 mk,
            Geometry.Model.Line2 v, Geometry.Model.Vector L)
            => new Geometry.Model.Surface2(
                mk.ControlPoints.Select(o => o.Intersect(v, L)),
                mk.DegreeU,
                mk.DegreeV,
                mk.KnotsU,
                mk.KnotsV,
                mk.Weights,
                mk.OuterEdges.Select(o => o.Intersect(v, L)).ToList(),
                mk.InnerEdges.Select(o => o.Intersect(v, L)).ToList());
        /// <summary>
        /// The outline uses runtime dispatch, while member curves go through ApplyTransform.
        /// </summary>
        public static Geometry.Model.Group Intersect(
            this Geometry.Model.Group ml,
            Geometry.Model.Line2 v, Geometry.Model.Vector L)
            => new Geometry.Model.Group(
                ml.Outline.DynamicIntersect(v, L), ml.Curves.Select(o => o.ApplyTransform(v, L)).ToList());

        /// <summary>
        /// Each surface goes through ApplyTransform with v and L.
        /// </summary>
        public static Geometry.Model.Blend Intersect(
            this Geometry.Model.Blend ml,
            Geometry.Model.Line2 v, Geometry.Model.Vector L)
            => new Geometry.Model.Blend
            {
                Surfaces = ml.Surfaces.Select(o => o.ApplyTransform(v, L)).ToList()
            };
        /// <summary>
        /// Vertices slide along L in order, and Faces is copied into a new list unchanged.
        /// </summary>
        public static Geometry.Model.Mesh2 Intersect(
            this Geometry.Model.Mesh2 source,
            Geometry.Model.Line2 v, Geometry.Model.Vector L)
            => new Geometry.Model.Mesh2
            {
                Vertices = source.Vertices.Select(o => o.Intersect(v, L)).ToList(),
                Faces = source.Faces.ToList()
            };

        /// <summary>
        /// Each shape is dispatched by runtime type, so mixed shape kinds in one face are handled.
        /// </summary>
        public static Geometry.Model.Face3 Intersect(
            this Geometry.Model.Face3 ml, Geometry.Model.Line2 v, Geometry.Model.Vector L)
            => new Geometry.Model.Face3
            {
                Shapes = ml.Shapes.Select(o => o.DynamicIntersect(v, L)).ToList()
            };

        /// <summary>
        /// Same late binding as DynamicApplyContext; dispatch runs on source's runtime type with v and
        /// L.
        /// </summary>
        public static Geometry.Model.Shape DynamicIntersect(
            this Geometry.Model.Shape source, Geometry.Model.Line2 v, Geometry.Model.Vector L) => CurveExtensions2.Intersect(source as dynamic, v, L);
    }

}
