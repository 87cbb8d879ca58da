// Analysis.GeometryExtensions.CollectSegments x3 and CollectUniqueStops x2 moved unchanged from
// GeometryExtensions.5.Pending.cs (issue 5 job 3); they run on Order.Loads / Shipment.Loads
// (App/Models4/*.ValB21.cs) and Valuation FilterActiveLoads.
using System;
using System.Collections.Generic;
using System.Linq;
using Diagnostics;

namespace Analysis
{
    public static partial class GeometryExtensions
    {
        public static List<Models.EntryList> CollectSegments(this List<App.Models4.Order> aa, bool ab = false)
        {
            List<Models.EntryList> ac;
            // Orders without a Source or without Loads are skipped before filtering.
            ac = aa.Where(a => a.Contact != null).Where(a => a.Loads != null).Select(a => a.Loads).ToList();
            return Valuation.SectionExtensions.FilterActiveLoads(ac, ab);
        }

        public static List<Models.EntryList> CollectSegments(this List<App.Models4.Shipment> aa, bool ab = false)
        {
            List<Models.EntryList> ac;
            ac = aa.Where(a => a.Sender != null).Where(a => a.Loads != null).Select(a => a.Loads).ToList();
            // Shipments with a Source and also a Target add their Loads twice. The two passes are
            // appended, not merged.
            ac.AddRange(aa.Where(a => a.Receiver != null).Where(a => a.Loads != null).Select(a => a.Loads));
            return Valuation.SectionExtensions.FilterActiveLoads(ac, ab);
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
