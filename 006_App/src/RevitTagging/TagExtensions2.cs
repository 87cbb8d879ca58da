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
using Commands;
using ElementHelpers;
using ElementModel;
using KeyHelpers;
using Layout;
using LicManager.Data.Enums;
using Licensing;
using Parameters;
using ScheduleModel;
using Sessions;
using Fentetor.Dialogs;
using TypeIds;
using Window = System.Windows.Window;

namespace RevitTagging
{
    public static partial class TagExtensions2
    {
        /// <summary>
        /// Brings a window to the foreground. A minimized window is restored first, because
        /// activating it while minimized would leave it out of sight.
        /// </summary>
        public static void BringToFront(
            this Window w)
        {
            if (w.WindowState == WindowState.Minimized) w.WindowState = WindowState.Normal;
            // Turning Topmost on and then off raises the window above the others without leaving
            // it pinned on top.
            w.Topmost = true;
            w.Topmost = false;
            w.Activate();
        }

        /// <summary>
        /// Matches each review entry w[i] to the tag style x[i] by index and must be given
        /// equal-length lists, or nothing happens. It then, inside one transaction group, updates
        /// tag types, sets leader end conditions, resolves clashes and copies the results back into
        /// the entries.
        /// </summary>
        public static void ApplyTagUpdates(
            this List<TagViewEntry> w,
            List<TagElement> x,
            FilterSet y,
            bool z)
        {
            var a = new ReferenceElementLookup();
            // A count mismatch would pair entries with the wrong styles, so the method leaves
            // without changing anything.
            if (w.Count != x.Count) return;
            a.Document = Fentetor.App.ActiveCommand.Document;
            var view = ActiveViewAccessor.GetActiveView(a.Document);
            var drH = y.Criteria;
            var dictionary = new Dictionary<TagElement, FilterElement>();
            var list = new List<TagViewEntry>();
            for (var i = 0; i < w.Count; i++)
            {
                var mwVal = x[i];
                var mJVal = w[i];
                mJVal.TagStyle = mwVal;
                list.Add(mJVal);
                var elementById = TagExtensions3.ResolveElement(ActiveViewAccessor.GetElementKey(mwVal.GetSource()));
                var ragNode = ActiveViewAccessor.FindFilter(drH, elementById);
                // Only elements that match a filter criterion get an entry. Elements with no match
                // are left out of this map.
                if (ragNode != null) dictionary[mwVal] = ragNode;
            }

            Dictionary<ElementId, TagRecord> dictionary2 = null;
            Dictionary<ElementId, TagElement> dictionary3 = null;
            // ToDictionary throws on a duplicate key, so each entry must have a distinct
            // TagElementId. The same holds for the other maps keyed by tag id or clash key below.
            var dictionary4 = list.ToDictionary(e => e.TagElementId, e => e.ElementWidthFeet);
            using (var t = new TransactionGroup(a.Document, StringTable.LazyString257()))
            {
                t.Start();
                // Types are changed first because a new tag type changes the tag's size. The
                // element lookups and leader settings built after this line must see the new
                // types.
                UpdateTagTypes(list, y, dictionary4);
                var source = list.Select(a.GetElementByRef).ToList();
                var list2 = list.Select(e => e.TagStyle).ToList();
                var dictionary5 = list2.ToDictionary(e => e.GetClashes().GetKey(), e => e);
                BuildLeaderMap(dictionary5, a.Document, list, list2);
                dictionary3 = list.ToDictionary(e => e.TagElementId, e => e.TagStyle);
                dictionary2 = list.Select(e => e.LeaderSettings).ToDictionary(e => e.GetTagId(), e => e);
                var flag = false;
                // The view override is switched off only when autoRefresh is false. flag records
                // whether it was changed, so it can be turned back on at the end.
                if (!autoRefresh) flag = ClashHelpers.SetViewOverride(a.Document, view, false);
                var list3 = ClashHelpers.FindClashingTags(list2, source, dictionary2, drH);
                // Tag state is captured before the transaction moves any tags, so RestoreTagState
                // can rebuild records from the same clashing set afterwards.
                TagPlanner.CaptureTagState(dictionary2, list3, drH, dictionary4);
                var dictionary6 = ActiveViewAccessor.GroupTagsBySize(dictionary3, a.Document, dictionary);
                using (var transaction = new Transaction(a.Document, StringTable.LazyString258()))
                {
                    transaction.Start();
                    var layoutRules = ModelRegistry.Instance.Primary.Settings.Rules;
                    // The end condition is Attached only in AllLeadersAttached mode. Every other
                    // mode defaults to Free.
                    var defaultEndCondition = layoutRules.GetLeaderMode() != LeaderMode.AllLeadersAttached
                        ? LeaderEndCondition.Free
                        : LeaderEndCondition.Attached;
                    foreach (var item in source)
                    {
                        if (!(item is IndependentTag tag)) continue;
                        // When z is set, single-leader tags whose record has more than one target
                        // keep their current end condition.
                        if (z && !tag.MultiLeader && dictionary3.TryGetValue(tag.Id, out var mwVal3) &&
                            mwVal3 is ItemRecord rO && rO.GetTargets().Count > 1) continue;
                        var leaderEndCondition =
                            TagExtensions3.GetLeaderEndCondition(tag, defaultEndCondition, drH, dictionary3, dictionary);
                        // The condition is assigned only when it differs and Revit reports it as
                        // allowed, since assigning a condition that is not allowed throws.
                        if (tag.LeaderEndCondition != leaderEndCondition)
                            if (tag.CanLeaderEndConditionBeAssigned(leaderEndCondition))
                                tag.LeaderEndCondition = leaderEndCondition;
                    }

                    list3 = ClashHelpers.ResolveClashes(dictionary6, dictionary2, drH, dictionary5);
                    transaction.Commit();
                }

                // This runs after the inner commit, so the restored positions reflect the
                // committed clash resolution.
                RestoreTagState(dictionary2, list3, drH, dictionary4);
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
                var ragNode2 = dictionary3[item2.TagElementId];
                // The element clash count is the sum of element, link and annotation clashes.
                // Tag-to-tag clashes are counted separately below.
                var num = ragNode2.GetClashes().GetElementClashes().Concat(ragNode2.GetClashes()
                        .GetLinkClashes()).Concat(ragNode2.GetClashes().GetAnnotationClashes())
                    .Count();
                item2.TagStyle = ragNode2;
                item2.ElementClashCount = num;
                item2.TagClashCount = ragNode2.GetClashes().GetTagClashes().Count;
            }
        }

