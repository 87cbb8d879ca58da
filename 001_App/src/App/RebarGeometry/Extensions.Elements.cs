/*
 * Builds the exported geometry for Revit elements and faces: curve records for linear elements,
 * tag cells grouped by flag options, and outer and hole loops for faces. BuildNetworkResult drives
 * the main path. It filters the note and error groups, stores the linked element id groups on
 * DataModel.ParameterPathsAlt, and maps element keys to blocks. It then splits each note group
 * into runs and single elements, turning runs into path summaries and the remaining singles into
 * profile sets. CreateCurveRecord and FillElementRecord turn one element into a record. The
 * results go into the record fields and into the shared DataModel.
 */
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
    using Routing = global::Routing;
    public static partial class ElementExtensions
    {
        /// <summary>
        /// Returns -1 for elements of the host document, and also for a linked document whose
        /// PathName has no entry in LinksByName; otherwise it returns the integer id of the
        /// matching link instance.
        /// </summary>
        public static long GetLinkInstanceId(this Element Element, IExportSettings DataModel)
        {
            var linkId = -1L;
            if (Element.Document.IsLinked)
            {
                if (DataModel.LinksByName.TryGetValue(Element.Document.PathName, out var link))
                {
                    linkId = RevitExtensions.ElementExtensions.GetIntegerId(link.Id);
                }
            }
            return linkId;
        }



        /// <summary>
        /// Returns null unless the curve is a CompositeCurve. Part point lists are joined in order,
        /// and a part's first point is dropped when it lies within 1e-6 of the point already
        /// collected last, so joints are not doubled. For example, parts (0,0)-(1,0) and
        /// (1,0)-(1,1) give three corners, not four. The joined list is then closed with the same
        /// tolerance.
        /// </summary>
        public static Polyline MergeLoopCurves(this Curve2 Curve)
        {
            var Composite = Curve as CompositeCurve;
            if (Composite == null) return null;
            var Points = new List<Vector3D>();
            foreach (var Part in Composite.Curves)
            {
                var PartPoints = GeometryExtensions3.AsPointList(Part);
                if (Points.Any() && GeometryExtensions3.Distance(Points.Last(), PartPoints.First()) < 1e-6)
                {
                    PartPoints.RemoveAt(0);
                }
                Points.AddRange(PartPoints);
            }
            return GeometryExtensions2.CloseLoop(new Polyline { Corners = Points }, 1e-6);
        }










        /// <summary>
        /// Returns the keys of elements whose block is null or has no items, which are the elements
        /// GroupElementsByNetwork leaves out. Blocks is read at the same index as Elements, so each
        /// group's Blocks list must be at least as long as its Elements list.
        /// </summary>
        public static List<ElementKey2> CollectElementKeys(this List<ElementGroup> Groups, IExportSettings DataModel)
        {
            var Result = new List<ElementKey2>();
            foreach (var Group in Groups)
            {
                for (int i = 0; i < Group.Elements.Count; i++)
                {
                    var Block = Group.Blocks[i];
                    if (Block == null || !Block.Items.Any())
                    {
                        Result.Add(ToIdPair(Group.Elements[i], DataModel));
                    }
                }
            }
            return Result;
        }
        /// <summary>
        /// The checker is created before the null test, and a null face gives null. The outer
        /// loop's bounds are stored in Checker.Point, and IsDifferentCurve then filters the face's
        /// edge loops, so the loops it keeps become holes. The outer curve is rebased to
        /// Pose.Forward, and each hole is normalized separately.
        /// </summary>
        public static ConstraintGroup ConvertFace(this Face Face)
        {
            var Checker = new CurveEqualityChecker();
            if (Face == null) return null;
            var Outer = ElementConverters.ToCompositeCurve(GetOuterCurveLoop(Face));
            Checker.Point = GeometryExtensions3.BoundsOfShapeGroup(Outer);
            var Loops = Face.GetEdgesAsCurveLoops().Select(d => DelegateCache.Instance.ToLoopFromCurveLoop(d)).ToArray();
            var Inners = Loops.Where(Checker.IsDifferentCurve).ToList();
            var Rebased = GeometryExtensions2.RebasePathGroup(Outer, Pose.Forward);
            var Holes = Inners.Select(d => DelegateCache.Instance.NormalizeLoop(d)).Cast<Curve2>().ToList();
            return new ConstraintGroup(Rebased, Holes);
        }
        /// <summary>
        /// Reads the threshold from the LineOptions source key's Opacity, and does nothing unless
        /// IsFilled is set. Each run is judged by the largest pipe diameter among its elements,
        /// which are cast to MEPCurve. With a threshold of 0.1, a run whose widest element is 0.08
        /// is removed. The loop walks backwards so that RemoveAt does not shift runs that are still
        /// to be checked.
        /// </summary>
        public static void RemoveShortRuns(this List<List<Element>> Runs, SettingsBase Settings)
        {
            var GeometrySetting = Settings as GeometrySettings;
            var Options = GetSourceKey(GeometrySetting) as LineOptions;
            if (!Options.IsFilled) return;
            var Threshold = Options.Opacity;
            for (int i = Runs.Count - 1; i >= 0; i--)
            {
                var Diameter = Runs[i].Cast<MEPCurve>().Max(d => DelegateCache.Instance.GetPipeDiameterInLength(d));
                if (Diameter < Threshold) Runs.RemoveAt(i);
            }
        }
        /// <summary>
        /// A missing element curve is logged with the element id and document title, and the method
        /// returns null.
        /// </summary>
        public static Filters.Curve2 CreateCurveRecord(this Element Element, IExportSettings DataModel, Block2 Block)
        {
            var PathLine = GetElementCurves(Element, DataModel);
            if (PathLine == null)
            {
                Logger.Warn(string.Format(StringTable.ElementCurveMissingText(), RevitExtensions.ElementExtensions.GetIntegerId(Element.Id), Element.Document.Title));
                return null;
            }
            // The link transform is applied before rebasing onto the profile base pose, so that
            // linked geometry is first moved into host coordinates.
            if (Element.Document.IsLinked)
            {
                if (DataModel.TransformsByName.TryGetValue(Element.Document.PathName, out var LinkTransform))
                {
                    PathLine = GeometryExtensions2.TransformBy(PathLine, ElementConverters.ToMatrixData(LinkTransform));
                }
            }
            PathLine = GeometryExtensions2.RebasePointList(PathLine, DataModel.Profile.BasePose);
            // Polylines with three or more corners are split into regions. Only when exactly one
            // region results is the path replaced by that region's sampled points; otherwise the
            // original corners stay.
            if (PathLine.Corners.Count > 2)
            {
                var Segments = GeometryExtensions.BuildRegions(GeometryExtensions3.ToPeriods(PathLine), 1e-6, false);
                if (Segments.Count == 1) PathLine = new Polyline { Corners = GeometryExtensions3.SamplePoints(Segments.First()) };
            }
            // Tension holds the element length. Visible is true when the element location is
            // parallel to the profile direction within 1e-6.
            var Record = new Filters.Curve2
            {
                Curvature = PathLine,
                Block = Block,
                Tension = GetElementLength(Element, DataModel, true),
                Visible = Routing.GeometryExtensions.IsParallel(ElementConverters.ToVectorData(GetElementLocation(Element, DataModel)), DataModel.Profile.Direction, 1e-6)
            };
            var Key = ToIdPair(Element, DataModel);
            ViewTagExtensions.AssignKey(Record, Key);
            FillElementRecord(Record, Element, DataModel);
            return Record;
        }
        /// <summary>
        /// Does nothing when the record has no curve. Start and End take the cached width and
        /// height. Weight is the path direction projected onto the base pose plane and normalized.
        /// Axis is set only when DesignByElement has an entry for the element key; otherwise it
        /// keeps its previous value.
        /// </summary>
        public static void FillElementRecord(this Filters.Curve2 Record, Element Element, IExportSettings DataModel)
        {
            if (Record.Curvature == null) return;
            var Dimensions = GetCachedDimensions(Element, DataModel, true);
            Record.Start = Dimensions.Width;
            Record.End = Dimensions.Height;
            Record.Weight = GeometryExtensions2.Normalize(GeometryExtensions2.ProjectVectorOntoPlane(Routing.GeometryExtensions.GetPathDirection(Record.Curvature), DataModel.Profile.BasePose));
            if (DataModel.DesignByElement.TryGetValue(ToIdPair(Element, DataModel), out var Design))
            {
                Record.Axis = Design;
            }
        }
        /// <summary>
        /// The first pass maps each element that has a block with items to that block. If an
        /// element appears twice, the later block wins.
        /// </summary>
        public static List<CellList> GroupElementsByNetwork(this List<ElementGroup> Groups, IExportSettings DataModel)
        {
            var BlocksByElement = new Dictionary<Element, Block2>();
            foreach (var Group in Groups)
            {
                for (int i = 0; i < Group.Elements.Count; i++)
                {
                    var Block = Group.Blocks[i];
                    if (Block == null || !Block.Items.Any())
                    {
                        continue;
                    }
                    BlocksByElement[Group.Elements[i]] = Block;
                }
            }
            var CellsByOptions = new Dictionary<FlagOptions, List<Cell>>();
            // The second pass builds a tag cell for every mapped element of each group. Cells of
            // groups whose source key is not a FlagOptions are dropped. Groups that share the same
            // options are merged into one list before each entry becomes a keyed group.
            foreach (var Group in Groups)
            {
                var Cells = new List<Cell>();
                foreach (var Item in Group.Elements)
                {
                    if (BlocksByElement.TryGetValue(Item, out var Block))
                    {
                        var TagInfo = CreateTagInfo(Item, DataModel, Block);
                        ViewTagExtensions.AssignKey(TagInfo, ToIdPair(Item, DataModel));
                        Cells.Add(TagInfo);
                    }
                }
                var Options = GetSourceKey(Group.Settings) as FlagOptions;
                if (Options == null)
                {
                    continue;
                }
                if (CellsByOptions.TryGetValue(Options, out var Existing)) Existing.AddRange(Cells);
                else CellsByOptions[Options] = Cells;
            }
            return CellsByOptions.Select(d => DelegateCache.Instance.ToKeyedElementGroup(d)).ToList();
        }
        /// <summary>
        /// Outputs become Rules, warnings become Exclusions and errors become Inclusions, each
        /// through its own builder.
        /// </summary>
        public static ParameterSets BuildConnectorData(this ChangeSets Changes, IExportSettings DataModel)
        {
            return new ParameterSets
            {
                Rules = GroupElementsByNetwork(Changes.Outputs, DataModel),
                Exclusions = BuildTagGroups(Changes.Warnings, DataModel),
                Inclusions = BuildTagGroups(Changes.Errors, DataModel)
            };
        }
        /// <summary>
        /// Looks up the element's block by its key and returns null when no block is recorded, so
        /// elements that were never assigned a block produce no record.
        /// </summary>
        public static Filters.Curve2 CreateCurveRecord(this Element Element, IExportSettings DataModel, Dictionary<ElementKey2, Block2> BlocksByKey)
        {
            var Key = ToIdPair(Element, DataModel);
            if (!BlocksByKey.TryGetValue(Key, out var Block)) return null;
            return CreateCurveRecord(Element, DataModel, Block);
        }
        /// <summary>
        /// The FaceContext carries the settings, the chop distance used as the tolerance and the
        /// base pose. IntersectsAnyRegion and OffsetRegion read them for every face.
        /// </summary>
        public static List<ConstraintGroup> BuildFaceLoops(List<Face> Faces, IExportSettings DataModel, double ChopDistance, ExportOptions Export)
        {
            var Scope = new FaceContext();
            Scope.Context = DataModel;
            Scope.Tolerance = ChopDistance;
            Scope.Set = Scope.Context.Profile.BasePose;
            var Result = new List<ConstraintGroup>();
            var Kind = Export.Primary.Outline.Mode;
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
                // A single face that cannot be converted makes the whole method return null, not a
                // partial list.
                if (Loop == null)
                {
                    return null;
                }
                // In this mode a self-intersecting outer loop is replaced by the longest loop
                // BuildOutline produces, and self-intersecting holes by the loop with the largest
                // perimeter. Holes that do not self-intersect are kept as they are.
                if (Kind == SharedKindJ.Kind3)
                {
                    Outer = MergeLoopCurves(Loop.Parent);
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
                    // In the other mode holes are resolved as open loops and kept only when they
                    // intersect a region of the context.
                    Inners = Loop.Children.Select(d => DelegateCache.Instance.ResolveOpenLoop(d)).Where(Scope.IntersectsAnyRegion).ToList();
                }
                // The outer corners are simplified with the chop distance. Faces whose result
                // IsSmooth reports true are skipped entirely, along with their holes.
                var Corners = Routing.PathExtensions.SimplifyPolyline(Outer.Corners, Scope.Tolerance);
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
        /// <summary>
        /// Each ParameterPaths entry maps a document path name to lists of element ids. Names other
        /// than the host's are looked up in LinksByName. A name with no link entry leaves the host
        /// document in place, and the entry is skipped only when the resolved document is null.
        /// </summary>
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
                // The records come from the given elements that share this path name. Each id list
                // is then split at the indices of records marked as excluded, so one list can
                // yield several groups.
                Scope.Records = Elements.Where(Link.HasSamePathName).Select(Collector.MapToCollection).ToList();
                var Groups = new List<List<ElementId>>();
                foreach (var Ids in Pair.Value)
                {
                    var Bucket = new ElementIdBucket();
                    Bucket.RecordList = Ids.Select(Scope.CreateRecord).ToList();
                    var Indices = Bucket.RecordList.Where(Scope.IsExcludedRecord).Select(Bucket.GetRecordIndex).ToList();
                    Groups.AddRange(ObjectExtensions.SplitList(Ids, Indices));
                }
                Result[PathName] = Groups;
            }
            return Result;
        }

        /// <summary>
        /// Notes are filtered against Sections and errors against Markers. The elements of the
        /// filtered error groups feed the linked id collection, whose result is stored on DataModel
        /// before any group is processed.
        /// </summary>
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
            DataModel.ParameterPathsAlt = CollectLinkedElementIds(DataModel, ErrorElements, Excluded);
            foreach (var Group in NoteGroups)
            {
                var Elements = Group.Elements;
                if (!Elements.Any())
                {
                    continue;
                }
                // BlocksByKey accumulates across all note groups, so a key seen in a later group
                // overwrites the earlier block. The lookups in CreateCurveRecord rely on this map.
                for (int i = 0; i < Group.Elements.Count; i++)
                {
                    var Key = ToIdPair(Group.Elements[i], DataModel);
                    BlocksByKey[Key] = Group.Blocks[i];
                }
                var GroupSettings = Group.Settings;
                var Filtered = FilterElements(Elements, DataModel, ErrorElements, Excluded, GroupSettings, BlocksByKey);
                // A null filter result returns the registry as built so far, and the singles
                // collected up to then are not turned into profiles.
                if (Filtered == null) return Registry;
                var Grouped = GroupElementsByProximity(Filtered, DataModel, GroupSettings, Export);
                var Singles = Grouped.First;
                var Runs = Grouped.Second;
                // Short-run removal applies only to groups whose detail category is pipe curves.
                if ((BuiltInCategory)Group.Settings.Detail.Category == BuiltInCategory.OST_PipeCurves)
                {
                    RemoveShortRuns(Runs, GroupSettings);
                }
                var Options = GetSourceKey(GroupSettings) as LineOptions;
                // Singles are held back with their options. Runs become path summaries now, and
                // runs that yield no records are skipped.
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
            // Singles are turned into profile sets only after the redundant run elements have been
            // removed against all note groups.
            LineGroups = ExcludeRedundantRunElements(LineGroups, DataModel, NoteGroups);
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
