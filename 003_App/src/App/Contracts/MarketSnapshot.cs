/*
 * Groups priced items by a numeric key together with a list of levels and a category that the
 * caller chooses.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using App.Core;
using Geometry.Model;

namespace App.Contracts
{
    /// <summary>
    /// Represents a snapshot of quoted items keyed by level
    /// </summary>
    public class MarketSnapshot : EntityBase, IPricedItem, IResettable, IValued, IAmount
    {
        public MarketSnapshot(IDictionary<double, IPricedItem> quotes, List<int> levels, Category2 category)
        {
            // ReadOnlyDictionary wraps the given dictionary without copying it, so later edits to
            // quotes stay visible here; null throws.
            Quotes = new ReadOnlyDictionary<double, IPricedItem>(quotes);
            // Entries starts as an empty list and has no setter.
            Entries = new ReadOnlyCollection<Curve3>(new List<Curve3>());
            // The caller's list is stored as-is, so it is shared with the caller and can also be
            // replaced through the public setter.
            Levels = levels;
            Category = category;
        }

        public virtual Category2 Category { get; }

        public virtual List<int> Levels { get; set; }

        public virtual ReadOnlyDictionary<double, IPricedItem> Quotes { get; }

        public virtual ReadOnlyCollection<Curve3> Entries { get; }
    }
}
