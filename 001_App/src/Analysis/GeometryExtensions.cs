/*
 * Static extension helpers that turn records, orders and containers into polylines or numbers:
 * area sums, Z extents of bounds, a bearing for a closed polyline, a compass label for an angle,
 * filtering and de-duplication of orders and order paths, timestamp conversion, and a search for a
 * vertex on one side of a segment from a polygon's centroid. Many methods convert their input with
 * ToPolyline and then hand the geometry to GeometryExtensions2 or GeometryExtensions3 with a fixed
 * tolerance of 1E-06. Most methods that check for null log the fact and return a sentinel (0, -1,
 * null, DateTime.Now or empty lists) instead of throwing.
 */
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
using ShapeExtensions = Geometry.Sections.ShapeExtensions;

namespace Analysis
{
    public static partial class GeometryExtensions
    {
        /// <summary>
        /// Adds up the ComputeArea of every sample in the list. A null list gives 0, and a null
        /// sample adds 0 because the Sample overload handles it.
        /// </summary>
        public static double ComputeArea(this EntryList aa)
        {
            if (aa == null)
            {
                Logger.Debug(StringTable.EntryListIsNull());
                return 0;
            }
            double a = 0;
            foreach (Sample f in aa.Entries)
            {
                a += f.ComputeArea();
            }
            return a;
        }
       
        /// <summary>
        /// Hands the work to the ComputeArea of the sample's Details. A null sample or null Details
        /// logs and yields 0.
        /// </summary>
        public static double ComputeArea(this Sample aa)
        {
            if (aa == null || aa.Details == null)
            {
                Logger.Debug(StringTable.SampleIsNull());
                return 0;
            }
            return aa.Details.ComputeArea();
        }

        /// <summary>
        /// Takes the first link that is an ExtendedRecord and returns 1 minus the larger of its
        /// Sigma and Tau. With Sigma 0.3 and Tau 0.7, B is 0.7 and the result is 0.3. A node with
        /// no ExtendedRecord link returns 0 without logging.
        /// </summary>
        public static double ComputeArea(this Node aa)
        {
            if (aa == null)
            {
                Logger.Debug(StringTable.NodeIsNull());
                return 0;
            }
            ExtendedRecord extendedRecord = aa.Links.Where(bb => bb is ExtendedRecord).FirstOrDefault() as ExtendedRecord;
            if (extendedRecord == null)
            {
                return 0;
            }
            double B = Math.Max(extendedRecord.Sigma, extendedRecord.Tau);
            // Only a B in the range 0 to 1 inclusive is used. Outside that range the method logs
            // and returns 0, which is also what a B of exactly 1 yields.
            if (B > 1 || B < 0)
            {
                Logger.Debug(StringTable.RatioOutOfRange());
                return 0;
            }
            return 1 - B;
        }

