using Autodesk.Revit.DB;

namespace ElementHelpers
{
    /// <summary>
    /// Id helpers shared by the tagging code: an element id as the plain number it carries.
    /// </summary>
    public static partial class CurveProvider
    {
        public static long GetIdValue(this ElementId id) => id.Value;

        /// <summary>The same id value under the name the review's type change reads it by.</summary>
        public static long ToLong(ElementId id) => GetIdValue(id);

        public static long x8e37953d23daca5f(ElementId id) => GetIdValue(id);

        /// <summary>An element id as an int (category ids are compared with built-in category values).</summary>
        public static int GetIntegerValue(this ElementId id) => (int)GetIdValue(id);
    }
}
