using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using App.Slots;
using ElementModel;
using ScheduleModel;
using FilterElement = LayoutModel.FilterElement;

namespace KeyHelpers
{
    /// <summary>
    /// The view queries of a tagging run over views (TagExtensions2.TagViews,
    /// TagExtensions3.TagLayout, TagExtensions5.Tagging): the run tags the elements of its setting rows' categories that the view shows,
    /// each on its own, leaves out elements that have a tag in the view, and counts the view's other
    /// elements as obstacles. The scrambled names forward to the plain ones.
    /// </summary>
    public static partial class ActiveViewAccessor
    {
        /// <summary>The run's rules: the layout's rules (the tolerance is the requests' own, set later).</summary>
        public static SettingsModels.LayoutRules CreateRules(SettingsModels.LayoutRules layout, double tolerance) => layout;

        public static RequestModel.RequestSource RequestFor(FilterElement filter) => filter.GetRequest();

        /// <summary>The key of an element of the view's document, or of a linked document (by its link instance).</summary>
        public static ElementKey GetKey(Element element, ClashSettings settings)
        {
            if (element == null) return new ElementKey();
            Document document = settings?.GetDocument();
            if (document == null || element.Document == document) return new ElementKey(element.Id.Value);
            RevitLinkInstance link = new FilteredElementCollector(document).OfClass(typeof(RevitLinkInstance)).Cast<RevitLinkInstance>()
                .FirstOrDefault(instance => instance.GetLinkDocument() == element.Document);
            return new ElementKey(element.Id.Value, link?.Id.Value ?? -1L);
        }

        /// <summary>The keys of the elements a tag tags.</summary>
        public static List<ElementKey> GetHostKeys(IndependentTag tag) => tag.GetTaggedLocalElements().Select(element => new ElementKey(element.Id.Value)).ToList();

        /// <summary>The element a tag tags (its link's transform is set when it is in a link).</summary>
        public static Element GetTaggedHost(IndependentTag tag, ref Transform transform)
        {
            Reference reference = tag.GetTaggedReference();
            if (reference != null && reference.LinkedElementId != ElementId.InvalidElementId && tag.Document.GetElement(reference.ElementId) is RevitLinkInstance link)
            {
                transform = link.GetTotalTransform();
                return link.GetLinkDocument()?.GetElement(reference.LinkedElementId);
            }
            return tag.GetTaggedLocalElement();
        }

        /// <summary>The view's elements of the category (not element types), in the run's view.</summary>
        internal static List<Element> ElementsInView(ClashSettings settings, long categoryId)
        {
            View view = settings.GetContext().GetView();
            return new FilteredElementCollector(view.Document, view.Id).WhereElementIsNotElementType()
                .Where(element => element.Category != null && element.Category.Id.Value == categoryId && !(element is IndependentTag))
                .ToList();
        }

        /// <summary>Elements of a run stand upright in the view only in special views; a plain run has none.</summary>
        public static List<ElementCollection> CollectVerticalGroups(ClashSettings settings, TagCollections collections, List<ElementKey> keys, SettingsModels.LayoutRules rules) => new List<ElementCollection>();

        /// <summary>
        /// One collection per enabled setting row of the categories: the view's elements of its category
        /// (only those of the keys when keys are given).
        /// </summary>
        public static List<ElementCollection> CollectTypicalGroups(ClashSettings settings, TagCollections collections, List<ElementKey> keys, List<BuiltInCategory> categories, SettingsModels.LayoutRules rules)
        {
            List<ElementCollection> groups = new List<ElementCollection>();
            foreach (FilterElement filter in rules.GetFilters().Where(f => f.IsEnabled() && categories.Contains((BuiltInCategory)f.GetCategoryId())))
            {
                List<Element> elements = ElementsInView(settings, filter.GetCategoryId());
                if (keys != null) elements = elements.Where(element => keys.Contains(GetKey(element, settings))).ToList();
                if (elements.Any()) groups.Add(new ElementCollection(filter, elements));
            }
            return groups;
        }

        /// <summary>Host groups (elements that host others) and candidate groups (hosted elements): a plain run has no hosted elements.</summary>
        public static GridPair<List<ElementCollection>, List<ElementCollection>> SplitGroups(ClashSettings settings, TagCollections collections, List<ElementKey> keys, SettingsModels.LayoutRules rules)
        {
            GridPair<List<ElementCollection>, List<ElementCollection>> pair = new GridPair<List<ElementCollection>, List<ElementCollection>>();
            pair.SetFirst(new List<ElementCollection>());
            pair.SetSecond(new List<ElementCollection>());
            return pair;
        }

