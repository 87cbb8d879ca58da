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
      private static Dictionary<ElementId, double> ComputeTagLengths(Document document, List<Element> elements, FilterSet filter)
      {
         ClashSettings settings = filter.Criteria;
         Dictionary<ElementId, double> lengths = new Dictionary<ElementId, double>();
         for (int index = 0; index < elements.Count; index++)
         {
            // A true result from the gate check stops the pass and returns the lengths gathered so
            // far.
            if (Fentetor.App.GateChecks.xe508235901303c17(StringTable.LazyString268(), index, elements.Count)) {
               return lengths;
            }
            Element element = elements[index];
            Element tagged = TagExtensions4.GetTaggedElement(element);
            // Elements whose tagged element cannot be resolved get no entry.
            if (tagged == null)
               continue;
            Fentetor.App.GateChecks.x21e49eb2b299c9f7(string.Format(StringTable.LazyString269(), tagged.Id));
            if (element is IndependentTag)
            {
               DirectionInfo direction = ActiveViewAccessor.xe3d11242200fe8f2(tagged, settings);
               double length = ActiveViewAccessor.x1231d8de29abae8c(tagged, settings, ((ExportTransformContext)settings.xba24355c34539593()).x7b1a5fe7d6b35a3b(), direction);
               // A zero length is not stored, so callers must treat a missing id as zero.
               if (length != 0)
                  lengths[element.Id] = length;
            }
         }
         return lengths;
      }

      private static void ArrangeTagGroup(List<TagElement> tags)
      {
         // The helper takes a list of groups, so the single tag list is wrapped as a one-item
         // group; Wait blocks until it finishes.
         List<List<TagElement>> groups = new List<List<TagElement>> { tags };
         ItemOperations.TagDictionaryHelper.x8be360c36dff5b5f(groups, null).Wait();
         ItemMode mode = Sessions.ModelRegistry.Instance.Primary.xa3b94c787031c72e.Layout.xf6c3c312a9e2df6d().x00e1e2054feea56f().xb753b9377d674a68();
         int count = tags.Count;
         for (int index = 0; index < count; index++)
         {
            // A true result stops arranging; tags before this index stay arranged.
            if (Fentetor.App.GateChecks.xe508235901303c17(StringTable.LazyString270(), index, count)) return;
            TagElement tag = tags[index];
            Fentetor.App.GateChecks.x21e49eb2b299c9f7(string.Format(StringTable.LazyString271(), TagExtensions3.x05fc52271fbf7f57(tag)));
            ItemOperations.Geometry.x71d51a69ad3ecd6b(tag, tags, mode, true);
         }
      }

      public static void TagSelectedElements(Document document)
      {
         ReferenceToIdMapper mapper = new ReferenceToIdMapper();
         mapper.Document = document;
         Selection selection = Fentetor.App.cFe.afc.Selection;
         List<ElementId> ids = selection.GetElementIds().ToList();
         // With nothing preselected the user is asked to pick elements; cancelling the pick ends
         // the command without a message.
         if (!ids.Any())
         {
            IList<Reference> picked = null;
            try
            {
               picked = selection.PickObjects(ObjectType.Element, new TagSelectionFilter(), StringTable.LazyString272());
            }
            catch (Autodesk.Revit.Exceptions.OperationCanceledException)
            {
               return;
            }
            if (picked != null) ids = picked.Select(mapper.GetReferenceId).ToList();
         }
         // Reached when the pick returned nothing, so the user is told instead of running on an
         // empty list.
         if (!ids.Any())
         {
            MessageDialog.Show(StringTable.LazyString273(), StringTable.LazyString274(), MessageBoxImage.Asterisk);
            return;
         }
         // A null id list here would mean the whole document, so the pick result is always turned
         // into a list first.
         TagViewElements(mapper.Document, ids);
         Fentetor.App.GateChecks.x7d9eb7acb13e2462();
      }

      public static void TagWholeDocument(Document document)
      {
         // Null ids select the whole document instead of a selection.
         TagViewElements(document, null);
         Fentetor.App.GateChecks.x7d9eb7acb13e2462();
      }
   }
}

#pragma warning restore CS8019
