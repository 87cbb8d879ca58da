/*
 * Gathers the elements a view export should cover and turns their geometry into SheetLists of
 * drawable nodes. CollectExportElements pulls elements from category bundles, linked bundles and
 * line rules, builds the included and excluded category id lists, and splits the elements into
 * three filtered groups. BuildExportGeometry marks those groups in a shared geometry map and
 * exports them through a Revit CustomExporter, grouped by link instance. When the options ask for
 * it, geometry from import instances found by GetImportGeometry is then merged into the viewports.
 * The remaining helpers turn curves and curve loops into projected segments and polygons, dropping
 * pieces below a tolerance.
 */
using System.Collections.Generic;
using System.Linq;
using App.Strings;
using Autodesk.Revit.DB;
using CurveGeometry;
using CurveIntersections;
using Geometry;
using Materials;
using Projects;
using RevitExtensions;
using RevitToolsCore;

namespace App.Collections2
{
    /// <summary>
    /// Rely purely on existing ExportContext in Revit API for geoemtry which has been all decomposed.
    /// </summary>
    public static partial class ElementQueryHelpers
    {
        private static ElementId cachedElementId;
        private static readonly TripleIdKey exportScope;
        private static int exportCounter;
        private static SolidCurveIntersectionOptions intersectionOptions;
        private static MEPSystem mepSystem;
        private static Document currentDocument;
        private static bool includeLinks;
        private static bool includeImports;
        private static ElementFilter elementFilter;
        private static double coarseTolerance;
        private static double fineTolerance;
        private static double lengthTolerance;

        /// <summary>
        /// Runs the whole export for the document held by the context: element collection, category
        /// id lists, the three element groups and the final geometry build. The doc argument goes
        /// only to the three Filter calls; the collectors and the export itself read the context.
        /// </summary>
        public static SheetLists CollectExportElements(this ScheduleLists lists, Document doc,
            ExportOptions options, double tolerance, IProjectContext context)
        {
            var state = new ExportState();
            state.Context = context;
            var categories = state.Context.Categories;

            // Both collectors start from a fresh TagLists and a null argument, so they see no tag
            // state from earlier runs.
            var bundles = CollectCategoryBundles(state.Context, new TagLists(), null, categories, options);
            var linkedBundles = CollectLinkedBundles(state.Context, new TagLists(), null, options).Bundles;

            var bundleElements = bundles
                .SelectMany(DelegateCache.DelegateHost.GetBundleElements)
                .ToList();
            var linkedElements = linkedBundles
                .SelectMany(DelegateCache.DelegateHost.GetLinkedBundleElements)
                .ToList();
            var lineElements = lists.LineRules
                .SelectMany(DelegateCache.DelegateHost.GetLineRuleElements)
                .ToList();

            var allElems = bundleElements
                .Concat(linkedElements)
                .Concat(lineElements)
                .ToList();

            // Keys every collected element, whether from a bundle, a link or a line rule, by its
            // document key so the filters below can look up ids per document.
            var elementIdsByDocument = allElems
                .GroupBy(DelegateCache.DelegateHost.GetDocumentKey)
                .ToDictionary(DelegateCache.DelegateHost.GetGroupKey, DelegateCache.DelegateHost.GetGroupIds);

            // Line-rule elements are grouped a second time on their own; this map becomes the
            // filter's CategoryElementIds, which keeps them apart from bundle and linked elements.
            var lineIdsByDocument = lineElements
                .GroupBy(DelegateCache.DelegateHost.GetLineDocumentKey)
                .ToDictionary(DelegateCache.DelegateHost.GetLineGroupKey, DelegateCache.DelegateHost.GetLineGroupIds);

            var settings = options.Entries.ToArray();

            var includedIds = settings
                .Where(DelegateCache.DelegateHost.IsIncluded)
                .Select(DelegateCache.DelegateHost.GetIncludedId)
                .ToList();

            var excludedIds = settings
                .Where(DelegateCache.DelegateHost.IsExcluded)
                .Select(DelegateCache.DelegateHost.GetExcludedId)
                .ToList();

            // Primary is materialised as a list before FilterTertiaryElements runs, because the
            // tertiary filter receives both the primary and the secondary results.
            var primaryElements = FilterPrimaryElements(doc, lineElements, categories, state.Context, elementIdsByDocument, options)
                .ToList();
            var secondaryElements = FilterSecondaryElements(doc, lineElements, state.Context, elementIdsByDocument, options);
            var tertiaryElements = FilterTertiaryElements(doc, categories, state.Context, elementIdsByDocument, options,
                primaryElements, secondaryElements);

            var additionalIds = state.Context.AdditionalCategories
                .Select(DelegateCache.DelegateHost.CategoryToId)
                .ToArray();
            // Additional categories, shared rule categories, the derived id and the extra category
            // are each added to both the included and the excluded list, so the two lists get the
            // same additions.
            includedIds.AddRange(additionalIds);
            excludedIds.AddRange(additionalIds);

            var sharedIds = CollectSharedElementIds(lists);
            includedIds.AddRange(sharedIds);
            excludedIds.AddRange(sharedIds);

            AddDerivedCategoryId(includedIds);
            AddDerivedCategoryId(excludedIds);

            var extraCategory = (BuiltInCategory)(-2000278);
            if (categories.Contains(extraCategory))
            {
                includedIds.Add((long)extraCategory);
                excludedIds.Add((long)extraCategory);
            }

            var filter = new ExportFilter
            {
                Context = state.Context,
                CategoryElementIds = lineIdsByDocument,
                ExcludedIds = excludedIds,
                IncludedIds = includedIds,
                Categories = categories,
                Tolerance = tolerance
            };

            // References cover all collected elements, including those from links and line rules,
            // not only the three filtered groups.
            var references = allElems
                .Select(state.ToElementRef)
                .ToList();

            return BuildExportGeometry(filter, primaryElements, secondaryElements, tertiaryElements, references,
                state.Context, options);
        }