        /// <summary>The groups that have elements.</summary>
        public static List<ElementCollection> FilterGroups(List<ElementCollection> groups, ClashSettings settings) => groups.Where(group => group.GetElements().Any()).ToList();

        public static List<Element> GetCandidateElements(List<ElementCollection> groups, ClashSettings settings, SettingsModels.LayoutRules rules) => groups.SelectMany(group => group.GetElements()).Distinct().ToList();

        /// <summary>Each element is a cluster of its own.</summary>
        public static List<List<Element>> ClusterElements(List<Element> elements, ClashSettings settings, SettingsModels.LayoutRules rules, Dictionary<Element, FilterElement> filters, bool linked)
            => elements.Select(element => new List<Element> { element }).ToList();

        /// <summary>Each typical element is a free cluster of its own; none are linked or typical groups.</summary>
        public static TagClusters ClusterTypical(List<Element> elements, ClashSettings settings, SettingsModels.LayoutRules rules, Dictionary<Element, FilterElement> filters)
            => new TagClusters(ClusterElements(elements, settings, rules, filters, false), new List<List<Element>>(), new List<List<Element>>());

        /// <summary>One collection per cluster, with the setting row of its first element.</summary>
        public static List<ElementCollection> ToCollections(List<List<Element>> clusters, Dictionary<Element, FilterElement> filters, bool leader)
            => clusters.Where(cluster => cluster.Any() && filters.ContainsKey(cluster.First())).Select(cluster => new ElementCollection(filters[cluster.First()], cluster)).ToList();

        public static List<ElementCollection> ToTypicalCollections(List<List<Element>> clusters, Dictionary<Element, FilterElement> filters) => ToCollections(clusters, filters, false);

        /// <summary>The collections a run tags: typical, single and leader groups.</summary>
        public static List<ElementCollection> GetAllGroups(TagPlacement placement) => placement.GetTargets();

        /// <summary>The keys of the collections' elements that have a tag in the view already.</summary>
        public static List<ElementKey> GetGroupKeys(List<ElementCollection> collections, ClashSettings settings)
        {
            HashSet<ElementKey> tagged = new HashSet<ElementKey>(settings.GetTagCollections().GetTags().SelectMany(GetHostKeys));
            return collections.SelectMany(collection => collection.GetElements()).Select(element => GetKey(element, settings)).Where(tagged.Contains).ToList();
        }

        /// <summary>The scale of each element's view (one per element of the collections).</summary>
        public static List<ScaleSource> GetScaleSources(List<ElementCollection> collections)
        {
            List<ScaleSource> scales = new List<ScaleSource>();
            foreach (ElementCollection collection in collections)
            {
                for (int index = 0; index < collection.GetElements().Count; index++)
                {
                    ScaleSource given = index < collection.GetScaleSources().Count ? collection.GetScaleSources()[index] : null;
                    scales.Add(given ?? new ScaleSource(collection.GetElements()[index].Document.ActiveView?.Scale ?? 1));
                }
            }
            return scales;
        }

        /// <summary>The run's tag offset: the smallest scale of the elements' views (0 without elements).</summary>
        public static double GetGroupOffset(List<ElementCollection> collections, ClashSettings settings, List<ScaleSource> scales)
            => scales.Any() ? scales.Min(scale => scale.GetScale()) : 0d;

        /// <summary>The 3-D section box of a view (null for other views or when it is off).</summary>
        public static BoundingBoxXYZ GetSectionBox(View view) => view is View3D view3D && view3D.IsSectionBoxActive ? view3D.GetSectionBox() : null;

        public static TagOffsets GetOffsets(TagPlacement placement, ClashSettings settings) => new TagOffsets(settings.GetContext().GetOffset());

        /// <summary>The keys the run tags (all target elements when no keys are given) and those already tagged.</summary>
        public static TagBounds GetBounds(TagPlacement placement, List<ElementKey> keys, ClashSettings settings, List<ElementKey> taggedKeys, TagBuckets buckets, SettingsModels.LayoutRules rules)
            => new TagBounds(keys ?? placement.GetTargets().SelectMany(group => group.GetElements()).Select(element => GetKey(element, settings)).ToList(), taggedKeys);

