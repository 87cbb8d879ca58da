/*
 * A RankedKey that also carries a settable Bonus. The inherited CompareTo ignores Bonus, so two
 * keys that differ only in Bonus compare as equal.
 */
using System;

namespace App.Scoring
{
    public class WeightedRankedKey : App.Ranking.RankedKey, App.Core.IAmount, App.Core.IValued
    {
		public WeightedRankedKey(System.IComparable primary, System.IComparable tertiary, System.IComparable secondary, double scoreValue, double bonusValue) : base(primary, tertiary, secondary, scoreValue)
		{
			Bonus = bonusValue;
		}
        [Annotations4.IndexLevelTag]
        public virtual double Bonus 
        {
        	get => bonus;
        	set => bonus = value;
        }
		/// <summary>
		/// The constructor always assigns Bonus, so this -1.0 never survives construction.
		/// </summary>
		private double bonus = -1.0;
    }
}
