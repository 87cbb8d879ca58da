/*
 * Pairs a Revit element with an area value, and the caller sets both.
 */
using Autodesk.Revit.DB;

namespace RoomData
{
    public class ElementMeasure
    {
        public Element Element { get; set; }

        public double Area { get; set; }

        public ElementMeasure()
        {
        }
    }
}
