/*
 * An immutable key for a bounded value. It holds rank, group, type, scope and label, plus the
 * numeric Minimum, Maximum, Step and Tolerance, all fixed at construction. CompareTo orders
 * RangeKeys by the text of ValueType, then Scope, Label, Group and finally Rank, and orders
 * against other classes by type name.
 */
using Annotations5;
using System;

namespace App.Models3
{
    public class RangeKey : Annotations5.IFieldLike, Annotations5.IComparableSample, App.Core.IValued, IComparable<IComparableSample>, App.Core.IAmount, Annotations5.IDescribed, Annotations5.IGrouped
    {
        private readonly System.IComparable _rank;
        public virtual System.IComparable Rank => _rank;
        private readonly System.IComparable _group;
        public virtual System.IComparable Group => _group;
        private readonly Type _valueType;
        public virtual Type ValueType => _valueType;
        private readonly double _weight;
        public virtual double Weight => _weight;
        private readonly ScopeInfo _scope;
        public virtual ScopeInfo Scope => _scope;
        private readonly int _index;
        public virtual int Index => _index;
        private readonly string _label;
        public virtual string Label => _label;
        private readonly double _minimum;
        public virtual double Minimum => _minimum;
        private readonly double _maximum;
        public virtual double Maximum => _maximum;
        private readonly double _step;
        public virtual double Step => _step;
        private readonly double _tolerance;
        public virtual double Tolerance => _tolerance;

        /// <summary>
        /// Arguments are stored as given. Note that weight comes before index in the parameter
        /// list, and no relation between minimum, maximum and step is checked.
        /// </summary>
        public RangeKey(IComparable rank, IComparable group, Type valueType, ScopeInfo scope, string label, double weight, int index, double minimum, double maximum, double step,
            double tolerance)
        {
            _rank = rank;
            _group = group;
            _label = label;
            _weight = weight;
            _index = index;
            _valueType = valueType;
            _scope = scope;
            _minimum = minimum;
            _maximum = maximum;
            _step = step;
            _tolerance = tolerance;
        }

        public int CompareTo(IComparableSample other)
        {
            RangeKey key = other as RangeKey;
            // Index, Weight and the four bounds never affect the order, so two keys that differ
            // only in Minimum compare equal. The type text is the full name, so a System.Double
            // key comes before a System.Int32 key before Scope is looked at. Group is consulted
            // only after Label, the reverse of FieldKey.
            return key == null
                ? GetType().Name.CompareTo(other.GetType().Name)
                : (ValueType.ToString().CompareTo(key.ValueType.ToString()) == 0
                    ? (Scope.CompareTo(key.Scope) == 0
                        ? (Label.CompareTo(key.Label) == 0
                            ? (Group.CompareTo(key.Group) == 0 ? Rank.CompareTo(key.Rank) : Group.CompareTo(key.Group))
                            : Label.CompareTo(key.Label))
                        : Scope.CompareTo(key.Scope))
                    : ValueType.ToString().CompareTo(key.ValueType.ToString()));
        }
    }
}
