// CollectSegments(List<Shipment>) stays out: which of a shipment's two values (Source, Target) its
// Loads is, nothing shows (README Part 001, issue 5).
using System;
using System.Collections.Generic;
using System.Linq;
using Diagnostics;

namespace Analysis
{
    public static partial class GeometryExtensions
    {
        public static List<Models.EntryList> CollectSegments(this List<App.Models4.Shipment> aa, bool ab = false)
        {
            List<Models.EntryList> ac;
            ac = aa.Where(a => a.Source != null).Where(a => a.Loads != null).Select(a => a.Loads).ToList();
            // Shipments with a Source and also a Target add their Loads twice. The two passes are
            // appended, not merged.
            ac.AddRange(aa.Where(a => a.Target != null).Where(a => a.Loads != null).Select(a => a.Loads));
            return Valuation.SectionExtensions.FilterActiveLoads(ac, ab);
        }

}
}
