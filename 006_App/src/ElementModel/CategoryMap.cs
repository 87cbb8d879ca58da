using System.Collections.Generic;
using Autodesk.Revit.DB;

namespace ElementModel
{
    /// <summary>
    /// The category lists of the tagging tool (the tagging engine's members
    /// only). The lists start empty.
    /// </summary>
    public static partial class CategoryMap
    {
        /// <summary>Categories whose tags keep an attached leader when the row's leader angle is 0.</summary>
        public static List<BuiltInCategory> AttachedLeaderCategories { get; set; } = new List<BuiltInCategory>();
    }
}
