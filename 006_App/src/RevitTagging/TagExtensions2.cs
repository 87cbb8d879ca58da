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
