/*
 * Tags Revit elements through TagViewElements and then calls GateChecks.Finish. One entry point
 * uses the current selection, or elements the user picks when nothing is selected. The other
 * passes null instead of an id list.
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
using Autodesk.Revit.UI.Selection;
using ElementModel;
using GeometryModel;
using KeyHelpers;
using ScheduleModel;
using SettingsModels;
using Sessions;
using Fentetor.Dialogs;
using x49477a8d420d3da1;

#pragma warning disable CS8019

namespace RevitTagging
{
   public static partial class TagExtensions2
   {
      public static void TagSelectedElements(Document document)
      {
         ReferenceToIdMapper mapper = new ReferenceToIdMapper();
         mapper.Document = document;
         Selection selection = Fentetor.App.cFe.UiDocument.Selection;
         List<ElementId> ids = selection.GetElementIds().ToList();
         // An empty selection falls back to an interactive pick, and the mapper turns each picked
         // reference into an id.
         if (!ids.Any())
         {
            IList<Reference> picked = null;
            try
            {
               picked = selection.PickObjects(ObjectType.Element, new TagSelectionFilter(), StringTable.LazyString272());
            }
            catch (Autodesk.Revit.Exceptions.OperationCanceledException)
            {
               // Cancelling the pick ends the command without tagging or calling Finish.
               return;
            }
            if (picked != null) ids = picked.Select(mapper.GetReferenceId).ToList();
         }
         // If nothing was selected or picked, a dialog is shown and no tagging happens.
         if (!ids.Any())
         {
            MessageDialog.Show(StringTable.LazyString273(), StringTable.LazyString274(), MessageBoxImage.Asterisk);
            return;
         }
         TagViewElements(mapper.Document, ids);
         Fentetor.App.GateChecks.Finish();
      }

      public static void TagWholeDocument(Document document)
      {
         TagViewElements(document, null);
         Fentetor.App.GateChecks.Finish();
      }
   }
}

#pragma warning restore CS8019
