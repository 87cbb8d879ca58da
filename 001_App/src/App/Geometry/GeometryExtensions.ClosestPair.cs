/*
 * Finds a pair of points, one on each of two curves, with as short a distance between them as the
 * search reaches. The curves can be circular arcs, circles, composite curves, polylines and line
 * segments. Arc-circle and circle-circle pairs are solved directly. If the curves intersect, that
 * point is returned. Otherwise a seed point starts an alternating projection between the curves,
 * which is repeated from further starting points and compared with extra candidates. Composite
 * curves and polylines are split into member curves or corner-to-corner segments, each piece is
 * paired with the other curve, and the shortest pair wins; mirrored overloads call their
 * counterpart and swap First and Second of its result.
 */
using System.Collections.Generic;
using App.Contracts3;
using Geometry;

namespace App.Geometry
{
    public static partial class GeometryExtensions
    {
        /// <summary>
        /// Arc-to-circle search. When the curves intersect, the first intersection point is
        /// returned as both First and Second. Otherwise a seed is chosen and refined by alternating
        /// projection. The result is compared with the arc's EndPoint, the PresentValue point and a
        /// second refinement started 0.6 along the arc's parameter range, and the shortest pair is
        /// returned. ac only sets the exit threshold of the projection loops; every helper call
        /// here uses a fixed 0.000001 tolerance.
        /// </summary>
        public static PairHolder<Vector3D, Vector3D> ClosestPointPair(this CircularArc aa, Circle ab, double ac = 0.000001)
        {
            // Any intersection ends the search at once, so the returned distance is zero in that
            // case.
            List<Vector3D> ad = GeometryExtensions3.Intersect(aa, ab, 0.000001);
            if (ad.Count > 0) return new PairHolder<Vector3D, Vector3D> { First = ad[0], Second = ad[0] };
            else
            {
                PairHolder<Vector3D, Vector3D> ae = new PairHolder<Vector3D, Vector3D>();
                // Each curve gets a fitted Pose; each Pose is then met with the other curve, so
                // that a seed lies on one curve and in the other's plane.
                Pose af = FitPlaneDynamic(aa, 0.000001);
                Pose ah = FitPlaneDynamic(ab, 0.000001);
                List<Vector3D> ai = new List<Vector3D>();
                Vector3D aj = null;
                // First seed attempt: where the arc meets the circle's Pose. A single hit is used
                // as is. With two hits, the one whose Length to the circle is smaller wins, and
                // ties take the second hit.
                if ((ai = GeometryExtensions3.IntersectArcWithLine(aa, ah, 0.000001)).Count != 0)
                {
                    if (ai.Count == 1) aj = ai[0];
                    else
                        if (GeometryExtensions3.Length(ai[0], ab) < GeometryExtensions3.Length(ai[1], ab)) { aj = ai[0]; }
                    else
                    {
                        aj = ai[1];
                    }
                }
                else if ((ai = GeometryExtensions3.IntersectCircleWithLine(ab, af, 0.000001)).Count != 0)
                {
                    // Reached only when the arc had no hit on the circle's Pose, so aj is still
                    // null and each inner branch takes its first assignment. With two hits on the
                    // circle, the one whose DistanceToRay to the arc is smaller is chosen.
                    if (ai.Count == 1)
                    {
                        if (aj == null) aj = ai[0];
                        else
                            if (GeometryExtensions3.Length(aj, ab) > GeometryExtensions3.DistanceToRay(ai[0], aa)) aj = ai[0];
                    }
                    else
                    {
                        if (GeometryExtensions3.DistanceToRay(ai[0], aa) < GeometryExtensions3.DistanceToRay(ai[1], aa))
                        {
                            if (aj == null) aj = ai[0];
                            else
                                if (GeometryExtensions3.Length(aj, ab) > GeometryExtensions3.DistanceToRay(ai[0], aa)) aj = ai[0];
                        }
                        else
                        {
                            if (aj == null) aj = ai[1];
                            else
                                if (GeometryExtensions3.Length(aj, ab) > GeometryExtensions3.DistanceToRay(ai[1], aa)) aj = ai[1];
                        }
                    }
                }

                // ak holds the previous pair in the first refinement loop, am the current pair of
                // the second start and al its previous pair.
                PairHolder<Vector3D, Vector3D> ak = new PairHolder<Vector3D, Vector3D>();
                PairHolder<Vector3D, Vector3D> al = new PairHolder<Vector3D, Vector3D>();
                PairHolder<Vector3D, Vector3D> am = new PairHolder<Vector3D, Vector3D>();
                if (aj != null)
                {
                    // A seed from the first attempt lies on the arc and one from the second on the
                    // circle. LiesOn decides which curve the seed belongs to, and its partner is
                    // the ClosestPoint on the other curve.
                    if (GeometryExtensions3.LiesOn(aj, aa, 0.000001))
                    {
                        ae.First = aj;
                        ae.Second = GeometryExtensions3.ClosestPoint(ab, ae.First, 0.000001);
                    }
                    else
                    {
                        ae.Second = aj;
                        ae.First = GeometryExtensions3.ClosestPoint(aa, ae.Second, 0.000001);
                    }
                    // Each pass projects the current Second onto the circle and that point back
                    // onto the arc. The loop continues only while both points moved by more than
                    // ac * ac, so it stops once either step is that small; with the default ac of
                    // 0.000001 the threshold is 1e-12.
                    do
                    {

                        ak.First = ae.First;
                        ak.Second = ae.Second;
                        ae.First = GeometryExtensions3.ClosestPoint(ab, ae.Second, 0.000001);
                        ae.Second = GeometryExtensions3.ClosestPoint(aa, ae.First, 0.000001);
                    } while (GeometryExtensions3.Distance(ak.Second, ae.Second) > ac * ac && GeometryExtensions3.Distance(ak.First, ae.First) > ac * ac);
                }
                else
                {
                    // No plane-based seed: a segment runs from the arc's center to the circle's
                    // Origin. The First points of its ClosestPoints with the arc (ao) and with the
                    // circle (ap) become candidate seeds.
                    LineSegment an = new LineSegment { First = GeometryExtensions3.CenterOfArc(aa, 0.000001), Second = ab.Origin };
                    Vector3D ao = ClosestPoints(an, aa, 0.000001).First;
                    Vector3D ap = ClosestPoints(an, ab, 0.000001).First;
                    // aj is always null in this branch, so ao is the starting candidate.
                    if (aj == null ) aj = ao;
                    // ao replaces aj when its Length to the circle is below aj's DistanceToRay to
                    // the arc or aj's Length to the circle. ap is then tested the same way, scored
                    // by its DistanceToRay to the arc.
                    if (GeometryExtensions3.Length(ao, ab) < GeometryExtensions3.DistanceToRay(aj, aa) || GeometryExtensions3.Length(ao, ab) < GeometryExtensions3.Length(aj, ab)) aj = ao;
                    if (GeometryExtensions3.DistanceToRay(ap, aa) < GeometryExtensions3.DistanceToRay(aj, aa) || GeometryExtensions3.DistanceToRay(ap, aa) < GeometryExtensions3.Length(aj, ab)) aj = ap;
                    if (GeometryExtensions3.LiesOn(aj, aa, 0.000001))
                    {
                        ae.First = aj;
                        ae.Second = GeometryExtensions3.ClosestPoint(ab, aj, 0.000001);
                    }
                    else
                    {
                        ae.Second = aj;
                        ae.First = GeometryExtensions3.ClosestPoint(aa, aj, 0.000001);
                    }
                    do
                    {
                        ak.First = ae.First;
                        ak.Second = ae.Second;
                        ae.First = GeometryExtensions3.ClosestPoint(ab, ae.Second, 0.000001);
                        ae.Second = GeometryExtensions3.ClosestPoint(aa, ae.First, 0.000001);
                    } while (GeometryExtensions3.Distance(ak.Second, ae.Second) > ac * ac && GeometryExtensions3.Distance(ak.First, ae.First) > ac * ac);
                }
                // The arc's EndPoint and its closest circle point replace the pair when they are
                // closer, because the nearest spot on an arc can sit at its end, where projection
                // may not settle.
                if (GeometryExtensions3.Distance(GeometryExtensions3.EndPoint(aa), GeometryExtensions3.ClosestPoint(ab, GeometryExtensions3.EndPoint(aa), 0.000001)) < GeometryExtensions3.Distance(ae.First, ae.Second))
                {
                    ae.First = GeometryExtensions3.EndPoint(aa);
                    ae.Second = GeometryExtensions3.ClosestPoint(ab, ae.First, 0.000001);
                }

                // The same test for the point PresentValue gives for the arc.
                if (GeometryExtensions3.Distance(GeometryExtensions3.PresentValue(aa), GeometryExtensions3.ClosestPoint(ab, GeometryExtensions3.PresentValue(aa), 0.000001)) < GeometryExtensions3.Distance(ae.First, ae.Second))
                {
                    ae.First = GeometryExtensions3.PresentValue(aa);
                    ae.Second = GeometryExtensions3.ClosestPoint(ab, ae.First, 0.000001);
                }

                // Second start: ae.First is projected to an arc parameter, 0.6 is added and the
                // sum is wrapped with % 1. For example, 0.7 gives 1.3 % 1 = 0.3, so this
                // refinement begins on a different stretch of the arc.
                aj = GeometryExtensions3.PointAtParameter(aa, (GeometryExtensions3.ProjectOntoArc(aa, ae.First, 0.000001) + 0.6) % 1);
                am.First = aj;
                am.Second = GeometryExtensions3.ClosestPoint(ab, aj, 0.000001);
                do
                {
                    al.First = am.First;
                    al.Second = am.Second;
                    am.First = GeometryExtensions3.ClosestPoint(ab, am.Second, 0.000001);
                    am.Second = GeometryExtensions3.ClosestPoint(aa, am.First, 0.000001);
                } while (GeometryExtensions3.Distance(al.Second, am.Second) > ac * ac && GeometryExtensions3.Distance(al.First, am.First) > ac * ac);
                // The shorter of the two refined pairs is kept, and ae is kept on a tie; ae
                // already includes the EndPoint and PresentValue checks.
                if (GeometryExtensions3.Distance(ae.First, ae.Second) > GeometryExtensions3.Distance(am.First, am.Second)) ae = am;
                return ae;
            }
        }

