/*
 * Builds the tagging state for the active Revit view. It gathers the view's existing tags, lays
 * out the tagged elements in groups, turns leader data into tag records, plans placement, and
 * writes the result into the current tag session. TagDocumentElements runs these stages in a fixed
 * order and checks GateChecks between them. It returns null whenever the run is cancelled or
 * aborted, or when no scale source is found. The helpers keep group lists, element lists and
 * segment lists aligned by index. TagSessionManager.Current() is the shared state: it is emptied
 * before buckets are registered and filled again once planning finishes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Management;
using System.Net.NetworkInformation;
using System.Reflection;
using System.Resources;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Data;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Architecture;
using Autodesk.Revit.DB.ExtensibleStorage;
using Autodesk.Revit.DB.Mechanical;
using Autodesk.Revit.DB.Structure;
using Newtonsoft.Json;
using static Fentetor.App;
using Fentetor.Data;
using App.Codes;
using App.ElementExport;
using App.Modes;
using App.Slots;
using App.Strings;
using CollectionUtilities;
using CoreModel;
using CurveHelpers;
using ElementHelpers;
using ElementModel;
using GeometryModel;
using ItemOperations;
using KeyHelpers;
using LayoutModel;
using Layouts;
using RequestModel;
using ScheduleModel;
using Sessions;
using SettingsModels;
using TagCommands;
using TreeUtilities;
using Visuals;
using FilterElement = LayoutModel.FilterElement;

namespace RevitTagging
{
    using Geometry = ItemOperations.Geometry;
    using VectorConverter = ElementHelpers.VectorConverter;
    using TreeHelper = VisualHelpers.TreeHelper;

    public static partial class TagExtensions3
    {

        /// <summary>
        /// tagIds maps each element key to the id of a tag already placed on it. The returned
        /// FilterSet gathers criteria, collected tags, parameter filters, grouped buckets, bindings
        /// and the planned context; any null return means the run stopped early.
        /// </summary>
        public static FilterSet TagDocumentElements(this Document doc, Dictionary<ElementKey, ElementId> tagIds)
        {
            View view = ActiveViewAccessor.GetActiveView(doc);
            AlignConfig config = ModelRegistry.Instance.Primary.Catalog;
            // Filters are prepared before the style map and settings are built from the same
            // config and view.
            ClashHelpers.PrepareFilters(config.Layout.GetFilters(), doc, view);
            if (GateChecks.IsCancelled())
                return null;

            LayoutRules rules = BuildTagStyleMap(config, 3, view);
            TagSettings settings = new TagSettings();
            ActiveViewAccessor.Initialize(settings, rules, doc, view);
            if (GateChecks.IsCancelled())
                return null;

            // The offset set here is only the scale factor, used while tags are collected and laid
            // out. It is replaced further down by the group offset once scale sources are known.
            settings.GetContext().SetOffset(((ExportTransformContext)settings.GetContext()).GetScaleFactor());
            TagCollections collections = ActiveViewAccessor.CollectTags(rules, settings);
            FilterSet filterSet = new FilterSet() { Criteria = settings, Appearance = collections };
            // The collector runs on the whole document rather than the view, so every
            // ParameterFilterElement in the model is included.
            filterSet.ParameterFilters = new FilteredElementCollector(doc).OfClass(typeof(ParameterFilterElement)).Cast<ParameterFilterElement>().ToList();

            // This key list is reused later to spot elements that have no group and no connection,
            // so it must keep every requested key.
            List<ElementKey> keys = tagIds.Keys.ToList();
            TagPlacement placement = CreateTagLayout(settings, keys, config, rules, null);
            if (GateChecks.IsCancelled())
                return null;

            List<ElementCollection> groups = ActiveViewAccessor.GetAllGroups(placement);
            AssignTagLeaders(groups, placement, settings, tagIds);
            List<ElementKey> groupKeys = ActiveViewAccessor.GetGroupKeys(groups, settings);
            TagExtensions5.MapLeaderEntries(filterSet, settings, groups);

            List<ScaleSource> scaleSources = ActiveViewAccessor.GetScaleSources(groups);
            // GateChecks.Finish is called before the dialog so the run ends before the user is
            // told why nothing was produced.
            if (!scaleSources.Any())
            {
                GateChecks.Finish();
                MessageDialog.Show(StringTable.LazyString382(), StringTable.LazyString383(), MessageBoxImage.Exclamation);
                return null;
            }

            // Takes the smallest scale among the sources and divides it by ten, for example scales
            // 50 and 100 give 50 / 10 = 5.
            double minScale = scaleSources.Select(source => Geometry.GetScale(source)).Min() / 10d;
            settings.GetContext().SetOffset(ActiveViewAccessor.GetGroupOffset(groups, settings, scaleSources));
            TagBuckets buckets = BuildTagLayout(placement, doc, rules, minScale, settings);
            if (GateChecks.IsCancelled())
                return null;

            // The session context must be emptied here, before roles are registered and buckets
            // grouped, so that no state from an earlier run mixes into this one.
            ResetSession(filterSet);
            TagDictionaryHelper.Register(buckets.GetRoles());
            buckets.SetRules(GroupingService.Group<RuleItem>(buckets.GetRules()));
            buckets.SetExclusions(GroupingService.Group<ExclusionItem>(buckets.GetExclusions()));
            buckets.SetConditions(GroupingService.Group<ConditionItem>(buckets.GetConditions()));

            TagOffsets offsets = ActiveViewAccessor.GetOffsets(placement, settings);
            TagBounds bounds = ActiveViewAccessor.GetBounds(placement, keys, settings, groupKeys, buckets, rules);
            List<ElementSource> sources = ActiveViewAccessor.GetSources(placement, settings, minScale, groupKeys, buckets, rules);
            // Connections are added before planning so TagPlanner.Plan sees the completed bounds.
            AddMissingConnections(bounds, keys, settings, groups, offsets);

            ItemContext context = TagPlanner.Plan(doc, settings, offsets, bounds, sources, buckets);
            Dictionary<ElementKey, CenterBase> centers = TagViewOps.MapCenters(context);
            // The tag lists in Appearance are trimmed in place, so the reference collection below
            // only sees tags whose host has a planned center.
            RemoveUnmatchedTags(filterSet, centers);

            List<ReferenceBase> references = CollectTagReferences(doc, filterSet.Appearance, settings, centers);
            // The "as" cast turns any reference that is not a TagRecord, such as spatial or text
            // references, into a null entry, so Bindings keeps the same length as references.
            filterSet.Bindings = references.Select(reference => reference as TagRecord).ToList();
            if (GateChecks.IsCancelled())
                return null;

            StoreSession(context, filterSet, rules, buckets, references);
            // IsAborted is checked separately from IsCancelled because StoreSession can return
            // partway after its own cancellation checks.
            if (GateChecks.IsAborted())
                return null;

            TagViewOps.AssignHosts(context, centers, settings);
            TagViewOps.SortSourceItems(context);
            TagExtensions2.SyncTagDictionaries(context);
            filterSet.Scope = context;
            return filterSet;
        }

        /// <summary>
        /// Gives the session a new empty ItemContext and the transform from the criteria context.
        /// The cast throws if that context is not an ExportTransformContext.
        /// </summary>
        private static void ResetSession(this FilterSet filterSet)
        {
            TagSessionManager.Current().SetContext(new ItemContext());
            TagSessionManager.Current().GetViewState().SetTransform((ExportTransformContext)filterSet.Criteria.GetContext());
        }

        private static void StoreSession(this ItemContext context, FilterSet filterSet, LayoutRules rules, TagBuckets buckets, List<ReferenceBase> references)
        {
            TagSessionManager.Current().SetContext(context);
            TagSessionManager.Current().SetReferences(references);
            TagSessionManager.Current().GetViewState().SetTransform((ExportTransformContext)filterSet.Criteria.GetContext());
            TagSessionManager.Current().SetRequestSource(rules.GetRequest());

            // The grouped lists are copied into the FilterSet before the cancellation check, so a
            // cancelled run keeps them even though no layouts or summary are stored.
            filterSet.Rules = buckets.GetRules();
            filterSet.Exclusions = buckets.GetExclusions();
            filterSet.Conditions = buckets.GetConditions();
            if (GateChecks.IsCancelled())
                return;

            // Each non-empty list is grid-packed by item bounds, and empty lists leave their
            // session layout unset.
            if (filterSet.Rules.Any())
                TagSessionManager.Current().SetRuleLayout(GridPacker.Pack<ClashItem>(filterSet.Rules.Cast<ClashItem>(), item => item.GetBounds(), 16, 16, 60));
            if (filterSet.Exclusions.Any())
                TagSessionManager.Current().SetExclusionLayout(GridPacker.Pack<ClashItem>(filterSet.Exclusions.Cast<ClashItem>(), item => item.GetBounds(), 16, 16, 60));
            if (filterSet.Conditions.Any())
                TagSessionManager.Current().SetConditionLayout(GridPacker.Pack<ClashItem>(filterSet.Conditions.Cast<ClashItem>(), item => item.GetBounds(), 16, 16, 60));
            if (GateChecks.IsCancelled())
                return;

            // The summary is computed from the planned context only after all three layouts have
            // been handled.
            TagSessionManager.Current().SetSummary(GroupingService.Summarize(context));
        }

        /// <summary>
        /// Builds one segment list per group and then records start and end offsets only for
        /// handles flagged as free ends. Those offsets and the tag ids are turned into tag records,
        /// which ClashHelpers.ApplyLeaders applies using the groups and segments in matching order.
        /// </summary>
        public static void AssignTagLeaders(this List<ElementCollection> groups, TagPlacement placement, ClashSettings settings, Dictionary<ElementKey, ElementId> tagIds)
        {
            Document doc = settings.GetDocument();
            List<List<LeaderSegment>> segments = CollectSegments(groups, settings, tagIds);
            List<ElementId> elementIds = new List<ElementId>();
            Dictionary<ElementId, double> startOffsets = new Dictionary<ElementId, double>();
            Dictionary<ElementId, double> endOffsets = new Dictionary<ElementId, double>();

            foreach (LeaderSegment segment in segments.SelectMany(list => list))
            {
                foreach (SegmentHandle handle in segment.GetHandles())
                {
                    ElementId tagId = handle.GetTag().Id;
                    // A tag id is added once per handle, so a tag with several handles appears
                    // more than once in this list.
                    elementIds.Add(tagId);
                    if (handle.IsFreeEnd())
                    {
                        // When the same tag has free-end handles in several segments, the last
                        // segment visited sets its offsets.
                        startOffsets[tagId] = segment.GetStart();
                        endOffsets[tagId] = segment.GetEnd();
                    }
                }
            }

            Dictionary<ElementId, TagRecord> records = ActiveViewAccessor.GetTagRecords(elementIds, settings, endOffsets, startOffsets, null);
            ClashHelpers.ApplyLeaders(groups, segments, doc, settings, records);
        }

        /// <summary>
        /// The result has exactly one entry per group, in group order, which ApplyLeaders depends
        /// on to pair each group with its segments.
        /// </summary>
        private static List<List<LeaderSegment>> CollectSegments(this List<ElementCollection> groups, ClashSettings settings, Dictionary<ElementKey, ElementId> tagIds)
        {
            List<List<LeaderSegment>> result = new List<List<LeaderSegment>>();
            foreach (ElementCollection group in groups)
            {
                FilterElement filter = group.GetFilter();
                List<LeaderSegment> segments = CreateSegments(settings.GetDocument(), group.GetElements(), settings, filter, tagIds);
                result.Add(segments);
            }
            return result;
        }

        /// <summary>
        /// Returns one segment per element, in element order. Elements without an entry in tagIds
        /// get an empty placeholder segment so indexes still line up with the group's elements.
        /// </summary>
        private static List<LeaderSegment> CreateSegments(this Document doc, List<Element> elements, ClashSettings settings, FilterElement filter, Dictionary<ElementKey, ElementId> tagIds)
        {
            List<LeaderSegment> segments = new List<LeaderSegment>();
            TagRequest request = ActiveViewAccessor.GetRequest(filter).GetTagRequest();

            foreach (Element element in elements)
            {
                if (!tagIds.TryGetValue(ActiveViewAccessor.GetKey(element, settings), out ElementId tagId))
                {
                    segments.Add(new LeaderSegment());
                    continue;
                }

                DirectionInfo direction = ActiveViewAccessor.GetDirection(element, settings);
                LeaderSegment segment = new LeaderSegment();
                // The start is measured along the up direction and the end along the view
                // direction of the transform context, both relative to the element's own
                // direction.
                segment.SetStart(ActiveViewAccessor.MeasureOffset(element, settings, DirectionInfo.Up, direction));
                segment.SetEnd(ActiveViewAccessor.MeasureOffset(element, settings, ((ExportTransformContext)settings.GetContext()).GetViewDirection(), direction));

                Element tag = doc.GetElement(tagId);
                string typeName = GetTypeName(doc.GetElement(tag.GetTypeId()));
                // Request items are matched to the tag by comparing their names with the tag's
                // type name. If nothing matches, the segment is kept with no handles.
                TagGroupItem[] items = request.GetItems().Where(item => ((INamedItem)item).GetName() == typeName).ToArray();

                foreach (TagGroupItem item in items)
                {
                    SegmentHandle handle = new SegmentHandle();
                    handle.SetTag(tag);
                    handle.SetSide(item.GetCategoryKey());
                    handle.SetFreeEnd(ActiveViewAccessor.IsFreeEnd(tag, item.GetCategoryKey()));
                    segment.GetHandles().Add(handle);
                }

                SegmentHandle edgeHandle = segment.GetHandles().FirstOrDefault(handle => Geometry.IsEdgeSide(handle.GetSide()));
                // When an edge-side handle exists but no Start handle, a Start handle is added
                // that copies the first edge handle's tag and free-end flag. For example, sides
                // [edge] become [edge, Start], while [edge, Start] stays unchanged.
                if (edgeHandle != null && segment.GetHandles().All(handle => handle.GetSide() != CategoryKey.Start))
                {
                    SegmentHandle startHandle = new SegmentHandle();
                    startHandle.SetTag(edgeHandle.GetTag());
                    startHandle.SetSide(CategoryKey.Start);
                    startHandle.SetFreeEnd(edgeHandle.IsFreeEnd());
                    segment.GetHandles().Add(startHandle);
                }
                segments.Add(segment);
            }
            return segments;
        }

        /// <summary>
        /// Records are built for all three tag kinds without leader offsets. Spatial references are
        /// added first, then text references if text notes are among the selected categories, then
        /// one record per independent tag.
        /// </summary>
        private static List<ReferenceBase> CollectTagReferences(this Document doc, TagCollections collections, ClashSettings settings, Dictionary<ElementKey, CenterBase> centers)
        {
            List<ElementId> tagIds = collections.GetTags().Select(tag => tag.Id)
                .Concat(collections.GetRoomTags().Select(tag => tag.Id))
                .Concat(collections.GetSpaceTags().Select(tag => tag.Id))
                .ToList();
            Dictionary<ElementId, TagRecord> records = ActiveViewAccessor.GetTagRecords(tagIds, settings, null, null, null);

            List<ReferenceBase> references = new List<ReferenceBase>();
            references.AddRange(ActiveViewAccessor.CollectSpatialReferences(doc, collections, records, settings, centers));

            // The text-notes category id is turned back into a BuiltInCategory so it can be
            // compared with the categories in the settings.
            BuiltInCategory textCategory = (BuiltInCategory)CurveProvider.GetIdValue(Category.GetCategory(doc, BuiltInCategory.OST_TextNotes).Id);
            if (settings.GetCategories().Contains(textCategory))
            {
                references.AddRange(ActiveViewAccessor.CollectTextReferences(doc, collections, settings.GetContext()));
            }

            int count = collections.GetTags().Count;
            for (int i = 0; i < count; i++)
            {
                IndependentTag tag = collections.GetTags()[i];
                // ShouldAbort reports progress as index and count. Breaking here keeps the
                // references gathered so far, so the list can be partial.
                if (GateChecks.ShouldAbort(string.Format(StringTable.LazyString355(), tag.Id), i, count))
                    break;

                // Tags with no record are skipped and contribute no reference.
                if (!records.TryGetValue(tag.Id, out TagRecord record))
                    continue;

                List<ElementKey> hostKeys = ActiveViewAccessor.GetHostKeys(tag);
                // Only host keys that have a planned center are attached, so a tag can end up with
                // an empty center list.
                record.SetCenters(hostKeys.Where(key => centers.ContainsKey(key)).Select(key => centers[key]).ToList());

                if (!tag.HasLeader)
                {
                    references.Add(record);
                }
                else
                {
                    // Tags with a leader get their leader path refreshed and duplicate path points
                    // removed before the record is added, and both branches add exactly one
                    // record.
                    ClashHelpers.UpdateLeader(record, tag, settings, doc);
                    record.SetPathList(CurveMeasures.RemoveDuplicates(record.GetPathList()));
                    references.Add(record);
                }
            }
            return references;
        }

        /// <summary>
        /// Finds requested keys that sit in neither an offset group nor a connection. Each such
        /// element that resolves to a Secondary-role element and appears in a group is attached
        /// once, to the first connection group whose filter it matches.
        /// </summary>
        private static void AddMissingConnections(TagBounds bounds, List<ElementKey> keys, TagSettings settings, List<ElementCollection> groups, TagOffsets offsets)
        {
            List<ConnectedElement> connected = bounds.GetConnectionGroups().SelectMany(group => group.GetConnected()).ToList();
            bounds.GetConnectionSets().ForEach(set => set.GetGroups().ForEach(row => connected.AddRange(row)));

            ElementKey[] connectedKeys = connected.Select(item => ActiveViewAccessor.GetElementKey(item)).ToArray();
            List<ElementKey> groupedKeys = offsets.GetElementGroups()
                .SelectMany(group => group.GetGroups().SelectMany(row => row.Select(item => ActiveViewAccessor.GetElementKey(item))))
                .ToList();
            // Except also drops duplicate keys, so each missing key is handled once.
            ElementKey[] missingKeys = keys.Except(groupedKeys).Except(connectedKeys).ToArray();
            if (!missingKeys.Any())
                return;

            foreach (ElementKey missingKey in missingKeys)
            {
                Element element = ResolveLinkedElement(settings.GetDocument(), missingKey);
                if (element == null)
                    continue;

                BuiltInCategory category = (BuiltInCategory)CurveProvider.GetIdValue(element.Category.Id);
                if (ActiveViewAccessor.GetRole(category) != ElementRole.Secondary)
                    continue;

                ScaleSource scaleSource = null;
                foreach (ElementCollection group in groups)
                {
                    Element match = group.GetElements().FirstOrDefault(e => ActiveViewAccessor.GetKey(e, settings) == missingKey);
                    if (match != null)
                    {
                        int index = group.GetElements().IndexOf(match);
                        // Scale sources are read by the element's index, which relies on a group's
                        // scale sources running parallel to its elements.
                        scaleSource = group.GetScaleSources()[index];
                        break;
                    }
                }
                if (scaleSource == null)
                    continue;

                foreach (ConnectionGroup connectionGroup in bounds.GetConnectionGroups())
                {
                    // Groups are skipped when the settings have no filters for the element's
                    // category id.
                    if (!settings.GetCategoryFilters().TryGetValue(CurveProvider.GetIdValue(element.Category.Id), out List<FilterElement> filters))
                        continue;

                    // The filter is chosen by object identity between its dimension request and
                    // the connection group's request, not by value equality.
                    FilterElement filter = filters.FirstOrDefault(f => ReferenceEquals(ActiveViewAccessor.GetRequest(f) as DimensionRequest, connectionGroup.GetRequest()));
                    if (filter == null)
                        continue;

                    MatchResult matchResult = ActiveViewAccessor.EvaluateMatch(element, settings, filter);
                    if (!ActiveViewAccessor.IsMatch(element, filter, matchResult, MatchMode.Default, settings))
                        continue;

                    ConnectedElement connectedElement = ActiveViewAccessor.CreateConnected(element, settings, scaleSource);
                    connectionGroup.GetConnected().Add(connectedElement);
                    // The break stops after the first matching connection group, so an element is
                    // never added twice.
                    break;
                }
            }
        }

        /// <summary>
        /// Walks each tag list backwards so RemoveAt does not shift entries that have not been
        /// checked yet. Only a tag's first host key decides whether it stays, and First throws if a
        /// tag has no host keys.
        /// </summary>
        private static void RemoveUnmatchedTags(this FilterSet filterSet, Dictionary<ElementKey, CenterBase> centers)
        {
            List<ElementId> keptIds = new List<ElementId>();

            List<IndependentTag> independentTags = filterSet.Appearance.GetTags();
            for (int i = independentTags.Count - 1; i >= 0; i--)
            {
                ElementKey key = ActiveViewAccessor.GetHostKeys(independentTags[i]).First();
                if (centers.ContainsKey(key))
                    keptIds.Add(VectorConverter.ToElementId(key.GetElementIdValue()));
                else
                    independentTags.RemoveAt(i);
            }

            List<RoomTag> roomTags = filterSet.Appearance.GetRoomTags();
            for (int i = roomTags.Count - 1; i >= 0; i--)
            {
                ElementKey key = ActiveViewAccessor.GetHostKeys(roomTags[i]).First();
                if (centers.ContainsKey(key))
                    keptIds.Add(VectorConverter.ToElementId(key.GetElementIdValue()));
                else
                    roomTags.RemoveAt(i);
            }

            List<SpaceTag> spaceTags = filterSet.Appearance.GetSpaceTags();
            for (int i = spaceTags.Count - 1; i >= 0; i--)
            {
                ElementKey key = ActiveViewAccessor.GetHostKeys(spaceTags[i]).First();
                if (centers.ContainsKey(key))
                    keptIds.Add(VectorConverter.ToElementId(key.GetElementIdValue()));
                else
                    spaceTags.RemoveAt(i);
            }

            // The stored ids are the host element ids of retained tags, not the tag ids, and they
            // replace whatever ids Appearance held before.
            filterSet.Appearance.SetElementIds(keptIds);
        }

        /// <summary>
        /// Resolves the enum type from the parameter's string form and returns one spaced display
        /// string per enum value. When no type is found, it returns an empty list.
        /// </summary>
        public static List<string> GetEnumOptions(this EnumParameter enumParameter)
        {
            Type enumType = FindType(enumParameter.ToString());
            List<string> options = new List<string>();
            if (enumType == null)
                return options;

            foreach (object value in Enum.GetValues(enumType))
            {
                options.Add(TreeHelper.ToSpace(value.ToString()));
            }
            return options;
        }
    }
}
