/*
 * Holds the start and end points of a segment as two independent XYZ values that start null.
 */
namespace Annotations2
{
    using Autodesk.Revit.DB;

    public class SegmentEnds
    {
        /// <summary>
        /// Nothing ties the two points together: either may stay null, they may be equal, and they
        /// may be set in either order. Code that builds a curve from them has to check for null and
        /// zero length first.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private Autodesk.Revit.DB.XYZ startPoint = null;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private Autodesk.Revit.DB.XYZ endPoint = null;

        public virtual Autodesk.Revit.DB.XYZ StartPoint
        {
            get
            {
                return this.startPoint;
            }
            set
            {
                this.startPoint = value;
            }
        }

        public virtual Autodesk.Revit.DB.XYZ EndPoint
        {
            get
            {
                return this.endPoint;
            }
            set
            {
                this.endPoint = value;
            }
        }
    }
}
