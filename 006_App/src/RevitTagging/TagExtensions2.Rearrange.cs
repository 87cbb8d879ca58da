using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using App.Codes;
using App.ElementExport;
using App.Slots;
using App.Strings;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using ElementHelpers;
using ElementModel;
using KeyHelpers;
using ScheduleModel;
using Sessions;
using FilterElement = LayoutModel.FilterElement;
using VectorConverter = ElementHelpers.VectorConverter;

namespace RevitTagging
{
    /// <summary>
    /// The review's rearranging of the selected tags.
    /// </summary>
    public static partial class TagExtensions2
    {
        private static bool autoRefresh = true;

        /// <summary>
        /// Matches each review entry, entries[i], to the tag style tagStyles[i] by index and must be given
        /// equal-length lists, or nothing happens. It then, inside one transaction group, updates
        /// tag types, sets leader end conditions, resolves clashes and copies the results back into
        /// the entries.
        /// </summary>
        public static void ApplyTagUpdates(
            this List<TagViewEntry> entries,
            List<TagElement> tagStyles,
            FilterSet filterSet,
            bool keepMultiTargetEnds)
        {
            var a = new ReferenceElementLookup();
            // A count mismatch would pair entries with the wrong styles, so the method leaves
            // without changing anything.
            if (entries.Count != tagStyles.Count) return;
            a.Document = Fentetor.App.cFe.Document;
            var view = ActiveViewAccessor.GetActiveView(a.Document);
            var criteria = filterSet.Criteria;
            var dictionary = new Dictionary<TagElement, FilterElement>();
            var list = new List<TagViewEntry>();
            for (var i = 0; i < entries.Count; i++)
            {
                var tagStyle = tagStyles[i];
                var entry = entries[i];
                entry.TagStyle = tagStyle;
                list.Add(entry);
                var elementById = TagExtensions3.ResolveElement(ActiveViewAccessor.GetElementKey(tagStyle.GetSource()));
                var filterElement = ActiveViewAccessor.FindFilter(criteria, elementById);
                // Only elements that match a filter criterion get an entry. Elements with no match
                // are left out of this map.
                if (filterElement != null) dictionary[tagStyle] = filterElement;
            }

            Dictionary<ElementId, TagRecord> dictionary2 = null;
            Dictionary<ElementId, TagElement> dictionary3 = null;
            // ToDictionary throws on a duplicate key, so each entry must have a distinct
            // TagElementId. The same holds for the other maps keyed by tag id or clash key below.
            var dictionary4 = list.ToDictionary(e => e.TagElementId, e => e.Offset);
            using (var t = new TransactionGroup(a.Document, StringTable.LazyString257()))
            {
                t.Start();
                // Types are changed first because a new tag type changes the tag's size. The
                // element lookups and leader settings built after this line must see the new
                // types.
                UpdateTagTypes(list, filterSet, dictionary4);
                var source = list.Select(a.GetElementByRef).ToList();
                var list2 = list.Select(e => e.TagStyle).ToList();
                var dictionary5 = list2.ToDictionary(e => e.GetClashes().GetKey(), e => e);
                BuildLeaderMap(dictionary5, a.Document, list, list2);
                dictionary3 = list.ToDictionary(e => e.TagElementId, e => e.TagStyle);
                dictionary2 = list.Select(e => e.LeaderSettings).ToDictionary(e => e.GetElementId(), e => e);
                var flag = false;
                // The view override is switched off only when autoRefresh is false. flag records
                // whether it was changed, so it can be turned back on at the end.
                if (!autoRefresh) flag = ClashHelpers.SetViewOverride(a.Document, view, false);
                var list3 = ClashHelpers.FindClashes(list2, source, dictionary2, criteria);
                // Tag state is captured before the transaction moves any tags, so RestoreTagState
                // can rebuild records from the same clashing set afterwards.
                TagPlanner.ResolveClashes(dictionary2, list3, criteria, dictionary4);
                var dictionary6 = ActiveViewAccessor.GroupByRow(dictionary3, a.Document, dictionary);
                using (var transaction = new Transaction(a.Document, StringTable.LazyString258()))
                {
                    transaction.Start();
                    var layoutRules = ModelRegistry.Instance.Primary.Catalog.Layout;
                    // The end condition is Attached only in AllLeadersAttached mode. Every other
                    // mode defaults to Free.
                    var defaultEndCondition = layoutRules.GetLeaderMode() != LeaderMode.AllLeadersAttached
                        ? LeaderEndCondition.Free
                        : LeaderEndCondition.Attached;
                    foreach (var item in source)
                    {
                        if (!(item is IndependentTag tag)) continue;
                        // When keepMultiTargetEnds is set, single-leader tags whose record has more than one target
                        // keep their current end condition.
                        if (keepMultiTargetEnds && !tag.MultiLeader && dictionary3.TryGetValue(tag.Id, out var tagStyle) &&
                            tagStyle is ItemRecord itemRecord && itemRecord.GetCenters().Count > 1) continue;
                        var leaderEndCondition =
                            TagExtensions3.GetLeaderEndCondition(tag, defaultEndCondition, criteria, dictionary3, dictionary);
                        // The condition is assigned only when it differs and Revit reports it as
                        // allowed, since assigning a condition that is not allowed throws.
                        if (tag.LeaderEndCondition != leaderEndCondition)
                            if (tag.CanLeaderEndConditionBeAssigned(leaderEndCondition))
                                tag.LeaderEndCondition = leaderEndCondition;
                    }

                    list3 = ClashHelpers.ResolveClashes(dictionary6, dictionary2, criteria, dictionary5);
                    transaction.Commit();
                }

                // This runs after the inner commit, so the restored positions reflect the
                // committed clash resolution.
                RestoreTagState(dictionary2, list3, criteria, dictionary4);
                if (flag) ClashHelpers.SetViewOverride(a.Document, view, true);
                // Assimilate merges the inner transactions into a single undo step. The group is
                // assimilated only if it is still open.
                if (t.GetStatus() == TransactionStatus.Started) t.Assimilate();
            }

            foreach (var item2 in list)
            {
                // These indexers throw if an entry's id was dropped from the maps. The maps are
                // built from this same list, so every id is present.
                item2.LeaderSettings = dictionary2[item2.TagElementId];
                var tagStyle = dictionary3[item2.TagElementId];
                // The element clash count is the sum of element, link and annotation clashes.
                // Tag-to-tag clashes are counted separately below.
                var num = tagStyle.GetClashes().GetElementClashes().Concat(tagStyle.GetClashes()
                        .GetLinkClashes()).Concat(tagStyle.GetClashes().GetAnnotationClashes())
                    .Count();
                item2.TagStyle = tagStyle;
                item2.ElementClashCount = num;
                item2.TagClashCount = tagStyle.GetClashes().GetTagClashes().Count;
            }
        }

