/*
 * Keeps eight double values that are set once by the constructor and cannot change afterwards.
 * Each one is read through a virtual property. The backing fields are hidden from the debugger, so
 * each value is shown only through its property.
 */
using System.Diagnostics;
using PropertyTags;
using Core;
using App.Offsets;

namespace Measurements2
{
    public class OctupleValuesB : RecordBase, IOffsetRange, IProperties, IDescribable, IDescribed2
    {
        /// <summary>
        /// Never browsable in the debugger, so this value is seen through FirstValue alone. The
        /// seven fields below are handled the same way.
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

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly double eighthValue;

        /// <summary>
        /// Because the property is virtual, an override may report a value other than the one
        /// stored at construction.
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

        [Exposed]
        public virtual double EighthValue => eighthValue;

        /// <summary>
        /// Parameter order fixes which property returns which argument. No range or NaN checks are
        /// made, so any double is kept as given.
        /// </summary>
        public OctupleValuesB(double first, double second, double third, double fourth, double fifth, double sixth, double seventh, double eighth)
        {
            firstValue = first;
            secondValue = second;
            thirdValue = third;
            fourthValue = fourth;
            fifthValue = fifth;
            sixthValue = sixth;
            seventhValue = seventh;
            eighthValue = eighth;
        }
    }
}
