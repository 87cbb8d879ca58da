/*
 * Builds rows of tag layouts for the items in a context. It runs synchronous preparation, computes
 * three kinds of candidate groups in parallel, then merges, cleans and clash-loads them. From
 * those groups it makes one or several sampled layouts, and completes each one from a separately
 * prepared set of fixed groups. A shared PlacementContext carries the context, the merged groups
 * and the map between steps. After most steps a cancel check and a staged abort gate run, and
 * either one ends the call with an empty ElementGroup instead of partial rows.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using App.Codes;
using App.Strings;
using ItemOperations;
using RequestModel;
using ScheduleModel;
using Utilities;

namespace RevitTagging
{
    using Geometry = ItemOperations.Geometry;

    public static partial class TagExtensions2
    {
        public static async Task<ElementGroup> PlaceTagsAsync(ItemContext context, RequestSource source, int sampleCount)
        {
            PlacementContext placement = new PlacementContext();
            placement.Context = context;
            // The flag passed here is true only when more than one sample is requested.
            RunSyncSteps(placement.Context, source, sampleCount > 1);
            if (Fentetor.App.GateChecks.IsCancelRequested())
            {
                return new ElementGroup();
            }
            // Total stage count passed to every staged gate below, while the stage indices used
            // here run from 1 to 8.
            int num = 9;
            if (Fentetor.App.GateChecks.ShouldAbort(StringTable.LazyString493(), 1, num))
            {
                return new ElementGroup();
            }
            // The three computations run concurrently over the same placement object, and their
            // results are read only after all of them finish.
            Task<GroupResult> groupTask = Task.Run(() => placement.GetWrapper());
            Task<CollisionResult> planTask = Task.Run(() => placement.GetPlan());
            Task<List<List<TagElement>>> groupsTask = Task.Run(() => placement.GetGroups());
            await Task.WhenAll(new Task[] { groupTask, planTask, groupsTask }).ConfigureAwait(false);
            if (Fentetor.App.GateChecks.IsCancelRequested())
            {
                return new ElementGroup();
            }
            // Merge order is wrapper groups, planar groups, clashing groups, then the extra
            // groups; placement.Groups holds only these and not the mapped groups.
            placement.Groups = groupTask.Result.GetGroups()
                .Select(group => group.Cast<TagElement>().ToList())
                .Concat(planTask.Result.GetPlanar().Select(group => group.Cast<TagElement>().ToList()))
                .Concat(planTask.Result.GetClashing())
                .Concat(groupsTask.Result)
                .ToList();
            // A separate outer list, so adding the mapped groups below leaves placement.Groups,
            // which feeds the layout step, without them.
            List<List<TagElement>> list = new List<List<TagElement>>(placement.Groups);
            placement.Map = groupTask.Result.GetMap();
            List<List<TagElement>> mapped = placement.Map.Values.ToList()
                .Select(group => group.Cast<TagElement>().ToList())
                .ToList();
            list.AddRange(mapped);
            if (Fentetor.App.GateChecks.ShouldAbort(StringTable.LazyString493(), 2, num))
            {
                return new ElementGroup();
            }
            TagDictionaryHelper.CleanGroups(list);
            if (Fentetor.App.GateChecks.ShouldAbort(StringTable.LazyString493(), 3, num))
            {
                return new ElementGroup();
            }
            // Blocks until clash loading for all merged and mapped groups completes.
            TagDictionaryHelper.LoadClashesAsync(list, null).Wait();
            if (Fentetor.App.GateChecks.IsCancelRequested())
            {
                return new ElementGroup();
            }
            if (Fentetor.App.GateChecks.ShouldAbort(StringTable.LazyString493(), 4, num))
            {
                return new ElementGroup();
            }
            List<List<TagElement>> list2 = new List<List<TagElement>>();
            // One sample gives a single initial layout; any other count goes through
            // SampleLayouts.
            if (sampleCount == 1)
            {
                list2.Add(GroupingService.InitialLayout(placement.Groups, null));
            }
            else
            {
                list2.AddRange(SampleLayouts(placement.Groups, sampleCount, null));
            }
            if (Fentetor.App.GateChecks.IsCancelRequested())
            {
                return new ElementGroup();
            }
            // Collecting layouts into the placement happens only in single-sample mode.
            if (sampleCount == 1)
            {
                if (Fentetor.App.GateChecks.ShouldAbort(StringTable.LazyString493(), 5, num))
                {
                    return new ElementGroup();
                }
                list2.ForEach(placement.Collect);
                if (Fentetor.App.GateChecks.IsCancelRequested())
                {
                    return new ElementGroup();
                }
            }
            // True when the source items carry more than one distinct diagnostic category
            // signature, e.g. signatures A, A, B give 2 distinct, so true.
            bool hasMultipleCategories = context.GetSources()
                    .SelectMany(elementSource => elementSource.Items)
                    .Cast<ModelItem>()
                    .Select(item => item.GetDiagnosticCategorySignature())
                    .Distinct().Count() > 1;
            if (Fentetor.App.GateChecks.ShouldAbort(StringTable.LazyString493(), 6, num))
            {
                return new ElementGroup();
            }
            // Fixed groups get the same cleaning and clash loading as the merged groups before
            // they are used to complete the rows.
            List<List<TagElement>> InitData = Geometry.GetFixedGroups(context, hasMultipleCategories);
            if (Fentetor.App.GateChecks.ShouldAbort(StringTable.LazyString493(), 7, num))
            {
                return new ElementGroup();
            }
            TagDictionaryHelper.CleanGroups(InitData);
            if (Fentetor.App.GateChecks.IsCancelRequested())
            {
                return new ElementGroup();
            }
            if (Fentetor.App.GateChecks.ShouldAbort(StringTable.LazyString493(), 8, num))
            {
                return new ElementGroup();
            }
            TagDictionaryHelper.LoadClashesAsync(InitData, null).Wait();
            if (Fentetor.App.GateChecks.IsCancelRequested())
            {
                return new ElementGroup();
            }
            // Existing layouts are completed from the fixed groups; with no layouts, the fixed
            // groups are sampled directly instead.
            if (list2.Any())
            {
                // One TagSetContext, with the source's mode, is shared by every row's adder.
                TagSetContext tagSet = new TagSetContext();
                tagSet.Mode = source.GetContextOrDefault().GetMode();
                for (int i = 0; i < list2.Count; i++)
                {
                    ItemBatchAdder adder = new ItemBatchAdder();
                    adder.Holder = tagSet;
                    // Per-row progress uses a different string, with the row index against the row
                    // count.
                    if (Fentetor.App.GateChecks.ShouldAbort(StringTable.LazyString494(), i, list2.Count))
                    {
                        return new ElementGroup();
                    }
                    adder.Items = list2[i];
                    // Each row works on its own copy, so removing this row's items leaves InitData
                    // intact for the next rows.
                    List<List<TagElement>> list3 = ListExtensions.CopyGroups(InitData);
                    GroupingService.RemoveRowItems(list3, adder.Items);
                    list3.ForEach(adder.AddAll);
                    // adder.Items is the same list object as list2[i], so appending the missing
                    // items grows that row in place.
                    List<TagElement> placed = GroupingService.GetMissingItems(list3, adder.Items, source, hasMultipleCategories);
                    adder.Items.AddRange(placed);
                }
            }
            else
            {
                // Replaces the empty layout list with samples taken from the fixed groups.
                list2 = SampleLayouts(InitData, sampleCount, null);
                if (Fentetor.App.GateChecks.IsCancelRequested())
                {
                    return new ElementGroup();
                }
            }
            // Rows hold the completed layouts, or the fallback samples.
            return new ElementGroup
            {
                Rows = list2
            };
        }
    }
}
