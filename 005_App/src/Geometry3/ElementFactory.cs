/*
 * Builds ModelGroup instances from a coordinate frame and an offset, with the phase value created
 * by PointFactory from either an x/y pair or a single value.
 */
using System.Windows.Forms;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.Exceptions;
using Autodesk.Revit.UI;
using Geometry.Frames;
using Geometry.Factories;
using App.Groups;
using App.Phases;


namespace Geometry3
{
    public static class ElementFactory
    {
        public static ModelGroup Create(CoordinateFrame frame, double x, double y, double offset)
        {
            // The third coordinate is fixed at zero, so this overload only positions within the
            // frame's plane.
            LowSchedule XYZ = PointFactory.CreateSchedule(x, y, 0);
            return new ModelGroup { Frame = frame, Phase = XYZ, Offset = offset };
        }
        public static ModelGroup Create(CoordinateFrame frame, double value, double offset)
        {
            // Unlike the other overload, the phase here comes from one value through CreateOffset.
            OffsetSettings XYZ = PointFactory.CreateOffset(value);
            return new ModelGroup { Frame = frame, Phase = XYZ, Offset = offset };
        }
    }
}
