using System;
using System.Diagnostics;

namespace App.Simulation
{
    /// <summary>
    /// Start and Stop are stored unchecked, so Stop may be less than Start.
    /// </summary>
    public class IntervalGroup : ShapeBase2, x6a2cd1f8a574f009.IIndexed, x6a2cd1f8a574f009.IIdentified
    {
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly double _start;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly double _stop;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly x22e585460b2c5857.InstrumentRef[] _lanes;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly x22e585460b2c5857.InstrumentRef[] _gaps;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly double _spacing;

        public virtual double Start
        {
            get => _start;
        }

        public virtual double Stop
        {
            get => _stop;
        }

        /// <summary>
        /// The arrays are exposed by reference, so their elements stay writable even though the
        /// fields are readonly. A null array passed to the constructor is also stored as given.
        /// </summary>
        public virtual x22e585460b2c5857.InstrumentRef[] Lanes
        {
            get => _lanes;
        }

        public virtual x22e585460b2c5857.InstrumentRef[] Gaps
        {
            get => _gaps;
        }

        public virtual double Spacing
        {
            get => _spacing;
        }

        /// <summary>
        /// The base constructor takes id, index and weight. The interval bounds, both arrays and
        /// the spacing are stored exactly as passed.
        /// </summary>
        public IntervalGroup(System.IComparable id, System.IComparable index, double weight, double start, double stop, x22e585460b2c5857.InstrumentRef[] lanes, x22e585460b2c5857.InstrumentRef[] gaps, double spacing) : base(id, index, weight)
        {
            _start = start;
            _stop = stop;
            _lanes = lanes;
            _gaps = gaps;
            _spacing = spacing;
        }
    }
}
