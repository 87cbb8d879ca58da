/*
 * Is the abstract base for records that carry four comparable keys, a rank, a score and shape data
 * (bounds, offset, unit, category). All values are set once by the constructor and are read-only
 * afterwards. CompareTo gives these records a total order, and subclasses inherit it without
 * adding their own fields to the comparison.
 */
using System;
using App.Contracts2;
using App.Contracts3;
using Geometry;

namespace App.Ranges
{
    public abstract partial class OrderedRecord : IDimensionedShape, IMeasureDual, IOrderable, IRecord, IComparable<IOrderable>, IDescribed, IMeasureTagged, IMeasureLabeled, IMeasure
    {
        public virtual System.IComparable PrimaryKey { get; }
        public virtual System.IComparable SecondaryKey { get; }
        public virtual System.IComparable TertiaryKey { get; }
        public virtual System.IComparable QuaternaryKey { get; }
        public virtual int Rank { get; }
        public virtual double Score { get; }
        [PropertyTag]
        public virtual ShapeSide Bounds { get; }
        [PropertyTag]
        public virtual double Offset { get; }
        [PropertyTag]
        public virtual ShapeKind Unit { get; }
        /// <summary>
        /// The initializer gives a default value, but the constructor always overwrites it with the
        /// category it is passed.
        /// </summary>
        public virtual AxisSet Category { get; } = AxisSet.Standard;
        protected
        OrderedRecord( System.IComparable primaryKey, System.IComparable secondaryKey, System.IComparable tertiaryKey, System.IComparable quaternaryKey, int rank, double score, ShapeSide bounds, double offset, ShapeKind unit, AxisSet category )
        {
            PrimaryKey = primaryKey;
            SecondaryKey = secondaryKey;
            TertiaryKey = tertiaryKey;
            QuaternaryKey = quaternaryKey;
            Rank = rank;
            Score = score;
            Bounds = bounds;
            Offset = offset;
            Unit = unit;
            Category = category;
        }
        /// <summary>
        /// Compares by PrimaryKey, then QuaternaryKey, then Rank, then TertiaryKey, then
        /// SecondaryKey, and finally Score; each step runs only when every earlier step returned
        /// zero.
        /// </summary>
        public int CompareTo( IOrderable other )
        {
            OrderedRecord record = other as OrderedRecord;
            // Any other IOrderable is ordered by the name of its runtime type, so different kinds
            // of record sort by type name. If other is null, the call to other.GetType() throws.
            if( record == null )
            {
                return GetType().Name.CompareTo( other.GetType().Name );
            }
            else
            {
                // A null PrimaryKey on this record throws here, because the method calls CompareTo
                // on it directly.
                int byPrimaryKey = PrimaryKey.CompareTo( record.PrimaryKey );
                if( byPrimaryKey == 0 )
                {
                    // QuaternaryKey is checked second, before Rank, TertiaryKey and SecondaryKey.
                    // For example, with equal primary keys, quaternary keys 1 and 2 return a
                    // negative result even when the ranks are 9 and 0.
                    int byQuaternaryKey = QuaternaryKey.CompareTo( record.QuaternaryKey );
                    if( byQuaternaryKey == 0 )
                    {
                        int byRank = Rank.CompareTo( record.Rank );
                        if( byRank == 0 )
                        {
                            int byTertiaryKey = TertiaryKey.CompareTo( record.TertiaryKey );
                            if( byTertiaryKey == 0 )
                            {
                                int bySecondaryKey = SecondaryKey.CompareTo( record.SecondaryKey );
                                // Score is the last tie-breaker. double.CompareTo treats NaN as
                                // smaller than every number and as equal to another NaN, so the
                                // order stays consistent.
                                return bySecondaryKey == 0 ? Score.CompareTo( record.Score ) : bySecondaryKey;
                            }
                            else
                            {
                                return byTertiaryKey;
                            }
                        }
                        else
                        {
                            return byRank;
                        }
                    }
                    else
                    {
                        return byQuaternaryKey;
                    }
                }
                else
                {
                    return byPrimaryKey;
                }
            }
        }
    }
}
