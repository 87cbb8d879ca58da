/*
 * Tags elements in the active Revit view and opens a page selection window over the results. The
 * method first closes any existing window, then rejects views that cannot be printed, have an
 * unsupported type or are sheets. Collected elements pass through a lookup, document tagging,
 * optional filtering by id, model building, arrangement, length computation and record building. A
 * shared gate is started before the heavy steps and checked for cancellation between them. The new
 * window is kept in a static field, which the next call uses.
 */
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
        /// Tags elements of the active view, or only the ids in elementIds when elementIds is given, and opens the
        /// review window. Any review window already open is closed first so only one exists at a
        /// time.
        /// </summary>
        public static void TagViewElements(
            this Document document,
            List<ElementId> elementIds)
        {
            if (Fentetor.App.PageWindow != null)
            {
                Fentetor.App.PageWindow.Close();
                Fentetor.App.PageWindow = null;
            }

            var activeGraphicalView = new UIDocument(document).ActiveGraphicalView;
            // The view must be printable and of a supported type; otherwise a message is shown and
            // nothing is tagged.
            if (!activeGraphicalView.CanBePrinted ||
                !ViewTypeCatalog.SupportedViewTypes.Contains(activeGraphicalView.ViewType))
            {
                var message = StringTable.LazyString260();
                MessageDialog.Show(message, StringTable.LazyString261(), MessageBoxImage.Asterisk);
                return;
            }

            // Sheets are rejected separately, even when they pass the check above.
            if (activeGraphicalView is ViewSheet)
            {
                var message2 = StringTable.LazyString262();
                MessageDialog.Show(message2, StringTable.LazyString261(), MessageBoxImage.Asterisk);
                return;
            }

            // An empty result stops here, before the gate is started.
            var list = CollectTaggableElements(document, elementIds);
            if (!list.Any())
            {
                var message3 = StringTable.LazyString263();
                MessageDialog.Show(message3, StringTable.LazyString264(), MessageBoxImage.Asterisk);
                return;
            }

            Fentetor.App.GateChecks.Start(StringTable.LazyString265(), defaultTagOffset);
            // Each cancellation check returns at once without calling Finish, so only a run that
            // reaches the end finishes the gate.
            if (Fentetor.App.GateChecks.IsCancelled()) return;
            var obj = BuildTagLookup(list);
            var filterSet = TagExtensions3.TagDocumentElements(document, obj);
            // A null filter set ends the command silently, with no message.
            if (filterSet == null) return;
            var list2 = filterSet.Bindings;
            // A null elementIds means the whole view, so the bindings stay unfiltered; otherwise
            // only bindings that match one of the given id values are kept.
            if (elementIds != null)
            {
                var e = new ElementIdFilter
                {
                    IdSet = elementIds.Select(id => id.Value).ToHashSet()
                };
                list2 = list2.Where(e.Matches).ToList();
            }

            var tagModels = TagExtensions4.ToTagModels(list2, filterSet);
            ArrangeTagGroup(tagModels);
            if (Fentetor.App.GateChecks.IsCancelled()) return;
            // Lengths are computed from the full collected list, not the filtered bindings.
            var dictionary = ComputeTagLengths(document, list, filterSet);
            if (Fentetor.App.GateChecks.IsCancelled()) return;
            var list3 = TagExtensions4.BuildTagRecords(tagModels, list2, filterSet, dictionary);
            if (Fentetor.App.GateChecks.IsCancelled()) return;
            Fentetor.App.GateChecks.Finish();
            if (list3.Any())
            {
                // The window is stored so that a later call can close it, and events are
                // subscribed before it is shown.
                Fentetor.App.PageWindow = new PageSelectionWindow(list3, filterSet, false, false);
                SubscribeEvents();
                Fentetor.App.cFe.ShowWindow(Fentetor.App.PageWindow, true);
            }
            else
            {
                // When no records were built, a task dialog is shown instead of the window.
                TaskDialog.Show(StringTable.LazyString266(), StringTable.LazyString267());
            }
        }
    }
}
