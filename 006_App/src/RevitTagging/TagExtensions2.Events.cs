using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Events;
using Autodesk.Revit.UI.Events;
using App.Codes;
using App.ElementExport;
using CategoryEditor;

namespace RevitTagging
{
    /// <summary>
    /// The host events the review windows follow: selection and document changes keep the open
    /// review lists in step with the model.
    /// </summary>
    public static partial class TagExtensions2
    {
        /// <summary>
        /// Start reacting to Revit SelectionChanged and DocumentChanged events.
        /// </summary>
        public static void SubscribeEvents()
        {
            Autodesk.Revit.ApplicationServices.Application application = Fentetor.App.cFe?.Application;
            if (application != null)
                Fentetor.App.cFe.Application.DocumentChanged += OnDocumentChanged;
            Fentetor.App.cFe.UiApplication.SelectionChanged += OnSelectionChanged;
        }

        /// <summary>
        /// Stop reacting to Revit SelectionChanged and DocumentChanged events.
        /// </summary>
        public static void UnsubscribeEvents()
        {
            Autodesk.Revit.ApplicationServices.Application application = Fentetor.App.cFe?.Application;
            if (application != null)
                application.DocumentChanged -= OnDocumentChanged;
            Fentetor.App.cFe.UiApplication.SelectionChanged -= OnSelectionChanged;
        }

        /// <summary>
        /// Takes in how the element selection changes in Revit, and makes sure the list views
        /// respond to this change.
        /// </summary>
        private static void OnSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (Fentetor.App.PageWindow != null)
            {
                PageListViewModel pageListViewModel = Fentetor.App.PageWindow.DataContext as PageListViewModel;
                // Returning here also skips the item window update below, so a page view model
                // that is driving the selection itself suppresses both refreshes.
                if (pageListViewModel.ShouldIgnoreSelection) // If the view model handles it
                    return;
                List<ElementId> objects = e.GetSelectedElements().ToList();
                pageListViewModel.RefreshSelectionList(objects);
            }
            if (Fentetor.App.progressWindowSingle != null)
            {
                ItemListViewModel itemListViewModel = Fentetor.App.progressWindowSingle.DataContext as ItemListViewModel;
                // Returning here ends the handler; nothing runs after the item window update.
                if (itemListViewModel.HasSelection) // If the view model handles it
                    return;
                List<ElementId> objects = e.GetSelectedElements().ToList<ElementId>();
                itemListViewModel.RefreshSelectionList(objects);
            }
        }

        /// <summary>
        /// Takes in how the document changes, and makes sure the list views
        /// respond to this change.
        /// </summary>
        private static void OnDocumentChanged(object sender, DocumentChangedEventArgs args)
        {
            ICollection<ElementId> deleteObjects = args.GetDeletedElementIds();
            ICollection<ElementId> modifiedObjects = args.GetModifiedElementIds();

            // No changed objects
            if (!deleteObjects.Any() && !modifiedObjects.Any())
                return;

            if (Fentetor.App.PageWindow != null)
            {
                PageListViewModel viewModel = Fentetor.App.PageWindow.DataContext as PageListViewModel;
                FilterSet targetTags;
                // Remove deleted items
                if (deleteObjects.Any())
                {
                    // Iterates a reversed copy so items can be removed from ComponentResults while
                    // looping without breaking the enumeration.
                    foreach (TagViewEntry info in viewModel.ComponentResults.Reverse())
                    {
                        if (deleteObjects.Contains(info.TagElementId))
                            viewModel.ComponentResults.Remove(info);
                    }
                }
                // Link checks run on every change, not only deletions, because moving or reloading
                // a link changes the transforms the target tags rely on.
                targetTags = viewModel.TargetTags;
                // Check the link instances of the target tags.
                if (targetTags?.Criteria?.GetLinkInstanceMap() != null)
                {
                    Document doc = args.GetDocument();
                    // A link is refreshed when any mapped link instance is no longer valid, when
                    // any modified element is a link instance, or when a deleted id belongs to a
                    // mapped link whose document is unloaded; the checks run in that order and
                    // stop at the first hit.
                    bool containSelectedLink = targetTags.Criteria.GetLinkInstanceMap().Values.Any(i => !i.IsValidObject);

                    if (!containSelectedLink && modifiedObjects.Any())
                        containSelectedLink = modifiedObjects.Any(i => doc.GetElement(i) is RevitLinkInstance);

                    if (!containSelectedLink && deleteObjects.Any())
                        containSelectedLink = targetTags.Criteria.GetLinkInstanceMap().Values.Where(i => i.GetLinkDocument() == null).Any(x => deleteObjects.Contains(x.Id));

                    if (containSelectedLink)
                    {
                        TagExtensions5.RefreshLinkTransforms(targetTags, doc);
                    }
                }
            }
            if (Fentetor.App.progressWindowSingle != null)
            {
                ItemListViewModel itemListViewModel = Fentetor.App.progressWindowSingle.DataContext as ItemListViewModel;
                // Remove deleted items
                foreach (FamilyViewInfo item in itemListViewModel.Items.Reverse())
                {
                    if (deleteObjects.Contains(item.ElementKey))
                        itemListViewModel.Items.Remove(item);
                }
            }
        }
    }
}
