using System.Collections.Generic;
using Autodesk.Revit.DB;
using Geometry;

namespace ElementTagExport
{
    /// <summary>
    /// What one export of a view gathers about its document (FillExtraction fills it and hands it
    /// on as the export settings): the view state, the links, the filters and the per-element
    /// maps. The maps start empty.
    /// </summary>
    public partial class ElementCategoryInfo : IExportSettings
    {
        public Document Document { get; set; }

        public ViewExportContext Profile { get; set; }

        public TagLists Options { get; set; } = new TagLists();

        public List<Pose> Sheets { get; set; } = new List<Pose>();

        public List<ConstraintGroup> Views { get; set; } = new List<ConstraintGroup>();

        public List<ElementKey2> Families { get; set; } = new List<ElementKey2>();

        public List<BuiltInCategory> IncludedCategories { get; set; } = new List<BuiltInCategory>();

        public List<BuiltInCategory> ExcludedCategories { get; set; } = new List<BuiltInCategory>();

        public Dictionary<string, Transform> TransformsByName { get; set; } = new Dictionary<string, Transform>();

        public Dictionary<string, ParameterFilterElement> FiltersByName { get; set; } = new Dictionary<string, ParameterFilterElement>();

        public Dictionary<string, RevitLinkInstance> LinksByName { get; set; } = new Dictionary<string, RevitLinkInstance>();

        public Dictionary<ElementKey2, Diagram.Model.SharedKindA> DesignByElement { get; set; } = new Dictionary<ElementKey2, Diagram.Model.SharedKindA>();

        public Dictionary<ElementKey2, Diagram.Model.SharedKindC> ScheduleByElement { get; set; } = new Dictionary<ElementKey2, Diagram.Model.SharedKindC>();

        public Dictionary<ElementKey2, Diagram.Model.Bundle> MaterialByElement { get; set; } = new Dictionary<ElementKey2, Diagram.Model.Bundle>();

        public Dictionary<string, List<List<ElementId>>> ParameterPaths { get; set; } = new Dictionary<string, List<List<ElementId>>>();

        public Dictionary<string, List<List<ElementId>>> ParameterPathsAlt { get; set; } = new Dictionary<string, List<List<ElementId>>>();

        public Dictionary<long, List<App.Settings.SettingsBase>> RowsById { get; set; } = new Dictionary<long, List<App.Settings.SettingsBase>>();

        public Dictionary<ElementKey2, Polyline> ViewStatesA { get; set; } = new Dictionary<ElementKey2, Polyline>();

        public Dictionary<ElementKey2, Polyline> ViewStatesB { get; set; } = new Dictionary<ElementKey2, Polyline>();

        public Dictionary<ElementKey2, double> Scales { get; set; } = new Dictionary<ElementKey2, double>();

        public Dictionary<ElementKey2, App.Curves.EmptyCalibration> ViewFilters { get; set; } = new Dictionary<ElementKey2, App.Curves.EmptyCalibration>();

        public Dictionary<ElementKey2, CachedDimensions> Overrides { get; set; } = new Dictionary<ElementKey2, CachedDimensions>();

        public Dictionary<ElementKey2, List<ElementId>> ExistingTags { get; set; } = new Dictionary<ElementKey2, List<ElementId>>();
    }

    /// <summary>The settings of an export of the host model (BuildProjectExtraction).</summary>
    public partial class BundleContext : ElementCategoryInfo
    {
    }

    /// <summary>The settings of an export of a link (BuildLinkExtraction builds its SelectionState).</summary>
    public class SelectionBase : ElementCategoryInfo
    {
    }
}
