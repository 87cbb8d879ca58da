/*
 * Holds a record of seven numeric values on top of the key, secondary key, rank and score of
 * SortableRecord. The values are set once in the constructor and cannot change afterwards.
 * SortableRecord.CompareTo orders these records and ignores all seven values.
 */
using System;
using App.Contracts2;
using App.Contracts3;
using App.Settings2;

namespace App.Ranges
{
    public class CompactMetricsRecord : SortableRecord, IMeasurable, IOrderable, IRecord, IComparable<IOrderable>, IDescribed
    {
        /// <summary>
        /// Only FirstValue is tagged SettingProfile03, while the six values after it share
        /// SettingProfile07.
        /// </summary>
        [SettingProfile03]
        public virtual double FirstValue { get; }
        [SettingProfile07]
        public virtual double SecondValue { get; }
        [SettingProfile07]
        public virtual double ThirdValue { get; }
        [SettingProfile07]
        public virtual double FourthValue { get; }
        [SettingProfile07]
        public virtual double FifthValue { get; }
        [SettingProfile07]
        public virtual double SixthValue { get; }
        [SettingProfile07]
        public virtual double SeventhValue { get; }
        /// <summary>
        /// The four leading arguments go to SortableRecord, and the seven values are stored exactly
        /// as passed.
        /// </summary>
        public
        CompactMetricsRecord( IComparable key, IComparable secondaryKey, int rank, double score, double firstValue, double secondValue, double thirdValue, double fourthValue, double fifthValue, double sixthValue, double seventhValue ) : base( key, secondaryKey, rank, score )
        {
            FirstValue = firstValue;
            SecondValue = secondValue;
            ThirdValue = thirdValue;
            FourthValue = fourthValue;
            FifthValue = fifthValue;
            SixthValue = sixthValue;
            SeventhValue = seventhValue;
        }
    }
}
