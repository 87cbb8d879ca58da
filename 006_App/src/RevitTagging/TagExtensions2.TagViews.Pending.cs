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

namespace RevitTagging
{
   /// <summary>
   /// The review window after a tagging run (issue 8, job 2): ShowTagResults, moved unchanged out of
   /// TagExtensions2.TagViews.cs (only "private static void" became "static partial void"). It stays
   /// out of the build until PageSelectionWindow (Stg.xaml.cs) builds.
   /// </summary>
   public static partial class TagExtensions2
   {
      static partial void ShowTagResults(TagBatch batch, ElementGroup group, ClashSettings settings, List<ElementCollection> collections, LayoutRules rules)
      {
         // The filter snapshot of the layout lets the review window work from this pass's results.
         FilterSet filter = new FilterSet()
         {
            Criteria = settings,
            Scope = group.Source,
            Conditions = group.Source.x8e62b6172cefdb0d(),
            Exclusions = group.Source.x5614ad48b227477e(),
            Rules = group.Source.x11a52d0bdbd7b39b(),
            Bindings = group.Source.xaad2be8b4d74f4ea().Select(DelegateCache.DelegateTargets.x6d16da645374aa98).ToList(),
            Appearance = ActiveViewAccessor.x13c7718ad63f8c18(rules, settings)
         };
         TagExtensions5.MapLeaderEntries(filter, settings, collections);
         List<TagViewEntry> entries = TagExtensions4.ToTagRecords(((TagGroup)batch).x00b80c631f297964());
         // The window is kept on the app so the subscribed events can reach it.
         Fentetor.App.cFg = new PageSelectionWindow(entries, filter, false, false);
         SubscribeEvents();
         Fentetor.App.cFe.x934aeb1f3e065173(Fentetor.App.cFg, true);
      }
   }
}
