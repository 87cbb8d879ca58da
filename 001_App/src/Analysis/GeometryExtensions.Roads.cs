/*
 * Extension methods that turn orders, shipments and their record lines into geometry, then
 * measure, compare and group it. Record lists expand into line segments through GetPoints, and the
 * container overloads pick the Order or Shipment overload at run time through a dynamic call.
 * Order lists feed their Loads entry lists through FilterActiveLoads to collect deduplicated stop
 * nodes. Polylines built by ToPolyline give lengths, crossing vertices and crossing pieces. Most
 * methods log a null argument and return null, -1 or 0 instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Diagnostics;


namespace Analysis
{
    public static partial class GeometryExtensions
    {
        /// <summary>
        /// Concatenates the segments GetPoints yields for each record, keeping record order; a null
        /// list is logged and gives null.
        /// </summary>
        public static List<Geometry.LineSegment> ExpandToPoints(this List<App.Models4.Record> aa)
        {
            if (aa == null)
            {
                Logger.WriteLine(Resources.StringTable.ExpandRecordsNullText());
                return null;
            }

            List<Geometry.LineSegment> ab;
            ab = new List<Geometry.LineSegment>();
            foreach (App.Models4.Record af in aa) ab.AddRange(GetPoints(af));
            return ab;
        }
        /// <summary>
        /// An order expands through its Lines and a shipment through its Items, both by way of the
        /// record-list overload.
        /// </summary>
        public static List<Geometry.LineSegment> ExpandToPoints(this App.Models4.Order aa)
        {
            if (aa == null)
            {
                Logger.WriteLine(Resources.StringTable.ExpandOrderNullText());
                return null;
            }
            return aa.Lines.ExpandToPoints();
        }
        public static List<Geometry.LineSegment> ExpandToPoints(this App.Models4.Shipment aa)
        {
            if (aa == null)
            {
                Logger.WriteLine(Resources.StringTable.ExpandShipmentNullText());
                return null;
            }
            return aa.Items.ExpandToPoints();
        }
        public static List<Geometry.LineSegment> ExpandToPoints(this Elements2.Container aa)
        {
            if (aa == null)
            {
                Logger.WriteLine(Resources.StringTable.ExpandContainerNullText());
                return null;
            }
            // The dynamic call resolves at run time to the overload for the runtime type, Order or
            // Shipment; any other type is logged and gives null.
            if (!(aa is App.Models4.Order || aa is App.Models4.Shipment))
            {
                Logger.WriteLine(Resources.StringTable.UnsupportedTypeText() + aa.GetType());
                return null;
            }
            return ExpandToPoints((dynamic)aa);
        }
        /// <summary>
        /// Pools the segments of every order in ab, then tests each line of aa segment by segment
        /// against that pool with LineSegment.Equals. A line is added once for every one of its
        /// segments that occurs fewer than two times in the pool, so the same line can appear
        /// several times in the result.
        /// </summary>
        public static List<App.Models4.Record> SelectUncoveredLanes(this App.Models4.Order aa, List<App.Models4.Order> ab)
        {
            if (aa == null)
            {
                Logger.WriteLine(Resources.StringTable.UncoveredOrderNullText());
                return null;
            }
            if (ab == null)
            {
                Logger.WriteLine(Resources.StringTable.UncoveredOrdersNullText());
                return null;
            }
            List<App.Models4.Record> ac;
            ac = aa.Lines;
            List<Geometry.LineSegment> ad;
            ad = new List<Geometry.LineSegment>();
            foreach (App.Models4.Order ak in ab) ad.AddRange(ak.ExpandToPoints());
            List<App.Models4.Record> ae;
            ae = new List<App.Models4.Record>();
            foreach (App.Models4.Record am in ac)
            {
                List<Geometry.LineSegment> an;
                an = GetPoints(am);
                // Zero or one match counts as uncovered. For example, if ab contains aa itself, a
                // segment that no other order shares is found once, 1 < 2, and its line is added;
                // a segment shared with one other order is found twice and is not.
                foreach (Geometry.LineSegment ao in an) if (ad.Where(ap => ap.Equals(ao)).ToList().Count < 2) ae.Add(am);
            }
            return ae;
        }
        /// <summary>
        /// Builds a path text: it starts with the value's Name when ab is true, otherwise with
        /// PathRootText. It then appends each entry's Description followed by the Text214
        /// separator, so entries A and B give start+A+sep+B+sep, with a separator after the last
        /// entry too. A null value gives Text010.
        /// </summary>
        public static string ToPathString(this Models.ConvertedValue aa, bool ab = false)
        {
            if (aa == null) return  Resources.StringTable.Text010();
            string ac;
            ac = ab ? aa.Name : Resources.StringTable.PathRootText();
            Models.EntryList ad;
            ad = (object)aa as Models.EntryList;
            foreach (Models.Sample ai in ad.Entries)
            {
                ac = ac + ai.Details.Description + Resources.StringTable.Text214();
            }
            return ac;
        }
        /// <summary>
        /// Keeps only orders that have both a Contact and Loads, and passes their Loads lists with
        /// the ab flag to FilterActiveLoads.
        /// </summary>
        public static List<Models.EntryList> CollectSegments(this List<App.Models4.Order> aa, bool ab = false)
        {
            List<Models.EntryList> ac;
            ac = aa.Where(a => a.Contact != null).Where(a => a.Loads != null).Select(a => a.Loads).ToList();
            return Valuation.SectionExtensions.FilterActiveLoads(ac, ab);
        }
        public static List<Models.EntryList> CollectSegments(this List<App.Models4.Shipment> aa, bool ab = false)
        {
            List<Models.EntryList> ac;
            // A shipment with a Sender is taken here and taken again on the next line if it also
            // has a Receiver, so such a shipment contributes its Loads twice.
            ac = aa.Where(a => a.Sender != null).Where(a => a.Loads != null).Select(a => a.Loads).ToList();
            ac.AddRange(aa.Where(a => a.Receiver != null).Where(a => a.Loads != null).Select(a => a.Loads));
            return Valuation.SectionExtensions.FilterActiveLoads(ac, ab);
        }
        /// <summary>
        /// Concatenates the inner lists without removing duplicates, unlike FlattenUniqueRoads,
        /// which the nested CollectUniqueStops overload uses.
        /// </summary>
        public static List<Models.EntryList> CollectSegments(this List<List<App.Models4.Order>> aa, bool ab = false)
        {
            List<App.Models4.Order> ac;
            ac = new List<App.Models4.Order>();
            foreach (List<App.Models4.Order> ae in aa) ac.AddRange(ae);
            return ac.CollectSegments(ab);
        }
        /// <summary>
        /// Walks every entry of every non-null list and keeps the first node seen for each
        /// Description. Lookup is a linear scan of the kept nodes, so the cost grows with the
        /// square of the stop count. For example, entries with descriptions X, Y, X give nodes X
        /// and Y, and the X node kept is the first one.
        /// </summary>
        public static List<App.Graph2.Node> CollectUniqueStops(this List<Models.EntryList> aa)
        {
            List<App.Graph2.Node> ab;
            ab = new List<App.Graph2.Node>();
            foreach (Models.EntryList ad in aa)
            {
                if (ad == null) continue;
                using (List<Models.Sample>.Enumerator af = ad.Entries.GetEnumerator())
                    while (af.MoveNext())
                    {
                        Models.Sample ah = af.Current;
                        App.Graph2.Node ai = ab.Where(a => a.Description == ah.Details.Description).FirstOrDefault();
                        if(ai == null) ab.Add(ah.Details);
                    }
            }
            return ab;
        }
        public static List<App.Graph2.Node> CollectUniqueStops(this List<App.Models4.Order> aa)
        {
            return aa.CollectSegments().CollectUniqueStops();
        }
        public static List<App.Graph2.Node> CollectUniqueStops(this List<List<App.Models4.Order>> aa)
        {
            // Orders are deduplicated by Id before their segments are collected, so an order that
            // appears in two groups contributes its stops once.
            return aa.FlattenUniqueRoads().CollectSegments().CollectUniqueStops();
        }
        /// <summary>
        /// Keeps the first order met for each Id, in the order the groups and their members are
        /// visited.
        /// </summary>
        public static List<App.Models4.Order> FlattenUniqueRoads(this List<List<App.Models4.Order>> aa)
        {
            List<App.Models4.Order> ab;
            ab = new List<App.Models4.Order>();
            foreach (List<App.Models4.Order> ad in aa)
            {
                foreach (App.Models4.Order ae in ad)
                {
                    App.Models4.Order ah;
                    ah = ab.Where(ai => ai.Id == ae.Id).FirstOrDefault();
                    if (ah == null) ab.Add(ae);
                }
            }
            return ab;
        }
        public static List<Geometry.Vector3D> GetSegments(this App.Models4.Order aa)
        {
            if (aa == null)
            {
                Logger.WriteLine(Resources.StringTable.SegmentsOrderNullText());
                return null;
            }
            // Converts the order's polyline from ToPolyline into a list of points.
            return App.Geometry.GeometryExtensions3.AsPointList(ToPolyline(aa));
        }
        public static List<Geometry.Vector3D> GetSegments(this List<App.Models4.Order> aa)
        {
            if (aa == null)
            {
                Logger.WriteLine(Resources.StringTable.SegmentsOrdersNullText());
                return null;
            }
            List<Geometry.Vector3D> ab;
            ab = new List<Geometry.Vector3D>();
            foreach (App.Models4.Order af in aa) ab.AddRange(af.GetSegments());
            return ab;
        }
        public static double GetLength(this Elements2.Container aa)
        {
            if (aa == null)
            {
                Logger.WriteLine(Resources.StringTable.LengthContainerNullText());
                return -1;
            }
            // The dynamic call resolves at run time to the overload for the runtime type, Order or
            // Shipment; any other type is logged and gives -1.
            if (!(aa is App.Models4.Order || aa is App.Models4.Shipment))
            {
                Logger.WriteLine(Resources.StringTable.UnsupportedTypeText() + aa.GetType());
                return -1;
            }
            return GetLength((dynamic)aa);
        }
        public static double GetLength(this App.Models4.Order aa)
        {
            if (aa == null)
            {
                Logger.WriteLine(Resources.StringTable.LengthOrderNullText());
                return -1;
            }
            // ToPolyline's result is cast to Curve2 so that the Curve2 overload runs. The returned
            // length is therefore a bounding-box diagonal, not the distance along the path.
            return ((Geometry.Curve2)ToPolyline(aa)).GetLength();
        }
        public static double GetLength(this App.Models4.Shipment aa)
        {
            if (aa == null)
            {
                Logger.WriteLine(Resources.StringTable.LengthShipmentNullText());
                return -1;
            }
            return ((Geometry.Curve2)ToPolyline(aa)).GetLength();
        }
        /// <summary>
        /// Returns the XY diagonal of the curve's bounding box and ignores Z. For example, a box
        /// from (0,0) to (3,4) gives sqrt(9+16) = 5. A null curve is logged and gives -1.
        /// </summary>
        public static double GetLength(this Geometry.Curve2 aa)
        {
            if (aa == null)
            {
                Logger.WriteLine(Resources.StringTable.LengthCurveNullText());
                return -1;
            }
            Geometry.BoundingBox ab;
            ab = App.Geometry.GeometryExtensions3.DynamicBounds(aa);
            double ac = Math.Abs(ab.Max.X - ab.Min.X), ad = Math.Abs(ab.Max.Y - ab.Min.Y);
            return Math.Sqrt(ac * ac + ad * ad);
        }

        /// <summary>
        /// Distinct compares the GroupKey values with their default equality, keeping first-seen
        /// order; DistinctSortKeys does the same with GroupName.
        /// </summary>
        public static List<IComparable> DistinctKeys(this List<App.Model.Sortable.SortableGroup> aa)
        {
            return aa.Select(a => a.GroupKey).Distinct().ToList();
        }

        /// <summary>
        /// Each shipment is projected with Cloner.CloneAs to TextFields, and shipments whose
        /// projection is null are dropped. A shipment is kept only if no kept shipment has the
        /// projection's Id yet, so the first shipment per Id wins. FilterUniqueMarkedRoads applies
        /// the same rule to orders.
        /// </summary>
        public static List<App.Models4.Shipment> FilterUniqueMarkedJunctions(this List<App.Models4.Shipment> aa)
        {
            List<App.Models4.Shipment> ab;
            ab = new List<App.Models4.Shipment>();
            foreach (App.Models4.Shipment ad in aa)
            {
                App.Profiles.TextFields ae;
                ae = Cloner.CloneAs<App.Profiles.TextFields>(ad, typeof(App.Profiles.TextFields));
                if (ae == null) continue;
                App.Models4.Shipment ah;
                ah = ab.Where(ai => ai.Id == ae.Id).FirstOrDefault();
                if (ah == null) ab.Add(ad);
            }
            return ab;
        }

        public static List<App.Models4.Order> FilterUniqueMarkedRoads(this List<App.Models4.Order> aa)
        {
            List<App.Models4.Order> ab;
            ab = new List<App.Models4.Order>();
            foreach (App.Models4.Order ad in aa)
            {
                App.Profiles.TextFields ae;
                ae = Cloner.CloneAs<App.Profiles.TextFields>(ad, typeof(App.Profiles.TextFields));
                if (ae == null) continue;
                App.Models4.Order ah;
                ah = ab.Where(ai => ai.Id == ae.Id).FirstOrDefault();
                if (ah == null) ab.Add(ad);
            }
            return ab;
        }

        public static List<IComparable> DistinctSortKeys(this List<App.Model.Sortable.SortableGroup> aa)
        {
            return aa.Select(a => a.GroupName).Distinct().ToList();
        }

        /// <summary>
        /// Builds a ray from the polyline's centroid along its normal and returns the highest
        /// vertex that is not left of that ray. The normal comes from the reversed polyline when
        /// IsOutsideGroups is false for ab. A null normal gives null.
        /// </summary>
        public static Geometry.Vector3D FindCrossingEdge(this Geometry.Polyline aa, List<App.Models4.Order> ab)
        {
            if (aa == null)
            {
                Logger.WriteLine(Resources.StringTable.CrossingPolylineNullText());
                return null;
            }
            if (ab == null)
            {
                Logger.WriteLine(Resources.StringTable.CrossingPolylineOrdersNullText());
                return null;
            }
            Geometry.Vector3 ac;
            ac = App.Geometry.GeometryExtensions3.PolygonNormal(aa, 0.000001);
            if (!IsOutsideGroups(aa, ab, 0.000001)) ac = App.Geometry.GeometryExtensions3.PolygonNormal(App.Geometry.GeometryExtensions2.Reverse(aa), 0.000001);
            if (ac == null) return null;
            Geometry.Vector3D ad;
            ad = App.Geometry.GeometryExtensions3.PolyhedronCentroid(aa, 0.000001);
            // When PolyhedronCentroid gives null, the centroid falls back to the average of the
            // corners after nearby corners are collapsed into clusters.
            if (ad == null) ad = App.Geometry.GeometryExtensions3.PointCentroid(App.Geometry.GeometryExtensions.CollapseClusters(aa.Corners, 0.000001));
            Geometry.LineSegment ae;
            ae = new Geometry.LineSegment() { First = ad, Second = App.Geometry.GeometryExtensions2.TranslateBy(ad, ac) };
            List<Geometry.Vector3D> af;
            af = App.Geometry.GeometryExtensions3.GetVertices(aa, 0.000001, 0.000001);
            bool ah = false;
            Geometry.Matrix4x4 ai = null;
            // When every vertex has the same Z, the outline is horizontal: its normal ray is
            // vertical and the heights below cannot tell the vertices apart. The polyline is
            // rotated about the X axis through its centroid, and the normal ray is rebuilt, so the
            // left-of-segment test below gets a usable orientation.
            if (af.Min(a => a.Z) == af.Max(a => a.Z))
            {
                ai = App.Geometry.GeometryFactory.RotationAboutAxis(App.Geometry.GeometryExtensions3.PolyhedronCentroid(aa, 0.000001), new Geometry.Vector3() { X = 1, Y = 0, Z = 0 }, 1.5708);
                aa = App.Geometry.GeometryExtensions2.TransformBy(aa, ai);
                af = aa.Corners;
                ae.Second = App.Geometry.GeometryExtensions2.TranslateBy(ae.First, App.Geometry.GeometryExtensions3.PolygonNormal(aa, 0.000001));
                ah = true;
            }
            Geometry.Vector3D aj = null;
            foreach (Geometry.Vector3D @as in af)
            {
                // Uses a strict greater-than on Z, so among vertices of equal height the first one
                // visited is kept.
                if (!IsLeftOfSegment(ae, @as) && (aj == null || aj.Z < @as.Z)) aj = @as;
            }
            // The vertex was found in rotated coordinates, so it is mapped back through the
            // inverse rotation to lie on the caller's polyline.
            if (ah)
                if (aj != null) aj = App.Geometry.GeometryExtensions2.TransformBy(aj, App.Geometry.GeometryExtensions2.Inverse(ai));
            return aj;
        }

        /// <summary>
        /// ComputeAngle, with tolerances ab and ac, is first checked against 0 and 180. Within ad
        /// of either value, the crossing is logged as parallel and null is returned. Otherwise the
        /// polyline is split at its own vertices, and the piece whose lower endpoint is highest is
        /// returned.
        /// </summary>
        public static Geometry.Curve2 FindWidestCrossing(this Elements2.Container aa, double ab = 0.000001, double ac = 0.000001, double ad = 0.000001)
        {
            if (aa == null) return null;
            double ae = ComputeAngle(aa, ab, ac);
            if ((ae >= 0 - ad && ae <= 0 + ad) || (ae >= 180 - ad && ae <= 180 + ad))
            {
                Logger.Write(Resources.StringTable.ParallelCrossingText());
                return null;
            }
            Geometry.Polyline af;
            af = ToPolyline(aa);
            if(af == null) return null;
            double ah = double.MinValue;
            Geometry.Curve2 ai = null;
            foreach (Geometry.Curve2 ao in App.Geometry.GeometryExtensions2.SplitAtIntersections(af, App.Geometry.GeometryExtensions3.GetVertices(af, 0.000001, 0.000001), 0.000001))
            {
                Geometry.Vector3D ap = App.Geometry.GeometryExtensions3.GetValue(ao);
                Geometry.Vector3D aq = App.Geometry.GeometryExtensions3.EndPoint(ao);
                // Both endpoints must reach the current threshold, which then rises to the piece's
                // lower endpoint. For example, pieces with endpoint heights (1,3), (2,2), (5,1)
                // set the threshold to 1, then 2, and reject the third because 1 < 2. Ties go to
                // the later piece.
                if (aq.Z >= ah && ap.Z >= ah)
                {
                    ah = Math.Min(aq.Z, ap.Z);
                    ai = ao;
                }
            }
            return ai;
        }

        /// <summary>
        /// Converts the order with ToPolyline and delegates to the polyline overload.
        /// </summary>
        public static Geometry.Vector3D FindCrossingEdge(this App.Models4.Order aa, List<App.Models4.Order> ab)
        {
            if (aa == null)
            {
                Logger.WriteLine(Resources.StringTable.CrossingOrderNullText());
                return null;
            }
            if (ab == null)
            {
                Logger.WriteLine(Resources.StringTable.CrossingOrdersNullText());
                return null;
            }
            return ToPolyline(aa).FindCrossingEdge(ab);
        }

        /// <summary>
        /// Takes the largest difference between GetMaxY and GetMinY, each called with 3, over the
        /// orders, and scales it by Measure of the whole list. The running maximum starts at 0, so
        /// an empty list, or one with only negative spreads, gives Measure times 0.
        /// </summary>
        public static double MaxSpread(this List<App.Models4.Order> aa)
        {
            double ab;
            ab = 0;
            foreach (App.Models4.Order ad in aa)
                ab = Math.Max(ab, GetMaxY(ad, 3) - GetMinY(ad, 3));
            return Measure(aa) * ab;
        }

        /// <summary>
        /// Returns the reciprocal of the summed GetRatio values. A null list is logged and gives 0.
        /// An empty list, or ratios summing to zero, divides 1 by 0.0 and so gives positive
        /// infinity rather than throwing.
        /// </summary>
        public static double InverseStopSum(this Models.EntryList aa)
        {
            if (aa == null)
            {
                Logger.WriteLine(Resources.StringTable.InverseSumNullText());
                return 0;
            }
            double ab = 0;
            foreach (Models.Sample af in aa.Entries) ab += GetRatio(af);
            return 1 / ab;
        }

        /// <summary>
        /// Matches with string equality on the COMMENTS parameter. A null ab matches every order
        /// whose COMMENTS is missing or not a string, because the as cast yields null. No match is
        /// logged, and so is a match count of 1 to 4, with that count.
        /// </summary>
        public static List<App.Models4.Order> FilterByLabel2(this List<App.Models4.Order> aa, string ab)
        {
            List<App.Models4.Order> ad;
            ad = aa.Where(ac => ac.GetParameterValue("COMMENTS", false) as string == ab).ToList();
            if (ad.Count == 0) Logger.Write(Resources.StringTable.NoLabelMatchText() + ab);
            if (ad.Count > 0 && ad.Count < 5) Logger.Write(Resources.StringTable.FewLabelMatchesText() + ad.Count + Resources.StringTable.FewLabelMatchesInfixText() + ab);
            return ad;
        }

        /// <summary>
        /// A missing or non-string COMMENTS becomes Text006. Labels are deduplicated in first-seen
        /// order, and any label equal to Text097 is removed.
        /// </summary>
        public static List<string> GetDistinctLabels(this List<App.Models4.Order> aa)
        {
            List<string> ab = new List<string>();
            aa.ForEach(ac => ab.Add((ac.GetParameterValue("COMMENTS", false) as string) ?? Resources.StringTable.Text006()));
            return ab.Distinct().Where(a => a != Resources.StringTable.Text097()).ToList();
        }

        /// <summary>
        /// Produces one group per label, in GetDistinctLabels order. Each group is found by a full
        /// scan in FilterByLabel2, which also logs labels with fewer than five orders.
        /// </summary>
        public static List<List<App.Models4.Order>> GroupByLabel(this List<App.Models4.Order> aa)
        {
            List<List<App.Models4.Order>> ab;
            ab = new List<List<App.Models4.Order>>();
            List<string> ac;
            ac =  aa.GetDistinctLabels();
            foreach (string ae in ac) ab.Add(aa.FilterByLabel2(ae));
            return ab;
        }
    }
}