        /// <summary>
        /// Collects the category ids used by visibility, tag and threshold rules. Rules whose
        /// source category is not defined are skipped, and the HashSet keeps one copy of an id used
        /// by several rules.
        /// </summary>
        public static HashSet<long> CollectSharedElementIds(this ScheduleLists lists)
        {
            var bundles = lists.VisibilityRules
                .Concat(lists.TagRules)
                .Concat(lists.ThresholdRules)
                .ToArray();

            var ids = new HashSet<long>();
            foreach (var bundle in bundles)
            {
                var category = bundle.Source.Category;
                if (category.IsDefined)
                    ids.Add(category.Id);
            }
            return ids;
        }

        /// <summary>
        /// Appends derivedId whenever sourceId is in the list. The list is not checked for
        /// derivedId first, so calling this twice on the same list adds it twice.
        /// </summary>
        public static void AddDerivedCategoryId(this List<long> ids)
        {
            int sourceId = -2000190;
            int derivedId = -2002000;
            if (ids.Contains(sourceId))
                ids.Add(derivedId);
        }

        /// <summary>
        /// Combines the three groups in order (primary, secondary, tertiary) and exports them in
        /// one pass. The geometry map built here is the same dictionary the exporter receives, so
        /// the Mark calls decide how each element is first registered before export. Import merging
        /// runs only when options.MergeImports is set, and progress is finished after it.
        /// </summary>
        public static SheetLists BuildExportGeometry(this ExportFilter filter, List<Element> primaryElements,
            List<Element> secondaryElements, List<Element> tertiaryElements, List<ElementRef> references,
            IProjectContext context, ExportOptions options)
        {
            // The builder's Map must be assigned before the Mark calls, since they write into it.
            var builder = new ElementMapBuilder();
            builder.Map = new Dictionary<ElementId, DisplayGeometry>();
            primaryElements.ForEach(builder.MarkPrimary);
            secondaryElements.ForEach(builder.MarkSecondary);
            tertiaryElements.ForEach(builder.MarkTertiary);

            var elements = new List<Element>(primaryElements)
                .Concat(secondaryElements)
                .Concat(tertiaryElements)
                .ToList();

            var progress = KnownValues.ConstantGroup.Progress;
            // The progress is started with a step count of 2 and its status text is cleared before
            // the export begins.
            progress.Start(StringTable.ProgressTitle(), 2, StringTable.ProgressMessage());
            progress.SetStatus((string)null);

            var result = ExportElementsByLink(elements, filter, references, context, builder.Map);
            if (options.MergeImports)
                MergeDuplicateGeometry(result, filter);

            progress.Finish();
            return result;
        }

