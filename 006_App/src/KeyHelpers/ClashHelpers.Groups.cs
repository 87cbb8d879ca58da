using System.Collections.Generic;
using Autodesk.Revit.DB;
using ScheduleModel;
using FilterElement = LayoutModel.FilterElement;

namespace KeyHelpers
{
    // The view steps that building the review's tag groups calls (TagExtensions2.BuildTagGroups).
    // The template protection and view state are the run's view steps, which TagViews calls under their scrambled names.
    public static partial class ClashHelpers
    {
        /// <summary>
        /// Marks each setting row active when it is enabled and its category is shown in the view
        /// (a hidden category leaves the row inactive).
        /// </summary>
        public static void ApplyFilters(List<FilterElement> filters, Document document, View view)
        {
            foreach (FilterElement filter in filters)
                filter.SetActive(filter.IsEnabled() && !view.GetCategoryHidden(new ElementId(filter.GetCategoryId())));
        }

    }

    public static partial class ActiveViewAccessor
    {
        /// <summary>The run's categories are those of the rules' setting rows (the settings read them from their rules).</summary>
        public static void CollectCategories(SettingsModels.LayoutRules rules, ElementModel.ClashSettings settings) => settings.SetRules(rules);

    }
}
