using Autodesk.Revit.DB;
using ElementModel;
using GeometryModel;

namespace KeyHelpers
{
    // Written from their callers (issue 8, job 2): the measured widths of the review's rows
    // (TagExtensions2.ComputeTagLengths, read back as TagViewEntry.ElementWidthFeet) and the order
    // of grids along a line (TagExtensions2 closure GridLineContext).
    public static partial class ActiveViewAccessor
    {
        /// <summary>
        /// The element's direction (<see cref="GetDirection"/>: ComputeTagLengths calls the pair as
        /// TagExtensions3's leader segments call GetDirection/MeasureOffset).
        /// </summary>
        public static DirectionInfo xe3d11242200fe8f2(Element element, ClashSettings settings) => GetDirection(element, settings);

        /// <summary>Half the element's width across its direction (<see cref="MeasureOffset"/>).</summary>
        public static double x1231d8de29abae8c(Element element, ClashSettings settings, DirectionInfo normal, DirectionInfo direction) => MeasureOffset(element, settings, normal, direction);

        /// <summary>Where the point lies along the line from start to end: its distance from start, projected on the line.</summary>
        public static double ProjectDistance(XYZ point, XYZ start, XYZ end) => (point - start).DotProduct((end - start).Normalize());
    }
}
