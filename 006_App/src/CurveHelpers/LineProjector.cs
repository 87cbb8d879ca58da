using Autodesk.Revit.DB;
using RevitElementFactory;

namespace CurveHelpers
{
    /// <summary>
    /// A line projected onto a plane, null when it shrinks to a point (TagExtensions2.PreviewCurveList):
    /// part 007's <see cref="ElementCreationExtensions.FixHeight"/>, which its twin of the preview calls there.
    /// </summary>
    public static class LineProjector
    {
        public static Line ProjectOntoPlane(Line line, Plane plane) => line.FixHeight(plane);
    }
}
