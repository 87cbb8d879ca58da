/*
 * Collects placement inputs for one element: a base point, an anchor reference, a pair of bounding
 * points, a host element, a size and a transform. It only stores values, and its fields begin as
 * null, NaN or identity so callers can tell which ones have been set.
 */
using Autodesk.Revit.DB;
using System.Diagnostics;

namespace Projects
{
    public class PlacementData
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private XYZ basePoint = null;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private ElementRef anchor = null;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private XYZ minPoint = null;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private XYZ maxPoint = null;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Element hostElement = null;
        /// <summary>
        /// Width and height use NaN to mean not yet known; every comparison with NaN is false, so
        /// test them with double.IsNaN rather than with equality.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double width = double.NaN;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double height = double.NaN;
        /// <summary>
        /// Placement starts as the identity transform, so applying it before it is set leaves
        /// points where they are.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Transform placement = Transform.Identity;
        public virtual XYZ BasePoint
        {
            get => basePoint;
            set => basePoint = value;
        }

        public virtual ElementRef Anchor
        {
            get => anchor;
            set => anchor = value;
        }

        public virtual XYZ MinPoint
        {
            get => minPoint;
            set => minPoint = value;
        }

        public virtual XYZ MaxPoint
        {
            get => maxPoint;
            set => maxPoint = value;
        }

        public virtual Element HostElement
        {
            get => hostElement;
            set => hostElement = value;
        }

        public virtual double Width
        {
            get => width;
            set => width = value;
        }

        public virtual double Height
        {
            get => height;
            set => height = value;
        }

        public virtual Transform Placement
        {
            get => placement;
            set => placement = value;
        }
    }
}
