using System.Collections.Generic;
using Autodesk.Revit.DB;

namespace ElementModel
{
    /// <summary>
    /// The category lists of the tagging tool (written from its callers, the tagging engine's members
    /// only). No file holds the lists' contents, so they start empty.
    /// </summary>
    public static partial class CategoryMap
    {
        /// <summary>Categories whose tags keep an attached leader when the row's leader angle is 0.</summary>
        public static List<BuiltInCategory> AttachedLeaderCategories { get; set; } = new List<BuiltInCategory>();
    }
}
