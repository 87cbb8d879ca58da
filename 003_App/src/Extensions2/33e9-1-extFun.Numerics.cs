/*
 * Filters geometry items by a computed mask and builds offset polylines from a pin holder's curve.
 * SegmentsOf tessellates the curve and passes the points to SplitWithOffset, which returns the
 * base line, a copy raised by an offset in Z, and one closed quad per segment that joins the two.
 */
using System.Collections.Generic;
using System.Linq;
using Diagnostics2;
using Geometry;
using Contouring.Sampling;
using RecordContracts;

namespace Extensions2
{
    public static class SegmentExtensions
    {
        public static List<RecordContracts.IGeometryItem> SelectMasked(this IPinHolder a, double b, List<RecordContracts.IGeometryItem> c, bool d = false, bool e = false)
        {
            if (a == null)
            {
                return new List<RecordContracts.IGeometryItem>();
            }
            // Zip stops at the shorter sequence, so items beyond the mask's length are dropped, as
            // are items whose mask entry is false.
            List<bool> vs = Queries.ComputeMask(a, b, c, d, e);
            return (from pq in c.Zip(vs, (p, q) => new { First = p, Second = q }).Where(rs => rs.Second)
                    select (pq.First)).ToList();
        }

        public static List<Geometry.Model.Polyline> SegmentsOf(this IPinHolder a, double b, double c = 1e-06)
        {
            if (a == null) return new List<Geometry.Model.Polyline>();
            // c is the tessellation tolerance passed with the fixed 100. b becomes the Z offset in
            // SplitWithOffset.
            return SplitWithOffset(CurveExtensions2.TessellateDynamic(a.Curve, c, 100), a.Name, b);
        }
        public static List<Geometry.Model.Polyline> SplitWithOffset(this Geometry.Model.Polyline a, string b, double c)
        {
            if (a == null) return new List<Geometry.Model.Polyline>();
            List<Geometry.Model.Point2> d = a.Points;
            /// 防止重点操作期间连续点重合出现的问题修复
            List<Geometry.Model.Point2> e = Geometry.GeometryExtensions2.Deduplicate(d, 1e-6);
            // Continues only when deduplication removes exactly one point. For example, 5 points
            // reduced to 4 continue, but 5 reduced to 5 or to 3 log an error and return an empty
            // list.
            if (d.Count != e.Count + 1)
            {
                Logger.LogError(Contouring.Text.StringTable.PointMismatchMessage());
                return new List<Geometry.Model.Polyline>();
            }
            List<Geometry.Model.Polyline> f = new List<Geometry.Model.Polyline>();
            Geometry.Model.Polyline g = a;
            f.Add(g);
            List<Geometry.Model.Point2> h = new List<Geometry.Model.Point2>();
            foreach (Geometry.Model.Point2 i in d) h.Add(new Geometry.Model.Point2
            {
                X = i.X,
                Y = i.Y,
                Z = i.Z + c
            });
            // The raised copy keeps X and Y and adds c to every Z.
            Geometry.Model.Polyline j = new Geometry.Model.Polyline { Points = h };
            f.Add(j);
            // For n points this adds n-1 five-point loops (p_k, raised p_k, raised p_k+1, p_k+1,
            // back to p_k). For example, 4 points give 2 + 3 = 5 polylines in total.
            for (int k = 0; k < d.Count - 1; k++)
            {
                List<Geometry.Model.Point2> l = new List<Geometry.Model.Point2>();
                l.Add(d[k]);
                l.Add(new Geometry.Model.Point2
                {
                    X = d[k].X,
                    Y = d[k].Y,
                    Z = d[k].Z + c
                });
                l.Add(new Geometry.Model.Point2
                {
                    X = d[k + 1].X,
                    Y = d[k + 1].Y,
                    Z = d[k + 1].Z + c
                });
                l.Add(d[k + 1]);
                l.Add(d[k]);
                f.Add(new Geometry.Model.Polyline { Points = l });
            }
            return f;
        }
    }
}
