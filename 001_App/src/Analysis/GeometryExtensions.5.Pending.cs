using System;
using System.Collections.Generic;
using System.Linq;
using Diagnostics;

namespace Analysis
{
    public static partial class GeometryExtensions
    {
        public static List<App.Models4.Order> FilterByLabel2(this List<App.Models4.Order> aa, string ab)
        {
            List<App.Models4.Order> ad;
            // The comparison is exact and case-sensitive. A null label matches only a null ab.
            ad = aa.Where(ac => ac.GetParameterValue("COMMENTS", false) as string == ab).ToList();
            if (ad.Count == 0) Logger.Write(Resources.StringTable.NoLabelMatchText() + ab);
            // Fewer than five matches is logged, but the matches are still returned.
            if (ad.Count > 0 && ad.Count < 5) Logger.Write(Resources.StringTable.FewLabelMatchesText() + ad.Count + Resources.StringTable.FewLabelMatchesInfixText() + ab);
            return ad;
        }

        public static List<Models.EntryList> CollectSegments(this List<App.Models4.Order> aa, bool ab = false)
        {
            List<Models.EntryList> ac;
            // Orders without a Source or without Loads are skipped before filtering.
            ac = aa.Where(a => a.Source != null).Where(a => a.Loads != null).Select(a => a.Loads).ToList();
            return Valuation.SectionExtensions.FilterActiveLoads(ac, ab);
        }

        public static List<Models.EntryList> CollectSegments(this List<App.Models4.Shipment> aa, bool ab = false)
        {
            List<Models.EntryList> ac;
            ac = aa.Where(a => a.Source != null).Where(a => a.Loads != null).Select(a => a.Loads).ToList();
            // Shipments with a Source and also a Target add their Loads twice. The two passes are
            // appended, not merged.
            ac.AddRange(aa.Where(a => a.Target != null).Where(a => a.Loads != null).Select(a => a.Loads));
            return Valuation.SectionExtensions.FilterActiveLoads(ac, ab);
        }

        public static List<string> GetDistinctLabels(this List<App.Models4.Order> aa)
        {
            List<string> ab = new List<string>();
            // An order with no COMMENTS text is grouped under a placeholder label. One label value
            // is then dropped from the result.
            aa.ForEach(ac => ab.Add((ac.GetParameterValue("COMMENTS", false) as string) ?? Resources.StringTable.Text006()));
            return ab.Distinct().Where(a => a != Resources.StringTable.Text097()).ToList();
        }

        public static List<List<App.Models4.Order>> GroupByLabel(this List<App.Models4.Order> aa)
        {
            List<List<App.Models4.Order>> ab;
            ab = new List<List<App.Models4.Order>>();
            List<string> ac;
            ac =  aa.GetDistinctLabels();
            // Each distinct label yields one group, so an order appears in the group for its own
            // label only.
            foreach (string ae in ac) ab.Add(aa.FilterByLabel2(ae));
            return ab;
        }

        public static List<Models.EntryList> CollectSegments(this List<List<App.Models4.Order>> aa, bool ab = false)
        {
            List<App.Models4.Order> ac;
            ac = new List<App.Models4.Order>();
            // Orders in several groups are not merged here, so duplicates pass into
            // CollectSegments.
            foreach (List<App.Models4.Order> ae in aa) ac.AddRange(ae);
            return ac.CollectSegments(ab);
        }

        public static List<App.Graph2.Node> CollectUniqueStops(this List<App.Models4.Order> aa)
        {
            return aa.CollectSegments().CollectUniqueStops();
        }

        public static List<App.Graph2.Node> CollectUniqueStops(this List<List<App.Models4.Order>> aa)
        {
            // Orders are de-duplicated by Id before segments are gathered, unlike the single-list
            // overload.
            return aa.FlattenUniqueRoads().CollectSegments().CollectUniqueStops();
        }

}
}
