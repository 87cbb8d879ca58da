using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;
using App.ElementExport;
using App.Slots;
using App.Strings;
using Sessions;
using SettingsModels;
using TagCommands;
using Fentetor.Data;
using Fentetor.Data.Enums;
using Fentetor.Dialogs;
using KeyHelpers;

namespace RevitTagging
{
    /// <summary>
    /// Tags the active view, a selection, the current view, or a sheet's views and the queued views.
    /// </summary>
    public static partial class TagExtensions2
    {
        public static void TagActiveView(Document document)
        {
            var view = ActiveViewAccessor.GetActiveView(document);
            var filter = TagExtensions3.CreateViewFilter();

            if (!filter.PassesFilter(view))
            {
                MessageDialog.Show(StringTable.LazyString328(), StringTable.LazyString325(), MessageBoxImage.Asterisk);
            }
            else if (view is ViewSheet)
            {
                MessageDialog.Show(StringTable.LazyString329(), StringTable.LazyString261(), MessageBoxImage.Asterisk);
            }
            else
            {
                // Group code 2 is passed here, unlike the 0 and 1 codes used by the other
                // current-view commands.
                PlaceTags(document, null, new List<View> {view}, 2);
            }
        }


        public static void TagSheetViews(Document document, TagGroupStyle style)
        {
            var view = new UIDocument(document).ActiveGraphicalView;

            if (!(view is ViewSheet sheet))
            {
                MessageDialog.Show(StringTable.LazyString330(), StringTable.LazyString261(), MessageBoxImage.Asterisk);
                return;
            }

            // The sheet and its placed view ids are kept in shared state so TagRemainingViews can
            // continue from them later.
            ActiveSheet = sheet;
            var placedViews = ActiveViewAccessor.GetPlacedViews(sheet);

            // A sheet with no placed views leaves the stored ids from any earlier run unchanged.
            if (placedViews.Count == 0)
                return;

            TaggedElementIds = placedViews.Select(v => v.Id).ToList();
            FirstViewId = TaggedElementIds.First();

            TagRemainingViews(document, style);
        }

        public static void TagRemainingViews(Document document, TagGroupStyle style = TagGroupStyle.Undefined)
        {
            var views = TaggedElementIds.Select(id => {
                    return document.GetElement(id) as View;
                })
               .Where(v => v?.ViewTemplateId != null)
               .ToList();

            if (!views.Any())
                return;
            // The first stored id is removed before tagging, so repeated calls shift the queue by
            // one each time even though all resolved views are passed on.
            TaggedElementIds.RemoveAt(0);

            int groupCode;
            var layout = ModelRegistry.Instance.Primary.Layout;
            if (style != TagGroupStyle.Undefined) {groupCode = TagExtensions4.ToGroupStyleCode(style);}
            else
            {
                // With no explicit style, code 4 is used unless the layout asks to show the host,
                // in which case the container type is the code.
                groupCode = layout.ShowHost ? (int) layout.ContainerType : 4;
            }

            // True when at least one view has a real view template applied.
            var hasTemplates = views.Any(v =>
            {
                var template = v.Document.GetElement(v.ViewTemplateId) as View;
                return template != null && template.IsTemplate;
            });

            PlaceTags(document, null, views, groupCode, hasTemplates, true);
        }

        public static void TagCurrentView(Document document)
        {
            var view = ActiveViewAccessor.GetActiveView(document);
            PlaceTags(document, null, new List<View> {view}, 0);
        }

        public static void TagCurrentViewAlt(Document document)
        {
            var view = ActiveViewAccessor.GetActiveView(document);
            PlaceTags(document, null, new List<View> {view}, 1);
        }

        public static void TagPickedElements(Document document)
        {
            var view = ActiveViewAccessor.GetActiveView(document);
            // The current selection is used first; interactive picking is offered only when
            // nothing is selected.
            var elements = Fentetor.App.cFe.UiDocument.Selection.GetElementIds()
                       .Select(id => document.GetElement(id))
                       .ToList();

            if (!elements.Any())
            {
                IList<Reference> references = null;
                var selection = Fentetor.App.cFe.UiDocument.Selection;
                try
                {
                    // Cancelling the pick throws, which is swallowed so the empty-result message
                    // below is shown instead.
                    references = selection.PickObjects(ObjectType.Element, StringTable.LazyString331());
                }
                catch (Autodesk.Revit.Exceptions.OperationCanceledException)
                {
                }

                if (references != null)
                    elements = references.Select(r => document.GetElement(r)).ToList();
            }

            if (!elements.Any())
            {
                string message = StringTable.LazyString332();
                MessageDialog.Show(message, StringTable.LazyString333(), MessageBoxImage.Asterisk);
                return;
            }

            PlaceTags(document, elements, new List<View> {view}, 2);
        }

        static void PlaceTags(Document document, List<Element> elements, List<View> views, int groupCode = 2, bool hasTemplates = true,
                                      bool fromSheet = false)
        {
            // Any previous result window is closed before a new tagging run starts.
            if (Fentetor.App.PageWindow != null)
            {
                Fentetor.App.PageWindow.Close();
                Fentetor.App.PageWindow = null;
            }

            UiStatus.SetEnabled(false);
            // Sheets are removed because tags are placed in model views, not on the sheet itself;
            // an all-sheet list reaches TagViews empty.
            views = views.Where(v => !(v is ViewSheet)).ToList();
            // This assumes a primary settings file was set, normally by StartTagSession.
            var settings = ModelRegistry.Instance.Primary;
            var catalog = settings.Catalog;
            TagViews(document, views, catalog, elements, groupCode, hasTemplates, fromSheet);
        }
    }
}
