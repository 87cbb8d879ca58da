/*
 * Gives records a three-level sort order (Key, then Label5, then Weight) and exposes the same
 * values through the measure interfaces.
 */
using System;
using App.Contracts2;
using App.Contracts3;

namespace Geometry2
{
    public abstract class SortKeyBase : IMeasureTagged, IOrderable, IRecord, IComparable<IOrderable>, IDescribed, IMeasureLabeled, IMeasure
    {
        public virtual IComparable Key { get; }
        public virtual IComparable Label5 { get; }
        public virtual double Weight { get; }
        IComparable IMeasureTagged.TagLabel => Key;
        IComparable IMeasureLabeled.Label => Label5;
        double IMeasure.MeasureValue => Weight;

        public SortKeyBase(IComparable key, IComparable label, double weight)
        {
            Key = key;
            Label5 = label;
            Weight = weight;
        }

        /// <summary>
        /// other must not be null, since its type is read. A non-SortKeyBase is ordered by
        /// comparing class names. Example: keys 3 and 3 tie, so labels "a" and "b" decide and the
        /// result is negative.
        /// </summary>
        public int CompareTo(IOrderable other)
        {
            var otherKey = other as SortKeyBase;
            if (otherKey == null)
                return GetType().Name.CompareTo(other.GetType().Name);

            int keyOrder = Key.CompareTo(otherKey.Key);
            if (keyOrder != 0)
                return keyOrder;

            int labelOrder = Label5.CompareTo(otherKey.Label5);
            return labelOrder == 0 ? Weight.CompareTo(otherKey.Weight) : labelOrder;
        }
    }
}
