using System.Collections.Generic;
using Autodesk.Revit.DB;
using Geometry;

namespace ElementTagExport
{
    public partial class ElementCategoryInfo
    {
        // The names FillExtraction gives the members (the readers use the others): the level-hosted
        // sections by level id (their own map: RowsById is the rule matching's sections by category
        // id), the categories to tag (IncludedCategories, which the tag export collects) and the
        // host categories of the view kind (ExcludedCategories, which the 2-D export marks), the
        // keys that the deletion in CompareElementsAfterDelete takes away (Families) and brings up
        // (SecondaryKeys), the floor faces (Views, traced by the classification of openings).
        public Dictionary<long, List<App.Settings.SettingsBase>> SectionsByLevel { get; set; } = new Dictionary<long, List<App.Settings.SettingsBase>>();

        public List<BuiltInCategory> ExtractionCategories { get => IncludedCategories; set => IncludedCategories = value; }

        public List<BuiltInCategory> ElementCategories { get => ExcludedCategories; set => ExcludedCategories = value; }

        public List<ElementKey2> PrimaryKeys { get => Families; set => Families = value; }

        public List<ElementKey2> SecondaryKeys { get; set; } = new List<ElementKey2>();

        public List<ConstraintGroup> FloorFaces { get => Views; set => Views = value; }
    }
}
