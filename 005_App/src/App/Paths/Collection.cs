/*
 * Groups path data in one record: a List of PathEntry entries, a List of PathSegment children and
 * an optional IViewSource metadata reference. Both lists start empty and the metadata starts null;
 * each property simply reads or replaces its backing field, so the lists are not kept in step with
 * each other.
 */
using App.Families;
using Records;
using Shared;
using Storage;

namespace App.Paths
{
    using System.Collections.Generic;
    using System.Diagnostics;

    public class Collection : Core.RecordBase, IPathHost, Core.IProperties, Core.IDescribable, ICacheable, IFamilyGroup<PathEntry, PathSegment>, IStorable
    {
        public virtual List<PathEntry> Entries
        {
            get => entries;
            set => entries = value;
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private List<PathEntry> entries = new List<PathEntry>();

        public virtual List<PathSegment> Children
        {
            get => children;
            set => children = value;
        }

        /// <summary>
        /// The setter swaps in a new list instance rather than copying items into the existing one.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private List<PathSegment> children = new List<PathSegment>();

        public virtual IViewSource Metadata
        {
            get => metadata;
            set => metadata = value;
        }

        /// <summary>
        /// Null until assigned, so readers must handle a missing value.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private IViewSource metadata = null;
    }
}