        /// <summary>
        /// Points every target key of a multi-leader tag to the same tag style, so a clash on any
        /// target finds that one tag. Single-leader tags are skipped.
        /// </summary>
        private static void BuildLeaderMap(
            this Dictionary<ElementKey, TagElement> w,
            Document x,
            List<TagViewEntry> y,
            List<TagElement> z)
        {
            var dictionary = y.ToDictionary(e => e.TagStyle, e => e.TagElementId);
            foreach (var item in z)
            {
                if (!(item is ItemRecord rO)) continue;
                if (!dictionary.TryGetValue(item, out var elementId)) continue;
                var element = x.GetElement(elementId);
                if (!(element is IndependentTag tag)) continue;
                if (!tag.MultiLeader) continue;
                foreach (var item2 in rO.GetTargets())
                {
                    var key = ActiveViewAccessor.GetElementKey(item2);
                    w[key] = item;
                }
            }
        }

        private static void RestoreTagState(
            this Dictionary<ElementId, TagRecord> w,
            List<ElementId> x,
            ClashSettings y,
            Dictionary<ElementId, double> z)
        {
            // Fresh records are built for the clashing ids. The head, leader end and elbow are
            // copied into the existing records, so references held elsewhere stay valid.
            var oldNodes = ActiveViewAccessor.CreateTagRecords(x, y, z);
            var document = Fentetor.App.ActiveCommand.Document;
            foreach (var item in w)
                if (oldNodes.TryGetValue(item.Key, out var value))
                {
                    if (document.GetElement(item.Key) is IndependentTag tag)
                        ClashHelpers.UpdateRecord(value, tag, y, document);
                    var rD = item.Value;
                    rD.SetHeadPosition(value.GetHeadPosition());
                    rD.SetLeaderEnd(value.GetLeaderEnd());
                    rD.SetElbow(value.GetElbow());
                }
        }

