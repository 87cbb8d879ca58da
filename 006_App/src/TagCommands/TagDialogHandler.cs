/*
 * Turns the outcome of a closed WPF window into the Revit action it asks for. Execute tests the
 * window's concrete type in turn, reads its choice or result and its view model, and mostly hands
 * off to TagExtensions2 before returning. For any window not handled in the first six branches, a
 * cached settings file is loaded and applied first. The page-selection path builds or reuses
 * cached tag arrangements, filters them with MatchArrangements, reorders them with
 * AlignArrangements or a rotation, and applies the first one inside one transaction group.
 * Exceptions from any branch go to the error reporter instead of propagating.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using App.Codes;
using App.ElementExport;
using App.Model;
using App.Slots;
using App.Strings;
using CategoryEditor;
using Commands;
using CurveHelpers;
using ElementModel;
using GeometryModel;
using KeyHelpers;
using RevitTagging;
using ScheduleModel;
using Sessions;
using SettingsModels;
using Fentetor.Data;
using Fentetor.Dialogs;

namespace TagCommands
{
    public class TagDialogHandler : CommandBase<System.Windows.Window>
    {
        /// <summary>
        /// Does nothing when no document is open. The order of the type checks matters: only
        /// windows that get past the ItemListWindow branch reach the settings step, so
        /// ActionWindow, GroupWindow, SelectionWindow, OptionsWindow, LegendWindow and
        /// ItemListWindow run without a cached configuration. A DataContext that is not the
        /// expected view model gives a null dereference, which lands in the catch below.
        /// </summary>
        [Obfuscation(Exclude = true, ApplyToMembers = false)]
        public override void Execute(UIApplication uiApp, System.Windows.Window ui)
        {
            var uiDocument = uiApp.ActiveUIDocument;
            if (uiDocument == null) return;
            var document = uiDocument.Document;

            try
            {
                if (ui is ActionWindow actionUi)
                {
                    // Works only on the active view. Pending opens the review for that one view
                    // id, and Retired opens an empty SelectionWindow. Any other choice does
                    // nothing.
                    if (actionUi.Choice == ChannelKind.Pending)
                        TagExtensions2.ShowTagReview(document, new List<ElementId> { ActiveViewAccessor.GetActiveView(document).Id });
                    else if (actionUi.Choice == ChannelKind.Retired)
                        Fentetor.App.cFe.ShowWindow(new SelectionWindow(), false);
                    return;
                }

                if (ui is GroupWindow groupUi)
                {
                    var viewList = (groupUi.DataContext as ViewSetViewModel).Views;
                    // The ids may contain duplicates when a checked view is also placed on a
                    // checked sheet. This branch passes them on as they are, unlike the
                    // ColumnWindow branch.
                    var elementIds1 = CollectViewIds(viewList, document);
                    if (groupUi.Choice == ChannelKind.Pending)
                        TagExtensions2.ShowTagReview(document, elementIds1);
                    else if (groupUi.Choice == ChannelKind.Retired)
                        Fentetor.App.cFe.ShowWindow(new SelectionWindow(elementIds1), false);
                    return;
                }

                if (ui is SelectionWindow taggerUi)
                {
                    var selectionViewModel = taggerUi.DataContext as SelectionViewModel;
                    // Leader settings are saved only for a valid document, but the views are
                    // dimensioned in either case, using the ids the window carries.
                    if (document != null && document.IsValidObject)
                        Fentetor.App.Settings.Save<GridOptions>(document, TagExtensions4.ToLeaderSettings(selectionViewModel));
                    TagExtensions2.DimensionViews(document, taggerUi.ViewIds);
                    return;
                }

                if (ui is OptionsWindow optionsUi)
                {
                    var settingsViewModel = optionsUi.DataContext as SettingsViewModel;
                    Fentetor.App.DimensionSettings = TagExtensions4.ToDimensionSettings(settingsViewModel);
                    TagExtensions2.DimensionSelectedGrids(document);
                    return;
                }

                if (ui is LegendWindow legendUi)
                {
                    var legendViewModel = legendUi.DataContext as LegendViewModel;
                    Fentetor.App.AnnotationSettings = TagExtensions4.ToAnnotationSettings(legendViewModel);
                    TagExtensions2.ShowGridBubbles(document);
                    return;
                }

                if (ui is ItemListWindow itemListUi)
                {
                    // The operation is read once here. The first test below reads PendingAction
                    // again, which is the same value.
                    ChannelKind operation = itemListUi.PendingAction;
                    var itemListViewModel = ui.DataContext as ItemListViewModel;
                    if (itemListUi.PendingAction == ChannelKind.Active)
                    {
                        // Deletion uses IsChecked, while the show and select actions below use
                        // IsSelected, so the two marks are separate.
                        var toDelete = itemListViewModel.Items.Where(item => item.IsChecked).Select(item => item.ElementKey).ToList();
                        var result = TagExtensions2.DeleteElementsAndReport(document, toDelete);
                        // Only items whose keys the delete call reports back are removed from the
                        // list, so rows for failed deletions stay. The loop runs backwards so
                        // RemoveAt never shifts an index still to be visited: with three items,
                        // removing index 2 and then index 0 leaves the middle one in place.
                        for (int index = itemListViewModel.Items.Count - 1; index >= 0; --index)
                            if (result.Contains(itemListViewModel.Items[index].ElementKey))
                                itemListViewModel.Items.RemoveAt(index);
                    }
                    else if (operation == ChannelKind.Extended)
                        TagExtensions2.ShowElement(itemListViewModel.SelectedItem);
                    else if (operation == ChannelKind.Legacy)
                    {
                        var list = itemListViewModel.Items.Where(item => item.IsSelected).Cast<ISourceElement>().ToList();
                        TagExtensions2.ShowElements(list);
                    }
                    else if (operation == ChannelKind.Reserved)
                    {
                        var list = itemListViewModel.Items.Where(item => item.IsSelected).Cast<ISourceElement>().ToList();
                        TagExtensions2.SelectElements(list);
                        // HasSelection is cleared once the chosen elements have been selected in
                        // Revit.
                        itemListViewModel.HasSelection = false;
                    }
                    else if (operation == ChannelKind.Custom)
                        TagExtensions2.UnsubscribeEvents();
                    return;
                }

                // PageSelectionWindow keeps the registry's primary settings. Every other remaining
                // window needs a cached configuration, and without one the method returns silently
                // before reaching its branch.
                SettingsFile scenario = ModelRegistry.Instance.Primary;
                if (!(ui is PageSelectionWindow))
                {
                    scenario = TagExtensions3.GetCachedConfig(document);
                    if (scenario == null) return;
                    TagExtensions5.ApplyTagSettings(scenario);
                }

                if (ui is PageSelectionWindow pageSelectionUi)
                {
                    var operation = pageSelectionUi.Result;
                    var pageListViewModel = ui.DataContext as PageListViewModel;
                    var cat = pageListViewModel.TargetTags;
                    if (operation == ChannelKind.Standard || operation == ChannelKind.Compact)
                    {
                        var list = pageListViewModel.ComponentResults.Where(entry => entry.IsSelected).ToList();
                        // If any selected entry's tag element no longer exists in the document, a
                        // warning is shown and nothing else runs, so no transaction group is
                        // opened.
                        if (list.Any(entry => document.GetElement(entry.TagElementId) == null))
                        {
                            System.Windows.MessageBox.Show(pageSelectionUi, StringTable.LazyString89(), StringTable.LazyString90(), System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Exclamation);
                            return;
                        }
                        // The cache key is a sorted id string, so the same set of tags selected in
                        // any order finds the same cached arrangements.
                        var catIndex = TagExtensions3.ToSortedIdString(list.Select(entry => entry.TagElementId));
                        pageListViewModel.CachedArrangements.TryGetValue(catIndex, out var configModules);
                        using (var transactionGroup = new TransactionGroup(document, StringTable.LazyString91()))
                        {
                            transactionGroup.Start();
                            TagExtensions5.ApplyViewTagFilters(cat);
                            // Arrangements are rebuilt when the cache misses or holds an empty
                            // list, with MaxPerRow from the active settings as the row limit. A
                            // non-null result is cached after matching even if it is empty, and an
                            // empty entry is rebuilt on the next run.
                            if (configModules == null || !configModules.Any())
                            {
                                int minusOneOrDiv = scenario.Catalog.MaxPerRow;
                                configModules = TagExtensions2.BuildTagGroups(list, cat, minusOneOrDiv);
                                if (configModules != null)
                                {
                                    configModules = MatchArrangements(configModules, list);
                                    pageListViewModel.CachedArrangements[catIndex] = configModules;
                                }
                            }
                            if (configModules != null && configModules.Any())
                            {
                                // Standard moves past arrangements that match the tags' current
                                // positions. Compact rotates the list by -1 instead. Either way
                                // the first arrangement afterwards is the one applied.
                                if (operation == ChannelKind.Standard)
                                    AlignArrangements(configModules, list);
                                else if (operation == ChannelKind.Compact)
                                    TagExtensions5.RotateItems(configModules, -1);
                                var firstArrangement = configModules.First();
                                // The entries are narrowed to those with at least one host among
                                // the element keys of the first arrangement's tag centers. Clash
                                // counts are then recomputed over all results, not only the
                                // selected ones.
                                var centerKeys = firstArrangement.Select(tag => ActiveViewAccessor.GetElementKey(tag.GetCenter())).ToArray();
                                list = list.Where(entry => entry.Hosts.Intersect(centerKeys).Any()).ToList();
                                TagExtensions2.ApplyTagUpdates(list, firstArrangement, cat, false);
                                TagExtensions2.AssignClashCounts(pageListViewModel.ComponentResults.ToList());
                            }
                            Fentetor.App.GateChecks.Refresh();
                            // Assimilate merges the transactions started inside the group into a
                            // single undo step. It is called only while the group is still in the
                            // Started state.
                            if (transactionGroup.GetStatus() == TransactionStatus.Started) transactionGroup.Assimilate();
                        }
                        return;
                    }

                    if (pageSelectionUi.Result == ChannelKind.Archived)
                    {
                        // Archived and Locked differ only in using the context's forward or
                        // reverse direction. The criteria context must be an
                        // ExportTransformContext, or the cast throws.
                        var vector = ((ExportTransformContext)cat.Criteria.GetContext()).GetForwardDirection();
                        var allSelected = pageListViewModel.ComponentResults.Where(entry => entry.IsSelected).ToList();
                        var tagConfigurationList = TagExtensions2.BuildTagAssignments(allSelected, cat, vector);
                        // A null assignment list means none could be built. The warning is shown
                        // and the existing tags are left unchanged.
                        if (tagConfigurationList == null)
                            MessageDialog.Show(StringTable.LazyString92(), StringTable.LazyString93(), System.Windows.MessageBoxImage.Exclamation);
                        else
                        {
                            TagExtensions2.ApplyTagUpdates(allSelected, tagConfigurationList, cat, true);
                            TagExtensions2.AssignClashCounts(pageListViewModel.ComponentResults.ToList());
                            // The selected entries are re-selected in Revit after their tags are
                            // updated.
                            TaggerHelper(pageListViewModel);
                        }
                        return;
                    }
                    if (pageSelectionUi.Result == ChannelKind.Locked)
                    {
                        var vector = ((ExportTransformContext)cat.Criteria.GetContext()).GetReverseDirection();
                        var allSelected = pageListViewModel.ComponentResults.Where(entry => entry.IsSelected).ToList();
                        var tagConfigurationList = TagExtensions2.BuildTagAssignments(allSelected, cat, vector);
                        if (tagConfigurationList == null)
                            MessageDialog.Show(StringTable.LazyString92(), StringTable.LazyString93(), System.Windows.MessageBoxImage.Exclamation);
                        else
                        {
                            TagExtensions2.ApplyTagUpdates(allSelected, tagConfigurationList, cat, true);
                            TagExtensions2.AssignClashCounts(pageListViewModel.ComponentResults.ToList());
                            TaggerHelper(pageListViewModel);
                        }
                        return;
                    }

                    // The remaining results only show, select or unsubscribe and change no tags.
                    // Any other result value falls through to the return.
                    if (pageSelectionUi.Result == ChannelKind.Extended)
                        TagExtensions2.ShowElement(pageListViewModel.ActiveEntry);
                    else if (pageSelectionUi.Result == ChannelKind.Legacy)
                    {
                        var list = pageListViewModel.ComponentResults.Where(entry => entry.IsSelected).Cast<ISourceElement>().ToList();
                        TagExtensions2.ShowElements(list);
                    }
                    else if (pageSelectionUi.Result == ChannelKind.Reserved)
                        TaggerHelper(pageListViewModel);
                    else if (pageSelectionUi.Result == ChannelKind.Custom)
                        TagExtensions2.UnsubscribeEvents();

                    return;
                }

                if (ui is ColumnWindow tagPreviewUi)
                {
                    var viewSetEditorViewModel = tagPreviewUi.DataContext as ViewSetEditorViewModel;
                    var collection = viewSetEditorViewModel.Views;
                    var ids = CollectViewIds(collection, document);
                    // Duplicate view ids are removed here. First throws when nothing is checked,
                    // and the outer catch reports it.
                    TagExtensions2.TaggedElementIds = ids.Distinct().ToList();
                    TagExtensions2.FirstViewId = TagExtensions2.TaggedElementIds.First();
                    TagExtensions2.TagRemainingViews(document, TagGroupStyle.Undefined);
                    return;
                }

                if (ui is StyleWindow styleUi)
                {
                    var style = (styleUi.DataContext as StyleViewModel).GroupStyle;
                    // The group style chosen in the window is passed straight to sheet-view
                    // tagging.
                    TagExtensions2.TagSheetViews(document, style);
                }
            }
            catch (Exception ex) { TagExtensions2.ReportError(ex, true); }
        }

        /// <summary>
        /// ShouldIgnoreSelection is raised only for the duration of the SelectElements call and
        /// lowered right after it.
        /// </summary>
        private void TaggerHelper(PageListViewModel viewModel)
        {
            viewModel.ShouldIgnoreSelection = true;
            var list = viewModel.ComponentResults.Where(entry => entry.IsSelected).Cast<ISourceElement>().ToList();
            TagExtensions2.SelectElements(list);
            viewModel.ShouldIgnoreSelection = false;
        }

        #region Helper Functions

        /// <summary>
        /// Keeps the arrangements that provide a tag for every given entry
        /// </summary>
        private List<List<TagElement>> MatchArrangements(List<List<TagElement>> arrangements, List<TagViewEntry> entries)
        {
            // Each kept row is rebuilt in entry order with exactly one element per entry.
            // AlignArrangements relies on this when it compares rows and entries index by index.
            var result = new List<List<TagElement>>();

            foreach (List<TagElement> row in arrangements)
            {
                var validRow = new List<TagElement>();
                foreach (TagViewEntry item in entries)
                {
                    // The multi-leader test is made against the document held by the app object,
                    // not the command's document.
                    bool multiCategory = TagExtensions3.IsMultiLeaderTag(item.TagElementId, Fentetor.App.cFe.Document);
                    bool matched = false;
                    foreach (TagElement config in row)
                    {
                        bool match = false;
                        // A multi-leader entry matches an ItemRecord with more than one center
                        // when every host of the entry is among the record's center keys. An entry
                        // with no hosts therefore matches the first such record.
                        if (multiCategory && config is ItemRecord itemRecord && itemRecord.GetCenters().Count > 1)
                        {
                            var centerKeys = itemRecord.GetCenters().Select(center => ActiveViewAccessor.GetElementKey(center)).ToArray();
                            match = item.Hosts.Except(centerKeys).Count() == 0;
                        }
                        else
                        {
                            // For all other pairs, both centers must exist and give equal element
                            // keys. A missing center on either side never matches.
                            CenterBase entryCenter = item.TagStyle?.GetCenter();
                            ElementKey config2 = entryCenter == null ? null : ActiveViewAccessor.GetElementKey(entryCenter);
                            CenterBase configCenter = config.GetCenter();
                            ElementKey config3 = configCenter == null ? null : ActiveViewAccessor.GetElementKey(configCenter);
                            match = config2 != null && config3 != null && config2 == config3;
                        }
                        // The first matching element in the row is taken. An entry with no match
                        // keeps its own current TagStyle in that slot.
                        if (match) { validRow.Add(config); matched = true; break; }
                    }
                    if (!matched) validRow.Add(item.TagStyle);
                }
                if (entries.Count == validRow.Count) result.Add(validRow);
            }
            return result;
        }

        /// <summary>
        /// Rotates the arrangements while the first one still matches the current tag positions
        /// </summary>
        private static void AlignArrangements(List<List<TagElement>> arrangements, List<TagViewEntry> entries)
        {
            // The loop runs at most once per arrangement, so a list whose every row matches is
            // cycled through once and then left as is.
            for (int i = 0; i < arrangements.Count; i++)
            {
                List<TagElement> row = arrangements[0];
                // A first row whose length differs from the entry count stops the alignment,
                // because its elements cannot be paired with entries by index.
                if (row.Count != entries.Count) break;

                bool shouldStop = false;
                for (int j = 0; j < row.Count; j++)
                {
                    Candidate origin1 = row[j].GetLayout().GetPosition();
                    Candidate origin2 = entries[j].TagStyle.GetLayout().GetPosition();
                    // Positions are compared pairwise by index with a tolerance of 1e-6. One pair
                    // farther apart than that marks the first row as different from the current
                    // layout, and the loop ends with that row in front.
                    if (CurveMeasures.Distance(origin1, origin2) > 0.000001) { shouldStop = true; break; }
                }
                if (shouldStop) break;
                // The first row matched the current tag positions, so the list is rotated by one
                // step and the new first row is checked.
                TagExtensions5.RotateItems(arrangements, 1);
            }
        }

        /// <summary>
        /// Collects the ids of the checked views and of the views placed on checked sheets, then the last checked sheet
        /// </summary>
        private static List<ElementId> CollectViewIds(List<ViewSheetItem> items, Document document)
        {
            // Holds only the most recent checked sheet, so its id is appended once at the end,
            // after all view ids.
            ViewSheet viewSheet = null;
            List<ElementId> result = new List<ElementId>();
            foreach (ViewSheetItem item in items)
            {
                if (!item.IsChecked)
                    continue;

                // Unchecked items and ids that no longer resolve to an element are skipped.
                // Elements that are neither sheets nor views add nothing.
                Element element = document.GetElement(item.SheetElementId);
                if (element == null)
                    continue;

                ViewSheet sheet = element as ViewSheet;
                if (sheet != null)
                {
                    // A sheet adds the ids of its placed views rather than its own. A plain view
                    // adds its own id.
                    result.AddRange(ActiveViewAccessor.GetPlacedViews(sheet).Select(view => view.Id));
                    viewSheet = sheet;
                }
                else if (element is View)
                    result.Add(item.SheetElementId);
            }
            if (viewSheet != null)
                result.Add(viewSheet.Id);
            return result;
        }
        #endregion
    }
}
