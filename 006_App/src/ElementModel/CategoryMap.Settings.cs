using System.Collections.Generic;
using Autodesk.Revit.DB;

namespace ElementModel
{
    /// <summary>
    /// The category lists the settings editor reads: which categories a
    /// setting card places as dimension-like (medium, large), leader (wide) or row tags, which carry
    /// labels, which are left out of the category list (<c>ExcludedCategories</c>), and the tag category of each host
    /// category. They start empty (as
    /// <see cref="AttachedLeaderCategories"/>); every category is then a row category.
    /// </summary>
    public static partial class CategoryMap
    {
        public static List<BuiltInCategory> MediumCategories { get; set; } = new List<BuiltInCategory>();

        public static List<BuiltInCategory> MediumCategoriesExtra { get; set; } = new List<BuiltInCategory>();

        public static List<BuiltInCategory> LargeCategories { get; set; } = new List<BuiltInCategory>();

        public static List<BuiltInCategory> WideCategories { get; set; } = new List<BuiltInCategory>();

        public static List<BuiltInCategory> ExtraWideCategories { get; set; } = new List<BuiltInCategory>();

        public static List<BuiltInCategory> LabelCategories { get; set; } = new List<BuiltInCategory>();

        public static List<BuiltInCategory> ExcludedCategories { get; set; } = new List<BuiltInCategory>();

        public static Dictionary<BuiltInCategory, BuiltInCategory> TagCategories { get; set; } = new Dictionary<BuiltInCategory, BuiltInCategory>();
    }
}
