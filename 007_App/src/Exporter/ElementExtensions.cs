/*
 * Gathers the elements of a view's export scope and passes them through Revit's CustomExporter to
 * build an ExportResult. CollectSnapshot merges tag, outset and model bundles, collects MEP
 * curves, hangers and remaining elements, builds primary and secondary category id lists, and
 * hands everything to BuildSnapshot. BuildSnapshot indexes the elements and reports progress, and
 * ExportByLink groups their ids by link instance before running the exporter over the owner view.
 * Helpers read an element's location in host coordinates, read a cached length parameter, and
 * filter element lists against the grouped ids held by an ElementCache.
 */
using Annotations2;
using App.Resources;
using Autodesk.Revit.DB;
using Requests;
using System;
using System.Collections.Generic;
using System.Linq;
using Tracing;
using Element = Autodesk.Revit.DB.Element;

namespace Exporter
{
    public static partial class ElementExtensions
    {
        private static List<BuiltInCategory> categories;
        private static MEPSystem mepSystem;
        private static Document document;
        private static List<Element> elements;
        private static bool hasElements;
        private static List<int> categoryIds;
        private static bool hasFilter;
        private static ElementFilter elementFilter;
        private static Dictionary<ElementId, TagRecord> cacheByElement;

        /// <summary>
        /// Merges three element sources, then builds the category lists on top of them.
        /// keyValuePairs is passed to all three collectors, and the MEP curves and hangers are also
        /// passed to CollectRemaining, so these calls must stay in this order.
        /// </summary>
        public static ExportResult CollectSnapshot(this ExportScope scope, Document doc, ExportRequest request, double tolerance, DocumentContext context)
        {
            var selectedCategories = context.Categories;
            var voidBundles = CollectTagBundles(context, new TagCollections(), null, selectedCategories, request);
            var outsetFilters = CollectOutsetBundles(context, new TagCollections(), null, request).Primary;
            var FilterVoid = voidBundles.SelectMany(a => a.Elements).ToList();
            var outsetElements = outsetFilters.SelectMany(a => a.Elements).ToList();
            var generic_model = scope.ModelBundles.SelectMany(a => a.Elements).ToList();
            var All_FilterList_Element = FilterVoid.Concat(outsetElements).Concat(generic_model).ToList();
            // GroupBy makes each document path unique, so ToDictionary cannot meet a duplicate
            // key: the host and each linked document get one entry listing every merged element
            // from that document.
            var keyValuePairs = All_FilterList_Element.GroupBy(a => a.Document.PathName).ToDictionary(a => a.Key, a => a.Select(b => b.Id).ToList());
            // Unlike keyValuePairs, this map holds only the model bundle elements, and it becomes
            // FilteredIds in the snapshot context.
            var all_filter_dic = generic_model.GroupBy(a => a.Document.PathName).ToDictionary(a => a.Key, a => a.Select(b => b.Id).ToList());
            var mEPCurves = CollectMepCurves(doc, generic_model, selectedCategories, context, keyValuePairs, request).ToList();
            var All_MEP_Hanger = CollectHangers(doc, generic_model, context, keyValuePairs, request);
            var All_Element_2 = CollectRemaining(doc, selectedCategories, context, keyValuePairs, request, mEPCurves, All_MEP_Hanger);
            var displayOptions = request.Options.ToArray();
            var generic_model_IntList = displayOptions.Where(a => a.IsPrimary).Select(a => a.CategoryId).ToList();
            var secondLevel_IntList1 = displayOptions.Where(a => a.IsSecondary).Select(a => a.CategoryId).ToList();
            // The extra categories and the excluded ids go into both lists, so the two lists can
            // share ids and can hold the same id more than once.
            var intArray = context.ExtraCategories.Select(b => (int)b).ToArray();
            generic_model_IntList.AddRange(intArray);
            secondLevel_IntList1.AddRange(intArray);
            var TextNote_intList = scope.GetExcludedIds();
            generic_model_IntList.AddRange(TextNote_intList);
            secondLevel_IntList1.AddRange(TextNote_intList);
            // Runs after the extra and excluded ids are added, so a matching id from either source
            // also brings in its dependent id.
            generic_model_IntList.AddDependentCategory();
            secondLevel_IntList1.AddDependentCategory();
            // This category is added to both lists only when it is among the selected categories.
            var c = (BuiltInCategory)(-2000278);
            if (selectedCategories.Contains(c)) { generic_model_IntList.Add((int)c); secondLevel_IntList1.Add((int)c); }
            var param = new SnapshotContext
            {
                Context = context,
                FilteredIds = all_filter_dic,
                SecondaryCategoryIds = secondLevel_IntList1,
                PrimaryCategoryIds = generic_model_IntList,
                Categories = selectedCategories,
                Tolerance = tolerance
            };
            // Element keys come from the merged list, so model, void and outset elements all get
            // keys, not only the collected MEP curves, hangers and remaining elements.
            return BuildSnapshot(param, mEPCurves, All_MEP_Hanger, All_Element_2, All_FilterList_Element.Select(a => GetElementKey(a, context)).ToList(), context);
        }

