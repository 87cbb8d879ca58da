/*
 * Stores five doubles that are fixed at construction and returned by five virtual properties. The
 * fields are hidden from the debugger, so each value is seen only through its property.
 */
using System.Diagnostics;
using PropertyTags;
using Core;
using App.Offsets;

namespace Measurements2
{
    public class QuintupleValues : RecordBase, IOffsetRange, IProperties, IDescribable, IDescribed2
    {
        /// <summary>
        /// Hidden in debugger views in favour of FirstValue. The other four fields work the same
        /// way.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly double firstValue;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly double secondValue;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly double thirdValue;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly double fourthValue;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly double fifthValue;

        /// <summary>
        /// Virtual, so an override may return a different value.
        /// </summary>
        [Exposed]
        public virtual double FirstValue => firstValue;

        [Exposed]
        public virtual double SecondValue => secondValue;

        [Exposed]
        public virtual double ThirdValue => thirdValue;

        [Exposed]
        public virtual double FourthValue => fourthValue;

        [Exposed]
        public virtual double FifthValue => fifthValue;

        /// <summary>
        /// Arguments fill the fields in order, first to fifth. Any double is kept unchecked,
        /// including NaN.
        /// </summary>
        public QuintupleValues(double first, double second, double third, double fourth, double fifth)
        {
            firstValue = first;
            secondValue = second;
            thirdValue = third;
            fourthValue = fourth;
            fifthValue = fifth;
        }
    }
}
