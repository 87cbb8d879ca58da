/*
 * Pairs a Revit element with a double distance. There is no constructor, so a new instance has a
 * null Subject and a Distance of 0 until both are set.
 */
using System.Diagnostics;
namespace RoomData
{
    public class ElementDistance
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Autodesk.Revit.DB.Element subject;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double distance;

        public Autodesk.Revit.DB.Element Subject
        {
            get { return subject; }
            set { subject = value; }
        }

        public double Distance
        {
            get { return distance; }
            set { distance = value; }
        }
    }
}
