// GeometryExtensions3.Extent: Analysis' FilterByCurveRange compares an order's outline extent with
// that of a discretised curve, with the two tolerances ToPoints takes. The extent is the diagonal
// of the box around the contour's points, as Routing's GetExtentLength measures a box.
using System.Collections.Generic;
using Geometry;

namespace App.Geometry
{
    public static partial class GeometryExtensions3
    {
        public static double Extent(this Contour contour, double tol = 0.000001, double sag = 0.000001)
        {
            BoundingBox box = BoundsOfBoxes(ToPoints(contour, tol, sag));
            return box == null ? 0.0 : Distance(box.Min, box.Max);
        }
    }
}
