using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;

namespace KeyHelpers
{
    /// <summary>The category query of the settings session (TagExtensions2.StartTagSession).</summary>
    public static partial class ActiveViewAccessor
    {
        /// <summary>The document's model categories that are no tag categories, by built-in category.</summary>
        public static Dictionary<BuiltInCategory, Category> GetCategoryMap(Document document) => document.Settings.Categories
            .Where(category => category.CategoryType == CategoryType.Model && !category.IsTagCategory)
            .GroupBy(category => category.BuiltInCategory)
            .ToDictionary(group => group.Key, group => group.First());
    }
}