        /// <summary>
        /// Keeps the paths whose list holds this order, as judged by List.Contains. The paths keep
        /// their input order.
        /// </summary>
        public static List<List<Order>> FilterPathsContaining(this Order aa, List<List<Order>> ab)
        {
            return ab.Where(cc => cc.Contains(aa)).ToList();
        }
        /// <summary>
        /// Returns the lowest Z of the bounding box of the container's polyline, not an angle
        /// computed from it. A null container gives -1.
        /// </summary>
        public static double StartAngle(this Container aa)
        {
            if (aa == null)
            {
                Logger.Debug(StringTable.ContainerIsNullForStartAngle());
                return -1;
            }
            BoundingBox cd = GeometryExtensions3.DynamicBounds(ToPolyline(aa));
            double ce = cd.Min.Z;
            return ce;
        }
        /// <summary>
        /// Returns the Z extent of the polyline's bounding box. With Min.Z 2 and Max.Z 5 the result
        /// is 3. A null container gives -1.
        /// </summary>
        public static double SweepAngle(this Container aa)
        {
            if (aa == null)
            {
                Logger.Debug(StringTable.ContainerIsNullForSweepAngle());
                return -1;
            }
            BoundingBox cf = GeometryExtensions3.DynamicBounds(ToPolyline(aa));
            double cg = cf.Max.Z - cf.Min.Z;
            return cg;
        }
        /// <summary>
        /// Checks both arguments, then passes the container's polyline to the Polyline overload.
        /// </summary>
        public static double BearingFrom(this Container aa, Vector3 ab)
        {
            if (aa == null)
            {
                Logger.Debug(StringTable.ContainerIsNullForBearing());
                return -1;
            }
            else if (ab == null)
            {
                Logger.Debug(StringTable.DirectionIsNull());
                return -1;
            }
            return BearingFrom(ToPolyline(aa), ab);
        }
        /// <summary>
        /// Computes a bearing in degrees, from 0 up to but not including 360, for the plane of a
        /// closed polyline. The plane comes from the first three vertices, and its normal is
        /// flipped when needed so the polyline winds counterclockwise around it. A polyline with
        /// fewer than three vertices, or one that is not closed, returns -1.
        /// </summary>
        public static double BearingFrom(this Polyline aa, Vector3 ab)
        {
            if (aa == null)
            {
                Logger.Debug(StringTable.PolylineIsNullForBearing());
                return -1;
            }
            else if (ab == null)
            {
                Logger.Debug(StringTable.DirectionIsNull());
                return -1;
            }
            List<Vector3D> ac = GeometryExtensions3.GetVertices(aa, 1E-06, 1E-06);
            if (ac.Count < 3 || !GeometryExtensions3.IsClosed2(aa, 1E-06)) return -1;
            Pose ad = GeometryFactory.CreatePlaneFromPoints(ac[0], ac[1], ac[2]);
            if (!GeometryExtensions3.IsCounterClockwise(aa, ad.Normal, 1E-06)) ad.Normal = -ad.Normal;
            double ae;
            // The checks on Z use exact equality on the normalized normal. A normal pointing
            // straight up gives 0 and one pointing straight down gives 180. Any normal even
            // slightly off vertical goes through the projection branch.
            if (GeometryExtensions2.Normalize(ad.Normal).Z == 1) ae = 0;
            else if (GeometryExtensions2.Normalize(ad.Normal).Z == -1) ae = 180;
            else
            {
                // Both the plane normal and the given direction are projected onto the plane
                // defined by Pose.Forward. The signed angle between them is then measured about
                // UnitZ and converted from radians to degrees.
                Vector3 am = GeometryExtensions2.ProjectVectorOntoPlane(ad.Normal, Pose.Forward);
                Vector3 an = GeometryExtensions2.ProjectVectorOntoPlane(ab, Pose.Forward);
                ae = GeometryExtensions3.SignedVectorAngle(am, an, Vector3.UnitZ) * (180 / Math.PI);
                // Moves negative angles into the range 0 to 360. For example, -90 becomes 270.
                if (ae < 0) ae = 360 + ae;
            }
            return ae;
        }

