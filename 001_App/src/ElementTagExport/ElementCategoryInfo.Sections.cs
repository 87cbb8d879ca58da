using System.Collections.Generic;

namespace ElementTagExport
{
    // The names the rule matching (ElementQueries CollectMatchingRules, GetConnectionKind) gives
    // members above: the view state's table (Profile; its IsVisible marks section views), the
    // sections by category id (RowsById; guess: the one map of sections by id), the element
    // classification per key (ScheduleByElement, which GetMatchedRule reads back; guess).
    public partial class ElementCategoryInfo
    {
        public Diagram.Model.Table Table { get => Profile; set => Profile = (ViewExportContext)value; }

        public Dictionary<long, List<App.Settings.SettingsBase>> RulesByCategory { get => RowsById; set => RowsById = value; }

        public Dictionary<ElementKey2, Diagram.Model.SharedKindC> ClassificationByElement { get => ScheduleByElement; set => ScheduleByElement = value; }
    }

    public partial class BundleContext
    {
        /// <summary>The connection kind per element key (GetConnectionKind caches it here).</summary>
        public Dictionary<ElementKey2, Diagram.Model.SharedKindH> ConnectionKinds { get; set; } = new Dictionary<ElementKey2, Diagram.Model.SharedKindH>();
    }
}
