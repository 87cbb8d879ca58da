using System;
using System.Collections.Generic;
using System.Diagnostics;

namespace App.Simulation
{
    /// <summary>
    /// Every field is readonly and assigned only in the constructor, so the section cannot be
    /// reassigned after it is built.
    /// </summary>
    public class RadialSection : ShapeBase2, x6a2cd1f8a574f009.IIndexed, x6a2cd1f8a574f009.IIdentified
    {
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly double _radius;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly double _thickness;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly x22e585460b2c5857.Point _center;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly x22e585460b2c5857.Point _start;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly x22e585460b2c5857.Point _end;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly x22e585460b2c5857.Dimension _bounds;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly System.Collections.Generic.List<x22e585460b2c5857.Point> _segments;

        public virtual double Radius
        {
            get => _radius;
        }

        public virtual double Thickness
        {
            get => _thickness;
        }

        public virtual x22e585460b2c5857.Point Center
        {
            get => _center;
        }

        public virtual x22e585460b2c5857.Point Start
        {
            get => _start;
        }

        public virtual x22e585460b2c5857.Point End
        {
            get => _end;
        }

        public virtual x22e585460b2c5857.Dimension Bounds
        {
            get => _bounds;
        }

        /// <summary>
        /// The list is returned by reference, so callers can still add or remove points even though
        /// the field itself is fixed.
        /// </summary>
        public virtual System.Collections.Generic.List<x22e585460b2c5857.Point> Segments
        {
            get => _segments;
        }

        /// <summary>
        /// id, index and weight go to the base constructor. The other arguments are stored as
        /// passed, with no null check and no check that radius or thickness is positive.
        /// </summary>
        public RadialSection(System.IComparable id, System.IComparable index, double weight, double radius, double thickness, x22e585460b2c5857.Point center, x22e585460b2c5857.Point start, x22e585460b2c5857.Point end, x22e585460b2c5857.Dimension bounds, System.Collections.Generic.List<x22e585460b2c5857.Point> segments) : base(id, index, weight)
        {
            _radius = radius;
            _thickness = thickness;
            _center = center;
            _start = start;
            _end = end;
            _bounds = bounds;
            _segments = segments;
        }
    }
}
