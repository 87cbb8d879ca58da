// ShapeFactory.CreateNode(…, ParameterSet) and CreateEntryGroup moved unchanged from
// ShapeFactory.Factory.cs: CreateEntryGroup calls SectionExtensions.IsFreeOfCollisions
// (SectionExtensions.Pending.cs); CreateNode waits on
// Measurement.Aggregation.SeriesExtensions2 and Configuration3.ParameterSet (AppConfig.cs imports a
// namespace Extensions whose files do not compile yet); this file stays out of the build with them.
using System.Collections.Generic;
using System.Linq;
using App.Graph2;
using Configuration3;
using Measurement.Aggregation;

namespace Valuation
{
    public static partial class ShapeFactory
    {

        /// <summary>
        /// Creates a new <see cref="EntryGroup"/> instance.
        /// </summary>
        public static EntryGroup CreateEntryGroup(Account slotCl, List<LedgerEntry> circulationSlotsCl, string c = "")
        {
            // A collision gives null with no log entry here. AsReadOnly wraps the list rather than
            // copying it, so later changes to the list show in the group.
            var ms = SectionExtensions.IsFreeOfCollisions(slotCl, circulationSlotsCl, 1e-06) ? new EntryGroup(slotCl, circulationSlotsCl.AsReadOnly()) : null;
            if (ms != null)
                ms.Description = c;
            
            return ms;
        }

    }
}
