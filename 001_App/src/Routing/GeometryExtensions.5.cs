using App.Geometry;
using App.Contracts3;
using Configuration2;
using Diagnostics;
using Diagram.Model;
using Geometry;
using Resources;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;

namespace Routing
{
    public static partial class GeometryExtensions
    {

        public static Vector3D FindIntersection(this Vector3D ba, Vector3D bb, Vector3 bc, Vector3 bd)
        {
            // Parallel directions return null, so callers must handle a null result.
            if (bc.IsParallel(bd, 0.000001)) return null;

            // Each ray is turned into a segment 1000 direction units long from its start point, so
            // intersections further out than that along either direction are not found.
            var be = new LineSegment { First = ba, Second = ba + bc * 1000, IsClosed = true };
            var bf = new LineSegment { First = bb, Second = bb + bd * 1000, IsClosed = true };

            return be.IntersectionPoint(bf, true, 0.000001, 0.000001);
        }

        public static Vector3D SolveIntersectionPoint(this Vector3D ba, Vector3D bb, Vector3 bc, Vector3 bd)
        {
            double be, bf;
            // A direction with near-zero X is vertical, so x is fixed at that point's X and y
            // comes from the other line; this avoids dividing by the near-zero X. If both
            // directions are vertical, the second division uses a near-zero denominator.
            if (Math.Abs(bc.X) < 0.000001)
            {
                be = ba.X;
                bf = bb.Y + (be - bb.X) * bd.Y / bd.X;
            }
            else if (Math.Abs(bd.X) < 0.000001)
            {
                be = bb.X;
                bf = ba.Y + (be - ba.X) * bc.Y / bc.X;
            }
            else
            {
                double bi = bc.Y / bc.X;
                double bj = -bi;
                double bl = bi * ba.X - ba.Y;
                double bm = bd.Y / bd.X;
                double bn = -bm;
                double bo = bm * bb.X - bb.Y;
                // Both lines are in slope form y = m·x + c here; bq is the difference of the
                // negated slopes, so it is zero when the two directions are parallel and the
                // divisions below then produce infinity or NaN.
                double bq = bn - bj;
                be = (bl - bo) / bq;
                bf = (bj * bo - bn * bl) / bq;
            }

            // Only X and Y are solved; Z is copied from the first point, so the result lies in
            // that point's horizontal plane.
            return new Vector3D { X = be, Y = bf, Z = ba.Z };
        }



        public static bool IsMatchingKind(this SharedKindP ba)
        {
            return ba switch
            {
                SharedKindP.Kind4 or SharedKindP.Kind5 or SharedKindP.Kind6 => true,
                _ => false,
            };
        }
        public static bool IsMatchingKind(this SharedKindO ba)
        {
            return ba switch
            {
                SharedKindO.Kind6 or SharedKindO.Kind7 or SharedKindO.Kind8 => true,
                _ => false,
            };
        }


        public static double Median(this IEnumerable<double> ba, double bb = 0.0)
        {
            if (ba == null) return bb;
            // Non-finite values are dropped before sorting, so NaN or infinity never shifts the
            // middle; the median is taken only over what is left.
            var bc = ba.Where(DelegateCache.Instance2.IsFinite).OrderBy(bd => bd).ToList();
            // An empty or all-non-finite input returns the caller's fallback, as does a null
            // sequence.
            if (bc.Count == 0) return bb;

            //Modulus or Middle of list count
            int bd;
            // With an even count this returns the upper of the two middle values, not their mean:
            // for {1, 2, 3, 4} the index is 2 and the result is 3. An odd count gives the true
            // middle, e.g. {5, 1, 9} sorts to {1, 5, 9} and returns 5.
            bd = bc.Count / 2;
            return bc[bd];
        }
    }
}
