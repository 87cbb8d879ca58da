/*
 * Provides two orderable types. SortableKey is an abstract key built from three IComparable parts
 * and a double ordinal; SortableGroup holds a read-only list of such keys under its own key, name
 * and weight. Both fix their readonly state in the constructor. Each CompareTo orders a foreign
 * kind by runtime type name, and otherwise returns the first nonzero part comparison.
 */
#pragma warning disable CS1591

using System.Linq;

namespace App.Model.Sortable
{
    public abstract partial class SortableKey
        : App.Contracts2.IMeasureTagged,
            App.Contracts2.IOrderable,
            App.Contracts3.IRecord,
            System.IComparable<App.Contracts2.IOrderable>,
            App.Contracts3.IDescribed,
            App.Contracts2.IMeasureLabeled,
            App.Contracts2.IMeasure
    {
        public virtual System.IComparable Primary => _primary;

        public virtual System.IComparable Secondary => _secondary;

        public virtual System.IComparable Tertiary => _tertiary;

        public virtual double Ordinal => _ordinal;

        /// <summary>
        /// Each argument replaces its field initializer, so the Text010() defaults are never kept.
        /// A null part is stored as given and throws later when CompareTo calls a method on it.
        /// </summary>
        protected SortableKey(System.IComparable primary, System.IComparable secondary, System.IComparable tertiary, double ordinal)
        {
            _primary = primary;
            _secondary = secondary;
            _tertiary = tertiary;
            _ordinal = ordinal;
        }

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly System.IComparable _primary = Resources.StringTable.Text010();

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly System.IComparable _secondary = Resources.StringTable.Text010();

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly System.IComparable _tertiary = Resources.StringTable.Text010();

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly double _ordinal = 0;

        public int CompareTo(App.Contracts2.IOrderable item)
        {
            // Because of the as-cast, any subclass such as PenalizedKey matches here, and
            // subclass-only values like Penalty play no part in the order.
            SortableKey other = item as SortableKey;
            // Mixed kinds are ordered by culture-sensitive type-name comparison, for example
            // PenalizedKey against SortableGroup. A null item throws at item.GetType().
            if (other == null)
                return GetType().Name.CompareTo(item.GetType().Name);
            int primaryResult = Primary.CompareTo(other.Primary);
            if (primaryResult != 0)
                return primaryResult;
            // Tertiary is checked before Secondary. For keys (A, x, 1, 0) and (A, y, 0, 5), given
            // as primary, secondary, tertiary and ordinal, Tertiary decides, so the first key
            // sorts after the second and Secondary is never read.
            int tertiaryResult = Tertiary.CompareTo(other.Tertiary);
            if (tertiaryResult != 0)
                return tertiaryResult;
            int secondaryResult = Secondary.CompareTo(other.Secondary);
            // Ordinal breaks the last tie with double.CompareTo, which places NaN below every
            // other value.
            return secondaryResult == 0 ? Ordinal.CompareTo(other.Ordinal) : secondaryResult;
        }
    }

    public partial class SortableGroup
        : App.Contracts2.IMeasureTagged,
            App.Contracts2.IOrderable,
            App.Contracts3.IRecord,
            System.IComparable<App.Contracts2.IOrderable>,
            App.Contracts3.IDescribed,
            App.Contracts2.IMeasureLabeled,
            App.Contracts2.IMeasure,
            App.Contracts2.IMeasureCollection<SortableKey>
    {
        public virtual System.IComparable GroupKey => _groupKey;

        public virtual System.IComparable GroupName => _groupName;

        public virtual double GroupWeight => _groupWeight;

        public virtual System.Collections.Generic.IReadOnlyList<SortableKey> Children => _children;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly System.IComparable _groupKey = Resources.StringTable.Text010();

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly System.IComparable _groupName = Resources.StringTable.Text010();

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly double _groupWeight = 0;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly System.Collections.Generic.IReadOnlyList<SortableKey> _children;

        public SortableGroup(System.IComparable groupKey, System.IComparable groupName, double groupWeight, System.Collections.Generic.IEnumerable<SortableKey> children)
        {
            _groupKey = groupKey;
            _groupName = groupName;
            _groupWeight = groupWeight;
            // ToList copies the sequence once, so later changes to the source do not show in
            // Children. A null sequence leaves Children null, not empty.
            _children = children == null ? null : new System.Collections.ObjectModel.ReadOnlyCollection<SortableKey>(children.ToList());
        }

        public int CompareTo(App.Contracts2.IOrderable item)
        {
            SortableGroup other = item as SortableGroup;
            if (other == null)
                return GetType().Name.CompareTo(item.GetType().Name);
            // Children never enter the comparison. Groups (g, "a", 2) and (g, "a", 3) differ only
            // by weight and compare negative whatever their children contain.
            int keyResult = GroupKey.CompareTo(other.GroupKey);
            if (keyResult != 0)
                return keyResult;
            int nameResult = GroupName.CompareTo(other.GroupName);
            return nameResult == 0 ? GroupWeight.CompareTo(other.GroupWeight) : nameResult;
        }
    }
}