        /// <summary>
        /// Delegates to the CompositeCurve-versus-arc overload and swaps the two points of its
        /// result. ac is not passed on.
        /// </summary>
        public static PairHolder<Vector3D, Vector3D> ClosestPointPair(this CircularArc aa, CompositeCurve ab, double ac = 0.000001)
        {
            PairHolder<Vector3D, Vector3D> ad = ClosestPointPair(ab, aa, 0.000001);
            return new PairHolder<Vector3D, Vector3D> { First = ad.Second, Second = ad.First };
        }

        /// <summary>
        /// Delegates to the Polyline-versus-arc overload and swaps the result's points.
        /// </summary>
        public static PairHolder<Vector3D, Vector3D> ClosestPointPair(this CircularArc aa, Polyline ab, double ac = 0.000001)
        {
            PairHolder<Vector3D, Vector3D> ad = ClosestPointPair(ab, aa, 0.000001);
            return new PairHolder<Vector3D, Vector3D> { First = ad.Second, Second = ad.First };
        }

        /// <summary>
        /// Uses ClosestPoints of the segment with the circle and swaps the result's points.
        /// </summary>
        public static PairHolder<Vector3D, Vector3D> ClosestPointPair(this Circle aa, LineSegment ab, double ac = 0.000001)
        {
            PairHolder<Vector3D, Vector3D> ad = ClosestPoints(ab, aa, 0.000001);
            return new PairHolder<Vector3D, Vector3D> { First = ad.Second, Second = ad.First };
        }

