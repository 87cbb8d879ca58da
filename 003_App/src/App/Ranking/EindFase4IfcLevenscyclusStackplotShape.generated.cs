/*
 * Abstract sortable key built from three comparable keys and a score, all fixed at construction.
 * CompareTo orders instances by PrimaryKey, then SecondaryKey, then TertiaryKey, then Score.
 */
using System;

namespace App.Ranking
{
    public abstract class RankedKey : Annotations5.IFieldLike, Annotations5.IComparableSample, App.Core.IValued, System.IComparable<Annotations5.IComparableSample>, App.Core.IAmount, Annotations5.IDescribed, Annotations5.IGrouped
    {
		private readonly double score;
		/// <summary>
		/// The parameters come in the order primary, tertiary, secondary, which differs from the
		/// comparison order, so check positions when calling this constructor.
		/// </summary>
		protected RankedKey(System.IComparable primary, System.IComparable tertiary, System.IComparable secondary, double scoreValue)
		{
			primaryKey = primary;
			tertiaryKey = tertiary;
			secondaryKey = secondary;
			score = scoreValue;
		}
        public virtual System.IComparable PrimaryKey 
        {
        	get => primaryKey;
        }
        public virtual System.IComparable TertiaryKey 
        {
        	get => tertiaryKey;
        }
        public virtual System.IComparable SecondaryKey 
        {
        	get => secondaryKey;
        }
        public virtual double Score 
        {
        	get => score;
        }
        /// <summary>
        /// These initializers run before the constructor body, which always overwrites them, so
        /// they never survive into a constructed instance.
        /// </summary>
        private readonly System.IComparable primaryKey = Contouring.Text.StringTable.GetString1();
        private readonly System.IComparable tertiaryKey = Contouring.Text.StringTable.GetString1();
        private readonly System.IComparable secondaryKey = Contouring.Text.StringTable.GetString1();
		/// <summary>
		/// Each key is compared only when the keys before it are equal. For example, equal
		/// PrimaryKeys with SecondaryKeys "a" and "b" return a negative result, whatever the
		/// tertiary keys and scores are. A non-RankedKey argument is ordered by comparing type
		/// names. A null argument throws when GetType() is called on it.
		/// </summary>
		public int CompareTo(Annotations5.IComparableSample other)
        {
            var key = other as RankedKey;
            if (key == null) return GetType().Name.CompareTo(other.GetType().Name);
            int primaryOrder = PrimaryKey.CompareTo(key.PrimaryKey);
            if (primaryOrder == 0)
            {
                int secondaryOrder = SecondaryKey.CompareTo(key.SecondaryKey);
                if (secondaryOrder == 0)
                {
                    int tertiaryOrder = TertiaryKey.CompareTo(key.TertiaryKey);
                    if(tertiaryOrder != 0) return tertiaryOrder;
                    return Score.CompareTo(key.Score);
                }
                return secondaryOrder;
            }
            return primaryOrder;
        }
    }
}
