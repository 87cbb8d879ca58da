/*
 * Defines three immutable segment records, for curve, linear and arc data, that each pass a
 * primary key, a secondary key and a rank to the SortKey base constructor and then store their own
 * values. Every value is set once in the constructor and read through getter-only properties over
 * readonly fields, so no field can be reassigned after construction. Reference-typed arguments
 * such as the point list and the handle arrays are stored as given, so a segment and the code that
 * created it share the same list or array objects.
 */
using Newtonsoft.Json;
using System;
using Geometry;
using Core;

namespace App.Model
{
    /// <summary>
    /// Holds leading and trailing values, start, end and control Barriers, a Point2 style and a
    /// list of Barriers, all fixed at construction.
    /// </summary>
    public class CurveSegment
    : SortKey, IDescribed2, IDescribable
    {
        public virtual double LeadingValue
        {
            get => leadingValue;
        }
        public virtual double TrailingValue
        {
            get => trailingValue;
        }
        public virtual Barrier StartPoint
        {
            get => startPoint;
        }
        public virtual Barrier EndPoint
        {
            get => endPoint;
        }
        public virtual Barrier ControlPoint
        {
            get => controlPoint;
        }
        public virtual Point2 Style
        {
            get => style;
        }
        /// <summary>
        /// Returns the very List passed to the constructor; readonly only stops the field from
        /// being reassigned, so items can still be added or removed through this property or by the
        /// original caller.
        /// </summary>
        public virtual System.Collections.Generic.List<Barrier> Points
        {
            get => points;
        }

        /// <summary>
        /// The first three arguments go straight to the SortKey base constructor; the rest are
        /// stored in fields with no null or range checks, so a null list or Barrier is kept and
        /// surfaces only when a reader uses it.
        /// </summary>
        public CurveSegment(IComparable key, IComparable secondaryKey, double rank, double leading, double trailing, Barrier start, Barrier end, Barrier control, Point2 styleValue, System.Collections.Generic.List<Barrier> pointList)
            : base(key, secondaryKey, rank)
        {
            leadingValue = leading;
            trailingValue = trailing;
            startPoint = start;
            endPoint = end;
            controlPoint = control;
            style = styleValue;
            points = pointList;
        }

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly double leadingValue;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly double trailingValue;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly Barrier startPoint;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly Barrier endPoint;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly Barrier controlPoint;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly Point2 style;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly System.Collections.Generic.List<Barrier> points;

    }

    /// <summary>
    /// LinearSegment keeps four numeric dimensions and one Point2 surface, with no Barrier or
    /// collection members.
    /// </summary>
    public class LinearSegment
    : SortKey, IDescribed2, IDescribable
    {
        public virtual double Length
        {
            get => length;
        }
        public virtual double Width
        {
            get => width;
        }
        public virtual double Height
        {
            get => height;
        }
        public virtual double Depth
        {
            get => depth;
        }
        public virtual Point2 Surface
        {
            get => surface;
        }

        /// <summary>
        /// Stores each argument unchanged; no dimension is checked for sign or zero, so a segment
        /// with length 0 or a negative width is accepted.
        /// </summary>
        public LinearSegment(IComparable key, IComparable secondaryKey, double rank, double lengthValue, double widthValue, double heightValue, double depthValue, Point2 surfaceValue)
            : base(key, secondaryKey, rank)
        {
            length = lengthValue;
            width = widthValue;
            height = heightValue;
            depth = depthValue;
            surface = surfaceValue;
        }

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly double length;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly double width;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly double height;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly double depth;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly Point2 surface;
    }

    public class ArcSegment
    : SortKey, IDescribed2, IDescribable
    {
        public virtual double Radius
        {
            get => radius;
        }
        public virtual double Sweep
        {
            get => sweep;
        }
        /// <summary>
        /// StartHandles and EndHandles return the constructor's arrays directly, so an element
        /// written through either property changes the segment's data even though the field itself
        /// is readonly.
        /// </summary>
        public virtual Vector3[] StartHandles
        {
            get => startHandles;
        }
        public virtual Vector3[] EndHandles
        {
            get => endHandles;
        }
        public virtual double Weight4
        {
            get => weight4;
        }

        /// <summary>
        /// The two handle arrays may differ in length or be null; the constructor neither compares
        /// nor checks them.
        /// </summary>
        public ArcSegment(IComparable key, IComparable secondaryKey, double rank, double radiusValue, double sweepValue, Vector3[] startHandleValues, Vector3[] endHandleValues, double weightValue)
            : base(key, secondaryKey, rank)
        {
            radius = radiusValue;
            sweep = sweepValue;
            startHandles = startHandleValues;
            endHandles = endHandleValues;
            weight4 = weightValue;
        }

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly double radius;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly double sweep;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly Vector3[] startHandles;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly Vector3[] endHandles;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly double weight4;
    }
}
