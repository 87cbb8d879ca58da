/*
 * Compares nodes by position, rounding each coordinate to a fixed number of decimal places before
 * comparing, and hashes the same rounded values so that equal nodes always hash alike.
 */
using System;
using System.Collections.Generic;
using Autodesk.Revit.DB;

namespace Analysis.Extensions
{
    public class VertexComparer : IEqualityComparer<Models.Node>
    {
        private double scale;
        /// <summary>
        /// A scale of 1000 means three decimal places: X = 1.2344 rounds to 1234 and X = 1.2346 to
        /// 1235, so those two points differ.
        /// </summary>
        public VertexComparer() => scale = 1000;
        public VertexComparer(int a) => scale = Math.Pow(10, a);
        public bool Equals(Models.Node a, Models.Node b)
        {
            if (ReferenceEquals(a, b)) return true;
            if (a is null || b is null) return false;
            // Nodes without a point never match another node unless they are the same reference.
            if (a.Point is null || b.Point is null) return false;
            if ((int)Math.Round(a.Point.X * scale) != (int)Math.Round(b.Point.X * scale)) return false;
            if ((int)Math.Round(a.Point.Y * scale) != (int)Math.Round(b.Point.Y * scale)) return false;
            if ((int)Math.Round(a.Point.Z * scale) != (int)Math.Round(b.Point.Z * scale)) return false;
            return true;
        }
        public int GetHashCode(Models.Node a)
        {
            if (a is null) return 0;
            if (a.Point is null) return 0;
            int x = ((int)Math.Round(a.Point.X * scale)).GetHashCode();
            int y = ((int)Math.Round(a.Point.Y * scale)).GetHashCode();
            int z = ((int)Math.Round(a.Point.Z * scale)).GetHashCode();
            return x ^ y ^ z;
        }
    }
}
