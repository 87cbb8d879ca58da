/*
 * Describes a group spanning Start to Stop, with two arrays of InstrumentRef values named lanes
 * and gaps and a spacing value, while ShapeBase2 keeps the id, index and weight. All fields are
 * readonly, filled in the constructor and exposed through getter-only properties.
 */
using System;
using System.Diagnostics;

namespace App.Simulation
{
    public class IntervalGroup : ShapeBase2, ModelBases.IIndexed, ModelBases.IIdentified
    {
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly double _start;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly double _stop;
        /// <summary>
        /// readonly fixes only which array is held: the getter hands out that same array, so a
        /// caller can overwrite its elements and every reader of Lanes sees the change.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly ShapeModels.InstrumentRef[] _lanes;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly ShapeModels.InstrumentRef[] _gaps;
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

        public virtual ShapeModels.InstrumentRef[] Lanes
        {
            get => _lanes;
        }

        public virtual ShapeModels.InstrumentRef[] Gaps
        {
            get => _gaps;
        }

        public virtual double Spacing
        {
            get => _spacing;
        }

        /// <summary>
        /// start, stop and spacing are stored unchecked, so a start of 10 with a stop of 4 is kept
        /// as is; null arrays are accepted as well.
        /// </summary>
        public IntervalGroup(System.IComparable id, System.IComparable index, double weight, double start, double stop, ShapeModels.InstrumentRef[] lanes, ShapeModels.InstrumentRef[] gaps, double spacing) : base(id, index, weight)
        {
            _start = start;
            _stop = stop;
            _lanes = lanes;
            _gaps = gaps;
            _spacing = spacing;
        }
    }
}
