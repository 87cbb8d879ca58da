using App.Codes;
using App.ElementExport;
using App.Slots;
using App.Strings;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Events;
using CurveHelpers;
using ElementHelpers;
using ElementModel;
using GeometryModel;
using ItemOperations;
using KeyHelpers;
using ScheduleModel;
using SettingsModels;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Fentetor.Dialogs;
using TextUtilities;

namespace RevitTagging
{
    public static partial class TagExtensions2
    {
        public static void ShowTagReview(Document doc, List<ElementId> viewIdList)
        {
            // Get Elements
            List<ElementId> elementIds = doc.CollectOutdatedTags(viewIdList);
            if (elementIds.Count == 0)
            {
                MessageDialog.Show(StringTable.LazyString305(), StringTable.LazyString44(), MessageBoxImage.Asterisk);
                return;
            }

            // Close the previous window
            if (Fentetor.App.progressWindowSingle != null)
            {
                Fentetor.App.progressWindowSingle.Close();
                Fentetor.App.progressWindowSingle = null;
            }

            // Cache The Found IndependentTags And SpatialElementTags Information 
            List<FamilyViewInfo> MyElementInfoCaches = new List<FamilyViewInfo>();
            foreach (ElementId elementId in elementIds)
            {
                Element element = doc.GetElement(elementId);
                // A type name with no colon puts the whole name into both FamilyName and TypeName;
                // with several colons only the first and last pieces are kept.
                string[] familyName_typeName = TagExtensions3.GetTypeName(element).Split(':');
                FamilyViewInfo myTemp = new FamilyViewInfo()
                {
                    ElementKey = element.Id,
                    CategoryName = element.Category?.Name,
                    ViewName = TagExtensions3.GetOwnerView(element)?.Name,
                    FamilyName = familyName_typeName.First(),
                    TypeName = familyName_typeName.Last()
                };
                MyElementInfoCaches.Add(myTemp);
            }
            Fentetor.App.progressWindowSingle = new ItemListWindow(MyElementInfoCaches);
            SubscribeEvents();
            Fentetor.App.revitContext.ShowWindow(Fentetor.App.progressWindowSingle, true);
        }

