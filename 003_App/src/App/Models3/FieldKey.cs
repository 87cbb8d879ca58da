/*
 * An immutable key whose fields are fixed by the constructor and which orders itself against other
 * IComparableSample values. CompareTo ranks two FieldKeys by Group, then Ordinal, then Label, then
 * Source. When the other value is a different class, it falls back to comparing type names.
 */
using System;
using Annotations5;

namespace App.Models3
{
    public class FieldKey : Annotations5.IFieldLike, Annotations5.IComparableSample, App.Core.IValued, IComparable<IComparableSample>, App.Core.IAmount, Annotations5.IDescribed, Annotations5.IGrouped
    {
        private readonly System.IComparable _ordinal;
        public virtual System.IComparable Ordinal => _ordinal;
        private readonly System.IComparable _group;
        public virtual System.IComparable Group => _group;
        private readonly string _label;
        public virtual string Label => _label;
        private readonly Type _valueType;
        public virtual Type ValueType => _valueType;
        private readonly double _weight;
        public virtual double Weight => _weight;
        private readonly SourceRef _source;
        public virtual SourceRef Source => _source;
        private readonly object _first;
        public virtual object First => _first;
        private readonly object _second;
        public virtual object Second => _second;
        private readonly object _third;
        public virtual object Third => _third;

        /// <summary>
        /// weight defaults to 0 when omitted. No argument is checked, and reference-type arguments
        /// such as first are stored as the same objects the caller passed.
        /// </summary>
        public FieldKey(IComparable ordinal, IComparable group, string label, Type valueType, SourceRef source, object first, object second, object third, double weight = 0d)
        {
            _ordinal = ordinal;
            _group = group;
            _label = label;
            _valueType = valueType;
            _source = source;
            _first = first;
            _second = second;
            _third = third;
            _weight = weight;
        }

        public int CompareTo(IComparableSample other)
        {
            FieldKey key = other as FieldKey;
            // Weight, ValueType, First, Second and Third never affect the order. Example: with
            // Group 1 and 1 and Ordinal 2 and 5, the result is negative without Label being read.
            // Against a RangeKey, "FieldKey" sorts before "RangeKey", so the result is also
            // negative. Group and Ordinal use the non-generic CompareTo, so both sides need
            // runtime types that can be compared with each other.
            return key == null
                ? GetType().Name.CompareTo(other.GetType().Name)
                : (Group.CompareTo(key.Group) == 0
                    ? (Ordinal.CompareTo(key.Ordinal) == 0
                        ? (Label.CompareTo(key.Label) == 0 ? Source.CompareTo(key.Source) : Label.CompareTo(key.Label))
                        : Ordinal.CompareTo(key.Ordinal))
                    : Group.CompareTo(key.Group));
        }
    }
}
