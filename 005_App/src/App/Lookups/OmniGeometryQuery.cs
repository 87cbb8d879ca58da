using System.Collections.Generic;

namespace App.Lookups
{
    /// <summary>
    /// Model for a basic filter.
    /// </summary>
    public class BasicFilter : QueryContext, Core.IDescribable
    {
        public BasicFilter()
        {
        }
    }

    /// <summary>
    /// Model for a filter by element ids.
    /// </summary>
    public class ElementIdFilter : QueryContext, Core.IDescribable
    {
        /// <summary>
        /// Gets or sets a value indicating whether the filter is enabled.
        /// </summary>
        public virtual bool IsEnabled { get; set; }

        /// <summary>
        /// Gets or sets the excluded ids.
        /// </summary>
        public virtual HashSet<long> ExcludedIds { get; set; }

        public ElementIdFilter()
        {
            // A new id filter is active by default but excludes nothing.
            IsEnabled = true;
            ExcludedIds = new HashSet<long>();
        }
    }

    /// <summary>
    /// Model for a simple filter.
    /// </summary>
    public class SimpleFilter : QueryContext, Core.IDescribable
    {
        public SimpleFilter()
        {
        }
    }

    /// <summary>
    /// Model for a filter by a set of allowed ids.
    /// </summary>
    public class IdSetFilter : QueryContext, Core.IDescribable
    {
        /// <summary>
        /// Gets or sets the allowed ids.
        /// </summary>
        public virtual HashSet<long> AllowedIds { get; set; }

        /// <summary>
        /// Starts as an empty set; what an empty allow-list means is decided by the code that reads
        /// it.
        /// </summary>
        public IdSetFilter() => AllowedIds = new HashSet<long>();
    }
}
