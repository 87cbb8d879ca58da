/*
 * An immutable SortKeyBase holding four edge values and a Vector3D bounds, all fixed by the
 * constructor because the properties have only getters.
 */
using System;
using App.Contracts3;
using Geometry;

namespace Geometry2
{
    public class Frame2 : SortKeyBase, IDescribed, IRecord
    {
        public virtual double Left { get; }
        public virtual double Top { get; }
        public virtual double Right { get; }
        public virtual double Bottom { get; }
        public virtual Vector3D Bounds { get; }

        /// <summary>
        /// Passes the two keys and sortValue to SortKeyBase, then stores each edge as given, so a
        /// left greater than right is kept as it is.
        /// </summary>
        public Frame2(
            IComparable primaryKey,
            IComparable secondaryKey,
            double sortValue,
            double left,
            double top,
            double right,
            double bottom,
            Vector3D bounds)
            : base(primaryKey, secondaryKey, sortValue)
        {
            Left = left;
            Top = top;
            Right = right;
            Bottom = bottom;
            Bounds = bounds;
        }
    }
}