        /// <summary>
        /// Merges each import node into the first viewport of the same kind, or adds it as a new
        /// viewport when none matches. Example: if Viewports holds node A of kind K and an import
        /// node B also has kind K, A is removed and the result of merging B and A is appended to
        /// the end of the list.
        /// </summary>
        public static void MergeDuplicateGeometry(this SheetLists lists, ExportFilter filter)
        {
            var tolerance = filter.Tolerance;
            var importNodes = GetImportGeometry(filter.Context, tolerance);
            foreach (var node in importNodes)
            {
                var merger = new GeometryMerger();
                // Import nodes without an outline cannot be merged or placed, so they are skipped.
                if (node.Outline == null)
                    continue;

                merger.ExpectedKind = CurveExtensions.GetKind(node);
                var existing = lists.Viewports.FirstOrDefault(merger.HasKind);
                if (existing == null)
                {
                    lists.Viewports.Add(node);
                }
                else
                {
                    // The merged node replaces the existing one instead of being added next to it,
                    // so each matched kind keeps a single entry for this import.
                    var merged = MergeNodes(new List<ElementNode> { node, existing }, tolerance);
                    lists.Viewports.Remove(existing);
                    lists.Viewports.Add(merged);
                }
            }
        }

        /// <summary>
        /// Groups element ids by the link instance whose document path matches the element's
        /// document; elements from the host document use the key -1. Example: two host walls and
        /// one element from a link with id 512 give keys -1 with two ids and 512 with one id. An
        /// empty input returns empty SheetLists without running the exporter.
        /// </summary>
        public static SheetLists ExportElementsByLink(this List<Element> elements, ExportFilter filter,
            List<ElementRef> references, IProjectContext context, Dictionary<ElementId, DisplayGeometry> geometryMap)
        {
            if (elements.Count == 0)
                return new SheetLists();

            var idsByLink = new Dictionary<long, List<ElementId>>();
            foreach (var element in elements)
            {
                var linkId = -1L;
                if (filter.Context.LinkInstances.TryGetValue(element.Document.PathName, out var linkInstance))
                    linkId = ElementExtensions2.ToLongId(linkInstance.Id);

                if (!idsByLink.ContainsKey(linkId))
                    idsByLink[linkId] = new List<ElementId>();
                idsByLink[linkId].Add(element.Id);
            }

            var document = filter.Context.Document;
            var elementIdsByLink = idsByLink.ToDictionary(DelegateCache.DelegateHost.GetLinkKey, DelegateCache.DelegateHost.GetLinkIds);
            var exporter = new ViewGeometryExporter(document, elementIdsByLink, true, filter, references, geometryMap);
            return ExportWithCustomExporter(exporter, document, true, filter.Context.Settings);
        }

        /// <summary>
        /// Exports only the single view held by the view context, with geometric objects included
        /// and the exporter set to stop on the first error. The result is read back from the same
        /// exporter that received the export callbacks.
        /// </summary>
        public static SheetLists ExportWithCustomExporter(this ViewGeometryExporter exporter, Document doc,
            bool includeAnnotations, ViewContext viewContext)
        {
            var customExporter = new CustomExporter(doc, exporter)
            {
                ShouldStopOnError = true,
                IncludeGeometricObjects = true,
                Export2DIncludingAnnotationObjects = includeAnnotations
            };
            var viewIds = new List<ElementId> { viewContext.View.Id };
            customExporter.Export(viewIds);
            return exporter.BuildExportResult(viewContext);
        }

