using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Events;
using App.ElementExport;
using App.Slots;
using App.Strings;
using ElementModel;
using ScheduleModel;
using TagCommands;
using TextUtilities;

namespace RevitTagging
{
    /// <summary>
    /// Finds the tags with empty text in views and deletes those the review window checked: the
    /// search and its answers to the host's dialogs, the delete step, closing a view window and the
    /// dialog flag.
    /// </summary>
    public static partial class TagExtensions2
    {
        private static bool dialogAnswered = false;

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
            Fentetor.App.cFe.ShowWindow(Fentetor.App.progressWindowSingle, true);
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
            Fentetor.App.GateChecks.Start(StringTable.LazyString306(), viewsLength);
            for (int i = 0; i < ownerViewElementsPairs.Count; i++)
            {
                // Stopping from the progress window ends the scan early, and the tags found so far
                // are still returned.
                if (Fentetor.App.GateChecks.ProgressWindow_ShowAResult(string.Format(StringTable.LazyString307(), i + 1, viewsLength)) == App.Codes.DisplayMode.Stopped)
                {
                    break;
                }
                KeyValuePair<ElementId, List<Element>> ownerViewElementsPair_temp = ownerViewElementsPairs[i];
                View viewByElements = doc.GetElement(ownerViewElementsPair_temp.Key) as View;

                List<ElementId> skippedElementIds = new List<ElementId>();
                // The handler is attached only around the ShowElements calls so that only dialogs
                // raised while opening this view are answered automatically; it is detached before
                // the loop goes on.
                Fentetor.App.cFe.UiApplication.DialogBoxShowing += OnDialogBoxShowing;
                List<ElementId> firstElementIds = new List<ElementId>() { ownerViewElementsPair_temp.Value.First().Id };
                // ShowElements opens the owner view so the tag text can be read there; only the
                // first tag is shown because one element is enough to bring the view up.
                Fentetor.App.cFe.UiDocument.ShowElements(firstElementIds);
                // If the handler never saw the second kind of prompt, the view is shown a second
                // time so the sequence of prompts can finish.
                if (!dialogAnswered)
                {
                    Fentetor.App.cFe.UiDocument.ShowElements(firstElementIds);
                }
                // The flag is shared across iterations, so it has to be reset before the next view
                // or that view's first prompt would get the wrong answer.
                dialogAnswered = false;
                Fentetor.App.cFe.UiApplication.DialogBoxShowing -= OnDialogBoxShowing;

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
            Fentetor.App.GateChecks.Finish();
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

        public static void CloseUiView(this Document document,
            ElementId viewId)
        {
            var uiDocument = new UIDocument(document);
            var openUIViews = uiDocument.GetOpenUIViews();
            // A view is never closed when it is the only open UI view.
            if (openUIViews.Count == 1) return;
            foreach (var item in openUIViews)
            {
                if (item.ViewId != viewId) continue;
                item.Close();
                break;
            }
        }

        public static List<ElementId> DeleteElementsAndReport(Document document, List<ElementId> elementIds)
        {
            // With an empty list, nothing is opened or deleted. The user gets a message and an
            // empty list comes back.
            if (!elementIds.Any())
            {
                MessageDialog.Show(StringTable.LazyString315(), StringTable.LazyString316(), MessageBoxImage.Asterisk);
                return new List<ElementId>();
            }

            using (Transaction transaction = new Transaction(document, StringTable.LazyString317()))
            {
                transaction.Start();
                document.Delete(elementIds);
                transaction.Commit();
            }

            // An id counts as deleted when GetElement returns null after the commit. Ids that
            // still resolve are left out of the count and of the returned list.
            var missing = elementIds.Where(id => document.GetElement(id) == null).ToList();
            MessageDialog.Show(string.Format(StringTable.LazyString318(), missing.Count), StringTable.LazyString316(), MessageBoxImage.Asterisk);

            return missing;
        }
    }
}