        /// <summary>
        /// Only text, detail and line bundles whose CategoryValue has a value contribute. The
        /// HashSet keeps one copy of each category integer.
        /// </summary>
        public static HashSet<int> GetExcludedIds(this ExportScope scope)
        {
            var t1 = scope.TextBundles
                .Concat(scope.DetailBundles)
                .Concat(scope.LineBundles).ToArray();

            HashSet<int> integers = new HashSet<int>();

            foreach (var v in t1)
            {
                var categoryValue = v.Info.CategoryValue;
                if (categoryValue.HasValue)
                {
                    integers.Add(categoryValue.IntegerValue);
                }
            }

            return integers;
        }

        /// <summary>
        /// The second id is added only when the first is present. It is not checked for in the
        /// list, so each call made while the first id is present appends it again.
        /// </summary>
        public static void AddDependentCategory(this List<int> ids)
        {
            int textLineCategory = -2000190;
            int textLineCategoryWithLinked = -2002000;
            if (ids.Contains(textLineCategory)) ids.Add(textLineCategoryWithLinked);
        }

        /// <summary>
        /// Every element from the three lists is put into elementInfos before export, and the lists
        /// are joined in the order curves, hangers, remaining. The progress bar is opened with two
        /// steps and advanced once before the export runs.
        /// </summary>
        public static ExportResult BuildSnapshot(this SnapshotContext context, List<Element> mepCurves, List<Element> hangers, List<Element> remaining, List<ElementKey> elementKeys, DocumentContext documentContext)
        {
            var elementInfos = new Dictionary<ElementId, Model.ElementInfo>();
            mepCurves.ForEach(a => elementInfos.Add(a));
            hangers.ForEach(a => elementInfos.Add(a));
            remaining.ForEach(a => elementInfos.Add(a));
            var allElement = mepCurves.Concat(hangers).Concat(remaining).ToList();

            TraceHost.Instance.Writer.BeginProgress(StringTable.CachedString2191(), 2, StringTable.CachedString1995());
            TraceHost.Instance.Writer.UpdateProgress(null);
            var result = allElement.ExportByLink(context, elementKeys, documentContext, elementInfos);
            TraceHost.Instance.Writer.EndProgress();
            return result;
        }

        /// <summary>
        /// Groups element ids by the id of the link instance whose document holds them. An element
        /// whose document path is not in LinkInstances goes under -1. Example: two elements from a
        /// link with instance id 512 and one host element give {512: [a, b], -1: [c]}. An empty
        /// list returns a new ExportResult without running the exporter.
        /// </summary>
        public static ExportResult ExportByLink(this List<Element> exportElements, SnapshotContext snapshotContext, List<ElementKey> elementKeys, DocumentContext documentContext, Dictionary<ElementId, Model.ElementInfo> elementInfos)
        {
            if (exportElements.Count == 0) return new ExportResult();

            var linkCheckDictionary = new Dictionary<int, List<ElementId>>();

            foreach (var v in exportElements)
            {
                var linkId = -1;
                if (snapshotContext.Context.LinkInstances.TryGetValue(v.Document.PathName, out RevitLinkInstance item))
                {
                    linkId = item.Id.IntegerValue;
                }

                if (!(linkCheckDictionary.ContainsKey(linkId))) linkCheckDictionary[linkId] = new List<ElementId>();
                linkCheckDictionary[linkId].Add(v.Id);
            }

            var doc = snapshotContext.Context.Document;

            // The copy has the same keys, but its values are the same list objects as in
            // linkCheckDictionary.
            var cLinkCheckDict = linkCheckDictionary.ToDictionary(a => a.Key, b => b.Value);
            var exportContext = new ElementExportContext(doc, cLinkCheckDict, true, snapshotContext, elementKeys, elementInfos);

            // The exporter always runs on the context's own document, whatever link the elements
            // come from.
            var result = exportContext.ExportWithCustomExporter(doc, true, snapshotContext.Context.SolidData);

            return result;
        }