        /// <summary>
        /// Points every target key of a multi-leader tag to the same tag style, so a clash on any
        /// target finds that one tag. Single-leader tags are skipped.
        /// </summary>
        private static void BuildLeaderMap(
            this Dictionary<ElementKey, TagElement> leaderMap,
            Document document,
            List<TagViewEntry> entries,
            List<TagElement> tagStyles)
        {
            var dictionary = entries.ToDictionary(e => e.TagStyle, e => e.TagElementId);
            foreach (var item in tagStyles)
            {
                if (!(item is ItemRecord itemRecord)) continue;
                if (!dictionary.TryGetValue(item, out var elementId)) continue;
                var element = document.GetElement(elementId);
                if (!(element is IndependentTag tag)) continue;
                if (!tag.MultiLeader) continue;
                foreach (var item2 in itemRecord.GetCenters())
                {
                    var key = ActiveViewAccessor.GetElementKey(item2);
                    leaderMap[key] = item;
                }
            }
        }

        private static void RestoreTagState(
            this Dictionary<ElementId, TagRecord> records,
            List<ElementId> clashingIds,
            ClashSettings criteria,
            Dictionary<ElementId, double> offsets)
        {
            // Fresh records are built for the clashing ids. The head, leader end and elbow are
            // copied into the existing records, so references held elsewhere stay valid.
            var oldNodes = ActiveViewAccessor.CreateTagRecords(clashingIds, criteria, offsets);
            var document = Fentetor.App.cFe.Document;
            foreach (var item in records)
                if (oldNodes.TryGetValue(item.Key, out var value))
                {
                    if (document.GetElement(item.Key) is IndependentTag tag)
                        ClashHelpers.UpdateRecord(value, tag, criteria, document);
                    var tagRecord = item.Value;
                    tagRecord.SetHeadPosition(value.GetHeadPosition());
                    tagRecord.SetLeaderEnd(value.GetLeaderEnd());
                    tagRecord.SetElbow(value.GetElbow());
                }
        }

