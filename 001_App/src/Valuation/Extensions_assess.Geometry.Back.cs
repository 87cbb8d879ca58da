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
            foreach (var b in App.Geometry.GeometryExtensions2.SplitAtIntersections(a, App.Geometry.GeometryExtensions3.GetVertices(a, l, 0.000001), 0.000001))
            {
                var c = App.Geometry.GeometryExtensions3.GetValue(b);
                var d = App.Geometry.GeometryExtensions3.EndPoint(b);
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
}
}
