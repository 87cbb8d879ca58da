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

        public static List<ConstraintGroup> BuildFaceLoops(List<Face> Faces, IExportSettings DataModel, double ChopDistance, ExportOptions Export)
        {
            var Scope = new FaceContext();
            Scope.Context = DataModel;
            Scope.Tolerance = ChopDistance;
            Scope.Set = Scope.Context.Profile.BasePose;
            var Result = new List<ConstraintGroup>();
            var Kind = Export.Primary.Outline.Kind;
            foreach (var Face in Faces)
            {
                Polyline Outer;
                var Inners = new List<Polyline>();
                ConstraintGroup Loop = null;
                if (Face is PlanarFace Planar)
                {
                    Loop = ElementConverters.ToPlanarFaceData(Planar);
                }
                else
                {
                    Loop = ConvertFace(Face);
                }
                if (Loop == null)
                {
                    // A single face that cannot be converted makes the whole call return null, and
                    // any loops already built are dropped.
                    return null;
                }
                if (Kind == SharedKindJ.Kind3)
                {
                    Outer = MergeLoopCurves(Loop.Parent);
                    // A self-intersecting outer loop is split into simple loops and the longest
                    // one is kept as the outline.
                    if (GeometryExtensions3.IsSelfIntersecting(Outer, 1e-6))
                    {
                        Outer = GeometryExtensions.BuildOutline(Outer, 1e-6).OrderByDescending(d => DelegateCache.Instance.MeasureLoopLength(d)).First();
                    }
                    foreach (var Inner in Loop.Children.Select(d => DelegateCache.Instance.ResolveBoundaryLoop(d)))
                    {
                        if (GeometryExtensions3.IsSelfIntersecting(Inner, 1e-6))
                        {
                            Inners.Add(GeometryExtensions.BuildOutline(Inner, 1e-6).OrderByDescending(d => DelegateCache.Instance.MeasureLoopPerimeter(d)).First());
                        }
                        else
                        {
                            Inners.Add(Inner);
                        }
                    }
                }
                else
                {
                    Outer = MergeLoopCurves(Loop.Parent);
                    // In this mode inner loops that do not intersect any region are dropped.
                    Inners = Loop.Children.Select(d => DelegateCache.Instance.ResolveOpenLoop(d)).Where(Scope.IntersectsAnyRegion).ToList();
                }
                var Corners = Routing.PathExtensions.SimplifyPolyline(Outer.Corners, Scope.Tolerance);
                // Faces whose simplified corners come out smooth are skipped and add no group.
                if (GeometryExtensions3.IsSmooth(Corners, 1e-6))
                {
                    continue;
                }
                var Simplified = new Polyline { Corners = Corners };
                var Holes = Inners.Select(d => Scope.OffsetRegion(d)).Cast<Curve2>().ToList();
                Result.Add(new ConstraintGroup(Simplified, Holes));
            }
            return Result;
        }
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
        public static Dictionary<string, List<List<ElementId>>> CollectLinkedElementIds(IExportSettings DataModel, List<Element> Elements, List<ElementKey2> Excluded)
        {
            var Collector = new ElementMapCollector();
            Collector.Context = DataModel;
            Collector.Results = Excluded;
            var Result = new Dictionary<string, List<List<ElementId>>>();
            foreach (var Pair in Collector.Context.ParameterPaths)
            {
                var Link = new LinkScope2();
                Link.Collector = Collector;
                Link.PathNamePair = Pair;
                var Scope = new ElementRecordScope();
                Scope.Context = Link;
                var PathName = Pair.Key;
                Scope.Document = DataModel.Document;
                // Paths other than the host document's are resolved through their link instance;
                // if that gives no document, the path is skipped and gets no entry in the result.
                if (Scope.Document.PathName != PathName)
                {
                    if (DataModel.LinksByName.TryGetValue(PathName, out var LinkInstance))
                    {
                        Scope.Document = LinkInstance.GetLinkDocument();
                    }
                }
                if (Scope.Document == null)
                {
                    continue;
                }
                Scope.Records = Elements.Where(Link.HasSamePathName).Select(Collector.MapToCollection).ToList();
                var Groups = new List<List<ElementId>>();
                foreach (var Ids in Pair.Value)
                {
                    var Bucket = new ElementIdBucket();
                    Bucket.RecordList = Ids.Select(Scope.CreateRecord).ToList();
                    // Positions of excluded records inside one id list become split points, so
                    // each list is cut into separate groups around them.
                    var Indices = Bucket.RecordList.Where(Scope.IsExcludedRecord).Select(Bucket.GetRecordIndex).ToList();
                    Groups.AddRange(ObjectExtensions.SplitList(Ids, Indices));
                }
                Result[PathName] = Groups;
            }
            return Result;
        }

    }
}
