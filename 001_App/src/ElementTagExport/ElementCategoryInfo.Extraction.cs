using System.Collections.Generic;
using Autodesk.Revit.DB;
using Geometry;

namespace ElementTagExport
{
    public partial class ElementCategoryInfo
    {
        // The level-hosted sections by level id (their own map: RowsById is the rule matching's
        // sections by category id) and the keys that the deletion in CompareElementsAfterDelete
        // brings up (it takes away Families).
        public Dictionary<long, List<App.Settings.SettingsBase>> SectionsByLevel { get; set; } = new Dictionary<long, List<App.Settings.SettingsBase>>();

        public List<ElementKey2> SecondaryKeys { get; set; } = new List<ElementKey2>();
    }
}
