/*
 * Holds an optional start and end point pair; both stay null until assigned, so readers must check
 * for null before using either point.
 */
using Autodesk.Revit.DB;
using System.Diagnostics;

namespace Projects
{
    public class EndPoints
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private XYZ startPoint = null;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private XYZ endPoint = null;
        public virtual XYZ StartPoint
        {
            get => startPoint;
            set => startPoint = value;
        }

        public virtual XYZ EndPoint
        {
            get => endPoint;
            set => endPoint = value;
        }
    }
}