        /// <summary>
        /// Reuses the arc-versus-circle search and swaps its points.
        /// </summary>
        public static PairHolder<Vector3D, Vector3D> ClosestPointPair(this Circle aa, CircularArc ab, double ac = 0.000001)
        {
            PairHolder<Vector3D, Vector3D> ad = ClosestPointPair(ab, aa, 0.000001);
            return new PairHolder<Vector3D, Vector3D> { First = ad.Second, Second = ad.First };
        }

        /// <summary>
        /// Circle-to-circle search with the same seeding as the arc version, but scored with Length
        /// to each circle throughout. With a seed, two refinements start a quarter and three
        /// quarters of a turn away and the shorter one is returned. Without a seed, it uses the
        /// centers' segment and a second start 0.6 of a turn away.
        /// </summary>
        public static PairHolder<Vector3D, Vector3D> ClosestPointPair(this Circle aa, Circle ab, double ac = 0.000001)
        {
            List<Vector3D> ad = GeometryExtensions3.Intersect(aa, ab, 0.000001);
            if (ad.Count > 0) return new PairHolder<Vector3D, Vector3D> { First = ad[0], Second = ad[0] };
            else
            {
                PairHolder<Vector3D, Vector3D> ae = new PairHolder<Vector3D, Vector3D>();
                Pose af = FitPlaneDynamic(aa, 0.000001);
                Pose ah = FitPlaneDynamic(ab, 0.000001);
                List<Vector3D> ai = new List<Vector3D>();
                Vector3D aj = null;
                // A single hit of the first circle on the second's Pose is used as is. With two
                // hits, the one with the smaller Length to ab wins.
                if ((ai = GeometryExtensions3.IntersectCircleWithLine(aa, ah, 0.000001)).Count != 0)
                {
                    if (ai.Count == 1) aj = ai[0];
                    else
                        if (GeometryExtensions3.Length(ai[0], ab) < GeometryExtensions3.Length(ai[1], ab)) { aj = ai[0]; }
                    else
                    {
                        aj = ai[1];
                    }
                }
                else if ((ai = GeometryExtensions3.IntersectCircleWithLine(ab, af, 0.000001)).Count != 0)
                {
                    // Reached only after no hit in the first test, so aj is null and the chosen
                    // hit is taken directly. With two hits, the one with the smaller Length to aa
                    // is chosen.
                    if (ai.Count == 1)
                    {
                        if (aj == null) aj = ai[0];
                        else
                            if (GeometryExtensions3.Length(aj, ab) > GeometryExtensions3.Length(ai[0], aa)) aj = ai[0];
                    }
                    else
                    {
                        if (GeometryExtensions3.Length(ai[0], aa) < GeometryExtensions3.Length(ai[1], aa))
                        {
                            if (aj == null) aj = ai[0];
                            else
                                if (GeometryExtensions3.Length(aj, ab) > GeometryExtensions3.Length(ai[0], aa)) aj = ai[0];
                        }
                        else
                        {
                            if (aj == null) aj = ai[1];
                            else
                                if (GeometryExtensions3.Length(aj, ab) > GeometryExtensions3.Length(ai[1], aa)) aj = ai[1];
                        }
                    }
                }

                PairHolder<Vector3D, Vector3D> ak = new PairHolder<Vector3D, Vector3D>();
                PairHolder<Vector3D, Vector3D> al = new PairHolder<Vector3D, Vector3D>();
                PairHolder<Vector3D, Vector3D> am = new PairHolder<Vector3D, Vector3D>();
                if (aj != null)
                {
                    // Two starts are spread from the seed's circle parameter p: p + 0.25 and (p +
                    // 0.75) % 1, so p = 0.5 gives 0.75 and 0.25. They lie on aa when the seed is
                    // on aa and on ab otherwise. ae's partner is the closest point to the seed
                    // itself, and al's partner is the closest point to al's own start.
                    if (GeometryExtensions3.LiesOn(aj, aa, 0.000001))
                    {
                        ae.First = GeometryExtensions3.PointAtParameter(aa, GeometryExtensions3.ProjectOntoCircle(aa, aj, 0.000001) + 0.25);
                        ae.Second = GeometryExtensions3.ClosestPoint(ab, aj, 0.000001);
                        al.First = GeometryExtensions3.PointAtParameter(aa, (GeometryExtensions3.ProjectOntoCircle(aa, aj, 0.000001) + 0.75) % 1);
                        al.Second = GeometryExtensions3.ClosestPoint(ab, al.First, 0.000001);
                    }
                    else
                    {
                        ae.Second = GeometryExtensions3.PointAtParameter(ab, GeometryExtensions3.ProjectOntoCircle(ab, aj, 0.000001) + 0.25);
                        ae.First = GeometryExtensions3.ClosestPoint(aa, aj, 0.000001);
                        al.Second = GeometryExtensions3.PointAtParameter(ab, (GeometryExtensions3.ProjectOntoCircle(ab, aj, 0.000001) + 0.75) % 1);
                        al.First = GeometryExtensions3.ClosestPoint(aa, al.Second, 0.000001);
                    }

                    // Both starts go through the same alternating projection and exit test as the
                    // arc version, with am and ak holding the previous pairs.
                    do
                    {

                        am.First = ae.First;
                        am.Second = ae.Second;
                        ae.First = GeometryExtensions3.ClosestPoint(ab, ae.Second, 0.000001);
                        ae.Second = GeometryExtensions3.ClosestPoint(aa, ae.First, 0.000001);
                    } while (GeometryExtensions3.Distance(am.Second, ae.Second) > ac * ac && GeometryExtensions3.Distance(am.First, ae.First) > ac * ac);

                    do
                    {
                        ak.First = al.First;
                        ak.Second = al.Second;
                        al.First = GeometryExtensions3.ClosestPoint(ab, al.Second, 0.000001);
                        al.Second = GeometryExtensions3.ClosestPoint(aa, al.First, 0.000001);
                    } while (GeometryExtensions3.Distance(ak.Second, al.Second) > ac * ac && GeometryExtensions3.Distance(ak.First, al.First) > ac * ac);
                    // The shorter refined pair is returned, and al wins a tie.
                    if (GeometryExtensions3.Distance(ae.First, ae.Second) < GeometryExtensions3.Distance(al.First, al.Second)) return ae;
                    else return al;
                }
                else
                {
                    // Without a seed, a segment joins the two Origins. Its closest points to aa
                    // (ao) and to ab (ap) compete as seeds, scored by Length to each circle.
                    LineSegment an = new LineSegment { First = aa.Origin, Second = ab.Origin };
                    Vector3D ao = ClosestPoints(an, aa, 0.000001).First;
                    Vector3D ap = ClosestPoints(an, ab, 0.000001).First;
                    if (aj == null) aj = ao;
                    if (GeometryExtensions3.Length(ao, ab) < GeometryExtensions3.Length(aj, aa) || GeometryExtensions3.Length(ao, ab) < GeometryExtensions3.Length(aj, ab)) aj = ao;
                    if (GeometryExtensions3.Length(ap, aa) < GeometryExtensions3.Length(aj, aa) || GeometryExtensions3.Length(ap, aa) < GeometryExtensions3.Length(aj, ab)) aj = ap;
                    if (GeometryExtensions3.LiesOn(aj, aa, 0.000001))
                    {
                        ae.First = aj;
                        ae.Second = GeometryExtensions3.ClosestPoint(ab, aj, 0.000001);
                    }
                    else
                    {
                        ae.Second = aj;
                        ae.First = GeometryExtensions3.ClosestPoint(aa, aj, 0.000001);
                    }
                    do
                    {

                        am.First = ae.First;
                        am.Second = ae.Second;
                        ae.First = GeometryExtensions3.ClosestPoint(ab, ae.Second, 0.000001);
                        ae.Second = GeometryExtensions3.ClosestPoint(aa, ae.First, 0.000001);
                    } while (GeometryExtensions3.Distance(am.Second, ae.Second) > ac * ac && GeometryExtensions3.Distance(am.First, ae.First) > ac * ac);
                    // Second start 0.6 of a turn away from ae.First's parameter, wrapped with % 1,
                    // then refined like the first.
                    aj = GeometryExtensions3.PointAtParameter(aa, (GeometryExtensions3.ProjectOntoCircle(aa, ae.First, 0.000001) + 0.6) % 1);
                    al.First = aj;
                    al.Second = GeometryExtensions3.ClosestPoint(ab, aj, 0.000001);
                    do
                    {
                        ak.First = al.First;
                        ak.Second = al.Second;
                        al.First = GeometryExtensions3.ClosestPoint(ab, al.Second, 0.000001);
                        al.Second = GeometryExtensions3.ClosestPoint(aa, al.First, 0.000001);
                    } while (GeometryExtensions3.Distance(ak.Second, al.Second) > ac * ac && GeometryExtensions3.Distance(ak.First, al.First) > ac * ac);
                    // ae is replaced only when al is strictly shorter.
                    if (GeometryExtensions3.Distance(ae.First, ae.Second) > GeometryExtensions3.Distance(al.First, al.Second)) ae = al;
                    return ae;
                }
            }
        }

