/*
 * Moves a polyline into another frame by a matrix, then drops its last corner when IsClosed2
 * reports the result closed within tol, so the first point is not repeated.
 */
using Geometry;
using App.Geometry;

namespace Clipping
{
    public static class RingNormalizer
    {
        public static Polyline TrimClosingPoint(this Polyline rv, Matrix4x4 m, double tol = 1e-6)
        {
            var transformed = GeometryExtensions2.TransformBy(rv, m);
            if (GeometryExtensions3.IsClosed2(transformed, tol))
                transformed.Corners.RemoveAt(transformed.Corners.Count - 1);

            return transformed;
        }
    }
}
