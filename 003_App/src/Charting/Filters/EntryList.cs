/*
 * Wraps one mutable list of WeightedPoint entries. Each instance starts with its own empty list,
 * and the setter may replace it with any list, including null.
 */
using System.Collections.Generic;
using App.Core;
using App.Summary;

namespace Charting.Filters
{
    public class EntryList : EntityBase, Label2, IResettable, IValued, SummaryInput
    {
        public virtual List<WeightedPoint> Entries { get => _ToConstructPathFrom; set => _ToConstructPathFrom = value; }
        private List<WeightedPoint> _ToConstructPathFrom = new List<WeightedPoint>();
    }
}
