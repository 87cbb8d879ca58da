/*
 * Holds ten numeric values on top of the key, secondary key, rank and score of SortableRecord. All
 * of them are set once in the constructor and are read-only afterwards. SortableRecord.CompareTo
 * orders these records using only its own four members, never these values.
 */
using System;
using App.Contracts2;
using App.Contracts3;
using App.Settings2;

namespace App.Ranges
{
    public class MetricsRecord : SortableRecord, IMeasurable, IOrderable, IRecord, IComparable<IOrderable>, IDescribed
    {
        /// <summary>
        /// The values carry different tags: FirstValue has SettingProfile03, SecondValue
        /// SettingProfile07, ThirdValue SettingProfile02, and FifthValue through TenthValue share
        /// SettingProfile25.
        /// </summary>
        [SettingProfile03]
        public virtual double FirstValue { get; }
        [SettingProfile07]
        public virtual double SecondValue { get; }
        [SettingProfile02]
        public virtual double ThirdValue { get; }
        /// <summary>
        /// FourthValue is the only value here with no attribute, so code that looks values up by
        /// attribute will skip it.
        /// </summary>
        public virtual double FourthValue { get; }
        [SettingProfile25]
        public virtual double FifthValue { get; }
        [SettingProfile25]
        public virtual double SixthValue { get; }
        [SettingProfile25]
        public virtual double SeventhValue { get; }
        [SettingProfile25]
        public virtual double EighthValue { get; }
        [SettingProfile25]
        public virtual double NinthValue { get; }
        [SettingProfile25]
        public virtual double TenthValue { get; }
        /// <summary>
        /// The four leading arguments go to SortableRecord, and the ten values are stored in order
        /// exactly as passed.
        /// </summary>
        public MetricsRecord( IComparable key, IComparable secondaryKey, int rank, double score, double firstValue, double secondValue, double thirdValue, double fourthValue, double fifthValue, double sixthValue, double seventhValue, double eighthValue, double ninthValue, double tenthValue ) : base( key, secondaryKey, rank, score )
        {
            FirstValue = firstValue;
            SecondValue = secondValue;
            ThirdValue = thirdValue;
            FourthValue = fourthValue;
            FifthValue = fifthValue;
            SixthValue = sixthValue;
            SeventhValue = seventhValue;
            EighthValue = eighthValue;
            NinthValue = ninthValue;
            TenthValue = tenthValue;
        }
    }
}
