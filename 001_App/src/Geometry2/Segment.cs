/*
 * An immutable SortKeyBase describing a shape by width, height, start, middle and end polylines, a
 * Vector3D and a list of polylines, all set once through the constructor.
 */
using System;
using System.Collections.Generic;
using App.Contracts3;
using Geometry;

namespace Geometry2
{
    public class Segment : SortKeyBase, IDescribed, IRecord
    {
        public virtual double Width { get; }
        public virtual double Height { get; }
        public virtual Polyline Start { get; }
        public virtual Polyline Middle { get; }
        public virtual Polyline End { get; }
        public virtual Vector3D Shape { get; }
        /// <summary>
        /// Points keeps the caller's list reference, so later changes the caller makes to that list
        /// show through here.
        /// </summary>
        public virtual List<Polyline> Points { get; }

        public Segment(
            IComparable primaryKey,
            IComparable secondaryKey,
            double sortValue,
            double width,
            double height,
            Polyline start,
            Polyline middle,
            Polyline end,
            Vector3D shape,
            List<Polyline> points)
            : base(primaryKey, secondaryKey, sortValue)
        {
            Width = width;
            Height = height;
            Start = start;
            Middle = middle;
            End = end;
            Shape = shape;
            Points = points;
        }
    }
}
