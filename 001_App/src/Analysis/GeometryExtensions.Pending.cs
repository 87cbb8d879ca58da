using System;
using System.Collections.Generic;
using System.Linq;
using App.Charts;
using App.Contracts3;
using App.Geometry;
using App.Graph2;
using App.Model.Records;
using App.Models4;
using Diagnostics;
using Elements2;
using Geometry;
using Geometry.Sections;
using Models;
using Records4;
using Resources;
using Valuation;
using Sample = Models.Sample;


namespace Analysis
{
    public static partial class GeometryExtensions
    {
        public static List<Measurement2> ToSegmentList(this List<IEntity> aa)
        {
            // The list is cloned first, so the caller's entities are not mutated. Entries that are
            // not Measurement2 become null items.
            aa = Cloner.CloneList(aa, typeof(Measurement2));
            List<Measurement2> ab = new List<Measurement2>();
            foreach (IEntity ad in aa) ab.Add(ad as Measurement2);
            return ab;
        }


        public static double Measure(this List<Order> aa)
        {
            // FindPeakSolution is evaluated twice with the same tolerance. A null result yields an
            // area of 0.
            if (FindPeakSolution(aa, 1E-06) == null) return 0;
            return GeometryExtensions3.Area((Contour)FindPeakSolution(aa, 1E-06), 1E-06);
        }

        public static Vector3D FindCrossingPoint(this Polyline aa, List<Order> ab)
        {
            if (aa == null)
            {
                Logger.Debug(StringTable.PolylineIsNullForCrossing());
                return null;
            }
            else if (ab == null)
            {
                Logger.Debug(StringTable.OrdersAreNullForPolylineCrossing());
                return null;
            }
            Vector3 ac = GeometryExtensions3.PolygonNormal(aa, 1E-06);
            // The normal is flipped when the outline is not outside the groups, so the split line
            // always points the same way relative to them.
            if (!IsOutsideGroups(aa, ab, 1E-06)) ac = GeometryExtensions3.PolygonNormal(GeometryExtensions2.Reverse(aa), 1E-06);
            if (ac == null) return null;
            Vector3D ad = GeometryExtensions3.PolyhedronCentroid(aa, 1E-06);
            // Falls back to the mean of the clustered corners when no polyhedron centroid can be
            // formed.
            if (ad == null) ad = GeometryExtensions3.PointCentroid(App.Geometry.GeometryExtensions.CollapseClusters(aa.Corners, 1E-06));
            LineSegment ae = new LineSegment() { First = ad, Second = GeometryExtensions2.Translate(ad, ac) };
            List<Vector3D> af = GeometryExtensions3.GetVertices(aa, 1E-06, 1E-06);
            bool ah = false;
            Matrix4x4 ai = null;
            // When every vertex has the same Z after rounding to 6 places, the outline is
            // horizontal. Picking the lowest point by Z would then be meaningless, so the outline
            // is rotated about the X axis through its centroid by about 90 degrees (1.5708 rad)
            // first.
            if (af.Min(at => Math.Round(at.Z, 6)) == af.Max(au => Math.Round(au.Z, 6)))
            {
                ai = GeometryFactory.RotationAboutAxis(GeometryExtensions3.PolyhedronCentroid(aa, 1E-06), new Vector3 { X = 1, Y = 0, Z = 0 }, 1.5708);
                aa = GeometryExtensions2.Transform(aa, ai);
                af = aa.Corners;
                ae.Second = GeometryExtensions2.Translate(ae.First, GeometryExtensions3.PolygonNormal(aa, 1E-06));
                ah = true;
            }
            Vector3D aj = null;
            // Among the vertices on the left of the centroid-to-normal line, the one with the
            // lowest Z wins; ties keep the first seen. The result is null when no vertex
            // qualifies.
            foreach (Vector3D ak in af)
            {
                if (IsLeftOfSegment(ae, ak))
                {
                    if (aj == null || aj.Z > ak.Z)
                    {
                        aj = ak;
                    }
                }
            }
            // Maps the chosen vertex back through the inverse rotation so the caller gets it in
            // the original frame.
            if (ah && aj != null) aj = GeometryExtensions2.Transform(aj, GeometryExtensions2.Inverse(ai));
            return aj;
        }

