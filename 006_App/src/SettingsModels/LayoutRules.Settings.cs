using System.Collections.Generic;

namespace SettingsModels
{
    /// <summary>
    /// The settings side of the layout rules: the
    /// checked categories, the linked/imported switches, the element scope and the setting rows.
    /// </summary>
    public partial class LayoutRules
    {
        private List<CategorySelection> categories = new List<CategorySelection>();
        private bool processLinked;
        private bool processImports;
        private readonly ElementIdSelection selection = new ElementIdSelection();

        public void AddRules(IEnumerable<LayoutModel.FilterElement> rules) => GetFilters().AddRange(rules);

        public ElementIdSelection GetSelection() => selection;

        public void SetCategories(List<CategorySelection> value) => categories = value;

        public List<CategorySelection> GetCategories() => categories;

        public void SetProcessLinked(bool value) => processLinked = value;

        public bool GetProcessLinked() => processLinked;

        public void SetProcessImports(bool value) => processImports = value;

        public bool GetProcessImports() => processImports;
    }

    /// <summary>A checked category of the rules.</summary>
    public class CategorySelection
    {
        private string name;
        private bool included;
        private bool visible;
        private int categoryId;

        public void SetName(string value) => name = value;

        public void SetIncluded(bool value) => included = value;

        public void SetVisible(bool value) => visible = value;

        public void SetCategoryId(int value) => categoryId = value;

        public int GetCategoryId() => categoryId;

        // The names GetTaggableCategories (TagHelpers) sets them under, as a CategoryItem.

    }

    public static class ElementIdSelectionExtensions
    {
        /// <summary>Takes over the element ids of the editor's scope.</summary>
        public static void Apply(this ElementIdSelection target, ElementIdSelection scope)
        {
            target.ElementIds = new List<long>(scope?.ElementIds ?? new List<long>());
        }
    }
}
