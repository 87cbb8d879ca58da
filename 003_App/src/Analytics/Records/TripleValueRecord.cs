/*
 * Record that adds three numeric values to AbstractRecord's keys, count, weight and Bounds, stored
 * once in readonly fields. Ordering comes only from the base CompareTo.
 */
using System;
using Annotations4;
using Annotations5;
using App.Core;
using Geometry.Model;

namespace Analytics.Records
{
    public class TripleValueRecord : AbstractRecord, IWeighted, IComparableSample, IValued, IComparable<IComparableSample>, IAmount
    {
        private readonly double firstValue;
        private readonly double secondValue;
        private readonly double thirdValue;


        /// <summary>
        /// All three values carry RankLabelTag.
        /// </summary>
        [RankLabelTag]
        public virtual double FirstValue => firstValue;

        [RankLabelTag]
        public virtual double SecondValue => secondValue;

        [RankLabelTag]
        public virtual double ThirdValue => thirdValue;


        /// <summary>
        /// The first five arguments go to AbstractRecord; the values are stored without checks.
        /// </summary>
        public TripleValueRecord(System.IComparable firstKey, System.IComparable secondKey, int count, double weight, Bounds unit, double firstValue, double secondValue, double thirdValue)
            : base(firstKey, secondKey, count, weight, unit)
        {
            this.firstValue = firstValue;
            this.secondValue = secondValue;
            this.thirdValue = thirdValue;
        }
    }
}
