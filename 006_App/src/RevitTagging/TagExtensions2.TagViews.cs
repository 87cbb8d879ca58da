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
   /// The tagging run over views.
   /// </summary>
   public static partial class TagExtensions2
   {

      public static List<ElementId> TaggedElementIds
      {
         get => pendingIds;
         set => pendingIds = value;
      }

      private static void TagViews(this Document document, List<View> views, AlignConfig config, List<Element> elements, int mode, bool trackProgress, bool option)
      {
         if (trackProgress)
         {
            // The progress total is the per-view step times the number of views matching the
            // delegate's filter.
            int viewCount = views.Count(DelegateCache.DelegateTargets.IsNotSheet);
            Fentetor.App.GateChecks.Start(StringTable.LazyString275(), progressPerView * viewCount);
         }
         // When no layout entry matches, a message is logged and the run ends without opening a
         // transaction group.
         if (!config.Layout.GetFilters().Where(DelegateCache.DelegateTargets.IsFilterEnabled).Any())
         {
            Fentetor.App.GateChecks.Log(StringTable.LazyString276());
            Fentetor.App.GateChecks.Finish();
         }
         else
         {
            using (TransactionGroup transactionGroup = new TransactionGroup(document, StringTable.LazyString6()))
            {
               _ = transactionGroup.Start();
               ElementId previousViewId = null;
               List<ElementGroup> groups = new List<ElementGroup>();
               foreach (View view in views)
               {
                  bool viewOption = Sessions.ModelRegistry.Instance.Primary.Layout.xb3c3fffba3eb3bd3;
                  TagViewOps.ActivateView(document, view, previousViewId, viewOption);
                  previousViewId = view.Id;
                  // A sheet in the list is never tagged: the pending tagged ids are cleared and the
                  // run ends before any layout work.
                  if (view is ViewSheet) {
                     TaggedElementIds.Clear();
                     Fentetor.App.GateChecks.Finish();
                     return;
                  }
                  bool viewToggled = false;
                  ElementModel.TagRecord viewState = null;
                  TagRestore restore = null;
                  LayoutRules rules = TagExtensions3.BuildTagStyleMap(config, mode, view);
                  viewState = TagViewOps.RecordViewState(document, view, elements);
                  Fentetor.App.GateChecks.AddSeparator();
                  Fentetor.App.GateChecks.Log(StringTable.LazyString277() + view.Name + StringTable.LazyString278());
                  try
                  {
                     ElementKeyMapper keyMapper = new ElementKeyMapper();
                     restore = ClashHelpers.SaveViewState(view);
                     ResetViewState(document, view);
                     keyMapper.KeyContext = TagExtensions3.CreateTagContext(rules, document, view);
                     // Each cancellation check returns straight away; the finally block still
                     // restores the view and the transaction group is left without being
                     // assimilated.
                     if (Fentetor.App.GateChecks.IsCancelRequested()) return;
                     // A null element list yields null keys, which is how a whole-document run is
                     // passed down the layout steps.
                     List<ElementKey> keys = elements != null ? elements.Where(DelegateCache.DelegateTargets.HasCategory).Select(keyMapper.MapKey).ToList() : null;
                     Fentetor.App.GateChecks.Log(StringTable.LazyString268());
                     TagViewOps.PrepareContext(rules, keys, keyMapper.KeyContext);
                     if (Fentetor.App.GateChecks.IsCancelRequested()) return;
                     // Read before the layout work so the crop state the user had is passed on,
                     // not one changed during the pass.
                     bool cropActive = view.CropBoxActive;
                     keyMapper.KeyContext.SetTagCollections(ActiveViewAccessor.CollectTags(rules, keyMapper.KeyContext));
                     if (Fentetor.App.GateChecks.IsCancelRequested()) return;
                     TagPlacement placement = TagExtensions3.CreateTagLayout(keyMapper.KeyContext, keys, config, rules, null);
                     if (Fentetor.App.GateChecks.IsCancelRequested()) return;
                     // The returned flag records whether the view was actually changed, so only a
                     // change made here is put back later.
                     viewToggled = ClashHelpers.SwitchCrop(document, view, false);
                     ResetViewState(document, view);
                     ElementGroup group = BuildViewTags(view, rules, keyMapper.KeyContext, keys, placement, 1, out List<ElementCollection> collections, null, cropActive);
                     if (Fentetor.App.GateChecks.IsCancelRequested()) return;
                     if (viewToggled)
                     {
                        _ = ClashHelpers.SwitchCrop(document, view, true);
                        viewToggled = false;
                     }
                     TagBatch batch = new TagBatch();
                     if (group.Rows.Any())
                     {
                        bool multileader = config.GroupStyle == Fentetor.Data.LeaderGroupStyle.Multileader;
                        TagExtensions5.ApplyLeaderGroupStyle(group, config.GroupStyle, collections, keyMapper.KeyContext, null);
                        Fentetor.App.GateChecks.Log(StringTable.LazyString279());
                        // Oversized groups are removed only when snapping to tags is on; the
                        // multileader flag is passed so the removal can follow that style.
                        if (config.SnapToTags) TagExtensions5.RemoveOversizedGroups(group, config.MinGroupSize, multileader);
                        batch.SetGroupId((long)group.GroupId);
                        batch.SetLabel(group.Label);
                        ((TagGroup)batch).SetElements(group.Rows.First());
                        List<TagElement> placed = TagHelpers.PlaceTags(batch, keyMapper.KeyContext, placement, rules);
                        if (Fentetor.App.GateChecks.IsCancelRequested()) return;
                        if (multileader) TagExtensions5.AddLeaderReferencesToTags(placed);
                        ((TagGroup)batch).SetElements(placed);
                        MapTagElements(batch, group);
                        groups.Add(group);
                     }
                     // Sheet activation or the review window comes only after the last view; an
                     // ActiveSheet set before the run takes precedence and skips the review
                     // window.
                     if (views.IndexOf(view) == views.Count - 1)
                     {
                        if (ActiveSheet != null)
                        {
                           TagViewOps.ActivateView(document, ActiveSheet, view.Id, true);
                           TaggedElementIds.Clear();
                           ActiveSheet = null;
                           Fentetor.App.GateChecks.Finish();
                        }
                        else
                        {
                           Fentetor.App.GateChecks.Finish();
                           TaggedElementIds.Clear();
                           // The review window opens only when at least one tag was placed.
                           if (((TagGroup)batch).GetElements().Any()) ShowTagResults(batch, group, keyMapper.KeyContext, collections, rules);
                        }
                     }
                  }
                  catch (Exception ex)
                  {
                     // Errors are reported instead of rethrown so the finally cleanup and the
                     // group's assimilate still run.
                     ReportError(ex, true);
                  }
                  finally
                  {
                     // The finally block undoes each view change the run made, whether the pass
                     // finished, returned early or threw, so the view is not left cropped, toggled
                     // or zoomed.
                     if (viewState?.GetBoxChanged() == true)
                     {
                        ClashHelpers.SetCropBox(document, view, viewState.GetViewCropBox(), viewState.GetCropActive());
                     }
                     if (viewState?.GetCropChanged() == true)
                     {
                        ClashHelpers.RestoreCropActive(document, view, viewState.xd67dc340408ca326());
                     }
                     // The toggle is reset to false on the normal path once it is restored, so
                     // this restores it again only when an exception or early return came in
                     // between.
                     if (viewToggled)
                     {
                        _ = ClashHelpers.SwitchCrop(document, view, true);
                        viewToggled = false;
                     }
                     ClashHelpers.RestoreViewState(view, restore);
                     TagViewOps.RefreshView(document, view);
                     Fentetor.App.GateChecks.Advance();
                  }
               }
               // Assimilate merges every transaction of the run into one undo step, and runs only
               // while the group is still started, so an early return or a rolled-back group is
               // left alone.
               if (transactionGroup.GetStatus() == TransactionStatus.Started) transactionGroup.Assimilate();
            }
         }
      }

      private static ElementGroup BuildViewTags(this View view, LayoutRules rules, ClashSettings settings, List<ElementKey> keys, TagPlacement placement, int mode, out List<ElementCollection> collections, FilterSet filter = null, bool cropActive = false)
      {
         collections = ActiveViewAccessor.GetAllGroups(placement);
         // No collections means nothing to tag; an empty group is returned so the caller skips
         // placement.
         if (!collections.Any())
         {
            LogNoTagsFound();
            return new ElementGroup();
         }
         ItemContext context = CreateTagLayout(rules, settings, keys, placement, collections, cropActive, filter);
         if (context == null) return new ElementGroup();
         Dictionary<ElementKey, CenterBase> centers = TagViewOps.MapCenters(context);
         Fentetor.App.GateChecks.Log(StringTable.LazyString280());
         context.SetReferences(ActiveViewAccessor.CollectReferences(settings, centers).Cast<ReferenceBase>().ToList());
         TagViewOps.AssignHosts(context, centers, settings);
         TagViewOps.SortSourceItems(context);
         ElementGroup group = ApplySheetResult(context, rules, mode);
         group.Source = context;
         group.Style = settings.GetTagCollections();
         return group;
      }

      private static ItemContext CreateTagLayout(this LayoutRules rules, ClashSettings settings, List<ElementKey> keys, TagPlacement placement, List<ElementCollection> collections, bool cropActive, FilterSet filter = null)
      {
         Document document = settings.GetDocument();
         if (filter != null)
         {
            TagExtensions5.AssignLeaderOffsets(collections, filter);
            foreach (ElementCollection collection in collections)
            {
               // Iterates backwards so RemoveAt does not shift the indices still to be checked;
               // the two lists are removed at the same index to stay aligned.
               for (int index = collection.xf38dbfa589c43d73().Count - 1; index >= 0; index--)
               {
                  if (collection.xca72329b4b1ac992()[index] == null)
                  {
                     collection.xca72329b4b1ac992().RemoveAt(index);
                     collection.xf38dbfa589c43d73().RemoveAt(index);
                  }
               }
            }
         }
         else
         {
            TagExtensions5.ArrangeTagLeaders(collections, placement, settings, rules);
            if (Fentetor.App.GateChecks.IsCancelRequested()) return null;
         }
         List<ElementKey> collectionKeys = ActiveViewAccessor.GetGroupKeys(collections, settings);
         // When the collection keys equal the summed count, the run is treated as having nothing
         // to tag and stops.
         if (collectionKeys.Count == collections.Sum(DelegateCache.DelegateTargets.CountElements))
         {
            LogNoTagsFound();
            return null;
         }
         List<ScaleSource> scales = ActiveViewAccessor.GetScaleSources(collections);
         // The smallest scale over all collections divided by ten, e.g. a minimum of 50 gives 5.
         // Min throws on an empty list.
         double minScale = scales.Select(DelegateCache.DelegateTargets.GetScale).Min() / 10d;
         Fentetor.App.GateChecks.Log(StringTable.LazyString281());
         settings.GetContext().SetOffset(ActiveViewAccessor.GetGroupOffset(collections, settings, scales));
         ClashHelpers.RecordCrop(settings.GetContext(), cropActive);
         View view = settings.GetContext().GetView();
         if (keys != null && ActiveViewAccessor.GetSectionBox(view) == null && settings.GetContext().GetOutline()?.Any() == true)
         {
            BoundsInfo bounds = CurveHelpers.CurveMeasures.GetBounds(settings.GetContext().GetOutline());
            XYZ min = ElementHelpers.VectorConverter.ToXyz(bounds.GetMin());
            XYZ max = ElementHelpers.VectorConverter.ToXyz(bounds.GetMax());
            // A flat box gets a minimum height of 0.01 so min and max Z differ, e.g. Z 3.0 and 3.0
            // become 3.0 and 3.01.
            if (max.Z - min.Z < 0.01) max = new XYZ(max.X, max.Y, min.Z + 0.01);
            BoundingBoxXYZ box = new BoundingBoxXYZ() { Min = min, Max = max };
            BoundingBoxXYZ previousBox = null;
            bool boxChanged = false;
            ClashHelpers.SetCropBox(document, view, box, ref previousBox, ref boxChanged);
         }
         TagBuckets buckets;
         // With a filter the buckets come from its stored rules, exclusions and conditions;
         // otherwise they are built from the placement.
         if (filter != null)
         {
            buckets = BuildLayoutBuckets(filter);
         }
         else
         {
            buckets = TagExtensions3.BuildTagLayout(placement, document, rules, minScale, settings);
         }
         if (Fentetor.App.GateChecks.IsCancelRequested()) return null;
         Fentetor.App.GateChecks.Log(StringTable.LazyString282());
         TagOffsets offsets = ActiveViewAccessor.GetOffsets(placement, settings);
         TagBounds tagBounds = ActiveViewAccessor.GetBounds(placement, keys, settings, collectionKeys, buckets, rules);
         List<ElementSource> sources = ActiveViewAccessor.GetSources(placement, settings, minScale, collectionKeys, buckets, rules);
         ItemContext context = TagPlanner.Plan(document, settings, offsets, tagBounds, sources, buckets);
         return context;
      }

      private static TagBuckets BuildLayoutBuckets(this FilterSet filter)
      {
         // The combined list holds rules, exclusions and conditions, in that order, before each
         // set is also stored on its own.
         List<ClashItem> items = filter.Rules.Cast<ClashItem>().Concat(filter.Exclusions).Concat(filter.Conditions).ToList();
         TagBuckets buckets = new TagBuckets();
         buckets.SetItems(items);
         buckets.SetConditionEntries(filter.Conditions);
         buckets.SetExclusionEntries(filter.Exclusions);
         buckets.SetRuleEntries(filter.Rules);
         return buckets;
      }

      private static ElementGroup ApplySheetResult(this ItemContext context, LayoutRules rules, int mode)
      {
         ItemFilter itemFilter = new ItemFilter();
         itemFilter.Context = context;
         // The shared lists are cleared first so items from an earlier view do not carry into this
         // result.
         ClearPendingLists();
         // The async result is waited on synchronously; the call blocks the calling thread until
         // it completes.
         ElementGroup group = PlaceTagsAsync(itemFilter.Context, rules.GetRequest(), mode).GetAwaiter().GetResult();
         // Mode 1 filters the items inside every row; any other mode keeps only rows in which
         // every item matches.
         if (mode == 1)
         {
            List<List<TagElement>> filteredRows = group.Rows.Select(itemFilter.FilterItems).ToList();
            group.Rows = filteredRows;
         }
         else
         {
            List<List<TagElement>> matchingRows = group.Rows.Where(itemFilter.AllMatch).Select(DelegateCache.DelegateTargets.CopyRow).ToList();
            group.Rows = matchingRows;
         }
         return group;
      }

      private static void ClearPendingLists()
      {
         LineSegments.Clear();
         TagPoints.Clear();
         SketchItems.Clear();
         FixtureElements.Clear();
         ClashElements.Clear();
         ClashGroups.Clear();
      }

      private static void LogNoTagsFound()
      {
         Fentetor.App.GateChecks.Log(StringTable.LazyString283());
      }

      private static void MapTagElements(TagBatch batch, ElementGroup group)
      {
         Dictionary<ElementKey, ElementId> attached = new Dictionary<ElementKey, ElementId>();
         // Ids attached to leaders are collected by key first; a later tag with the same key
         // overwrites an earlier one.
         foreach (TagElement tag in ((TagGroup)batch).GetElements())
         {
            ElementId attachedId = TagExtensions3.GetLeaderData(tag)?.TargetId;
            if (attachedId != null) attached[ActiveViewAccessor.GetKey(tag)] = attachedId;
         }
         foreach (List<TagElement> row in group.Rows)
         {
            foreach (TagElement tag in row)
            {
               ElementKey key = ActiveViewAccessor.GetKey(tag);
               // Tags whose key has no attached id are left unchanged.
               if (attached.TryGetValue(key, out ElementId attachedId))
               {
                  TagExtensions5.SetAttachedElementId(tag, attachedId);
               }
            }
         }
      }

      private static void ShowTagResults(TagBatch batch, ElementGroup group, ClashSettings settings, List<ElementCollection> collections, LayoutRules rules)
      {
         // The filter snapshot of the layout lets the review window work from this pass's results.
         FilterSet filter = new FilterSet()
         {
            Criteria = settings,
            Scope = group.Source,
            Conditions = group.Source.GetConditions(),
            Exclusions = group.Source.GetExclusions(),
            Rules = group.Source.GetRules(),
            Bindings = group.Source.GetReferences().Select(DelegateCache.DelegateTargets.AsTagRecord).ToList(),
            Appearance = ActiveViewAccessor.CollectTags(rules, settings)
         };
         TagExtensions5.MapLeaderEntries(filter, settings, collections);
         List<TagViewEntry> entries = TagExtensions4.ToTagRecords(((TagGroup)batch).GetElements());
         // The window is kept on the app so the subscribed events can reach it.
         Fentetor.App.PageWindow = new PageSelectionWindow(entries, filter, false, false);
         SubscribeEvents();
         Fentetor.App.cFe.x934aeb1f3e065173(Fentetor.App.PageWindow, true);
      }

      private static void ResetViewState(this Document document, View view)
      {
         // Sheets are reset through the activation helper, other views are zoomed.
         if (view is ViewSheet) TagViewOps.RefreshView(document, view);
         else TagExtensions5.ZoomToView(document, view);
      }
   }
}

#pragma warning restore CS8019
