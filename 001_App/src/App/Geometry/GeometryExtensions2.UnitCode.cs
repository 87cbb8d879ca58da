// GeometryExtensions2.GetUnitCode: Analysis' SplitByCategories reads the code of an order's curve
// with a tolerance. Of the codes only Straight names a shape (ToPolygonList merges Straight orders
// into regions), so a curve whose
// discretised path is as long as the distance between its ends, within the tolerance, is Straight;
// any other curve has the unset code.
using System;
using System.Collections.Generic;
using Geometry;
using App.Models4;

namespace App.Geometry
{
    public static partial class GeometryExtensions2
    {
        public static UnitCode GetUnitCode(this Curve2 curve, double tolerance = 1e-6)
        {
            Polyline polyline = DiscretizeDynamic(curve, tolerance, 100);
            if (polyline == null || polyline.Corners.Count < 2) return UnitCode.Default;
            List<Vector3D> points = polyline.Corners;
            double path = 0.0;
            for (int i = 0; i < points.Count - 1; i++) path += GeometryExtensions3.Distance(points[i], points[i + 1]);
            return Math.Abs(path - GeometryExtensions3.Distance(points[0], points[points.Count - 1])) <= tolerance ? UnitCode.Straight : UnitCode.Default;
        }
    }
}