        public static PairHolder<Vector3D, Vector3D> ClosestPointPair(this Circle aa, CompositeCurve ab, double ac = 0.000001)
        {
            PairHolder<Vector3D, Vector3D> ad = ClosestPointPair(ab, aa, 0.000001);
            return new PairHolder<Vector3D, Vector3D> { First = ad.Second, Second = ad.First };
        }

        public static PairHolder<Vector3D, Vector3D> ClosestPointPair(this Circle aa, Polyline ab, double ac = 0.000001)
        {
            PairHolder<Vector3D, Vector3D> ad = ClosestPointPair(ab, aa, 0.000001);
            return new PairHolder<Vector3D, Vector3D> { First = ad.Second, Second = ad.First };
        }

        /// <summary>
        /// Each member of Curves is paired with the segment and the pair with the smallest Distance
        /// is kept, the earlier one on ties. Curves must hold at least one curve, since Curves[0]
        /// seeds the result. ac is not used.
        /// </summary>
        public static PairHolder<Vector3D, Vector3D> ClosestPointPair(this CompositeCurve aa, LineSegment ab, double ac = 0.000001)
        {
            PairHolder<Vector3D, Vector3D> ad = ClosestPointsOrdered(ab, aa.Curves[0], 0.000001);
            PairHolder<Vector3D, Vector3D> ae = new PairHolder<Vector3D, Vector3D>();
            for (int af = 1; af < aa.Curves.Count; af++)
            {
                ae = ClosestPointsOrdered(aa.Curves[af], ab, 0.000001);
                if (GeometryExtensions3.Distance(ae.First, ae.Second) < GeometryExtensions3.Distance(ad.First, ad.Second)) ad = ae;
            }
            return ad;
        }

