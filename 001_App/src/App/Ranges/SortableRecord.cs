/*
 * Is the abstract base for records that carry a key, a secondary key, a rank and a score. These
 * values are set once in the constructor and then read-only. CompareTo orders records by these
 * four values in turn, and subclasses add their own data without changing that order.
 */
using System;
using App.Contracts2;
using App.Contracts3;

namespace App.Ranges
{
    public abstract partial class SortableRecord : IDimensionedShape, IMeasureTagged, IOrderable, IRecord, IComparable<IOrderable>, IDescribed, IMeasureLabeled, IMeasure, IMeasurable
    {
        public virtual System.IComparable Key { get; }
        public virtual System.IComparable SecondaryKey { get; }
        public virtual int Rank { get; }
        public virtual double Score { get; }
        /// <summary>
        /// The constructor is public, but the class is abstract, so only subclasses can call it
        /// through base(...).
        /// </summary>
        public SortableRecord( System.IComparable key, System.IComparable secondaryKey, int rank, double score )
        {
            Key = key;
            SecondaryKey = secondaryKey;
            Rank = rank;
            Score = score;
        }
        /// <summary>
        /// Orders by Key, then SecondaryKey, then Rank, then Score. For example, keys "a" and "a",
        /// secondary keys 1 and 1, and ranks 3 and 5 give a negative result, and Score is never
        /// read.
        /// </summary>
        public int CompareTo( IOrderable other )
        {
            SortableRecord record = other as SortableRecord;
            if( record == null )
            {
                // When other is not a SortableRecord, the two runtime type names are compared as
                // strings. A null other throws at other.GetType().
                return GetType().Name.CompareTo( other.GetType().Name );
            }
            else
            {
                // If Key or SecondaryKey on this record is null, the direct CompareTo call throws.
                int byKey = Key.CompareTo( record.Key );
                if( byKey == 0 )
                {
                    int bySecondaryKey = SecondaryKey.CompareTo( record.SecondaryKey );
                    if( bySecondaryKey == 0 )
                    {
                        int byRank = Rank.CompareTo( record.Rank );
                        return byRank == 0 ? Score.CompareTo( record.Score ) : byRank;
                    }
                    else
                    {
                        return bySecondaryKey;
                    }
                }
                else
                {
                    return byKey;
                }
            }
        }
    }
}
