/*
 * Record carrying twelve numeric values and a RecordPalette on top of AbstractRecord's keys,
 * count, weight and Bounds. The constructor hands the shared five to the base and fills every
 * other readonly field once, so an instance never changes afterwards. Ordering uses only the base
 * CompareTo; the twelve values and the palette play no part in sorting.
 */
using System;
using Annotations4;
using Annotations5;
using App.Core;
using Geometry.Model;

namespace Analytics.Records
{
    public class DenseRecord : AbstractRecord, IShaped, Vector3A, IDescribed, IFieldLike, IComparableSample, IValued, IComparable<IComparableSample>, IAmount, Annotations5.IDescribed, Annotations5.IGrouped, IWeighted
    {
        /// <summary>
        /// The first six values have no attribute on their properties, while the seventh through
        /// twelfth all carry RankLabelTag.
        /// </summary>
        private readonly double firstValue;
        private readonly double secondValue;
        private readonly double thirdValue;
        private readonly double fourthValue;
        private readonly double fifthValue;
        private readonly double sixthValue;

        private readonly double seventhValue;
        private readonly double eighthValue;
        private readonly double ninthValue;
        private readonly double tenthValue;
        private readonly double eleventhValue;
        private readonly double twelfthValue;

        /// <summary>
        /// Stored without a null check, so Palette returns whatever the caller passed, null
        /// included.
        /// </summary>
        private readonly RecordPalette palette;


        public virtual double FirstValue => firstValue;

        public virtual double SecondValue => secondValue;

        public virtual double ThirdValue => thirdValue;

        public virtual double FourthValue => fourthValue;

        public virtual double FifthValue => fifthValue;

        public virtual double SixthValue => sixthValue;


        [RankLabelTag]
        public virtual double SeventhValue => seventhValue;

        [RankLabelTag]
        public virtual double EighthValue => eighthValue;

        [RankLabelTag]
        public virtual double NinthValue => ninthValue;

        [RankLabelTag]
        public virtual double TenthValue => tenthValue;

        [RankLabelTag]
        public virtual double EleventhValue => eleventhValue;

        [RankLabelTag]
        public virtual double TwelfthValue => twelfthValue;


        public virtual RecordPalette Palette => palette;


        /// <summary>
        /// Eighteen positional parameters: two keys, count, weight, unit, then values one through
        /// twelve in order, then palette. Because the twelve values share one type, swapping two
        /// arguments still compiles and silently stores numbers under the wrong property.
        /// </summary>
        public DenseRecord(System.IComparable firstKey, System.IComparable secondKey, int count, double weight, Bounds unit, double firstValue, double secondValue, double thirdValue, double fourthValue, double fifthValue, double sixthValue, double seventhValue, double eighthValue, double ninthValue, double tenthValue, double eleventhValue, double twelfthValue, RecordPalette palette)
            : base(firstKey, secondKey, count, weight, unit)
        {
            this.firstValue = firstValue;
            this.secondValue = secondValue;

            this.thirdValue = thirdValue;
            this.fourthValue = fourthValue;

            this.fifthValue = fifthValue;
            this.sixthValue = sixthValue;

            this.seventhValue = seventhValue;
            this.eighthValue = eighthValue;

            this.ninthValue = ninthValue;
            this.tenthValue = tenthValue;

            this.eleventhValue = eleventhValue;
            this.twelfthValue = twelfthValue;

            // Assigned last, after all twelve values; no field depends on another, so the order of
            // these assignments has no effect.
            this.palette = palette;
        }
    }
}
