using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;

namespace ElementModel
{
    /// <summary>
    /// The categories the tool works on (StartTagSession fills the map
    /// once per registry from the document, ActiveViewAccessor.GetCategoryMap; new settings check
    /// the map's categories, TagHelpers.GetTaggableCategories).
    /// </summary>
    public static partial class CategoryMap
    {
        public static Dictionary<BuiltInCategory, Category> Categories { get; set; } = new Dictionary<BuiltInCategory, Category>();

        public static List<BuiltInCategory> TaggableCategories => Categories.Keys.ToList();
    }
}
