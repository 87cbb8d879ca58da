/*
 * Holds six double values fixed at construction and exposed through six virtual properties. Being
 * readonly, the fields change only inside the constructor. The debugger hides them, so each value
 * appears once, under its property.
 */
using System.Diagnostics;
using PropertyTags;
using Core;
using App.Offsets;

namespace Measurements2
{
    public class SextupleValuesC : RecordBase, IOffsetRange, IProperties, IDescribable, IDescribed2
    {
        /// <summary>
        /// Hidden from debugger windows so this value shows only through FirstValue. The other five
        /// fields follow suit.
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

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly double sixthValue;

        /// <summary>
        /// Virtual, so a derived class may return something other than the stored field.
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

        [Exposed]
        public virtual double SixthValue => sixthValue;

        /// <summary>
        /// Arguments map in order, from first to FirstValue through sixth to SixthValue. Any double
        /// is stored unchecked, including NaN and infinities.
        /// </summary>
        public SextupleValuesC(double first, double second, double third, double fourth, double fifth, double sixth)
        {
            firstValue = first;
            secondValue = second;
            thirdValue = third;
            fourthValue = fourth;
            fifthValue = fifth;
            sixthValue = sixth;
        }
    }
}
