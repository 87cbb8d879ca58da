using System;
using System.Collections.Generic;
using System.Diagnostics;
using App.Contracts2;
using App.Contracts3;
using Geometry;
using Model.Tracks;

namespace Model.Nodes
{
    /// <summary>
    /// Sortable item ordered by its primary key, then its secondary key and then its weight
    /// </summary>
    public partial class SortableItem : IMeasureTagged, IOrderable, IRecord, IComparable<IOrderable>, IDescribed, IMeasureLabeled, IMeasure
    {
        #region Private Fields

        /// <summary>
        /// Stores leadbase to sort on
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly IComparable primarySortKey;

        /// <summary>
        /// Stores textbase to sort on
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly IComparable secondarySortKey;

        /// <summary>
        /// Stores var to sort on
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly double sortWeight;

        #endregion

        #region Public Properties

        /// <summary>
        /// Compared first; a null primary key throws in CompareTo when this item is the receiver.
        /// </summary>
        public virtual IComparable PrimarySortKey => primarySortKey;

        /// <summary>
        /// Compared only when the primary keys tie.
        /// </summary>
        public virtual IComparable SecondarySortKey => secondarySortKey;

        /// <summary>
        /// Last tie-breaker; equal weights make CompareTo return zero.
        /// </summary>
        public virtual double SortWeight => sortWeight;

        /// <summary>
        /// Gets or sets loop line reference  - container owns object
        /// </summary>

        public virtual List<IEntity> Sources
        {
            get => sources;
            set => sources = value;
        }

        /// <summary>
        /// Gets or sets leads given as curves
        /// </summary>

        public virtual List<Curve2> Filters
        {
            get => filters;
            set => filters = value;
        }

        /// <summary>
        /// Defaults to zero until the constructor assigns it.
        /// </summary>
        public virtual double MinScale
        {
            get => minScale;
            set => minScale = value;
        }

        public virtual double MaxScale
        {
            get => maxScale;
            set => maxScale = value;
        }

        public virtual List<IEntity> Targets
        {
            get => targets;
            set => targets = value;
        }

        /// <summary>
        /// Replaced by the constructor argument, so it is null when null is passed.
        /// </summary>
        public virtual List<ILinkedItem> Groups
        {
            get => groups;
            set => groups = value;
        }

        #endregion

        #region Private Fields

        /// <summary>
        /// Gets or sets loop line reference  - container owns object
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private List<IEntity> sources = new List<IEntity>();

        /// <summary>
        /// Gets or sets leads given as curves
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private List<Curve2> filters = new List<Curve2>();

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double minScale = 0;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double maxScale = 0;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private List<IEntity> targets = new List<IEntity>();

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private List<ILinkedItem> groups = new List<ILinkedItem>();

        #endregion

        #region Constructors and Destructors

        /// <summary>
        /// Initializes a new instance of the SortableItem class.
        /// </summary>
        public SortableItem(IComparable a, IComparable b, double c, List<IEntity> d, double e, double f, List<IEntity> g, List<ILinkedItem> h, List<Curve2> i = null)
        {
            // Keys and weight are fixed here; they have no setters and only the constructor
            // assigns them.
            primarySortKey = a;
            secondarySortKey = b;
            sortWeight = c;
            Sources = d;
            MinScale = e;
            MaxScale = f;
            Targets = g;
            // The optional argument defaults to null, so Filters ends up null rather than the
            // empty list the field starts with.
            Filters = i;
            Groups = h;
        }

        #endregion

        /// <summary>
        /// Implements CompareTo interface - sorts by the primary, then the secondary key and then the weight
        /// </summary>
        public int CompareTo(IOrderable other)
        {
            // Items of another type are ordered by type name, so mixed collections still get a
            // stable grouping; this dereferences other, so a null argument throws.
            if (!(other is SortableItem candB))
            {
                return GetType().Name.CompareTo(other.GetType().Name);
            }

            // Works only if both primary keys are of mutually comparable types, since
            // IComparable.CompareTo takes object.
            var horiSort = PrimarySortKey.CompareTo(candB.PrimarySortKey);
            if (horiSort == 0)
            {
                var vertSort = SecondarySortKey.CompareTo(candB.SecondarySortKey);
                if (vertSort == 0)
                {
                    // Double comparison puts NaN before every other weight.
                    return SortWeight.CompareTo(candB.SortWeight);
                }

                return vertSort;
            }

            return horiSort;
        }
    }
}