        /// <summary>
        /// Gathers import-instance geometry in two passes: imports visible in the host view, then
        /// imports inside loaded links whose ids appear in the view settings' ChildIds for that
        /// link. Each import gives at most one node, and several extracted nodes from one import
        /// are merged into one first.
        /// </summary>
        public static List<ElementNode> GetImportGeometry(this IProjectContext context, double tolerance = 0.000780368637062501)
        {
            var doc = context.Document;
            var view = context.Settings.View;
            var geometryOptions = new Options { View = view };

            var imports = new FilteredElementCollector(doc, view.Id)
                .OfClass(typeof(ImportInstance))
                .Cast<ImportInstance>()
                .ToArray();

            var nodes = new List<ElementNode>();
            foreach (var import in imports)
            {
                var scope = new ImportInstanceScope();
                scope.Instance = import;

                var boundingBox = scope.Instance.get_BoundingBox(view);
                var bounds = boundingBox == null ? null : ElementBuilders.ToBoundingVolume(boundingBox);
                // An import with no bounding box in the view, or one outside the view range, is
                // skipped before its geometry is read.
                if (bounds == null || !IsInViewRange(bounds, context))
                    continue;

                var geometry = scope.Instance.get_Geometry(geometryOptions);
                if (IsHiddenInView(geometry, view))
                    continue;

                var extracted = ExtractNodes(geometry, context, tolerance, null, doc, view, false);
                // Offsets are applied to the extracted nodes before any merging, so the merged
                // node keeps the offset.
                extracted.ForEach(scope.ApplyOffset);

                if (extracted.Count > 1)
                    nodes.Add(MergeNodes(extracted, tolerance));
                else if (extracted.Count == 1)
                    nodes.Add(extracted.First());
            }

            foreach (var kvp in context.LinkInstances)
            {
                var linkScope = new LinkScope();
                var linkInstance = kvp.Value;

                // Links whose document is not loaded return null here and are skipped.
                var rvtLink = linkInstance.GetLinkDocument();
                if (rvtLink == null)
                    continue;

                // The link instance id is used both as the ChildIds key and as the offset applied
                // to this link's nodes; a link with no listed child ids contributes nothing.
                linkScope.Offset = ElementExtensions2.ToLongId(linkInstance.Id);
                if (!context.Settings.ChildIds.TryGetValue(linkScope.Offset, out var childIds) || childIds.Count == 0)
                    continue;

                var rvtLinkElementIds = childIds
                    .Select(DelegateCache.DelegateHost.ToElementId)
                    .ToList();

                var rvtLinkElements = new FilteredElementCollector(rvtLink, rvtLinkElementIds)
                    .OfClass(typeof(ImportInstance))
                    .Cast<ImportInstance>()
                    .ToArray();

                if (rvtLinkElements.Length == 0)
                    continue;

                var targetView = view;
                var targetDocument = doc;
                var totalTransform = linkInstance.GetTotalTransform();

                // With custom link visibility the hidden-in-view check is skipped and the flag is
                // passed on to extraction instead.
                var isCustomVisibility = GetLinkVisibility(linkInstance, view) == LinkVisibility.Custom;
                var linkedView = FindLinkedView(linkInstance, view, rvtLink);
                // When a matching view exists inside the link, visibility and extraction use the
                // link's document and that view; otherwise they use the host document and view.
                // Geometry is still read with the host view's options in both cases.
                if (linkedView != null)
                {
                    targetDocument = rvtLink;
                    targetView = linkedView;
                }

                foreach (var linkedImport in rvtLinkElements)
                {
                    var setter = new ImportOffsetSetter();
                    setter.OffsetSource = linkScope;
                    setter.Import = linkedImport;

                    var geometry = setter.Import.get_Geometry(geometryOptions);
                    if (geometry == null)
                        continue;

                    if (!isCustomVisibility && IsHiddenInView(geometry, targetDocument, targetView))
                        continue;

                    // Link geometry is extracted with the link's total transform so the nodes end
                    // up in host coordinates.
                    var extracted = ExtractNodes(geometry, context, tolerance, totalTransform, targetDocument,
                        targetView, isCustomVisibility);
                    extracted.ForEach(setter.ApplyOffsetFromSource);

                    if (extracted.Count > 1)
                        nodes.Add(MergeNodes(extracted, tolerance));
                    else if (extracted.Count == 1)
                        nodes.Add(extracted.First());
                }
            }

            return nodes;
        }