        /// <summary>
        /// Returns the bounds that BoundsOfShapeGroupWrapper gives for the order's polyline, or
        /// null for a null order.
        /// </summary>
        public static BoundingBox ToCircle(this Order aa)
        {
            if (aa == null)
            {
                Logger.Debug(StringTable.OrderIsNullForCircle());
                return null;
            }
            return GeometryExtensions3.BoundsOfShapeGroupWrapper(ToPolyline(aa));
        }
        /// <summary>
        /// Takes the angle aa in radians and ab as the number of compass points; only 4, 8, 16 and
        /// 32 are supported. An angle beyond plus or minus 2π only triggers a displayed message,
        /// and the mapping still runs.
        /// </summary>
        public static string ToCompassPoint(double aa, int ab = 8)
        {
            if (aa > 2 * Math.PI || aa < -2 * Math.PI)
            {
                Logger.Display(StringTable.AngleOutOfRange());
            }
            Dictionary<int, List<string>> ac = new Dictionary<int, List<string>>
            {
                {
                    4,
                    new List<string> { StringTable.CompassPoint00(), StringTable.CompassPoint08(), StringTable.CompassPoint16(), StringTable.CompassPoint24() }
                },
                {
                    8,
                    new List<string> { StringTable.CompassPoint00(), StringTable.CompassPoint04(), StringTable.CompassPoint08(), StringTable.CompassPoint12(), StringTable.CompassPoint16(), StringTable.CompassPoint20(), StringTable.CompassPoint24(), StringTable.CompassPoint28() }
                },
                {
                    16,
                    new List<string> { StringTable.CompassPoint00(), StringTable.CompassPoint02(), StringTable.CompassPoint04(), StringTable.CompassPoint06(), StringTable.CompassPoint08(), StringTable.CompassPoint10(), StringTable.CompassPoint12(), StringTable.CompassPoint14(), StringTable.CompassPoint16(), StringTable.CompassPoint18(), StringTable.CompassPoint20(), StringTable.CompassPoint22(), StringTable.CompassPoint24(), StringTable.CompassPoint26(), StringTable.CompassPoint28(), StringTable.CompassPoint30() }
                },
                {
                    32,
                    new List<string> { StringTable.CompassPoint00(), StringTable.CompassPoint01(), StringTable.CompassPoint02(), StringTable.CompassPoint03(), StringTable.CompassPoint04(), StringTable.CompassPoint05(), StringTable.CompassPoint06(), StringTable.CompassPoint07(), StringTable.CompassPoint08(), StringTable.CompassPoint09(), StringTable.CompassPoint10(), StringTable.CompassPoint11(), StringTable.CompassPoint12(), StringTable.CompassPoint13(), StringTable.CompassPoint14(), StringTable.CompassPoint15(), StringTable.CompassPoint16(), StringTable.CompassPoint17(), StringTable.CompassPoint18(), StringTable.CompassPoint19(), StringTable.CompassPoint20(), StringTable.CompassPoint21(), StringTable.CompassPoint22(), StringTable.CompassPoint23(), StringTable.CompassPoint24(), StringTable.CompassPoint25(), StringTable.CompassPoint26(), StringTable.CompassPoint27(), StringTable.CompassPoint28(), StringTable.CompassPoint29(), StringTable.CompassPoint30(), StringTable.CompassPoint31() }
                }
            };

            // An unsupported point count logs the supported counts and returns null.
            if (!ac.Keys.ToList().Contains(ab))
            {
                Logger.Debug(string.Format(StringTable.UnsupportedPointCountFormat(), string.Join(StringTable.Text238(), ac.Keys)));
                return null;
            }
            // Converts the angle to degrees. From here on, aa is in degrees, which is why the
            // final log message converts it back to radians.
            aa = aa * 180 / Math.PI;
            int ad = 0;
            foreach (string aj in ac[ab])
            {
                // Each sector is 360 divided by the number of labels wide and is centred on its
                // index times that width. With 8 points the width is 45 and the half-width 22.5,
                // so 100 degrees falls in index 2's range from 67.5 up to 112.5 and returns the
                // third label.
                double ak = (double)360 / ac[ab].Count;
                double al = ak / 2;
                if (ad == 0)
                {
                    // The first label's sector wraps around zero, covering angles at or above 360
                    // minus the half-width and angles below the half-width.
                    if (aa >= 360 - al || aa < al)
                    {
                        return aj;
                    }
                }
                else
                {
                    if (aa >= ad * ak - al && aa < ad * ak + al)
                    {
                        return aj;
                    }
                }
                ad++;
            }
            Logger.Debug(string.Format(StringTable.NoCompassPointFormat(), aa, aa * Math.PI / 180));
            return null;
        }
        /// <summary>
        /// Orders whose Priority is Straight are merged into regions by BuildRegions with tolerance
        /// 1E-06. Every other order is converted on its own and appended after those regions.
        /// </summary>
        public static List<Polyline> ToPolygonList(this List<Order> aa)
        {
            List<Polyline> ab = new List<Polyline>();
            List<Polyline> ac = new List<Polyline>();
            foreach (Order ad in aa)
            {
                if (ad.Priority == UnitCode.Straight) ab.Add(ToPolyline(ad)); else ac.Add(ToPolyline(ad));
            }
            List<Polyline> af = App.Geometry.GeometryExtensions.BuildRegions(ab, 1E-06);
            af.AddRange(ac);
            return af;
        }

        /// <summary>
        /// Keeps only the paths for which HasRedundantContacts, with tolerance 1E-06, returns true.
        /// The paths keep their input order.
        /// </summary>
        public static List<List<Order>> FilterClosedPaths(this List<List<Order>> aa)
        {
            List<List<Order>> ab = new List<List<Order>>();
            foreach (List<Order> ad in aa)
            {
                if (HasRedundantContacts(ad, 1E-06)) ab.Add(ad);
            }
            return ab;
        }

