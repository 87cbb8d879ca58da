// TagExtensions2.BuildTagGroups with ApplyElementIds and the static spacing: the review's tag
// groups that TagDialogHandler builds.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Events;
using Autodesk.Revit.UI.Events;

using App.Codes;
using App.ElementExport;
using App.Strings;
using CategoryEditor;
using CurveHelpers;
using ElementHelpers;
using ElementModel;
using GeometryModel;
using KeyHelpers;
using ScheduleModel;
using Sessions;
using SettingsModels;

namespace RevitTagging
{
    public static partial class TagExtensions2
    {
        /// <summary>
        /// Build the aligned tag groups for the given tags in the active view.
        /// </summary>
        public static List<List<TagElement>> BuildTagGroups(List<TagViewEntry> entries, FilterSet filterSet, int progressValue)
        {
            Document doc = Fentetor.App.cFe.Document;
            View view = ActiveViewAccessor.GetActiveView(doc);
            ClearPendingLists();
            // The pending lists are cleared before this check, so they are empty even when no
            // usable view exists.
            if (view == null || !view.IsValidObject)
            {
                MessageBox.Show(StringTable.LazyString334(),
                    StringTable.LazyString335(), MessageBoxButton.OK, MessageBoxImage.Warning);
                return null;
            }

            AlignConfig config = ModelRegistry.Instance.Primary.Catalog;
            LayoutRules rules = TagExtensions3.BuildTagStyleMap(config, 3, view);
            ClashHelpers.ApplyFilters(rules.GetFilters(), Fentetor.App.cFe.Document, view);

            // Building stops with an informational message when none of the layout filters is
            // active after they are applied to the view.
            if (!rules.GetFilters().Where(f => f.IsActive()).Any())
            {
                string message = StringTable.LazyString336();
                MessageBox.Show(message,
                    StringTable.LazyString337(), MessageBoxButton.OK, MessageBoxImage.Information);
                return null;
            }

            // Entries whose tag element no longer exists produce null elements in this list.
            List<Element> targetTagsList = entries
                .Select(entry => doc.GetElement(entry.TagElementId))
                .ToList();
            // A set is used because several tags can share a host center; duplicates would add the
            // same element to the context more than once.
            HashSet<ElementKey> relevantKeys = new HashSet<ElementKey>();
            foreach (TagViewEntry item in entries)
            {
                relevantKeys.Add(ActiveViewAccessor.GetElementKey(item.TagStyle.GetCenter()));
                ItemRecord record = item.TagStyle as ItemRecord;
                if (record != null)
                {
                    // Multi-category tags also bring in the elements they reference.
                    if (record.GetKind() == TagKind.MultiCategory || TagExtensions3.IsMultiLeaderTag(item.TagElementId, doc))
                        record.GetCenters().ForEach(x => relevantKeys.Add(ActiveViewAccessor.GetElementKey(x)));
                }
            }
            List<Element> relevantElements = relevantKeys
                .Select(x => x.GetElement())
                .ToList();

            bool resetViewTemplate = false;
            // Begin is called before the try, so if it throws, End in the finally block is not
            // reached.
            Fentetor.App.GateChecks.Start(StringTable.LazyString338(), spacing);
            var criteria = filterSet.Criteria;
            ActiveViewAccessor.CollectCategories(rules, criteria);
            try
            {
                criteria.SetTagCollections(TagExtensions5.BuildTagSelection(filterSet.Appearance, targetTagsList, filterSet));
                List<ElementKey> contextKeys = relevantElements != null ? relevantElements.Select(e => criteria.GetKey(e)).ToList() : null;
                List<ElementKey> hostKeys = relevantElements.Select(e => criteria.GetKey(e)).ToList();
                TagPlacement placement = TagExtensions3.CreateTagLayout(criteria, contextKeys, config, rules, targetTagsList);
                // A null layout returns without touching view template protection, because
                // protection is switched off only after this point.
                if (placement == null)
                    return null;

                // Template protection is switched off only for the duration of BuildViewTags; the
                // returned flag records whether it was on, so it is switched back on only when
                // this call changed it.
                resetViewTemplate = ClashHelpers.SwitchCrop(doc, view, false);
                // The view state is captured after protection is switched off and restored once
                // building finishes, so changes BuildViewTags makes to the view are undone.
                TagRestore restoreState = ClashHelpers.SaveViewState(view);
                List<ElementCollection> tagMovements;
                ElementGroup output = BuildViewTags(view, rules, criteria, contextKeys, placement, progressValue, out tagMovements, filterSet, false);
                // Protection is restored right after building so the leader styling and id mapping
                // below run with the template protected again; the flag is cleared so the finally
                // block does not restore it a second time.
                if (resetViewTemplate)
                {
                    ClashHelpers.SwitchCrop(doc, view, true);
                    resetViewTemplate = false;
                }
                ClashHelpers.RestoreViewState(view, restoreState);
                TagExtensions5.ApplyLeaderGroupStyle(output, config.GroupStyle, tagMovements, criteria, hostKeys);
                ApplyElementIds(output, entries);
                return output.Rows;
            }
            catch (Autodesk.Revit.Exceptions.InvalidObjectException)
            {
                MessageBox.Show(StringTable.LazyString339(),
                    StringTable.LazyString340(), MessageBoxButton.OK, MessageBoxImage.Warning);
                return null;
            }
            catch (Exception exception)
            {
                ReportError(exception, true);
                return null;
            }
            finally
            {
                // Restore the protected view template
                if (resetViewTemplate)
                {
                    ClashHelpers.SwitchCrop(doc, view, true);
                    resetViewTemplate = false;
                }
                // End is always paired with the Begin above, whatever path the method takes.
                Fentetor.App.GateChecks.Finish();
            }
        }

        /// <summary>
        /// Copies each entry's tag element id onto the built tags whose key matches one of that
        /// entry's hosts; built tags with no matching host are left unchanged.
        /// </summary>
        private static void ApplyElementIds(this ElementGroup newTagData, List<TagViewEntry> entries)
        {
            // When several entries list the same host key, the last entry wins.
            Dictionary<ElementKey, ElementId> tagMovementDict = new Dictionary<ElementKey, ElementId>();
            foreach (TagViewEntry item in entries)
            {
                foreach (ElementKey newRef in item.Hosts)
                {
                    tagMovementDict[newRef] = item.TagElementId;
                }
            }

            foreach (List<TagElement> processResult in newTagData.Rows)
            {
                foreach (TagElement result in processResult)
                {
                    ElementKey movedResult = ActiveViewAccessor.GetKey(result);
                    if (tagMovementDict.TryGetValue(movedResult, out ElementId tagElemId))
                    {
                        TagExtensions5.SetAttachedElementId(result, tagElemId);
                    }
                }
            }
        }
        private static int spacing = 8;
    }
}
