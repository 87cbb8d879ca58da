/*
 * Keeps seven doubles that are fixed by the constructor and exposed through matching virtual
 * properties. Because the fields are readonly, the values do not change after construction. The
 * fields are hidden from the debugger, so each value shows once, under its property.
 */
using System.Diagnostics;
using PropertyTags;
using Core;
using App.Offsets;

namespace Measurements2
{
    public class SeptupleValuesB : RecordBase, IOffsetRange, IProperties, IDescribable, IDescribed2
    {
        /// <summary>
        /// Hidden from debugger windows so only FirstValue displays this value. The six fields
        /// below do the same.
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

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly double seventhValue;

        /// <summary>
        /// An override of this virtual property can report a value other than the one stored.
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

        [Exposed]
        public virtual double SeventhValue => seventhValue;

        /// <summary>
        /// The order of the parameters decides which property returns each argument. Any double,
        /// NaN included, is stored without validation.
        /// </summary>
        public SeptupleValuesB(double first, double second, double third, double fourth, double fifth, double sixth, double seventh)
        {
            firstValue = first;
            secondValue = second;
            thirdValue = third;
            fourthValue = fourth;
            fifthValue = fifth;
            sixthValue = sixth;
            seventhValue = seventh;
        }
    }
}
