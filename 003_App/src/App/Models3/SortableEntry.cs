/*
 * A described entry, with caption and description text, that SortKey holds in its Items list.
 * CompareTo orders entries by Group, then Rank, then Label, and by type name against other
 * classes.
 */
using Annotations5;
using System;

namespace App.Models3
{
    public class SortableEntry : Annotations5.IFieldLike, Annotations5.IComparableSample, App.Core.IValued, IComparable<IComparableSample>, App.Core.IAmount, Annotations5.IDescribed, Annotations5.IGrouped
    {
        private readonly System.IComparable _rank;
        public virtual System.IComparable Rank => _rank;
        private readonly System.IComparable _group;
        public virtual System.IComparable Group => _group;
        private readonly Type _valueType;
        public virtual Type ValueType => _valueType;
        private readonly string _label;
        public virtual string Label => _label;
        private readonly string _caption;
        public virtual string Caption => _caption;
        private readonly string _description;
        public virtual string Description => _description;
        private readonly double _weight;
        public virtual double Weight => _weight;

        /// <summary>
        /// Fields are assigned once here and never change afterwards.
        /// </summary>
        public SortableEntry(IComparable rank, IComparable group, string label, double weight, Type valueType, string caption, string description)
        {
            _rank = rank;
            _group = group;
            _label = label;
            _weight = weight;
            _valueType = valueType;
            _caption = caption;
            _description = description;
        }

        public int CompareTo(IComparableSample other)
        {
            SortableEntry entry = other as SortableEntry;
            // Caption, Description, Weight and ValueType are ignored. Two entries with equal
            // Group, Rank and Label therefore compare as 0 even if their captions differ, and a
            // SortedSet would keep only one of them. Example: with Group equal and Rank 2 versus
            // 1, the result is positive.
            return entry == null
                ? GetType().Name.CompareTo(other.GetType().Name)
                : (Group.CompareTo(entry.Group) == 0
                    ? (Rank.CompareTo(entry.Rank) == 0 ? Label.CompareTo(entry.Label) : Rank.CompareTo(entry.Rank))
                    : Group.CompareTo(entry.Group));
        }
    }
}
