/*
 * Collects placement data for one element: an origin, a direction and a normal vector, a frame
 * key, the source element, a scale, a rotation and a transform. Vectors and references start null
 * and the two numbers start as NaN, so consumers can tell an unset value from zero. Placement
 * alone starts with a real value, the identity transform.
 */
using System.Diagnostics;

namespace ElementTagExport
{
    public class PlacementInfo
    {
        public virtual Autodesk.Revit.DB.XYZ Origin
        {
            get { return origin; }
            set { origin = value; }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Autodesk.Revit.DB.XYZ origin = null;

        public virtual ElementKey2 Frame
        {
            get { return frame; }
            set { frame = value; }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private ElementKey2 frame = null;

        public virtual Autodesk.Revit.DB.XYZ Direction
        {
            get { return direction; }
            set { direction = value; }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Autodesk.Revit.DB.XYZ direction = null;

        public virtual Autodesk.Revit.DB.XYZ Normal
        {
            get { return normal; }
            set { normal = value; }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Autodesk.Revit.DB.XYZ normal = null;

        public virtual Autodesk.Revit.DB.Element SourceElement
        {
            get { return sourceElement; }
            set { sourceElement = value; }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Autodesk.Revit.DB.Element sourceElement = null;

        public virtual double Scale
        {
            get { return scale; }
            set { scale = value; }
        }

        /// <summary>
        /// NaN compares unequal to everything, itself included, so test it with double.IsNaN rather
        /// than ==. A Scale of 0 counts as a set value, distinct from unset.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double scale = double.NaN;

        public virtual double Rotation
        {
            get { return rotation; }
            set { rotation = value; }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double rotation = double.NaN;

        public virtual Autodesk.Revit.DB.Transform Placement
        {
            get { return placement; }
            set { placement = value; }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Autodesk.Revit.DB.Transform placement = Autodesk.Revit.DB.Transform.Identity;
    }
}