        /// <summary>
        /// Same scan over Curves, paired with the arc.
        /// </summary>
        public static PairHolder<Vector3D, Vector3D> ClosestPointPair(this CompositeCurve aa, CircularArc ab, double ac = 0.000001)
        {
            PairHolder<Vector3D, Vector3D> ad = ClosestPointsOrdered(ab, aa.Curves[0], 0.000001);
            PairHolder<Vector3D, Vector3D> ae = new PairHolder<Vector3D, Vector3D>();
            for (int af = 1; af < aa.Curves.Count; af++)
            {
                ae = ClosestPointsOrdered(aa.Curves[af], ab, 0.000001);
                if (GeometryExtensions3.Distance(ae.First, ae.Second) < GeometryExtensions3.Distance(ad.First, ad.Second)) ad = ae;
            }
            return ad;
        }

        /// <summary>
        /// Same scan over Curves, paired with the circle.
        /// </summary>
        public static PairHolder<Vector3D, Vector3D> ClosestPointPair(this CompositeCurve aa, Circle ab, double ac = 0.000001)
        {
            PairHolder<Vector3D, Vector3D> ad = ClosestPointsOrdered(ab, aa.Curves[0], 0.000001);
            PairHolder<Vector3D, Vector3D> ae = new PairHolder<Vector3D, Vector3D>();
            for (int af = 1; af < aa.Curves.Count; af++)
            {
                ae = ClosestPointsOrdered(aa.Curves[af], ab, 0.000001);
                if (GeometryExtensions3.Distance(ae.First, ae.Second) < GeometryExtensions3.Distance(ad.First, ad.Second)) ad = ae;
            }
            return ad;
        }