        /// <summary>
        /// Exports only the owner view of solidData. With ShouldStopOnError set, an error raised
        /// during export stops the whole export. CollectResult is read only after Export returns,
        /// so it sees everything the context gathered.
        /// </summary>
        public static ExportResult ExportWithCustomExporter(this ElementExportContext exportContext, Document doc, bool includeAnnotations, ViewSolidData solidData)
        {
            CustomExporter customExporter = new CustomExporter(doc, exportContext)
            {
                ShouldStopOnError = true
            };
            customExporter.IncludeGeometricObjects = true;
            customExporter.Export2DIncludingAnnotationObjects = includeAnnotations;
            var elementIds = new List<ElementId> { solidData.OwnerView.Id };

            customExporter.Export(elementIds);

            var resultClashBox = exportContext.CollectResult(solidData);

            return resultClashBox;
        }

        /// <summary>
        /// Returns null when the element has no bounding node. Otherwise it returns the node's
        /// center, moved into host coordinates for elements from a linked document.
        /// </summary>
        public static XYZ GetElementLocation(this Element element, DocumentContext context)
        {
            var boundingBoxCenter = GetBoundingNode(element, context);

            if (boundingBoxCenter == null) return null;

            var xYZ = RevitElementFactory.ElementCreationExtensions.ToXyz(Pipeline.DataLoader.GetCenter(boundingBoxCenter));

            if (element.Document.IsLinked)
            {
                if (context.LinkTransforms.TryGetValue(element.Document.PathName, out Transform t))
                {
                    // OfPoint applies both the rotation and the translation of the link
                    // transform. An element whose document is not in LinkTransforms keeps
                    // its coordinates from the link.
                    xYZ = t.OfPoint(xYZ);
                }
            }

            return xYZ;
        }

        /// <summary>
        /// Each element key is searched only once. Later calls read LengthCache, including when the
        /// element had no length parameter.
        /// </summary>
        public static double GetLengthParameter(this Element element, DocumentContext context, bool displayUnits = true)
        {
            ElementKey key = GetElementKey(element, context);

            // The cache stores lengths already converted to display units. When displayUnits is false, the
            // cached value is converted back to internal units, so both branches return the same
            // kind of value as a cache miss would.
            if (context.LengthCache.TryGetValue(key, out double item))
            {
                if (displayUnits) return item;
                else return UnitUtils.ConvertToInternalUnits(item, SpecTypeId.Length);
            }
            else
            {
                Parameter parameter = null;

                // Parameters are tried in the order of builtInParameters. The first one the
                // element has is used, even if its value is zero.
                foreach (var parameterName in builtInParameters)
                {
                    parameter = element.get_Parameter(parameterName);

                    if (parameter != null)
                    {
                        break;
                    }
                }

                if (parameter == null)
                {
                    // A zero is cached for elements with none of the parameters. Because
                    // converting zero gives zero, later calls return 0 in both unit modes.
                    context.LengthCache[key] = 0;

                    return 0;
                }

                var value = parameter.AsDouble();
                var num = UnitUtils.ConvertFromInternalUnits(value, SpecTypeId.Length);

                context.LengthCache[key] = num;

                // On a miss, displayUnits false returns the raw internal value read from the
                // parameter, not a converted-back copy of the cached value.
                if (displayUnits) return num;
                else return value;
            }
        }

