using System.Collections.Generic;
using System.Linq;
using ScheduleModel;

namespace SettingsModels
{
    /// <summary>The rules' members a tagging run over views reads.</summary>
    public partial class LayoutRules
    {
        private LayoutMode mode = LayoutMode.Default;

        public LayoutMode GetMode() => mode;

        public void SetMode(LayoutMode value) => mode = value;

        public bool IsCompact() => mode == LayoutMode.Compact;

        /// <summary>Each setting row's category: tagged when the row is enabled, an obstacle always.</summary>
        public List<CategoryRule> GetCategoryRules() => GetFilters().Select(filter => new CategoryRule(filter.GetCategoryId(), filter.IsEnabled(), true)).ToList();

    }
}

namespace LayoutModel
{
    /// <summary>The setting row's members a tagging run over views reads.</summary>
    public partial class FilterElement
    {
        private List<string> filterNames = new List<string>();

        /// <summary>The row as the holder of its category's filter names.</summary>
        public FilterElement GetCategoryInfo() => this;

        public void SetFilterNames(List<string> value) => filterNames = value;

        public List<string> GetFilterNames() => filterNames;
    }
}