        /// <summary>One source per target collection: a run item for each element not tagged yet, at the element's point.</summary>
        public static List<ElementSource> GetSources(TagPlacement placement, ClashSettings settings, double minScale, List<ElementKey> taggedKeys, TagBuckets buckets, SettingsModels.LayoutRules rules)
        {
            List<ElementSource> sources = new List<ElementSource>();
            foreach (ElementCollection collection in placement.GetTargets())
            {
                ElementSource source = new ElementSource { Filter = collection.GetFilter() };
                foreach (Element element in collection.GetElements())
                {
                    if (taggedKeys.Contains(GetKey(element, settings))) continue;
                    XYZ point = GetPoint(element, settings.GetContext().GetView());
                    if (point != null) source.Items.Add(new TagElement(new CenterBase(element, point)));
                }
                sources.Add(source);
            }
            return sources;
        }

        /// <summary>Where an element's tag goes: its location point, the middle of its location curve, else the middle of its box in the view.</summary>
        internal static XYZ GetPoint(Element element, View view)
        {
            if (element.Location is LocationPoint locationPoint) return locationPoint.Point;
            if (element.Location is LocationCurve locationCurve) return locationCurve.Curve.Evaluate(0.5, true);
            BoundingBoxXYZ box = element.get_BoundingBox(view);
            return box == null ? null : (box.Min + box.Max) / 2;
        }

        /// <summary>The view's existing independent tags.</summary>
        public static TagCollections CollectTags(SettingsModels.LayoutRules rules, ClashSettings settings)
        {
            View view = settings.GetContext().GetView();
            TagCollections collections = new TagCollections();
            collections.SetTags(new FilteredElementCollector(view.Document, view.Id).OfClass(typeof(IndependentTag)).Cast<IndependentTag>().ToList());
            return collections;
        }

        /// <summary>The records of the view's existing tags whose elements are among the centres.</summary>
        public static List<TagRecord> CollectReferences(ClashSettings settings, Dictionary<ElementKey, CenterBase> centers)
        {
            List<TagRecord> references = new List<TagRecord>();
            foreach (IndependentTag tag in settings.GetTagCollections().GetTags())
            {
                List<ElementKey> hostKeys = GetHostKeys(tag);
                if (!hostKeys.Any(centers.ContainsKey)) continue;
                TagRecord record = GetTagRecords(new List<ElementId> { tag.Id }, settings, null, null, null).Values.FirstOrDefault();
                if (record == null) continue;
                record.SetHostKeys(hostKeys);
                references.Add(record);
            }
            return references;
        }

        /// <summary>The categories of the placement's setting rows.</summary>
        public static HashSet<long> GetPlacementCategories(TagPlacement placement) => new HashSet<long>(placement.GetFilters().Select(filter => filter.GetCategoryId()));

        /// <summary>Each category once.</summary>
        public static void NormalizeCategories(List<long> categories)
        {
            List<long> distinct = categories.Distinct().ToList();
            categories.Clear();
            categories.AddRange(distinct);
        }

        /// <summary>The view's elements of the categories that are not leader elements (the main obstacles).</summary>
        public static List<Element> CollectPrimary(Document document, List<Element> leaderElements, List<BuiltInCategory> categories, ClashSettings settings, Dictionary<string, List<ElementId>> idsByDocument, SettingsModels.LayoutRules rules)
            => categories.SelectMany(category => ElementsInView(settings, (long)category)).Where(element => !leaderElements.Contains(element)).ToList();

        /// <summary>The leader elements (obstacles of the second rank).</summary>
        public static List<Element> CollectSecondary(Document document, List<Element> leaderElements, ClashSettings settings, Dictionary<string, List<ElementId>> idsByDocument, SettingsModels.LayoutRules rules) => leaderElements.ToList();

        /// <summary>The view's other model elements with a box in the view.</summary>
        public static List<Element> CollectRemaining(Document document, List<BuiltInCategory> categories, ClashSettings settings, Dictionary<string, List<ElementId>> idsByDocument, SettingsModels.LayoutRules rules, List<Element> primaryElements, List<Element> secondaryElements)
        {
            View view = settings.GetContext().GetView();
            return new FilteredElementCollector(document, view.Id).WhereElementIsNotElementType()
                .Where(element => element.Category != null && !(element is IndependentTag) && !(element is View) && !primaryElements.Contains(element) && !secondaryElements.Contains(element) && element.get_BoundingBox(view) != null)
                .ToList();
        }

        /// <summary>The run's obstacles: the elements with their roles.</summary>
        public static TagBuckets CreateBuckets(List<Element> elements, LayoutRequest request, List<ElementKey> keys, ClashSettings settings, Dictionary<ElementId, ElementRole> roles) => new TagBuckets(elements, roles);

        /// <summary>Each obstacle once.</summary>
        public static void CompactBuckets(TagBuckets buckets, LayoutRequest request) => buckets.SetElements(buckets.GetElements().Distinct().ToList());
    }
}
