using System;
using System.Collections.Generic;
using System.Linq;
using Diagnostics;


namespace Analysis
{
    public static partial class GeometryExtensions
    {
        public static List<Geometry.LineSegment> ExpandToPoints(this List<App.Models4.Record> aa)
        {
            // Null input is logged and returns null rather than an empty list, so callers must
            // check for it.
            if (aa == null)
            {
                Logger.WriteLine(Resources.StringTable.ExpandRecordsNullText());
                return null;
            }

            List<Geometry.LineSegment> ab;
            ab = new List<Geometry.LineSegment>();
            // Segments are appended in record order, with no de-duplication.
            foreach (App.Models4.Record af in aa) ab.AddRange(GetPoints(af));
            return ab;
        }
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
            // The dynamic call resolves at run time to the overload for the runtime type, such as
            // Order or Shipment.
            return ExpandToPoints((dynamic)aa);
        }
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
                // A segment shared by fewer than two of the other orders counts as uncovered. The
                // record is added once per such segment, so it can appear more than once.
                foreach (Geometry.LineSegment ao in an) if (ad.Where(ap => ap.Equals(ao)).ToList().Count < 2) ae.Add(am);
            }
            return ae;
        }
        public static string ToPathString(this Models.ConvertedValue aa, bool ab = false)
        {
            if (aa == null) return  Resources.StringTable.Text010();
            string ac;
            // The path starts with the object's own name when ab is true, otherwise with a fixed
            // root text. Each entry description is then appended with a separator.
            ac = ab ? aa.Name : Resources.StringTable.PathRootText();
            Models.EntryList ad;
            ad = (object)aa as Models.EntryList;
            foreach (Models.Sample ai in ad.Entries)
            {
                ac = ac + ai.Details.Description + Resources.StringTable.Text214();
            }
            return ac;
        }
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
        public static List<App.Models4.Order> FlattenUniqueRoads(this List<List<App.Models4.Order>> aa)
        {
            List<App.Models4.Order> ab;
            ab = new List<App.Models4.Order>();
            foreach (List<App.Models4.Order> ad in aa)
            {
                foreach (App.Models4.Order ae in ad)
                {
                    App.Models4.Order ah;
                    // The first order per Id is kept across all groups. The lookup is linear, so
                    // cost grows with the square of the count.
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
                // A value of -1 marks null input, so callers can tell it apart from a zero length.
                return -1;
            }
            // The dynamic call resolves at run time to the overload for the runtime type. A type
            // with no matching overload would send it back to this method.
            return GetLength((dynamic)aa);
        }
        public static double GetLength(this App.Models4.Order aa)
        {
            if (aa == null)
            {
                Logger.WriteLine(Resources.StringTable.LengthOrderNullText());
                return -1;
            }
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
        public static double GetLength(this Geometry.Curve2 aa)
        {
            if (aa == null)
            {
                Logger.WriteLine(Resources.StringTable.LengthCurveNullText());
                return -1;
            }
            Geometry.BoundingBox ab;
            ab = App.Geometry.GeometryExtensions3.DynamicBounds(aa);
            // This is the diagonal of the XY bounding box, not the length along the curve, and Z
            // is ignored. For a box spanning 3 by 4, the result is 5.
            double ac = Math.Abs(ab.Max.X - ab.Min.X), ad = Math.Abs(ab.Max.Y - ab.Min.Y);
            return Math.Sqrt(ac * ac + ad * ad);
        }

        public static List<IComparable> DistinctKeys(this List<App.Model.Sortable.SortableGroup> aa)
        {
            return aa.Select(a => a.LeftKey).Distinct().ToList();
        }

        public static List<App.Models4.Shipment> FilterUniqueMarkedJunctions(this List<App.Models4.Shipment> aa)
        {
            List<App.Models4.Shipment> ab;
            ab = new List<App.Models4.Shipment>();
            foreach (App.Models4.Shipment ad in aa)
            {
                App.Profiles.TextFields ae;
                // Only items that can be cloned as TextFields are considered. The first item per
                // Id is kept, and input order is preserved.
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
                // Only items that can be cloned as TextFields are considered. The first item per
                // Id is kept, and input order is preserved.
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
            return aa.Select(a => a.RightKey).Distinct().ToList();
        }
    }
}