        /// <summary>
        /// Same scan over Curves, paired with the polyline.
        /// </summary>
        public static PairHolder<Vector3D, Vector3D> ClosestPointPair(this CompositeCurve aa, Polyline ab, double ac = 0.000001)
        {
            PairHolder<Vector3D, Vector3D> ai = ClosestPointsOrdered(ab, aa.Curves[0], 0.000001);
            PairHolder<Vector3D, Vector3D> aj = new PairHolder<Vector3D, Vector3D>();
            for (int ak = 1; ak < aa.Curves.Count; ak++)
            {
                aj = ClosestPointsOrdered(aa.Curves[ak], ab, 0.000001);
                if (GeometryExtensions3.Distance(aj.First, aj.Second) < GeometryExtensions3.Distance(ai.First, ai.Second)) ai = aj;
            }
            return ai;
        }

        /// <summary>
        /// Same scan over Curves, paired with the other composite curve.
        /// </summary>
        public static PairHolder<Vector3D, Vector3D> ClosestPointPair(this CompositeCurve aa, CompositeCurve ab, double ac = 0.000001)
        {
            PairHolder<Vector3D, Vector3D> ad = ClosestPointsOrdered(ab, aa.Curves[0], 0.000001);
            PairHolder<Vector3D, Vector3D> ae = new PairHolder<Vector3D, Vector3D>();
            for (int af = 1; af < aa.Curves.Count; af++)
            {
                ae = ClosestPointsOrdered(aa.Curves[af], ab, 0.000001);
                if (GeometryExtensions3.Distance(ae.First, ae.Second) < GeometryExtensions3.Distance(ad.First, ad.Second)) ad = ae;
            }
            return ad;
        }