        /// <summary>
        /// Appends a display form of each line, fill, cut and opening to the matching display list.
        /// Existing display entries are not cleared first.
        /// </summary>
        public static void CopyGeometryLists(this ElementNode node)
        {
            if (node.Lines.Any())
            {
                foreach (var line in node.Lines)
                    node.DisplayLines.Add(GeometryExtensions.ToDisplay(line));
            }
            if (node.Fills.Any())
            {
                foreach (var fill in node.Fills)
                    node.DisplayFills.Add(GeometryExtensions.ToDisplay(fill));
            }
            if (node.Cuts.Any())
            {
                foreach (var cut in node.Cuts)
                    node.DisplayCuts.Add(GeometryExtensions.ToDisplay(cut));
            }
            if (node.Openings.Any())
            {
                foreach (var opening in node.Openings)
                    node.DisplayOpenings.Add(GeometryExtensions.ToDisplay(opening));
            }
        }

        /// <summary>
        /// Turns a curve into view-plane segments. The polyline needs at least two points, is moved
        /// by the optional transform, is checked against the view range before it is projected, and
        /// is then split into segments; segments the transformer judges below the tolerance are
        /// dropped. Each early exit returns an empty list, never null.
        /// </summary>
        public static List<LineSegment> CurveToSegments(this Curve curve, IProjectContext context, double tolerance,
            Transform transform = null)
        {
            var transformer = new PolygonTransformer();
            transformer.Transform = transform;
            transformer.Config = context;
            transformer.Tolerance = tolerance;

            var polyline = ToBarrier(curve);
            if (polyline == null || polyline.Points.Count < 2)
                return new List<LineSegment>();

            if (transformer.Transform != null)
                polyline = new Barrier { Points = polyline.Points.Select(transformer.TransformPoint).ToList() };

            if (!IsInViewRange(polyline, transformer.Config))
                return new List<LineSegment>();

            polyline = new Barrier { Points = polyline.Points.Select(transformer.ProjectPoint).ToList() };
            return GeometryExtensions.ToSegments(polyline)
                .Where(transformer.IsAboveTolerance)
                .ToList();
        }

        /// <summary>
        /// Turns a curve loop into a projected polygon, or null when it cannot form one. It needs
        /// three points both before and after simplification, because simplifying with the
        /// tolerance can merge points. The same tolerance then acts as the smallest area kept: a
        /// polygon whose area equals the tolerance is returned, a smaller one gives null.
        /// </summary>
        public static Barrier CurveLoopToPolygon(this CurveLoop loop, IProjectContext context, double tolerance,
            Transform transform = null)
        {
            var transformer = new LoopTransformer();
            transformer.Transform = transform;
            transformer.Plane = context.Settings.Plane;

            var polygon = ToBarrier(loop);
            if (polygon == null || polygon.Points.Count < 3)
                return null;

            if (transformer.Transform != null)
                polygon = new Barrier { Points = polygon.Points.Select(transformer.TransformPoint).ToList() };

            if (!IsInViewRange(polygon, context))
                return null;

            polygon = new Barrier
            {
                Points = LoopHelper.Simplify(polygon.Points.Select(transformer.ProjectPoint).ToList(), tolerance)
            };
            if (polygon.Points.Count < 3)
                return null;

            var area = GeometryExtensions.Area(polygon);
            return area >= tolerance ? polygon : null;
        }

        /// <summary>
        /// Keeps only the polygons that the closure's IsAboveTolerance accepts, using minimumArea
        /// as its tolerance; the input list is not changed.
        /// </summary>
        public static List<Barrier> FilterPolygonsByArea(this List<Barrier> polygons, double minimumArea)
        {
            var filter = new ToleranceClosure();
            filter.Tolerance = minimumArea;
            return polygons
                .Where(filter.IsAboveTolerance)
                .ToList();
        }
    }
}
