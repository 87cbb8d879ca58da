/*
 * Holds two read-only lists, one of items and one of tags.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using App.Contracts3;

namespace App.Tracing {
    public class ItemGroups : EntityBase, IDescribed, IRecord {
        /// <summary>
        /// Both arguments are copied into new lists, and null becomes an empty list. The
        /// constructor runs after the property defaults, so both lists are non-null once the object
        /// is built.
        /// </summary>
        public ItemGroups(IEnumerable<object> items, IEnumerable<object> tags) {
            Items = new(items == null ? new List<object>() : items.ToList());
            Tags8 = new(tags == null ? new List<object>() : tags.ToList());
        }

        public virtual ReadOnlyCollection<object> Tags8 { get; set; } = null;
        public virtual ReadOnlyCollection<object> Items { get; set; } = null;
    }
}
