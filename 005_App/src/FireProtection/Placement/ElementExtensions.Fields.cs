// The stored field of ElementExtensions that its static constructor fills.
using System.Collections.Generic;
using Autodesk.Revit.DB;

namespace FireProtection.Placement
{
    public static partial class ElementExtensions
    {
        /// <summary>The categories IsInTrackedCategories accepts (set in the static constructor).</summary>
        private static List<BuiltInCategory> trackedCategories;
    }
}
