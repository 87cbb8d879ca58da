using System.Collections.Generic;
using Autodesk.Revit.DB;

namespace ElementModel
{
    /// <summary>
    /// Two more category lists, read by <c>TagHelpers.GetDefaultTagParameters</c> (family tag
    /// categories get the angle options, lighting fixtures no nested-component option). They start
    /// empty like the other lists of this map.
    /// </summary>
    public static partial class CategoryMap
    {
        public static List<BuiltInCategory> FamilyTagTypes { get; set; } = new List<BuiltInCategory>();

        public static List<BuiltInCategory> LightingFixtures { get; set; } = new List<BuiltInCategory>();
    }
}