        /// <summary>
        /// Counts every note that differs from EmptyLabel across all orders, using the keys that
        /// GetDistinctLabels produced, and returns the label with the highest count.
        /// </summary>
        public static string MostCommonLabel(this List<Order> aa)
        {
            Dictionary<string, int> ab;
            List<string> ac = GetDistinctLabels(aa);
            ab = new Dictionary<string, int>();

            foreach (string ad in ac) ab.Add(ad, 0);

            foreach (Order ae in aa)
            {
                foreach (string af in ae.Notes)
                {
                    if (af != StringTable.EmptyLabel()) ab[af] += 1;
                }
            }
            // When several labels tie for the maximum, the first such entry in the dictionary's
            // enumeration wins. When there are no labels at all, FirstOrDefault yields a default
            // pair, so the method returns null.
            KeyValuePair<string, int> ah = ab.Where(ai => ai.Value == ab.Values.Max()).FirstOrDefault();
            return ah.Key;
        }

        /// <summary>
        /// Compares each order with every later one using HasSameCoordinates and keeps the first
        /// occurrence. The caller's list is changed in place: each later duplicate becomes null.
        /// The returned list is a new one with all nulls removed, including nulls that were already
        /// in the input.
        /// </summary>
        public static List<Order> RemoveDuplicateFeatures(this List<Order> aa)
        {
            for (int ab = 0; ab < aa.Count; ab++)
            {
                if (aa[ab] == null) continue;
                for (int ad = ab + 1; ad < aa.Count; ad++)
                {
                    if (HasSameCoordinates(aa[ab], aa[ad])) aa[ad] = null;
                }
            }
            return aa.Where(a => a != null).ToList();
        }

        /// <summary>
        /// Two paths count as duplicates when they have the same number of orders and every order
        /// of the earlier path appears in the later one, in any order. The later path is replaced
        /// in the caller's list by an empty list.
        /// </summary>
        public static List<List<Order>> RemoveDuplicateFeatures(this List<List<Order>> aa)
        {
            for (int ab = 0; ab < aa.Count; ab++)
            {
                List<Order> ac = aa[ab];
                for (int ad = ab + 1; ad < aa.Count; ad++)
                {
                    List<Order> ae = aa[ad];
                    if (ae.Count != ac.Count) continue;
                    bool af = true;
                    foreach (Order ai in ac)
                    {
                        af &= ae.Contains(ai);
                        if (!af) break;
                    }
                    if (af)
                    {
                        aa[ad] = new List<Order>();
                    }
                }
            }
            // Dropping empty lists removes both the emptied duplicates and any paths that were
            // empty in the input.
            return aa.Where(a => a.Count != 0).ToList();
        }
        /// <summary>
        /// A null frame logs and returns the current local time. Otherwise the frame's Stamp is
        /// converted.
        /// </summary>
        public static DateTime ToDateTime(this Frame2 aa)
        {
            if (aa == null)
            {
                Logger.Debug(StringTable.FrameIsNull());
                return DateTime.Now;
            }
            return ToDateTime(aa.Stamp);
        }

        public static DateTime ToDateTime(this Timestamp aa)
        {
            if (aa == null)
            {
                Logger.Debug(StringTable.TimestampIsNull());
                return DateTime.Now;
            }
            // Builds the DateTime from the stamp's fields. Field values the DateTime constructor
            // rejects, such as month 13, throw ArgumentOutOfRangeException.
            return new DateTime(aa.Year, aa.Month, aa.Day, aa.Hour, aa.Minute, aa.Second, aa.Millisecond);
        }

        /// <summary>
        /// Returns, in input order, the orders for which ContainsAtom reports no match in the given
        /// paths.
        /// </summary>
        public static List<Order> ExcludePaths(this List<Order> aa, List<List<Order>> ab)
        {
            List<Order> ac = new List<Order>();
            foreach (Order ae in aa)
            {
                if (!ContainsAtom(ab, ae)) ac.Add(ae);
            }
            return ac;
        }

        public static TripleHolder<List<Curve2>, List<Curve2>, List<Curve2>> GetAllResults(this Container aa, double ab = 1E-06, double ac = 1E-06, double ad = 1E-06)
        {
            // All three lists are created up front, so a null container gives three empty lists
            // rather than null.
            TripleHolder<List<Curve2>, List<Curve2>, List<Curve2>> ae = new TripleHolder<List<Curve2>, List<Curve2>, List<Curve2>>() { First = new List<Curve2>(), Second = new List<Curve2>(), Third = new List<Curve2>() };
            if (aa == null) return ae;
            // FindNearestEdge can return null. That null is still added, so First then holds a
            // single null element; the same happens for Third if FindWidestCrossing returns null.
            ae.First.Add(FindNearestEdge(aa, ab, ac, ad));
            ae.Second.AddRange(GetInlierArcs(aa, ab, ac, ad));
            ae.Third.Add(FindWidestCrossing(aa, ab, ac, ad));
            return ae;
        }

