/*
 * Abstract base that holds four comparable keys and orders records by them. The constructor takes
 * the keys as primary, quaternary, tertiary, secondary, but CompareTo ranks them primary,
 * secondary, tertiary, quaternary. Callers must therefore pass arguments in constructor order.
 */
namespace App.Ordering
{
    using System;
    using System.Diagnostics;
    using App.Contracts3;
    using App.Measurements;
    using App.Contracts2;
    using App.Settings2;
    using Resources;

    public abstract partial class OrderedRecord : IMeasureDual, IOrderable, IRecord, IComparable<IOrderable>, IDescribed, IMeasureTagged, IMeasureLabeled, IMeasureRecord
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        readonly IComparable quaternaryKey;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        readonly IComparable tertiaryKey;

        public virtual IComparable PrimaryKey => primaryKey;
        public virtual IComparable QuaternaryKey => quaternaryKey;
        public virtual IComparable TertiaryKey => tertiaryKey;
        public virtual IComparable SecondaryKey => secondaryKey;

        /// <summary>
        /// The constructor always replaces these initial values, as it assigns all four keys.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        readonly IComparable primaryKey = StringTable.Text010();

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        readonly IComparable secondaryKey = StringTable.Text010();

        protected OrderedRecord(IComparable primary, IComparable quaternary, IComparable tertiary, IComparable secondary)
        {
            primaryKey = primary;
            quaternaryKey = quaternary;
            tertiaryKey = tertiary;
            secondaryKey = secondary;
        }

        /// <summary>
        /// Records are placed before or after other IOrderable types by comparing type names;
        /// between two records the first nonzero key comparison decides. Example: equal primary
        /// keys with secondary keys 1 and 2 return a negative value, whatever the later keys hold.
        /// </summary>
        public int CompareTo(IOrderable other)
        {
            OrderedRecord record = other as OrderedRecord;
            if(record == null)
                return GetType().Name.CompareTo(other.GetType().Name);

            int primary = PrimaryKey.CompareTo(record.PrimaryKey);
            if(primary != 0)
                return primary;

            int secondary = SecondaryKey.CompareTo(record.SecondaryKey);
            if(secondary != 0)
                return secondary;

            int tertiary = TertiaryKey.CompareTo(record.TertiaryKey);
            if(tertiary != 0)
                return tertiary;

            return QuaternaryKey.CompareTo(record.QuaternaryKey);
        }
    }
}
