/*
 * Provides comparisons with a tolerance. Bounding boxes count as equal when both their minimum and
 * maximum corners lie within the tolerance of each other. Doubles within the tolerance compare as
 * 0 and are otherwise ordered normally.
 */
using System;
using System.Collections.Generic;
using Geometry;
using App.Geometry;
namespace Routing
{
    /// <summary>
    /// 包围盒最小点、最大点距离判断，默认误差1E-06
    /// </summary>
    public class PointToleranceComparer : IEqualityComparer<BoundingBox>
    {
        private readonly double tolerance;
        public PointToleranceComparer(double delta = 1E-06)
        {
            tolerance = delta;
        }

        public bool Equals(BoundingBox x, BoundingBox y)
        {
            // Both corners must pass, and a distance exactly equal to the tolerance still counts
            // as equal.
            return GeometryExtensions3.Distance(x.Min, y.Min) <= tolerance && GeometryExtensions3.Distance(x.Max, y.Max) <= tolerance;
        }

        public int GetHashCode(BoundingBox box)
        {
            // Returns a constant so that boxes which are equal within the tolerance always share a
            // hash; hash-based lookups then rely on Equals alone.
            return 0;
        }
    }
    public class ToleranceComparer:IComparer<double>
    {
        private double tolerance;
        public ToleranceComparer(double delta)
        {
            tolerance =delta;
        }

        public int Compare(double x, double y)
        {
            // With tolerance 0.1, Compare(1.0, 1.05) returns 0, while Compare(1.0, 1.2) falls
            // through to CompareTo and returns a negative value.
            if (Math.Abs(x - y) <= tolerance)
            {
                return 0;
            }
            return x.CompareTo(y);
        }
    }
}
