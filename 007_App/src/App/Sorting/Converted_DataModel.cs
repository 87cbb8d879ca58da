/*
 * Defines ordering for sortable items and for groups of them. Each class compares itself with
 * another of its own kind field by field and stops at the first non-zero result. When the other
 * value is a different IRangeValue, it compares runtime type names instead. A group copies its
 * children once at construction and exposes them as a fixed read-only list.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using App.Keys;
using App.Models;
using App.Resources;

namespace App.Sorting
{
    ////////////////////////////////////////////
    /// <inheritdoc />
    ////////////////////////////////////////////
    public abstract class SortableItem : IRangeStep, IRangeValue, IEntity, IComparable<IRangeValue>, IBounded, IPayloadCarrier, IRangeKey
    {
        public virtual IComparable Key   { get; } = StringTable.TextEntry10();
        public virtual IComparable Label { get; } = StringTable.TextEntry10();
        public virtual IComparable Group { get; } = StringTable.TextEntry10();
        /// <summary>
        /// These identity properties are get-only, so the constructor's arguments always replace
        /// the defaults and cannot change afterwards.
        /// </summary>
        public virtual double      Order { get; } = 0.0;

        protected SortableItem(IComparable key, IComparable label, IComparable group, double order)
        {
            Key   = key;
            Label = label;
            Group = group;
            Order = order;
        }

        public int CompareTo(IRangeValue other)
        {
            var item = other as SortableItem;
            // A subclass such as PrioritizedItem still counts as a SortableItem here; a null other
            // throws when GetType is called on it.
            if (item == null) return GetType().Name.CompareTo(other.GetType().Name);

            int result = Key.CompareTo(item.Key);
            if (result != 0) return result;

            // Group is compared before Label: equal keys with groups "a" and "b" give a negative
            // result, whatever the labels are.
            result = Group.CompareTo(item.Group);
            if (result != 0) return result;

            result = Label.CompareTo(item.Label);
            // Order is compared last, and double.CompareTo places NaN before every other number.
            return result != 0 ? result : Order.CompareTo(item.Order);
        }
    }

    ////////////////////////////////////////////
    /// <inheritdoc />
    ////////////////////////////////////////////
    public class SortableGroup : IRangeStep, IRangeValue, IEntity, IComparable<IRangeValue>, IBounded, IPayloadCarrier, IRangeKey, SortKeyBase<SortableItem>
    {
        public virtual IComparable                 Name     { get; } = StringTable.TextEntry10();
        public virtual IComparable                 Title    { get; } = StringTable.TextEntry10();
        public virtual double                      Rank     { get; } = 0.0;
        public virtual IReadOnlyList<SortableItem> Children { get; }

        public SortableGroup(IComparable name, IComparable title, double rank, IEnumerable<SortableItem> children)
        {
            Name     = name;
            Title    = title;
            Rank     = rank;
            // ToList copies the sequence, so later changes to the source are not seen; a null
            // sequence leaves Children null rather than empty.
            Children = children == null ? null : new ReadOnlyCollection<SortableItem>(children.ToList());
        }

        public int CompareTo(IRangeValue other)
        {
            var group = other as SortableGroup;
            // Groups follow the same pattern as items, comparing Name, then Title, then Rank;
            // names "x" and "x" with titles "b" and "a" give a positive result.
            if (group == null) return GetType().Name.CompareTo(other.GetType().Name);

            int result = Name.CompareTo(group.Name);
            if (result != 0) return result;

            result = Title.CompareTo(group.Title);
            return result != 0 ? result : Rank.CompareTo(group.Rank);
        }
    }
}
