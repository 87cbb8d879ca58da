/*
 * Sorts a segment's two endpoints by where they lie around a point, then adds a weight to one or
 * both of two running totals according to that pair of positions.
 */
using Contouring.Text;
using Diagnostics2;
using Geometry.Model;

namespace Geometry
{
    public static partial class GeometryExtensions2
    {
        static void AccumulateCrossing(this Point2 point, Point2 start, Point2 end, double weight, double tolerance, ref double first, ref double second)
        {
            int code = 0;
            code += ClassifyQuadrant(point, end, tolerance);
            // The start's class fills the tens digit and the end's the units, so a start left of
            // the point (2) and an end right of it (0) give 20, which adds to both totals.
            code += ClassifyQuadrant(point, start, tolerance) * 10;
            // A coincident endpoint contributes -100, so the code drops to -70 or below.
            if (code < -1)
            {
                Logger.LogWarning(StringTable.Text690());
                return;
            }
            // Any code not listed adds nothing.
            switch (code)
            {
                case 20:
                case 23:
                case 30:
                    first += weight;
                    second += weight;
                    return;
                case 1:
                case 21:
                case 31:
                    first += weight;
                    return;
                case 10:
                case 12:
                case 13:
                    second += weight;
                    return;
                case 22:
                    if (!(start.Y > end.Y))
                    {
                        return;
                    }
                    first += weight;
                    second += weight;
                    return;
                case 0:
                    if (end.Y > start.Y)
                    {
                        first += weight;
                        second += weight;
                    }
                    return;
            }
        }

        /// <summary>
        /// Returns 0 when other lies right of point and 2 when left; only when X is within
        /// tolerance does it return 1 for above or 3 for below.
        /// </summary>
        static int ClassifyQuadrant(Point2 point, Point2 other, double tolerance = 1E-06)
        {
            if (point.X + tolerance < other.X) return 0;

            if (point.X - tolerance > other.X) return 2;

            if (point.Y + tolerance < other.Y) return 1;

            if (point.Y - tolerance > other.Y) return 3;

            return -100;
        }
    }
}
