/*
 * Point helpers for tag geometry: a nearest-point search, and a test of whether points lie on one
 * side of a line in the XY plane.
 */
using Autodesk.Revit.DB;
using System.Collections.Generic;
using System.Linq;

namespace TagExtensions
{
    internal static class GeometryHelpers
    {
        public static XYZ FindNearestPoint(XYZ target, IEnumerable<XYZ> points)
        {
            XYZ result = null;
            double bestDistance = double.MaxValue;
            foreach (XYZ point in points)
            {
                if (point != null)
                {
                    XYZ difference = target - point;
                    // Squared distance is enough for comparing distances. Null points are skipped,
                    // a tie keeps the earlier point, and null is returned if no point is non-null.
                    double distance = difference.DotProduct(difference);
                    if (distance < bestDistance)
                    {
                        bestDistance = distance;
                        result = point;
                    }
                }
            }
            return result;
        }

        public static bool AllOnSameSide(List<XYZ> points, XYZ origin, XYZ direction)
        {
            if (points == null || points.Count == 0)
            {
                return false;
            }
            // The side comes from the sign of the cross product's Z. A point exactly on the line
            // (Z = 0) is grouped with the negative side, and a single point always returns true.
            bool referenceSide = direction.CrossProduct(points[0] - origin).Z > 0.0;
            return points.Skip(1).All((XYZ point) => direction.CrossProduct(point - origin).Z > 0.0 == referenceSide);
        }
    }
}
