/*
 * Describes a radial shape: a radius and thickness around a center point, start and end points, a
 * bounding Dimension and a list of segment points. The id, index and weight go to ShapeBase2,
 * while the constructor copies the other seven arguments into readonly fields exposed by
 * getter-only properties.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;

namespace App.Simulation
{
    public class RadialSection : ShapeBase2, ModelBases.IIndexed, ModelBases.IIdentified
    {
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly double _radius;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly double _thickness;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly ShapeModels.Point _center;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly ShapeModels.Point _start;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly ShapeModels.Point _end;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly ShapeModels.Dimension _bounds;
        /// <summary>
        /// The list is held by reference: Segments returns the caller's own list object, so Add or
        /// Clear on it changes this section despite the readonly field.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly System.Collections.Generic.List<ShapeModels.Point> _segments;

        public virtual double Radius
        {
            get => _radius;
        }

        public virtual double Thickness
        {
            get => _thickness;
        }

        public virtual ShapeModels.Point Center
        {
            get => _center;
        }

        public virtual ShapeModels.Point Start
        {
            get => _start;
        }

        public virtual ShapeModels.Point End
        {
            get => _end;
        }

        public virtual ShapeModels.Dimension Bounds
        {
            get => _bounds;
        }

        public virtual System.Collections.Generic.List<ShapeModels.Point> Segments
        {
            get => _segments;
        }

        /// <summary>
        /// Nothing ties the values together here: a radius of 3 with a center at the origin does
        /// not force Start or End to lie 3 away, and Bounds is not recomputed from them.
        /// </summary>
        public RadialSection(System.IComparable id, System.IComparable index, double weight, double radius, double thickness, ShapeModels.Point center, ShapeModels.Point start, ShapeModels.Point end, ShapeModels.Dimension bounds, System.Collections.Generic.List<ShapeModels.Point> segments) : base(id, index, weight)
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
