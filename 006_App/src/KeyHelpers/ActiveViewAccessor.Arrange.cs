using Autodesk.Revit.DB;
using ElementModel;
using GeometryModel;

namespace KeyHelpers
{
    // The measured widths of the review's rows
    // (TagExtensions2.ComputeTagLengths, read back as TagViewEntry.Offset) and the order
    // of grids along a line (TagExtensions2 closure GridLineContext).
    public static partial class ActiveViewAccessor
    {

        /// <summary>Where the point lies along the line from start to end: its distance from start, projected on the line.</summary>
        public static double ProjectDistance(XYZ point, XYZ start, XYZ end) => (point - start).DotProduct((end - start).Normalize());
    }
}
