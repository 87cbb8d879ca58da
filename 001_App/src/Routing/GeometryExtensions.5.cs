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

    }
}
