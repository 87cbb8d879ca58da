/*
 * Converts between floating-point polylines and the integer paths used by the boolean and offset
 * engines, by scaling coordinates to longs and back. On the way in, only X and Y are kept. On the
 * way out, each point is divided by the same precision and mapped back through the inverse of the
 * supplied matrix.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Geometry;
using Model.Switches;
using Slicing;
using App.Geometry;

namespace Clipping
{
    public static class GeometryConverter
    {
        public static Cycle ToPolyline(this Polyline rv, double precision = 1000000.0)
        {
            return new Cycle(rv.Corners.Select(e => e.ToScaledPoint(precision)));
        }
        public static IntPoint ToScaledPoint(this Vector3D ctPoints, double precision = 1000000.0)
        {
            // Rounds to the nearest long. For example, X = 1.2345674 with precision 1e6 becomes
            // 1234567. Z is dropped.
            return new IntPoint((long)Math.Round(ctPoints.X * precision), (long)Math.Round(ctPoints.Y * precision));
        }
        public static List<Polyline> ToRingList(this PathList path, Matrix4x4 m, double precision = 1000000.0)
        {
            if (path.Count == 0)
                return new List<Polyline>();

            var rvs = new List<Polyline>();
            var affine = GeometryExtensions2.Inverse(m);
            foreach (Cycle each in path)
            {
                // Z is left at its default before the inverse transform, so the results lie where
                // the inverse matrix sends the Z = 0 plane.
                var resPolys = each.Select(e => new Vector3D { X = (double)e.X / precision, Y = (double)e.Y / precision }).Select(e => GeometryExtensions2.TransformBy(e, affine)).ToList();
                // Each result ring goes through CloseLoop with a fixed 1e-6 tolerance, regardless
                // of the precision used.
                rvs.Add(GeometryExtensions2.CloseLoop(new Polyline() { Corners = resPolys }, 1e-6));
            }
            return rvs;
        }
    }
}