        /// <summary>
        /// One LineSegment is built per consecutive pair of Corners, so n corners give n - 1
        /// segments and no segment from the last corner back to the first. Fewer than two corners
        /// leave ad empty and ad[0] throws. Each segment's ClosestPoints with ab is measured and
        /// the shortest pair is kept, the earlier one on ties.
        /// </summary>
        public static PairHolder<Vector3D, Vector3D> ClosestPointPair(this Polyline aa, LineSegment ab, double ac = 0.000001)
        {
            List<LineSegment> ad = new List<LineSegment>();
            for (int ah = 0; ah < aa.Corners.Count - 1; ah++)
            {
                ad.Add(new LineSegment { First = aa.Corners[ah], Second = aa.Corners[ah + 1] });
            }
            PairHolder<Vector3D, Vector3D> ai = ClosestPoints(ab, ad[0], 0.000001);
            PairHolder<Vector3D, Vector3D> aj = new PairHolder<Vector3D, Vector3D>();
            for (int ak = 1; ak < ad.Count; ak++)
            {
                aj = ClosestPoints(ab, ad[ak], 0.000001);
                if (GeometryExtensions3.Distance(aj.First, aj.Second) < GeometryExtensions3.Distance(ai.First, ai.Second)) ai = aj;
            }
            return ai;
        }