        /// <summary>
        /// Get tags placed in specified views whose text is empty.
        /// </summary>
        /// <param name="doc"></param>
        /// <param name="viewIdList"></param>
        /// <returns></returns>
        private static List<ElementId> CollectOutdatedTags(this Document doc, List<ElementId> viewIdList)
        {
            List<ElementId> result = new List<ElementId>();

            List<ElementFilter> categoryFilters = new List<ElementFilter>()
            {
                new ElementClassFilter(typeof(IndependentTag)),
                new ElementCategoryFilter(BuiltInCategory.OST_MultiCategoryTags),
                new ElementCategoryFilter(BuiltInCategory.OST_RoomTags),
                new ElementCategoryFilter(BuiltInCategory.OST_AreaTags),
            };
            ElementFilter categoryFilter = new LogicalOrFilter(categoryFilters);
            // The second argument makes this an inverted filter, so FamilyInstance elements are
            // left out and only the tag classes and categories above remain.
            ElementFilter classFilter = new ElementClassFilter(typeof(FamilyInstance), true);
            Dictionary<ElementId, List<Element>> ownerViewElementsPair = new Dictionary<ElementId, List<Element>>();
            List<Element> elements = new FilteredElementCollector(doc)
                .WhereElementIsNotElementType()
                .WherePasses(categoryFilter)
                .WherePasses(classFilter)
                .ToList();
            foreach (Element element in elements)
            {
                ElementId ownerViewId = element.OwnerViewId;
                // Tags owned by views outside the list are dropped here, before the progress count
                // is taken, so the count covers only views that have tags to check.
                if (!viewIdList.Contains(ownerViewId)) continue; // Only tags in the list
                if (!ownerViewElementsPair.ContainsKey(ownerViewId)) // First time add
                {
                    ownerViewElementsPair[ownerViewId] = new List<Element>();
                }
                ownerViewElementsPair[ownerViewId].Add(element); // Following adding
            }
            List<KeyValuePair<ElementId, List<Element>>> ownerViewElementsPairs = ownerViewElementsPair.ToList();
            int viewsLength = ownerViewElementsPairs.Count;
            Fentetor.App.progressReporter.ChangeMainWindow(StringTable.LazyString306(), viewsLength);
            for (int i = 0; i < ownerViewElementsPairs.Count; i++)
            {
                // Stopping from the progress window ends the scan early, and the tags found so far
                // are still returned.
                if (Fentetor.App.progressReporter.ProgressWindow_ShowAResult(string.Format(StringTable.LazyString307(), i + 1, viewsLength)) == App.Codes.DisplayMode.Stopped)
                {
                    break;
                }
                KeyValuePair<ElementId, List<Element>> ownerViewElementsPair_temp = ownerViewElementsPairs[i];
                View viewByElements = doc.GetElement(ownerViewElementsPair_temp.Key) as View;

                List<ElementId> skippedElementIds = new List<ElementId>();
                // The handler is attached only around the ShowElements calls so that only dialogs
                // raised while opening this view are answered automatically; it is detached before
                // the loop goes on.
                Fentetor.App.revitContext.UiApplication.DialogBoxShowing += OnDialogBoxShowing;
                List<ElementId> firstElementIds = new List<ElementId>() { ownerViewElementsPair_temp.Value.First().Id };
                // ShowElements opens the owner view so the tag text can be read there; only the
                // first tag is shown because one element is enough to bring the view up.
                Fentetor.App.revitContext.UiDocument.ShowElements(firstElementIds);
                // If the handler never saw the second kind of prompt, the view is shown a second
                // time so the sequence of prompts can finish.
                if (!dialogAnswered)
                {
                    Fentetor.App.revitContext.UiDocument.ShowElements(firstElementIds);
                }
                // The flag is shared across iterations, so it has to be reset before the next view
                // or that view's first prompt would get the wrong answer.
                dialogAnswered = false;
                Fentetor.App.revitContext.UiApplication.DialogBoxShowing -= OnDialogBoxShowing;

                // Remember to deal with leftover from the previous loop
                if (i > 0)
                {
                    // Close the view opened in the previous loop
                    ElementId leftovers = ownerViewElementsPairs[i - 1].Key;
                    // The previous view is closed only after the current one is open, which keeps
                    // at least one view open at all times; the last view handled stays open when
                    // the loop ends.
                    CloseUiView(doc, leftovers);
                }

                foreach (Element element_tag_inOneView in ownerViewElementsPair_temp.Value)
                {
                    // Tags that IsLinkedTag reports as linked are neither counted as empty nor
                    // retried below.
                    if (TagExtensions3.IsLinkedTag(element_tag_inOneView)) continue;
                    // Get tagged text
                    string tagText = StringTable.LazyString68();
                    bool skip = false;
                    try
                    {
                        if (element_tag_inOneView is IndependentTag independentTag)
                        {
                            tagText = independentTag.TagText;
                        }
                        else if (element_tag_inOneView is SpatialElementTag spatialTag)
                        {
                            tagText = spatialTag.TagText;
                        }
                        else
                        {
                            skip = true;
                        }
                    }
                    catch (Exception) { skip = true; }

                    if (skip)
                    {
                        skippedElementIds.Add(element_tag_inOneView.Id);
                    }
                    else if (string.IsNullOrEmpty(tagText) || TextNormalizer.RemoveAllPunctuationAndSpace(tagText) == StringTable.LazyString308())
                    {
                        result.Add(element_tag_inOneView.Id);
                    }
                }
                // Tags whose text could not be read are judged from exported geometry, using a
                // rule built from the view's scale; only records that pass IsIncluded are added.
                if (skippedElementIds.Any())
                {
                    ExclusionRule userMaximumGap = new ExclusionRule();
                    userMaximumGap.Init(viewByElements.Scale);
                    Dictionary<ElementId, TagRecord> skippedElementInformation = TagExtensions3.ExportGeometry(skippedElementIds, doc, userMaximumGap);
                    IEnumerable<ElementId> extraElements = skippedElementInformation.Values
                        .Where(DelegateCache.DelegateTargets.IsIncluded)
                        .Select(DelegateCache.DelegateTargets.GetElementId);
                    result.AddRange(extraElements);
                }
            }
            Fentetor.App.progressReporter.FinalizeMainWindow();
            return result;
        }