        /// <summary>
        /// Switches each tag to the family tag type that fits its placement category. Multi-target
        /// tags use the Multiple category. Tags with no matching type, or already on it, are left
        /// unchanged.
        /// </summary>
        private static void UpdateTagTypes(
            List<TagViewEntry> w,
            FilterSet x,
            Dictionary<ElementId, double> y)
        {
            var document = Fentetor.App.ActiveCommand.Document;
            var list = new List<ElementId>();
            using (var transaction = new Transaction(document, StringTable.LazyString259()))
            {
                transaction.Start();
                foreach (var item in w)
                {
                    var v = new ParameterMatcher();
                    if (item.LeaderSettings.GetTargets().Count > 1) v.Category = CategoryKey.Multiple;
                    else v.Category = GetPlacementType(item.TagStyle);
                    var mu = item.TagStyle.GetSource().GetFamily().GetTagTypes()
                        .FirstOrDefault(v.MatchesCategory);
                    if (mu == null) continue;
                    // The type id is read from the first item of the definition's group, so that
                    // group must not be empty.
                    var typeIdHolder = ((ParameterGroup)mu.GetDefinition()).GetItems()[0] as TypeIdHolder;
                    var value = typeIdHolder.GetTypeIdValue();
                    var element = document.GetElement(item.TagElementId);
                    var value2 = CurveProvider.ToLong(element.GetTypeId());
                    if (value2 == value) continue;
                    element.ChangeTypeId(VectorConverter.ToElementId(value));
                    list.Add(element.Id);
                }

                transaction.Commit();
            }

            // Leader records are rebuilt only for tags whose type changed, because only those
            // changed size.
            if (!list.Any()) return;
            var dictionary = ActiveViewAccessor.CreateTagRecords(list, x.Criteria, y);
            foreach (var t in w)
                if (dictionary.TryGetValue(t.TagElementId, out var rD))
                    t.LeaderSettings = rD;
        }

        public static CategoryKey GetPlacementType(
            this TagElement w)
        {
            switch (w)
            {
                case ItemRecord rO:
                    return ItemOperations.Geometry.GetPlacementType(rO.GetHost());
                case PlanarElement rn:
                    return ItemOperations.Geometry.GetPlacementType(rn.GetHost());
                default:
                    return CategoryKey.None;
            }
        }

