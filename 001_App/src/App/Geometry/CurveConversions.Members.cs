using Geometry;

namespace App.Geometry
{
    public static partial class CurveConversions
    {
        /// <summary>
        /// The ellipse of the circle an arc lies on: centred on the arc's centre, with the frame's X
        /// and Y axes as its axes and the radius as both radii.
        /// </summary>
        public static Ellipse2 ToEllipse(this CircularArc arc) => new Ellipse2
        {
            Center = arc.Frame.Rotation,
            MajorAxis = arc.Frame.AxisX,
            MinorAxis = arc.Frame.AxisY,
            MajorRadius = arc.Radius,
            MinorRadius = arc.Radius
        };
    }
}