        public static Vector3D FindOppositePoint(this Polyline aa, List<Order> ab)
        {
            if (aa == null)
            {
                Logger.Debug(StringTable.PolylineIsNullForOpposite());
                return null;
            }
            else if (ab == null)
            {
                Logger.Debug(StringTable.OrdersAreNullForPolylineOpposite());
                return null;
            }
            Vector3 ac = GeometryExtensions3.PolygonNormal(aa, 1E-06);
            if (!IsOutsideGroups(aa, ab, 1E-06)) ac = GeometryExtensions3.PolygonNormal(GeometryExtensions2.Reverse(aa), 1E-06);
            if (ac == null) return null;
            Vector3D ad = GeometryExtensions3.PolyhedronCentroid(aa, 1E-06);
            if (ad == null) ad = GeometryExtensions3.PointCentroid(App.Geometry.GeometryExtensions.CollapseClusters(aa.Corners, 1E-06));
            LineSegment ae = new LineSegment() { First = ad, Second = GeometryExtensions2.Translate(ad, ac) };
            List<Vector3D> af = GeometryExtensions3.GetVertices(aa, 1E-06, 1E-06);
            bool ah = false;
            Matrix4x4 ai = null;
            if (af.Min(a => Math.Round(a.Z, 6)) == af.Max(b => Math.Round(b.Z, 6)))
            {
                ai = GeometryFactory.RotationAboutAxis(GeometryExtensions3.PolyhedronCentroid(aa, 1E-06), new Vector3 { X = 1, Y = 0, Z = 0 }, 1.5708);
                aa = GeometryExtensions2.Transform(aa, ai);
                af = aa.Corners;
                ae.Second = GeometryExtensions2.Translate(ae.First, GeometryExtensions3.PolygonNormal(aa, 1E-06));
                ah = true;
            }
            Vector3D aj = null;
            foreach (Vector3D ak in af)
            {
                // Mirror of FindCrossingPoint: keeps the lowest vertex on the other side of the
                // centroid-to-normal line.
                if (!IsLeftOfSegment(ae, ak))
                {
                    if (aj == null || aj.Z > ak.Z)
                    {
                        aj = ak;
                    }
                }
            }
            if (ah && aj != null) aj = GeometryExtensions2.Transform(aj, GeometryExtensions2.Inverse(ai));
            return aj;
        }

        public static string MostCommonLabel(this List<Order> aa)
        {
            Dictionary<string, int> ab;
            List<string> ac = GetDistinctLabels(aa);
            ab = new Dictionary<string, int>();

            // Counts are pre-seeded from the distinct labels. A note missing from that set would
            // throw on increment, and the empty label is skipped.
            foreach (string ad in ac) ab.Add(ad, 0);

            foreach (Order ae in aa)
            {
                foreach (string af in ae.Notes)
                {
                    if (af != StringTable.EmptyLabel()) ab[af] += 1;
                }
            }
            // Ties resolve to the first maximum in dictionary order. With no labels, the key is
            // null.
            KeyValuePair<string, int> ah = ab.Where(ai => ai.Value == ab.Values.Max()).FirstOrDefault();
            return ah.Key;
        }

        public static TripleHolder<List<Curve2>, List<Curve2>, List<Curve2>> GetAllResults(this Container aa, double ab = 1E-06, double ac = 1E-06, double ad = 1E-06)
        {
            TripleHolder<List<Curve2>, List<Curve2>, List<Curve2>> ae = new TripleHolder<List<Curve2>, List<Curve2>, List<Curve2>>() { First = new List<Curve2>(), Second = new List<Curve2>(), Third = new List<Curve2>() };
            if (aa == null) return ae;
            // FindNearestEdge may return null, and that null is still added, so First holds one
            // element that can be null.
            ae.First.Add(FindNearestEdge(aa, ab, ac, ad));
            ae.Second.AddRange(GetInlierArcs(aa, ab, ac, ad));
            ae.Third.Add(FindWidestCrossing(aa, ab, ac, ad));
            return ae;
        }

        public static Curve2 FindNearestEdge(this Container aa, double ab = 1E-06, double ac = 1E-06, double ad = 1E-06)
        {
            if (aa == null) return null;
            double ae = ComputeAngle(aa, ab, ac);
            // Rejects angles within ad of 0 or 180; those cases return null after a user-visible
            // message.
            if ((ae >= 0 - ad && ae <= 0 + ad) || ae >= 180 - ad && ae <= 180 + ad)
            {
                Logger.Display(StringTable.AngleNotSupported());
                return null;
            }
            Polyline af = GetGeoCurve(aa);
            if (af == null) return null;
            double ah = double.MaxValue;
            Curve2 ai = null;
            foreach (Curve2 ao in GeometryExtensions2.SplitAtIntersections(af, GeometryExtensions3.GetVertices(af, 1E-06, 1E-06), 1E-06))
            {
                Vector3D ap = GeometryExtensions3.GetValue(ao);
                Vector3D aq = GeometryExtensions3.StartPoint(ao);
                // An edge is taken when both of its ends are at or below the best high-end so far.
                // The bar is then lowered to this edge's higher end, so the last edge that ties
                // wins.
                if (aq.Z <= ah && ap.Z <= ah)
                {
                    ah = Math.Max(aq.Z, ap.Z);
                    ai = ao;
                }
            }
            return ai;
        }

        public static Vector3D FindCrossingPoint(this Order aa, List<Order> ab)
        {
            if (aa == null)
            {
                Logger.Debug(StringTable.OrderIsNullForCrossing());
                return null;
            }
            else if (ab == null)
            {
                Logger.Debug(StringTable.OrdersAreNullForCrossing());
                return null;
            }
            return FindCrossingPoint(GetGeoCurve(aa), ab);
        }

        public static Vector3D FindOppositePoint(this Order aa, List<Order> ab)
        {
            if (aa == null)
            {
                Logger.Debug(StringTable.OrderIsNullForOpposite());
                return null;
            }
            else if (ab == null)
            {
                Logger.Debug(StringTable.OrdersAreNullForOpposite());
                return null;
            }
            return FindOppositePoint(GetGeoCurve(aa), ab);
        }
}
}
