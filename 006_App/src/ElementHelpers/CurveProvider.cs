using Autodesk.Revit.DB;

namespace ElementHelpers
{
    /// <summary>
    /// Id helpers shared by the tagging code: an element id as the plain number it carries.
    /// </summary>
    public static partial class CurveProvider
    {
        public static long GetIdValue(this ElementId id) => id.Value;

        /// <summary>An element id as an int (category ids are compared with built-in category values).</summary>
        public static int GetIntegerValue(this ElementId id) => (int)GetIdValue(id);
    }
}
