using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;

namespace RevitElementFilters
{
    /// <summary>The category sets that a discipline view shows or hides.</summary>
    public enum DisciplineCategoryIds { DoorHide, WindowHide, FloorHide, VerticalHide, WallsHide, CeilIngHide }

    /// <summary>Category sets and the link instances of a document.</summary>
    public static class CategoryHelper
    {
        private static readonly Dictionary<DisciplineCategoryIds, BuiltInCategory[]> Sets = new Dictionary<DisciplineCategoryIds, BuiltInCategory[]>
        {
            [DisciplineCategoryIds.DoorHide] = new[] { BuiltInCategory.OST_Doors },
            [DisciplineCategoryIds.WindowHide] = new[] { BuiltInCategory.OST_Windows },
            [DisciplineCategoryIds.FloorHide] = new[] { BuiltInCategory.OST_Floors, BuiltInCategory.OST_Roofs },
            [DisciplineCategoryIds.VerticalHide] = new[] { BuiltInCategory.OST_Walls, BuiltInCategory.OST_Columns, BuiltInCategory.OST_StructuralColumns },
            [DisciplineCategoryIds.WallsHide] = new[] { BuiltInCategory.OST_Walls },
            [DisciplineCategoryIds.CeilIngHide] = new[] { BuiltInCategory.OST_Ceilings },
        };

        public static List<BuiltInCategory> GetCategories(DisciplineCategoryIds set) => Sets[set].ToList();

        public static List<RevitLinkInstance> GetLinkInstances(Document document)
            => new FilteredElementCollector(document).OfClass(typeof(RevitLinkInstance)).Cast<RevitLinkInstance>().ToList();
    }
}
