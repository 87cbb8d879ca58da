using System.Collections.Generic;

namespace App.Lookups
{
    /// <summary>
    /// Model for the id filter settings.
    /// </summary>
    public class IdFilterSettings : Core.RecordBase
    {
        /// <summary>
        /// Included ids.
        /// </summary>
        public virtual List<long> IncludedIds { get; set; }

        /// <summary>
        /// Excluded ids.
        /// </summary>
        public virtual List<long> ExcludedIds { get; set; }

        /// <summary>
        /// Gets the query.
        /// </summary>
        public virtual global::Items.IParentItem? Query { get; set; }

        /// <summary>
        /// Gets a value indicating whether the filter is inverted.
        /// </summary>
        public virtual bool Inverted { get; set; }

        public IdFilterSettings()
        {
            // Both lists start empty and the filter is not inverted, with no query attached.
            IncludedIds = new List<long>();
            ExcludedIds = new List<long>();
            Query = null;
            Inverted = false;
        }
    }
}