        /// <summary>
        /// Primary, Secondary and Tertiary priorities count as valid straight away. Any other
        /// priority depends on IsSupportedKind.
        /// </summary>
        public static bool IsValidFeature(this Order aa)
        {
            if (aa == null)
            {
                Logger.Debug(StringTable.OrderIsNullForValidity());
                return false;
            }
            return aa.Priority == UnitCode.Primary || aa.Priority == UnitCode.Secondary || aa.Priority == UnitCode.Tertiary ? true : aa.IsSupportedKind();
        }
        /// <summary>
        /// Keeps the orders whose Notes count equals ab. A negative ab or one above 3 only produces
        /// a log or displayed message, and the filter still runs.
        /// </summary>
        public static List<Order> SelectByQuadrant(this List<Order> aa, int ab)
        {
            if (ab < 0) Logger.Debug(StringTable.NegativeTagCount());
            if (ab > 3) Logger.Display(StringTable.TagCountTooHigh());
            return aa.Where(ac => ac.Notes.Count == ab).ToList();
        }

        /// <summary>
        /// Passes the work to SectionExtensions.FilterByName with the same list and name.
        /// </summary>
        public static List<EntryList> FindByName(this List<EntryList> aa, string ab)
        {
            return SectionExtensions.FilterByName(aa, ab);
        }

        public static double Measure(this Order aa)
        {
            // The order is cast to IPersistable so ShapeExtensions.ComputeRegionArea can compute
            // its area.
            return ShapeExtensions.ComputeRegionArea((IPersistable)aa);
        }

        public static double Measure(this List<Order> aa)
        {
            // FindPeakSolution is called twice, once for the null check and once for the area. A
            // null result gives 0, and any other result is cast to Contour before measuring its
            // area.
            if (FindPeakSolution(aa, 1E-06) == null) return 0;
            return GeometryExtensions3.Area((Contour)FindPeakSolution(aa, 1E-06), 1E-06);
        }

        /// <summary>
        /// Builds a segment from the polygon's centroid along its normal. It returns the lowest-Z
        /// vertex that IsLeftOfSegment reports to the left of that segment, or null when there is
        /// none.
        /// </summary>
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
            // When IsOutsideGroups is false for the given orders, the normal is taken from the
            // reversed polyline, which turns the segment the other way.
            if (!IsOutsideGroups(aa, ab, 1E-06)) ac = GeometryExtensions3.PolygonNormal(GeometryExtensions2.Reverse(aa), 1E-06);
            if (ac == null) return null;
            Vector3D ad = GeometryExtensions3.PolyhedronCentroid(aa, 1E-06);
            // Falls back to the point centroid of the corners after CollapseClusters when the
            // polyhedron centroid is null.
            if (ad == null) ad = GeometryExtensions3.PointCentroid(App.Geometry.GeometryExtensions.CollapseClusters(aa.Corners, 1E-06));
            LineSegment ae = new LineSegment() { First = ad, Second = GeometryExtensions2.TranslateBy(ad, ac) };
            List<Vector3D> af = GeometryExtensions3.GetVertices(aa, 1E-06, 1E-06);
            bool ah = false;
            Matrix4x4 ai = null;
            // All vertices share one Z after rounding to 6 decimals, meaning the polygon is
            // horizontal. It is rotated 1.5708 radians about the X axis through its polyhedron
            // centroid, so Z varies between vertices and the lowest-Z rule can tell them apart.
            if (af.Min(at => Math.Round(at.Z, 6)) == af.Max(au => Math.Round(au.Z, 6)))
            {
                ai = GeometryFactory.RotationAboutAxis(GeometryExtensions3.PolyhedronCentroid(aa, 1E-06), new Vector3 { X = 1, Y = 0, Z = 0 }, 1.5708);
                aa = GeometryExtensions2.TransformBy(aa, ai);
                af = aa.Corners;
                // After rotation, the segment end is rebuilt from the rotated polygon's normal,
                // while the segment start stays at the earlier centroid.
                ae.Second = GeometryExtensions2.TranslateBy(ae.First, GeometryExtensions3.PolygonNormal(aa, 1E-06));
                ah = true;
            }
            Vector3D aj = null;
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
            // A vertex found in the rotated frame is mapped back with the inverse rotation, so the
            // caller gets coordinates in the original frame.
            if (ah && aj != null) aj = GeometryExtensions2.TransformBy(aj, GeometryExtensions2.Inverse(ai));
            return aj;
        }

