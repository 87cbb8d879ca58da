/*
 * Builds a geometry export for a Revit document. The first BuildCache gathers host, linked and
 * error elements, derives category id lists and per-document id maps into an ExportCache, then
 * hands three element lists to the second BuildCache. That method marks each element ok, warning
 * or error and exports them through ExportGroupedElements, which buckets ids by link instance, and
 * ExportElement, which runs a CustomExporter over the profile's active view before collecting
 * geometry from the context. Other helpers read element lengths through the settings' Scales
 * cache, turn element curves into a direction vector, and filter elements by link scope when the
 * settings are a BundleContext.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Diagram.Model;
using ElementTagExport;
using Geometry;
using Geometry5;
using Resources;
using RevitExtensions;
using Routing;

namespace App.RebarGeometry
{
    public static partial class ElementExtensions
    {
        private static List<BuiltInCategory> categoryCache;

        private static MEPSystem currentSystem;

        private static Document currentDocument;

        private static List<Element> elements;

        private static bool elementsLoaded;

        private static List<int> allowedParameterValues;

        private static bool parameterIdsLoaded;

        private static ElementFilter elementFilter;

        private static Dictionary<ElementId, ConnectorNode> elementCache;



        /// <summary>
        /// Entry point: collects every element group, splits the filter categories into two id
        /// lists and returns the ModelGroups produced by the ExportCache overload of BuildCache.
        /// </summary>
        public static ModelGroups BuildCache(this ChangeSets changes, Document document, App.Settings.ExportOptions options, double scale, IExportSettings settings)
        {
            var mapper = new ElementMapper();
            mapper.Context = settings;

            // The same included categories drive collection and are also stored on the cache, so
            // both stay in step.
            var categories = mapper.Context.IncludedCategories;
            var groups = CollectGroups(mapper.Context, new TagLists(), null, categories, options);
            // .First here is a property of the returned value, not the LINQ operator.
            var linkedGroups = CollectLinkedElements(mapper.Context, new TagLists(), null, options).First;

            var groupElements =
                groups.SelectMany(group => group.Elements).ToList();
            var linkedElements =
                linkedGroups.SelectMany(group => group.Elements).ToList();
            var errorElements =
                changes.Errors.SelectMany(group => group.Elements).ToList();
            // Duplicates across host, linked and error groups are kept; nothing here dedupes them.
            var allElements = groupElements.Concat(linkedElements).Concat(errorElements).ToList();

            // Maps each document PathName to the ids of its elements, so ids from different
            // documents stay apart. Only the error-only map below is stored on the cache; this one
            // feeds the collectors.
            var idsByPath = allElements.GroupBy
                (element => element.Document.PathName).ToDictionary
                (group => group.Key, group => group.Select(element => element.Id).ToList());
            var errorIdsByPath = errorElements.GroupBy
                (element => element.Document.PathName).ToDictionary
                (group => group.Key, group => group.Select(element => element.Id).ToList());

            // These three lists become the ok, warning and error inputs of the second BuildCache,
            // in that order.
            List<Element> schedulable = CollectSchedulableElements(document, errorElements, categories, mapper.Context, idsByPath, options).ToList();
            var bounded = CollectBoundedElements(document, errorElements, mapper.Context, idsByPath, options);
            List<Element> categoryElements = CollectCategoryElements
                                     (document, categories, mapper.Context, idsByPath, options, schedulable, bounded);
            ElementTagExport.ExportOptions[] filters = options.Filters.ToArray();
            // Enabled filters contribute their CategoryIdValue2 value and disabled ones their
            // CategoryKeyValue value; the lists then get the same additions below.
            List<long> enabledIds = filters.Where(filter => filter.IsEnabled)
                .Select(DelegateCache.Instance.CategoryIdValue2).ToList();

            List<long> hiddenIds = filters.Where(filter => !filter.IsEnabled)
                .Select(DelegateCache.Instance.CategoryKeyValue).ToList();

            long[] excluded =
                mapper.Context.ExcludedCategories.Select(category => (long)category)
                                      .ToArray();
            // Excluded categories and the enabled ids from the change sets go into both lists,
            // before pairing, so a source id from any of these sources still gets its paired id.
            enabledIds.AddRange(excluded);
            hiddenIds.AddRange(excluded);

            HashSet<long> lampIds = changes.GetEnabledElementIds();

            enabledIds.AddRange(lampIds);
            hiddenIds.AddRange(lampIds);
            AddPairedCategoryId(enabledIds);
            AddPairedCategoryId(hiddenIds);

            // When the included categories contain this category, its id is added to both lists
            // after pairing.
            var extraCategory = (BuiltInCategory)(-2000278);
            if (
                categories.Contains(extraCategory))
            {
                enabledIds.Add((long)extraCategory);
                hiddenIds.Add((long)extraCategory);
            }

            // The list from disabled filters becomes CurveCategoryIds and the list from enabled
            // filters becomes FaceCategoryIds; scale is passed as LinearTolerance.
            var cache = new ExportCache
            {
                Settings = mapper.Context
                , ElementIdsByDocument = errorIdsByPath
                , CurveCategoryIds = hiddenIds
                , FaceCategoryIds = enabledIds
                , Categories = categories
                , LinearTolerance = scale
            };

            // One key per element, in the same order as allElements.
            var keys = allElements.Select(mapper.MapElementWithContext).ToList();

            return
                cache.BuildCache(schedulable, bounded, categoryElements, keys, mapper.Context);
        }
        /// <summary>
        /// If the list holds the source id, appends the paired id once per call, even when it is
        /// already present. Example: [-2000190] becomes [-2000190, -2002000]; a second call adds
        /// -2002000 again.
        /// </summary>
        public static void AddPairedCategoryId(this List<long> ids)
        {
            var source = -2000190;
            var paired = -2002000;
            {
                if (ids.Contains(source)) ids.Add(paired);
            }
        }

        /// <summary>
        /// Gathers ids from inputs, notes and tags whose Detail settings are enabled; the HashSet
        /// drops repeats across the three sources.
        /// </summary>
        public static HashSet<long> GetEnabledElementIds(this ChangeSets changes)
        {
            var lampElements = changes.Inputs
                .Concat(changes.Notes)
                .Concat(changes.Tags)
                .ToArray();

            var lampIds = new HashSet<long>();

            foreach (var lampElement in lampElements)
            {
                var lampParams = lampElement.Settings.Detail;
                if (lampParams.IsEnabled)
                {
                    lampIds.Add(lampParams.MaxAgeTicks);
                }
            }

            return lampIds;
        }
        /// <summary>
        /// Returns a length for the element, cached in settings.Scales under its ElementKey2. The
        /// cached value is the ConvertToInternal result; with converted false, a cache hit converts
        /// it back, while a fresh read returns the raw parameter value.
        /// </summary>
        public static double GetElementLength(this Element element, IExportSettings settings, bool converted = true)
        {
            ElementKey2 key = ToIdPair(element, settings);
            double length;
            if (settings.Scales.TryGetValue(key, out length))
            {
                return converted ? length : ElementConverters.ConvertFromInternal(length, SpecTypeId.Length);
            }

            Parameter parameter = null;
            // The first entry in builtInParameters that exists on the element wins, so the order
            // of that list decides which value is read.
            foreach (BuiltInParameter builtInParameter in builtInParameters)
            {
                parameter = element.get_Parameter(builtInParameter);
                if (parameter != null)
                {
                    break;
                }
            }

            if (parameter == null)
            {
                // A missing parameter is cached as 0, so later calls return 0 at once without
                // re-reading parameters, whatever converted is.
                settings.Scales[key] = 0d;
                return 0d;
            }

            double internalValue = parameter.AsDouble();
            length = ElementConverters.ConvertToInternal(internalValue, SpecTypeId.Length);
            settings.Scales[key] = length;
            return converted ? length : internalValue;
        }








        /// <summary>
        /// Empty input returns an empty ModelGroups without starting an export.
        /// </summary>
        public static ModelGroups ExportGroupedElements(this List<Element> elements, ExportCache cache, List<ElementKey2> keys, IExportSettings settings, Dictionary<ElementId, SharedKindG> statuses)
        {
            if (elements.Count == 0) return new ModelGroups();

            var idsByLink = new Dictionary<long, List<ElementId>>();
            foreach (Element element in elements)
            {
                // Elements whose document path is not in LinksByName fall into the -1 bucket;
                // others use the id of their link instance.
                long linkId = -1L;
                RevitLinkInstance link;
                if (cache.Settings.LinksByName.TryGetValue(element.Document.PathName, out link))
                {
                    linkId = link.Id.GetIntegerId();
                }
                if (!idsByLink.ContainsKey(linkId)) idsByLink[linkId] = new List<ElementId>();
                idsByLink[linkId].Add(element.Id);
            }

            Document document = cache.Settings.Document;
            // Repeated ids, for example an element present in two status lists, are reduced to one
            // entry per link before export.
            var distinctIdsByLink = idsByLink.ToDictionary(pair => pair.Key, pair => pair.Value.Distinct().ToList());
            var context = new GeometryExportContext(document, distinctIdsByLink, true, cache, keys, statuses);
            return ExportElement(context, document, true, cache.Settings.Profile);
        }

        /// <summary>
        /// Runs the exporter on the single active view of viewContext; CollectGeometry must come
        /// after Export because the context is filled during the export. ShouldStopOnError makes
        /// the exporter halt at the first error.
        /// </summary>
        public static ModelGroups ExportElement(this GeometryExportContext context, Document document, bool includeAnnotations, ViewExportContext viewContext)
        {
            var exporter = new CustomExporter(document, context)
            {
                ShouldStopOnError = true,
                IncludeGeometricObjects = true,
                Export2DIncludingAnnotationObjects = includeAnnotations
            };
            var viewIds = new List<ElementId> { viewContext.ActiveView.Id };
            exporter.Export(viewIds);
            return context.CollectGeometry(viewContext);
        }
        /// <summary>
        /// Despite the name, returns a direction vector derived from the element's curves, or null
        /// when it has none.
        /// </summary>
        public static XYZ GetElementLocation(this Element element, IExportSettings settings)
        {
            Polyline curves = GetElementCurves(element, settings);
            if (curves == null) return null;

            XYZ direction = ElementConverters.ToXyz(GeometryExtensions.GetPathDirection(curves));
            // For a linked document the direction is mapped through that link's transform when one
            // is registered for its path; OfVector applies rotation and scaling but not
            // translation. Without a registered transform the vector is left in the link's own
            // coordinates.
            if (element.Document.IsLinked)
            {
                Transform transform;
                if (settings.TransformsByName.TryGetValue(element.Document.PathName, out transform))
                {
                    direction = transform.OfVector(direction);
                }
            }
            return direction;
        }
        /// <summary>
        /// Records a status for each element in ok, warning, error order, then exports all three
        /// lists as one list in that same order under a progress tracker.
        /// </summary>
        public static ModelGroups BuildCache(this ExportCache cache, List<Element> okElements,
            List<Element> warningElements, List<Element> errorElements,
            List<ElementKey2> keys, IExportSettings settings)
        {
            var index = new ElementIndex();

            {
                index.StatusByElement = new Dictionary<ElementId, SharedKindG>();

                okElements.ForEach(index.MarkStatusOk);
                warningElements.ForEach(index.MarkStatusWarning);
                errorElements.ForEach(index.MarkStatusError);

                List<Element> all = new List<Element>(okElements);
                {
                    all.AddRange(warningElements);
                    all.AddRange(errorElements);
                }

                ProgressTracker tracker = RevitApplication
                    .Current.TransactionGuard;
                // Start is called with 2 as its second argument, then Update(null), and Stop only
                // after the export returns.
                tracker.Start(StringTable.ExportProgressTitle(), 2, StringTable.ExportProgressStatus());
                tracker.Update(null);
                ModelGroups result = all.ExportGroupedElements(cache, keys, settings,
                    index.StatusByElement);
                tracker.Stop();
                return result;
            }
        }

        /// <summary>
        /// Only a BundleContext triggers link-scope filtering; any other settings get the same list
        /// instance back unchanged.
        /// </summary>
        public static List<Element> FilterElements(this List<Element> elements, IExportSettings settings, List<Element> sameDocumentElements, List<ElementKey2> keys, App.Settings.SettingsBase settingsBase, Dictionary<ElementKey2, Block2> blocks)
        {
            var bundle = settings as BundleContext;
            if (bundle != null) return FilterElementsByLinkScope(elements, bundle, sameDocumentElements, keys, settingsBase, blocks);
            return elements;
        }

        /// <summary>
        /// Two passes build the result. The first, per document, keeps non-MEPCurve elements
        /// directly and MEPCurves only through the curve groups stored for that document. The
        /// second adds candidates that ContainsInAnyValue finds in the profile's ElementLinks.
        /// </summary>
        public static List<Element> FilterElementsByLinkScope(this List<Element> elements, BundleContext bundle, List<Element> sameDocumentElements, List<ElementKey2> keys, App.Settings.SettingsBase settingsBase, Dictionary<ElementKey2, Block2> blocks)
        {
            var holder = new ContextHolder2();
            holder.Settings = bundle;
            var geometrySettings = settingsBase as App.Settings.GeometrySettings;
            var result = new List<Element>();
            List<Element> candidates = FilterElementsByEntry(elements, holder.Settings, geometrySettings, blocks);
            var byDocument = candidates.GroupBy(element => element.Document.PathName).ToList();

            foreach (var documentGroup in byDocument)
            {
                var matcher = new DocumentElementMatcher();
                matcher.Holder = holder;
                matcher.Document = documentGroup.First().Document;
                var ids = new List<ElementId>();
                // Splits the document's candidates into MEPCurves and everything else; only the
                // latter go straight into ids.
                var byKind = documentGroup.GroupBy(element => element is MEPCurve).ToList();
                var mepCurves = byKind.Where(group => group.Key).SelectMany(group => group.Cast<MEPCurve>()).ToList();
                var others = byKind.Where(group => !group.Key).SelectMany(group => group).ToList();
                ids.AddRange(others.Select(element => element.Id));

                List<List<ElementId>> curveGroups;
                matcher.Holder.Settings.ParameterPaths.TryGetValue(matcher.Document.PathName, out curveGroups);
                // A document with no ParameterPaths entry is skipped entirely in this pass,
                // including its non-MEPCurve ids already gathered above.
                if (curveGroups == null) continue;

                var mepCurveIds = mepCurves.Select(curve => curve.Id).ToList();
                var sameDocumentIds = sameDocumentElements.Where(matcher.IsInSameDocument).Select(element => element.Id).ToList();
                // keyIds stays null when no keys are given, and that null is passed on to
                // CollectMepCurveIds.
                var keyIds = keys != null
                    ? keys.Where(matcher.MatchesDocumentKey).Select(key => key.ElementIdValue).ToList()
                    : null;
                foreach (List<ElementId> curveGroup in curveGroups)
                {
                    ids.AddRange(CollectMepCurveIds(curveGroup, matcher.Document, mepCurveIds, keyIds, sameDocumentIds, matcher.Holder.Settings, geometrySettings));
                }
                result.AddRange(ids.Distinct().Select(matcher.GetDocumentElement));
            }

            foreach (Element candidate in candidates)
            {
                long id = candidate.Id.GetIntegerId();
                // Candidates whose integer id ContainsInAnyValue does not find in ElementLinks are
                // left out of this second pass.
                if (!GeometryExtensions.ContainsInAnyValue(holder.Settings.Profile.ElementLinks, id)) continue;

                var category = (BuiltInCategory)candidate.Category.Id.GetIntegerId();
                if (CategoryPresets.OpeningCategories.Contains(category))
                {
                    var locationCurve = candidate.Location as LocationCurve;
                    // Opening-category candidates whose location curve IsParallelTo reports as
                    // parallel to the profile, with 15 as the tolerance argument, are dropped.
                    if (locationCurve != null && IsParallelTo(locationCurve.Curve, (Diagram.Model.Table)holder.Settings.Profile, 15d))
                    {
                        continue;
                    }
                }

                var mepCurve = candidate as MEPCurve;
                if (mepCurve != null)
                {
                    MEPSystem system = mepCurve.MEPSystem;
                    // An MEPCurve is kept only if it has no system, or its system has no bounding
                    // box in the profile's active view.
                    if (system == null || system.get_BoundingBox(holder.Settings.Profile.ActiveView) == null) result.Add(candidate);
                }
                else result.Add(candidate);
            }

            // Elements can be added twice, once by the per-document curve-group pass and again by
            // the candidate pass. Dedupe by ElementId and keep the first, so the curve-group
            // result wins. Ids are only unique within one document, so the document path is part
            // of the key.
            return result.GroupBy(element => new { element.Document.PathName, element.Id }).Select(group => group.First()).ToList();
        }
    }
}
