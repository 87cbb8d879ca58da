/*
 * Holds a start and an end Revit XYZ point, both null until assigned. Nothing ties the two points
 * together or checks that they differ.
 */
using System.Diagnostics;

namespace ElementTagExport
{
    public class PointPair
    {
        public virtual Autodesk.Revit.DB.XYZ StartPoint
        {
            get { return startPoint; }
            set { startPoint = value; }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Autodesk.Revit.DB.XYZ startPoint = null;

        public virtual Autodesk.Revit.DB.XYZ EndPoint
        {
            get { return endPoint; }
            set { endPoint = value; }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Autodesk.Revit.DB.XYZ endPoint = null;
    }
}