        /// <summary>
        /// Tags elements of the active view, or only the ids in x when x is given, and opens the
        /// review window. Any review window already open is closed first so only one exists at a
        /// time.
        /// </summary>
        public static void TagViewElements(
            this Document w,
            List<ElementId> x)
        {
            if (Fentetor.App.PageWindow != null)
            {
                Fentetor.App.PageWindow.Close();
                Fentetor.App.PageWindow = null;
            }

            var activeGraphicalView = new UIDocument(w).ActiveGraphicalView;
            // Sheets pass the printable and supported-type check, so they are turned away
            // separately below.
            if (!activeGraphicalView.CanBePrinted ||
                !ViewTypeCatalog.SupportedViewTypes.Contains(activeGraphicalView.ViewType))
            {
                var message = StringTable.LazyString260();
                MessageDialog.Show(message, StringTable.LazyString261(), MessageBoxImage.Asterisk);
                return;
            }

            if (activeGraphicalView is ViewSheet)
            {
                var message2 = StringTable.LazyString262();
                MessageDialog.Show(message2, StringTable.LazyString261(), MessageBoxImage.Asterisk);
                return;
            }

            var list = CollectTaggableElements(w, x);
            if (!list.Any())
            {
                var message3 = StringTable.LazyString263();
                MessageDialog.Show(message3, StringTable.LazyString264(), MessageBoxImage.Asterisk);
                return;
            }

            Fentetor.App.GateChecks.Show(StringTable.LazyString265(), defaultTagOffset);
            // The user can cancel from the progress dialog, so cancellation is checked between
            // each long step. On cancel the method returns without closing the dialog.
            if (Fentetor.App.GateChecks.IsCancelled()) return;
            var obj = BuildTagLookup(list);
            var cty = TagExtensions3.TagDocumentElements(w, obj);
            if (cty == null) return;
            var list2 = cty.Bindings;
            if (x != null)
            {
                var e = new ElementIdFilter
                {
                    IdSet = x.Select(id => id.Value).ToHashSet()
                };
                list2 = list2.Where(e.Matches).ToList();
            }

            var clink = TagExtensions4.ToTagModels(list2, cty);
            ArrangeTagGroup(clink);
            if (Fentetor.App.GateChecks.IsCancelled()) return;
            var dictionary = ComputeTagLengths(w, list, cty);
            if (Fentetor.App.GateChecks.IsCancelled()) return;
            var list3 = TagExtensions4.BuildTagRecords(clink, list2, cty, dictionary);
            if (Fentetor.App.GateChecks.IsCancelled()) return;
            Fentetor.App.GateChecks.Close();
            if (list3.Any())
            {
                Fentetor.App.PageWindow = new PageSelectionWindow(list3, cty, false, false);
                SubscribeEvents();
                Fentetor.App.ActiveCommand.ShowWindow(Fentetor.App.PageWindow, true);
            }
            else
            {
                TaskDialog.Show(StringTable.LazyString266(), StringTable.LazyString267());
            }
        }

        /// <summary>
        /// Maps each tagged element's key to the id of its tag. A multi-leader tag is keyed once
        /// for each element it tags. If keys are duplicated, the later tag wins.
        /// </summary>
        private static Dictionary<ElementKey, ElementId> BuildTagLookup(
            this List<Element> w)
        {
            var dictionary = new Dictionary<ElementKey, ElementId>();
            var elementData = ActiveViewAccessor.CollectElementData(Fentetor.App.ActiveCommand.Document);
            var value = new KeyBuilder();
            value.SetElementData(elementData);
            foreach (var item in w)
                if (item is IndependentTag independentTag && independentTag.MultiLeader)
                {
                    foreach (var item2 in ActiveViewAccessor.GetTaggedKeys(independentTag))
                        dictionary[item2] = item.Id;
                }
                else
                {
                    var element = TagExtensions4.GetTaggedElement(item);
                    var elementKey = element == null ? null : ActiveViewAccessor.GetElementKey(element, value);
                    if (elementKey != null) dictionary[elementKey] = item.Id;
                }

            return dictionary;
        }

        private static List<Element> CollectTaggableElements(Document w,
            List<ElementId> x)
        {
            var list = ModelRegistry.Instance.Primary.Settings.Rules.GetFilters()
                .Where(f => f.IsEnabled())
                .Select(f => new ElementCategoryFilter((BuiltInCategory)f.CategoryId.Value))
                .Cast<ElementFilter>().ToList();

            // With no enabled filters, an empty LogicalOrFilter could not be built, so an empty
            // list is returned instead.
            if (list.Count == 0) return new List<Element>();

            var filter = new LogicalOrFilter(list);
            var list2 = new List<Element>();
            list2 = x != null
                ? new FilteredElementCollector(w, x).WherePasses(filter).ToList()
                : new FilteredElementCollector(w, ActiveViewAccessor.GetActiveView(w).Id).WherePasses(filter).ToList();
            return list2;
        }
    }
}