        /// <summary>
        /// Switches each tag to the family tag type that fits its placement category. Multi-target
        /// tags use the Multiple category. Tags with no matching type, or already on it, are left
        /// unchanged.
        /// </summary>
        private static void UpdateTagTypes(
            List<TagViewEntry> entries,
            FilterSet filterSet,
            Dictionary<ElementId, double> offsets)
        {
            var document = Fentetor.App.cFe.Document;
            var list = new List<ElementId>();
            using (var transaction = new Transaction(document, StringTable.LazyString259()))
            {
                transaction.Start();
                foreach (var item in entries)
                {
                    var v = new ParameterMatcher();
                    if (item.LeaderSettings.GetCenters().Count > 1) v.Category = CategoryKey.Multiple;
                    else v.Category = GetPlacementType(item.TagStyle);
                    var tagType = item.TagStyle.GetSource().GetFamily().GetTagTypes()
                        .FirstOrDefault(v.MatchesCategory);
                    if (tagType == null) continue;
                    // The type id is read from the first item of the definition's group, so that
                    // group must not be empty.
                    var typeIdHolder = ((ParameterGroup)tagType.GetDefinition()).GetItems()[0] as TypeIdHolder;
                    var value = typeIdHolder.GetTypeIdValue();
                    var element = document.GetElement(item.TagElementId);
                    var value2 = CurveProvider.GetIdValue(element.GetTypeId());
                    if (value2 == value) continue;
                    element.ChangeTypeId(VectorConverter.ToElementId(value));
                    list.Add(element.Id);
                }

                transaction.Commit();
            }

            // Leader records are rebuilt only for tags whose type changed, because only those
            // changed size.
            if (!list.Any()) return;
            var dictionary = ActiveViewAccessor.CreateTagRecords(list, filterSet.Criteria, offsets);
            foreach (var t in entries)
                if (dictionary.TryGetValue(t.TagElementId, out var tagRecord))
                    t.LeaderSettings = tagRecord;
        }

        public static CategoryKey GetPlacementType(
            this TagElement tagStyle)
        {
            switch (tagStyle)
            {
                case ItemRecord itemRecord:
                    return ItemOperations.Geometry.GetPlacementType(itemRecord.GetHost());
                case PlanarElement planarElement:
                    return ItemOperations.Geometry.GetPlacementType(planarElement.GetHost());
                default:
                    return CategoryKey.None;
            }
        }

        private sealed class ReferenceElementLookup
        {
            public Document Document;

            internal Element GetElementByRef(TagViewEntry entry)
            {
                return Document.GetElement(entry.TagElementId);
            }
        }

        private sealed class ParameterMatcher
        {
            public CategoryKey Category;

            internal bool MatchesCategory(ItemWrapper item)
            {
                // Equality against the stored category key decides membership; wrappers from another
                // category are rejected.
                return item.GetSource().GetCategoryKey() == Category;
            }
        }
    }
}
