using System.Collections.Generic;

namespace ElementTagExport
{
    // The view state's table as the rule matching (ElementExtensions.Rules CollectMatchingRules,
    // GetConnectionKind) reads it (Profile; its IsVisible marks section views).
    public partial class ElementCategoryInfo
    {
        public Diagram.Model.Table Table { get => Profile; set => Profile = (ViewExportContext)value; }
    }

    public partial class BundleContext
    {
        /// <summary>The connection kind per element key (GetConnectionKind caches it here).</summary>
        public Dictionary<ElementKey2, Diagram.Model.SharedKindH> ConnectionKinds { get; set; } = new Dictionary<ElementKey2, Diagram.Model.SharedKindH>();
    }
}