        private static void OnDialogBoxShowing(object sender, DialogBoxShowingEventArgs args)
        {
            if (args is TaskDialogShowingEventArgs e)
            {
                // The first kind of prompt gets result 0 once the second kind has been seen in
                // this round, and result 1 before that, so the same prompt can be answered
                // differently on the second ShowElements call.
                if (e.Message.StartsWith(StringTable.LazyString309()))
                {
                    if (dialogAnswered)
                    {
                        e.OverrideResult(0);
                    }
                    else
                    {
                        e.OverrideResult(1);
                    }
                }
                else if (e.Message.StartsWith(StringTable.LazyString310()))
                {
                    // Setting the flag here both suppresses the repeat ShowElements call and
                    // changes how the first kind of prompt is answered from now on.
                    dialogAnswered = true;
                    e.OverrideResult(1);
                }
            }
        }

        public static List<TagElement> BuildTagAssignments(this List<TagViewEntry> entries, FilterSet filterSet, DirectionInfo leaderDirection)
        {
            NegatedFilter filter = new NegatedFilter();
            // A null is returned, after a message, when the criteria context element or the
            // document is missing or no longer valid.
            if (filterSet?.Criteria?.GetContext()?.GetElement() == null || !filterSet.Criteria.GetContext().GetElement().IsValidObject)
            {
                TaskDialog.Show(StringTable.LazyString311(), StringTable.LazyString312());
                return null;
            }
            else if (filterSet.Criteria.GetDocument() == null || !filterSet.Criteria.GetDocument().IsValidObject)
            {
                TaskDialog.Show(StringTable.LazyString311(), StringTable.LazyString313());
                return null;
            }
            else
            {
                PreviewTagUpdates(entries, filterSet);
                filter.Exclusion = filterSet.Criteria.GetContext();

                Dictionary<ElementKey, ElementId> tagIdsByKey = new Dictionary<ElementKey, ElementId>();
                Dictionary<ElementKey, TagElement> tagsByKey = new Dictionary<ElementKey, TagElement>();
                foreach (TagViewEntry entry in entries)
                {
                    ElementKey key = ActiveViewAccessor.GetKey(entry.TagStyle.GetSource());
                    // Entries that share a key overwrite earlier ones, so only the last entry with
                    // a given key is used to build the result.
                    tagsByKey[key] = entry.TagStyle;
                    tagIdsByKey[key] = entry.TagElementId;
                }

                // Collect the tags of connected and grouped elements
                List<ElementKey> groupedKeys = new List<ElementKey>();
                List<List<TagElement>> groups = new List<List<TagElement>>();
                foreach (ConnectionSet connectionSet in filterSet.Scope.GetConnectionSets())
                {
                    foreach (List<ConnectedElement> connectedElements in connectionSet.GetGroups())
                    {
                        List<TagElement> group = new List<TagElement>();
                        foreach (ConnectedElement connectedElement in connectedElements)
                        {
                            ElementKey key = ActiveViewAccessor.GetKey(connectedElement);
                            if (tagsByKey.TryGetValue(key, out TagElement tag))
                            {
                                group.Add(tag);
                                groupedKeys.Add(key);
                            }
                        }
                        if (group.Any())
                        {
                            // A single group element that fails the exclusion filter cancels the
                            // whole assignment with null, not just that group.
                            if (group.Any(filter.IsNotExcluded)) return null;
                            groups.Add(group);
                        }
                    }
                }
                foreach (ElementGroup elementGroup in filterSet.Scope.GetElementGroups())
                {
                    foreach (List<GroupedElement> groupedElements in elementGroup.GetGroups())
                    {
                        List<TagElement> group = new List<TagElement>();
                        foreach (GroupedElement groupedElement in groupedElements)
                        {
                            ElementKey key = ActiveViewAccessor.GetKey(groupedElement);
                            if (tagsByKey.TryGetValue(key, out TagElement tag))
                            {
                                group.Add(tag);
                                groupedKeys.Add(key);
                            }
                        }
                        if (group.Any())
                        {
                            if (group.Any(filter.IsNotExcludedAlt)) return null;
                            groups.Add(group);
                        }
                    }
                }

                List<TagElement> ungrouped = new List<TagElement>();
                foreach (TagViewEntry entry in entries)
                {
                    ElementKey key = ActiveViewAccessor.GetKey(entry.TagStyle.GetSource());
                    if (!groupedKeys.Contains(key)) ungrouped.Add(entry.TagStyle);
                }

                // Groups share one leader origin
                List<TagElement> copies = new List<TagElement>();
                foreach (List<TagElement> group in groups)
                {
                    // A group with one matched tag gains nothing from a shared origin, so it is
                    // placed like a single tag.
                    if (group.Count < 2)
                    {
                        ungrouped.AddRange(group);
                    }
                    else
                    {
                        CenterBase source = group.First().GetSource();
                        Candidate origin = null;
                        if (source is GroupedElement)
                        {
                            // Grouped elements share the centroid of their locations; connected
                            // elements share the anchor of the longest member.
                            origin = CurveMeasures.GetCentroid(group.Select(DelegateCache.DelegateTargets.GetLocation));
                        }
                        else if (source is ConnectedElement)
                        {
                            TagElement longest = group.OrderByDescending(DelegateCache.DelegateTargets.GetLength).First();
                            origin = longest.GetGeometry().GetAnchor();
                        }
                        LeaderBuilder builder = new LeaderBuilder();
                        builder.SetOrigin(origin);
                        builder.SetDirection(leaderDirection);
                        foreach (TagElement tag in group)
                        {
                            if (!tagIdsByKey.TryGetValue(ActiveViewAccessor.GetKey(tag.GetSource()), out ElementId tagId)) continue;
                            TagElement copy = CopyTagWithLeaders(tag, builder, tagId, filterSet);
                            // If any placement is invalid, the whole assignment returns null, even
                            // when other copies were already built.
                            if (!Geometry.IsValidPlacement(copy, filter.Exclusion)) return null;
                            copies.Add(copy);
                        }
                    }
                }

                // Single tags get their own leader origin
                foreach (TagElement tag in ungrouped)
                {
                    if (!tagIdsByKey.TryGetValue(ActiveViewAccessor.GetKey(tag.GetSource()), out ElementId tagId)) continue;
                    Candidate origin = tag.GetGeometry().GetAnchor();
                    // Only tags that IsMultiLeaderTag accepts are moved to the centroid of their
                    // hosts; other multi-host tags keep their own anchor.
                    if (tag is ItemRecord record && record.GetHosts().Count > 1)
                    {
                        if (TagExtensions3.IsMultiLeaderTag(tagId, filterSet.Criteria.GetDocument()))
                            origin = CurveMeasures.GetCentroid(record.GetHosts().Select(DelegateCache.DelegateTargets.GetCenter));
                    }
                    else if (tag is PlanarElement planar && planar.GetGeometry().GetDirection() is null)
                    {
                        if (planar.GetSource() is ConnectedElement connected)
                        {
                            ConnectorScope scope = new ConnectorScope();
                            scope.Curve = tag.GetGeometry().GetCenter();
                            // For connected elements with no direction, the origin is the
                            // connector piece that scores highest on the scope's measure against
                            // the tag center.
                            origin = CurveMeasures.SplitCurves(connected.GetConnectorGeometry())
                                .Select(scope.Transform)
                                .OrderByDescending(scope.Measure)
                                .FirstOrDefault();
                        }
                    }
                    // Any case that leaves no origin falls back to the tag's geometric center.
                    if (origin == null) origin = tag.GetGeometry().GetCenter();
                    LeaderBuilder builder = new LeaderBuilder();
                    builder.SetOrigin(origin);
                    builder.SetDirection(leaderDirection);
                    TagElement copy = CopyTagWithLeaders(tag, builder, tagId, filterSet);
                    if (!Geometry.IsValidPlacement(copy, filter.Exclusion)) return null;
                    copies.Add(copy);
                }

                // Keep the order of the input entries
                List<TagElement> results = new List<TagElement>();
                // The output follows the input order; entries with no copy are left out, so the
                // result can be shorter than the input.
                foreach (TagViewEntry entry in entries)
                {
                    foreach (TagElement copy in copies)
                    {
                        if (ActiveViewAccessor.GetKey(copy.GetSource()) == ActiveViewAccessor.GetKey(entry.TagStyle.GetSource()))
                        {
                            results.Add(copy);
                            break;
                        }
                    }
                }
                return results;
            }
        }
    }
}