        /// <summary>
        /// Splits the polyline into corner-to-corner segments as above and keeps the segment pair
        /// closest to the arc.
        /// </summary>
        public static PairHolder<Vector3D, Vector3D> ClosestPointPair(this Polyline aa, CircularArc ab, double ac = 0.000001)
        {
            List<LineSegment> ad = new List<LineSegment>();
            for (int ah = 0; ah < aa.Corners.Count - 1; ah++)
            {
                ad.Add(new LineSegment { First = aa.Corners[ah], Second = aa.Corners[ah + 1] });
            }
            PairHolder<Vector3D, Vector3D> ai = ClosestPoints(ab, ad[0], 0.000001);
            PairHolder<Vector3D, Vector3D> aj = new PairHolder<Vector3D, Vector3D>();
            for (int ak = 1; ak < ad.Count; ak++)
            {
                aj = ClosestPoints(ad[ak], ab, 0.000001);
                if (GeometryExtensions3.Distance(aj.First, aj.Second) < GeometryExtensions3.Distance(ai.First, ai.Second)) ai = aj;
            }
            return ai;
        }

        /// <summary>
        /// Splits the polyline into corner-to-corner segments as above and keeps the segment pair
        /// closest to the circle.
        /// </summary>
        public static PairHolder<Vector3D, Vector3D> ClosestPointPair(this Polyline aa, Circle ab, double ac = 0.000001)
        {
            List<LineSegment> ad = new List<LineSegment>();
            for (int ah = 0; ah < aa.Corners.Count - 1; ah++)
            {
                ad.Add(new LineSegment { First = aa.Corners[ah], Second = aa.Corners[ah + 1] });
            }
            PairHolder<Vector3D, Vector3D> ai = ClosestPoints(ad[0], ab, 0.000001);
            PairHolder<Vector3D, Vector3D> aj = new PairHolder<Vector3D, Vector3D>();
            for (int ak = 1; ak < ad.Count; ak++)
            {
                aj = ClosestPoints(ad[ak], ab, 0.000001);
                if (GeometryExtensions3.Distance(aj.First, aj.Second) < GeometryExtensions3.Distance(ai.First, ai.Second)) ai = aj;
            }
            return ai;
        }

        /// <summary>
        /// Delegates to the CompositeCurve-versus-Polyline overload and swaps the result's points.
        /// </summary>
        public static PairHolder<Vector3D, Vector3D> ClosestPointPair(this Polyline aa, CompositeCurve ab, double ac = 0.000001)
        {
            PairHolder<Vector3D, Vector3D> ad = ClosestPointPair(ab, aa, 0.000001);
            return new PairHolder<Vector3D, Vector3D> { First = ad.Second, Second = ad.First };
        }

        /// <summary>
        /// aa is split into segments. The first segment is measured with the
        /// Polyline-versus-LineSegment overload on ab, which splits ab too. The remaining segments
        /// go through ClosestPoints with ab, and the pair with the smallest Distance is kept.
        /// </summary>
        public static PairHolder<Vector3D, Vector3D> ClosestPointPair(this Polyline aa, Polyline ab, double ac = 0.000001)
        {
            List<LineSegment> ad = new List<LineSegment>();
            for (int ah = 0; ah < aa.Corners.Count - 1; ah++)
            {
                ad.Add(new LineSegment { First = aa.Corners[ah], Second = aa.Corners[ah + 1] });
            }
            PairHolder<Vector3D, Vector3D> ai = ClosestPointPair(ab, ad[0], 0.000001);
            PairHolder<Vector3D, Vector3D> aj = new PairHolder<Vector3D, Vector3D>();
            for (int ak = 1; ak < ad.Count; ak++)
            {
                aj = ClosestPoints(ad[ak], ab, 0.000001);
                if (GeometryExtensions3.Distance(aj.First, aj.Second) < GeometryExtensions3.Distance(ai.First, ai.Second)) ai = aj;
            }

            return ai;
        }
    }
}