        /// <summary>
        /// Mirrors FindCrossingPoint step for step but keeps the lowest-Z vertex that is not to the
        /// left of the centroid-normal segment.
        /// </summary>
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
            LineSegment ae = new LineSegment() { First = ad, Second = GeometryExtensions2.TranslateBy(ad, ac) };
            List<Vector3D> af = GeometryExtensions3.GetVertices(aa, 1E-06, 1E-06);
            bool ah = false;
            Matrix4x4 ai = null;
            if (af.Min(a => Math.Round(a.Z, 6)) == af.Max(b => Math.Round(b.Z, 6)))
            {
                ai = GeometryFactory.RotationAboutAxis(GeometryExtensions3.PolyhedronCentroid(aa, 1E-06), new Vector3 { X = 1, Y = 0, Z = 0 }, 1.5708);
                aa = GeometryExtensions2.TransformBy(aa, ai);
                af = aa.Corners;
                ae.Second = GeometryExtensions2.TranslateBy(ae.First, GeometryExtensions3.PolygonNormal(aa, 1E-06));
                ah = true;
            }
            Vector3D aj = null;
            foreach (Vector3D ak in af)
            {
                if (!IsLeftOfSegment(ae, ak))
                {
                    if (aj == null || aj.Z > ak.Z)
                    {
                        aj = ak;
                    }
                }
            }
            if (ah && aj != null) aj = GeometryExtensions2.TransformBy(aj, GeometryExtensions2.Inverse(ai));
            return aj;
        }

        /// <summary>
        /// Returns null when ComputeAngle is within ad of 0 or 180 degrees. Otherwise it splits the
        /// container's polyline at its vertices and picks the piece whose higher endpoint is
        /// lowest.
        /// </summary>
        public static Curve2 FindNearestEdge(this Container aa, double ab = 1E-06, double ac = 1E-06, double ad = 1E-06)
        {
            if (aa == null) return null;
            double ae = ComputeAngle(aa, ab, ac);
            if ((ae >= 0 - ad && ae <= 0 + ad) || ae >= 180 - ad && ae <= 180 + ad)
            {
                Logger.Display(StringTable.AngleNotSupported());
                return null;
            }
            Polyline af = ToPolyline(aa);
            if (af == null) return null;
            double ah = double.MaxValue;
            Curve2 ai = null;
            foreach (Curve2 ao in GeometryExtensions2.SplitAtIntersections(af, GeometryExtensions3.GetVertices(af, 1E-06, 1E-06), 1E-06))
            {
                Vector3D ap = GeometryExtensions3.GetValue(ao);
                Vector3D aq = GeometryExtensions3.EndPoint(ao);
                // A piece replaces the current best when both of its endpoints are at or below the
                // best bound, and the bound becomes its higher endpoint. For pieces with endpoint
                // Z values of (0,2), then (1,1), then (0,1.5), the bound goes 2, then 1, and the
                // third piece is rejected. Because the test uses less-than-or-equal, ties go to
                // the later piece.
                if (aq.Z <= ah && ap.Z <= ah)
                {
                    ah = Math.Max(aq.Z, ap.Z);
                    ai = ao;
                }
            }
            return ai;
        }

        /// <summary>
        /// Checks both arguments, then runs the Polyline overload on the order's polyline.
        /// </summary>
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
            return FindCrossingPoint(ToPolyline(aa), ab);
        }

        /// <summary>
        /// Checks both arguments, then runs the Polyline overload of FindOppositePoint on the
        /// order's polyline.
        /// </summary>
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
            return FindOppositePoint(ToPolyline(aa), ab);
        }

        public static List<Measurement2> ToSegmentList(this List<IEntity> aa)
        {
            // Cloner.FilterOfType narrows the list to Measurement2 entities before the cast with
            // as. Only the local parameter is reassigned, so the caller's list is not replaced.
            aa = Cloner.FilterOfType(aa, typeof(Measurement2));
            List<Measurement2> ab = new List<Measurement2>();
            foreach (IEntity ad in aa) ab.Add(ad as Measurement2);
            return ab;
        }

    }
}
