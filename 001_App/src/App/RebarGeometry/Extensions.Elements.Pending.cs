// Members of Extensions.Elements.cs moved out unchanged: they do not compile yet (see the README,
// Part 001); the rest of the file builds. This file stays out of the build.
using System.Collections.Generic;
using System.Linq;

using Autodesk.Revit.DB;

using App.Geometry;
using App.Settings;
using Configuration2;
using Diagnostics;
using ElementTagExport;
using Filters;
using Geometry;
using Resources;
using RevitExtensions;

using Curve2 = Geometry.Curve2;
using ExportOptions = App.Settings.ExportOptions;
using Diagram.Model;

namespace App.RebarGeometry
{
    using Filters = Diagram.Model;
    public static partial class ElementExtensions
    {

        public static ModelRegistry BuildNetworkResult(this ChangeSets Changes, List<ElementKey2> Excluded, IExportSettings DataModel, List<ElementKey2> Keys, ModelGroups Groups, ExportOptions Export)
        {
            var Sections = Groups.Sections.Cast<Network2>().ToList();
            var NoteGroups = FilterTagGroups(Changes.Notes, DataModel, Keys, Sections);
            var Markers = Groups.Markers.Cast<Network2>().ToList();
            var ErrorGroups = FilterTagGroups(Changes.Errors, DataModel, Keys, Markers);
            var Registry = new ModelRegistry();
            var ErrorElements = ErrorGroups.SelectMany(d => DelegateCache.Instance.GetGroupElements(d)).ToList();
            var LineGroups = new List<(LineOptions, List<Element>)>();
            var BlocksByKey = new Dictionary<ElementKey2, Block2>();
            // The linked id groups are stored on the settings before any group is filtered, so
            // filtering further down can read them.
            DataModel.ParameterPathsAlt = CollectLinkedElementIds(DataModel, ErrorElements, Excluded);
            foreach (var Group in NoteGroups)
            {
                var Elements = Group.Elements;
                if (!Elements.Any())
                {
                    continue;
                }
                // Elements and Blocks are parallel lists, so index i pairs an element with its
                // block; Blocks must be at least as long as Elements.
                for (int i = 0; i < Group.Elements.Count; i++)
                {
                    var Key = ToIdPair(Group.Elements[i], DataModel);
                    BlocksByKey[Key] = Group.Blocks[i];
                }
                var GroupSettings = Group.Settings;
                var Filtered = FilterElements(Elements, DataModel, ErrorElements, Excluded, GroupSettings, BlocksByKey);
                // A null result from filtering stops the whole build and returns only the groups
                // finished so far, not just this group.
                if (Filtered == null) return Registry;
                var Grouped = GroupElementsByProximity(Filtered, DataModel, GroupSettings, Export);
                var Singles = Grouped.First;
                var Runs = Grouped.Second;
                if (Group.Settings.Detail.Category == BuiltInCategory.OST_PipeCurves)
                {
                    RemoveShortRuns(Runs, GroupSettings);
                }
                var Options = GetSourceKey(GroupSettings) as LineOptions;
                LineGroups.Add((Options, Singles));
                var Paths = new List<List<Filters.Curve2>>();
                foreach (var Run in Runs)
                {
                    var Records = new List<Filters.Curve2>();
                    foreach (var Item in Run)
                    {
                        var Record = CreateCurveRecord(Item, DataModel, BlocksByKey);
                        if (Record != null)
                        {
                            Records.Add(Record);
                        }
                    }
                    if (Records.Any()) Paths.Add(Records);
                }
                if (Paths.Any()) Registry.Summaries.Add(new PathGroup { Paths = Paths, Target = Options });
            }
            // Singles from every note group are merged before records are built, so one
            // LineOptions may collect elements from several groups.
            LineGroups = MergeLineGroups(LineGroups, DataModel, NoteGroups);
            foreach (var (Options, Elements) in LineGroups)
            {
                var Records = new List<Filters.Curve2>();
                foreach (var Item in Elements)
                {
                    var Record = CreateCurveRecord(Item, DataModel, BlocksByKey);
                    if (Record != null) Records.Add(Record);
                }
                if (Records.Any()) Registry.Profiles.Add(new PathSet { Curves = Records, Target = Options });
            }
            return Registry;
        }

    }
}
