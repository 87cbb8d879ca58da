/*
 * Turns a segment's two endpoints into a hashable key. Each coordinate is scaled by the inverse of
 * a tolerance and rounded to a long, and the two endpoints are put in a fixed order. Segments
 * whose ends snap to the same grid points therefore compare equal in either direction. Equals and
 * GetHashCode both read only the six snapped integers.
 */
using System;
using Geometry;

namespace Routing
{
    /// <summary>
    /// 线性误差器，用于判断两个线性是否相等
    /// </summary>
    internal struct EdgeKey
    {
        private readonly long startX;
        private readonly long startY;
        private readonly long startZ;
        private readonly long endX;
        private readonly long endY;
        private readonly long endZ;

        public EdgeKey(Vector3D start, Vector3D end, double tolerance)
        {
            // With tolerance 0.01, scale is 100, so a coordinate of 1.234 becomes
            // Math.Round(123.4) = 123; two points closer than the tolerance can still round to
            // different integers if they straddle a rounding boundary.
            var scale = 1.0 / tolerance;

            var sx = (long)Math.Round(start.X * scale);
            var sy = (long)Math.Round(start.Y * scale);
            var sz = (long)Math.Round(start.Z * scale);
            var ex = (long)Math.Round(end.X * scale);
            var ey = (long)Math.Round(end.Y * scale);
            var ez = (long)Math.Round(end.Z * scale);

            // Orders the snapped endpoints by X, then Y, then Z, so a segment and its reverse give
            // the same key.
            var swap = (sx > ex) ||
                    (sx == ex && sy > ey) ||
                    (sx == ex && sy == ey && sz > ez);

            // Example: snapped start (2,0,0) and end (1,5,0) give sx 2 > ex 1, so the stored start
            // is (1,5,0) and the stored end is (2,0,0).
            startX = swap ? ex : sx;
            startY = swap ? ey : sy;
            startZ = swap ? ez : sz;

            endX = swap ? sx : ex;
            endY = swap ? sy : ey;
            endZ = swap ? sz : ez;
        }

        public override int GetHashCode()
        {
            // Mixes the six fields with a multiply-by-23-and-add scheme, reading the same fields
            // Equals compares, so equal keys always get equal hashes.
            var hash = 17;
            hash = hash * 23 + startX.GetHashCode();
            hash = hash * 23 + startY.GetHashCode();
            hash = hash * 23 + startZ.GetHashCode();
            hash = hash * 23 + endX.GetHashCode();
            hash = hash * 23 + endY.GetHashCode();
            hash = hash * 23 + endZ.GetHashCode();
            return hash;
        }

        public override bool Equals(object obj)
        {
            EdgeKey other = default;
            bool isKey;
            // Any object that is not an EdgeKey, including null, leaves isKey false, so the result
            // is false.
            if (obj is EdgeKey)
            {
                other = (EdgeKey)obj;
                isKey = true;
            }
            else
            {
                isKey = false;
            }
            return isKey && startX == other.startX && startY == other.startY && startZ == other.startZ &&
                   endX == other.endX && endY == other.endY && endZ == other.endZ;
        }
    }
}
