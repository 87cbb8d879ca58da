using System;
using System.Collections.Generic;
using System.Linq;
namespace Valuation
{
    public static partial class SectionExtensions
    {
        public static Geometry.Curve2 FindNearestCurve(this Model.IParentBinding k, double l = 0.000001)
        {
            if (k is null) return null;
            var first = GetPolylines(k);
            if (first is null) return null;
            var best_margin = double.MaxValue;
            Geometry.Curve2 best_curve = null;

            foreach (var a in first)
            foreach (var b in App.Geometry.GeometryExtensions2.SplitAtIntersections(a, App.Geometry.GeometryExtensions3.GetIntersectionPoints(a, l, 0.000001), 0.000001))
            {
                var c = App.Geometry.GeometryExtensions3.GetValue(b);
                var d = App.Geometry.GeometryExtensions3.StartPoint(b);
                // A piece is kept only when both of its end heights are no higher than the best so
                // far; the best height is then the higher of the two ends, so the lowest piece
                // overall wins.
                if (d.Z <= best_margin && c.Z <= best_margin)
                {
                    best_margin = Math.Max(d.Z, c.Z);
                    best_curve = b;
                }
            }
            return best_curve;
        }
        private static Geometry.Curve2 ToPath(this App.Metrics.SeptetValues k)
        {
            var b = k.Seventh + k.Sixth / 2d;
            // The angle of the sloped web comes from its rise Fourth over run Fifth.
            var a_ang = Math.Atan(k.Fourth / k.Fifth);
            var b2 = (b + k.Sixth / 2d) * Math.Sin(a_ang) / 2d;
            var c1 = new Geometry.Vector3D() { X = k.First - b2 };
            var c2 = c1 + new Geometry.Vector3() { Y = b };
            var c3 = new Geometry.Vector3D() { X = (k.First + k.Fifth) - k.Sixth / 2d, Y = (k.Fourth + k.Third) - k.Sixth / 2d };
            var c4 = App.Geometry.GeometryExtensions2.OffsetPoint(c3, new Geometry.Vector3() { Y = -k.Third + b2 });
            var c5 = App.Geometry.GeometryExtensions2.OffsetPoint(c4, new Geometry.Vector3() { X = -b });
            var d1 = c5 - c2;
            var d2 = App.Geometry.GeometryExtensions3.Cross(d1, Geometry.Vector3.UnitZ);
            // A point beyond c5 along the c2-to-c5 direction, pushed off by one radius, gives a
            // far target from which the tangent points on both bend circles are found.
            var d3 = App.Geometry.GeometryExtensions2.OffsetPoint(App.Geometry.GeometryExtensions2.OffsetPoint(c5, d1 * k.Second), d2 * b);
            var d4 = FindTangentPoints(c2, d3, b)[1];
            // The straight web runs from the tangent point on the first bend circle to the tangent
            // point on the second, so both arcs meet it smoothly.
            var d5 = FindTangentPoints(c5, d4, b)[0];
            var d6 = new Geometry.LineSegment() { First = new Geometry.Vector3D(), Second = c1 };
            var d7 = App.Geometry.GeometryFactory.CircleFromThreePoints(c2, c1, d4, 0.000001);
            var d8 = new Geometry.LineSegment() { First = d4, Second = d5 };
            var d9 = App.Geometry.GeometryFactory.CircleFromThreePoints(c5, d5, c4, 0.000001);
            var d10 = new Geometry.LineSegment() { First = c4, Second = c3 };
            return new Geometry.CompositeCurve() { Curves = new List<Geometry.Curve2>() { d6, d7, d8, d9, d10 } };
        }
            public static Geometry.Curve2 GetOffsetCurve(this Model.IPivotBinding k)
        {
            if (k is null)
            {
                Diagnostics.Logger.Log(Resources.StringTable.NullBindingMessage());
                return null;
            }
            var kc = k.Pivot;
            Geometry.Vector3 dir = null;
            try { dir = ToSchedule(k); }
            catch
            {
                Diagnostics.Logger.Log(Resources.StringTable.DirectionFailedMessage());
                return null;
            }
            if (dir == (Geometry.Vector3)null)
            {
                Diagnostics.Logger.Log(Resources.StringTable.NullDirectionMessage());
                return null;
            }
            if (k.Extent is Loading.PriceQuote)
            {
                var i = (k.Extent as Loading.PriceQuote);
                var j = i.Source;
                var m_depth = Geometry.Sections.ShapeExtensions.GetBoundingBoxOfShapes(j.Links);
                // The pivot curve is moved along the direction by the lowest Y of the section
                // bounds, so it ends on the section's bottom face.
                return App.Geometry.GeometryExtensions2.TranslatePrimitive(kc, dir * m_depth.Min.Y);
            }
            else
            {
                Diagnostics.Logger.Log(Resources.StringTable.UnsupportedExtentMessage());
                return null;
            }
        }
        public static Geometry.Curve2 GetShiftedCurve(this Model.IPivotBinding k)
        {
            var kc = k?.Pivot;
            if (kc is null) return null;
            Geometry.Vector3 dir = null;
            dir = ToSchedule(k);
            if (dir == (Geometry.Vector3)null)
            {
                Diagnostics.Logger.Log(Resources.StringTable.DirectionFailedMessage());
                return null;
            }
            var normal_dir = App.Geometry.GeometryExtensions2.Normalize(
                App.Geometry.GeometryExtensions3.StartPoint(kc) -
                App.Geometry.GeometryExtensions3.GetValue(kc)
                );
            var vertical_offset_first_pt =
                App.Geometry.GeometryExtensions3.Cross(normal_dir, dir);
            if (k.Extent is Loading.PriceQuote)
            {
                var i = (k.Extent as Loading.PriceQuote);
                var j = i?.Source?.Links is var links && links != null && Geometry.Sections.ShapeExtensions.GetBoundingBoxOfShapes(links) is var bounds && bounds != null ? App.Geometry.GeometryExtensions3.CenterOfBox(bounds) : null;
                if (j == (Geometry.Vector3D)null) return null;
                // The box centre is turned into a vector from the origin, its X used across the
                // member and its Y along the direction.
                var m_depth = j - Geometry.Vector3D.Zero;
                return App.Geometry.GeometryExtensions2.TranslatePrimitive(
                    kc,
                    (-vertical_offset_first_pt * m_depth.X)
                    + (dir * m_depth.Y)
                    );
            }
            else
            {
                Diagnostics.Logger.Log(Resources.StringTable.UnsupportedShiftExtentMessage());
                return null;
            }
        }
}
}