        /// <summary>
        /// Only an ElementCache context is filtered. Any other context gets the same list instance
        /// back unchanged.
        /// </summary>
        public static List<Element> FilterByExporter(this List<Element> elementList, DocumentContext context, List<Element> clashElements, List<ElementKey> keys, ExportFilter filter, Dictionary<ElementKey, Model.Profile> profiles)
        {
            if (context is ElementCache cache) return elementList.FilterGroupedElements(cache, clashElements, keys, filter, profiles);

            return elementList;
        }

        public static List<Element> FilterGroupedElements(this List<Element> elementList, ElementCache cache, List<Element> clashElements, List<ElementKey> keys, ExportFilter filter, Dictionary<ElementKey, Model.Profile> profiles)
        {
            // b is null when filter is not an ExportGroupHandler, and it is passed as null to
            // ApplyGroupHandler and ResolveGroup.
            ExportGroupHandler b = filter as ExportGroupHandler;
            List<Element> element = new List<Element>();
            var l = ApplyGroupHandler(elementList, cache, b, profiles);
            var r = l.GroupBy(a => a.Document.PathName).ToList();

            foreach (var f in r)
            {
                var currentDoc = f.First().Document;
                var elementIdsNo = new List<ElementId>();
                var e1 = f.GroupBy(a => a is MEPCurve).ToList();
                var mEPCurves = e1.Where(a => a.Key).SelectMany(a => a.Cast<MEPCurve>()).ToList();
                // Ids of elements that are not MEP curves are kept for the document without group
                // resolution. MEP curve ids are only added through ResolveGroup.
                var others = e1.Where(a => !a.Key).SelectMany(a => a).ToList();
                elementIdsNo.AddRange(others.Select(a => a.Id));

                // A document with no grouped ids, or a null entry, is skipped here, so its
                // collected ids are dropped. Its elements can still be added by the loop over l
                // below.
                if (!(cache.GroupedIds.TryGetValue(currentDoc.PathName, out List<List<ElementId>> elementIdPoints)) || elementIdPoints == null) continue;

                var mepCurveIds = mEPCurves.Select(a => a.Id).ToList();
                var clashIds = clashElements.Where(a => a.Document.PathName == currentDoc.PathName).Select(a => a.Id).ToList();
                // This list stays null when keys is null. ResolveGroup must therefore accept a null
                // key list.
                var keyIds = keys?.Where(a => a.Document.PathName == currentDoc.PathName).Select(a => a.Id).ToList();

                foreach (var idGroup in elementIdPoints)
                {
                    elementIdsNo.AddRange(ResolveGroup(idGroup, currentDoc, mepCurveIds, keyIds, clashIds, cache, b));
                }

                // Ids from several groups can repeat, so they are made distinct before being
                // turned back into elements of this document.
                element.AddRange(elementIdsNo.Distinct().Select(a => currentDoc.GetElement(a)));
            }

            // Independently of the grouped pass, each element whose id is in the view's IndexMap
            // is kept, with two exceptions. Furniture elements whose location curve is near the
            // view boundary are dropped. MEP curves are dropped when their system has a bounding
            // box in the owner view.
            foreach (var a in l)
            {
                var idValue = a.Id.IntegerValue;
                if (!Pipeline.DataLoader.HasKey(cache.ViewData.IndexMap, idValue)) continue;

                var category = (BuiltInCategory)a.Category.Id.IntegerValue;
                if (CategoryLists.FurnitureCategories.Contains(category))
                {
                    var location = a.Location;

                    if (location != null && location is LocationCurve locationCurve)
                    {
                        // The distance 15 is passed unchanged to IsNearBoundary, along with the
                        // element's location curve and the view data.
                        if (IsNearBoundary(locationCurve.Curve, cache.ViewData, 15d))
                        {
                            continue;
                        }
                    }
                }

                if (a is MEPCurve mEPCurve)
                {
                    var mEPSystem = mEPCurve.MEPSystem;

                    if (mEPSystem == null || mEPSystem.get_BoundingBox(cache.ViewData.OwnerView) == null) element.Add(a);
                }
                else element.Add(a);
            }

            // Duplicates by document and element id are dropped, keeping the first one. This is
            // needed because the grouped pass above and the per-element pass below can both add
            // the same element.
            return element.GroupBy(a => new { a.Document.PathName, a.Id }).Select(a => a.First()).ToList();
        }
    }
}
