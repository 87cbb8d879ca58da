using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using Autodesk.Revit.DB;
using App.Codes;
using App.ElementExport;
using App.Strings;
using ElementModel;
using GeometryModel;
using ItemOperations;
using KeyHelpers;
using RequestModel;
using ScheduleModel;
using SettingsModels;

namespace RevitTagging
{
    using Geometry = ItemOperations.Geometry;

    /// <summary>
    /// The state and steps of a tagging run over views.
    /// </summary>
    public static partial class TagExtensions2
    {

        public static List<ClashItem> FixtureElements = new List<ClashItem>();

        public static List<List<TagElement>> ClashGroups = new List<List<TagElement>>();

        public static ElementId FirstViewId = null;

        public static ViewSheet ActiveSheet = null;

        public static List<Candidate> TagPoints = new List<Candidate>();

        public static List<GeometrySketch> SketchItems = new List<GeometrySketch>();

        public static List<TagElement> ClashElements = new List<TagElement>();

        public static List<GeometryCurve> LineSegments = new List<GeometryCurve>();

        private static int progressPerView = 18;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private static List<ElementId> pendingIds = new List<ElementId>();

        public static double TotalValue(this List<TagElement> tags)
        {
            // An empty list totals 0.
            return tags.Sum(x => x.ElementValue());
        }

        private static double ElementValue(this TagElement tag)
        {
            var accumulator = new SumAccumulator();
            // The weight set is read fresh on every call, so a list total always uses the
            // session's current weights; TotalValue repeats this lookup once per element.
            var weights = TagSessionManager.x6beeaffe57c9fd0b().x82b392628deb2b7a().GetWeights();
            // Starts from zero so each element's value is built only from the weighted terms
            // below.
            accumulator.Total = 0;
            accumulator.Total += weights.GetTagClashWeight() * tag.GetClashes().CountTagClashes();
            accumulator.Total += weights.GetElementClashWeight() * tag.GetClashes().CountElementClashes();
            accumulator.Total += weights.GetLinkClashWeight() * tag.GetClashes().CountLinkClashes();
            accumulator.Total += weights.GetAnnotationClashWeight() * tag.GetClashes().CountAnnotationClashes();

            // Only the first matching type adds its extra term; an element of none of these types
            // gets only the four shared terms.
            if (tag is ItemRecord record)
                accumulator.Total += record.CountLeaders() * weights.GetLeaderWeight();
            else if (tag is PlanarElement planar)
                accumulator.Total += planar.CountPieces() * weights.GetPieceWeight();
            else if (tag is SolidElement solid)
                accumulator.Total += solid.CountSolids() * weights.GetSolidWeight();

            // Child values are folded in only when this member is null, so an element is not
            // counted twice through both paths.
            if (tag.GetParent() is null)
                tag.GetChildren().ForEach(accumulator.Accumulate);

            return accumulator.Total;
        }
        private static void RunSyncSteps(this ItemContext context, RequestSource source, bool skipLayout)
        {
            TagSessionManager.Current().SetContext(context);
            TagSessionManager.Current().SetRequestSource(source);
            TagSessionManager.Current().SetScope(context.GetScope());

            // Progress runs as steps out of 5. Each check returns early on cancel, leaving the
            // session values already set in place.
            if (Fentetor.App.GateChecks.ShouldAbort(StringTable.LazyString319(), 1, 5)) return;
            // Calculate point spot
            if (!skipLayout)
            {
                Fentetor.App.GateChecks.Log(StringTable.LazyString319());
                GroupingService.AssignGroups(context);
            }

            // Calculate leader segments elbow
            if (!skipLayout)
            {
                if (Fentetor.App.GateChecks.ShouldAbort(StringTable.LazyString319(), 2, 5)) return;
                SyncTagDictionaries(context);
            }

            // Groups are resolved even when layout is skipped. Placements and heads then use
            // whatever snapshots the session already holds.
            GroupingService.ResolveGroups(context);

            // Calculate other projections
            if (!skipLayout)
            {
                if (Fentetor.App.GateChecks.ShouldAbort(StringTable.LazyString319(), 3, 5)) return;
                GroupingService.ProjectGroups(context);
            }

            TagSessionManager.Current().SetPlacements(GroupingService.BuildPlacements(context));
            GroupingService.ApplyPlacements(context);

            // Calculate tag head
            if (Fentetor.App.GateChecks.ShouldAbort(StringTable.LazyString319(), 4, 5)) return;
            // Heads are computed from the session snapshots, so SyncTagDictionaries must already
            // have run in this or an earlier request.
            context.SetHeads(Geometry.ComputeHeads(context.GetItems(), TagSessionManager.Current().GetSnapshots()));
        }

        public static void SyncTagDictionaries(this ItemContext context)
        {
            // Blocks the calling thread until the async capture finishes. The Revit API must stay
            // on this thread.
            var snapshots = Geometry.CaptureSnapshotsAsync(context).GetAwaiter().GetResult();
            TagDictionaryHelper.Normalize(snapshots.Values.ToList());
            GroupingService.ApplySnapshots(context, snapshots);

            // Calculate leader points
            Dictionary<ClashItem, TagSnapshot> leaderSnapshots = Geometry.CaptureLeaderSnapshotsAsync(context).GetAwaiter().GetResult();
            TagSessionManager.Current().SetSnapshots(GroupingService.MergeSnapshots(snapshots, leaderSnapshots));
            // Normalize again because merging leader snapshots can bring in entries that were not
            // normalized.
            TagDictionaryHelper.Normalize(TagSessionManager.Current().GetSnapshots().Values.ToList());
        }
        /// <summary>
        /// Returns up to nPerm layouts with distinct fitness values, lowest fitness first. Layouts
        /// that tie on fitness collapse to the first one recorded, so fewer than nPerm can come
        /// back even after many iterations.
        /// </summary>
        public static List<List<TagElement>> SampleLayouts(this List<List<TagElement>> pLayoutsList, int nPerm, List<TagElement> fixedTags = null)
        {
            var args = new ItemAppenderWithContext();
            // An empty input returns an empty list before any settings are read or a layout is
            // built.
            if (!pLayoutsList.Any()) return new List<List<TagElement>>();
            // Each candidate tag is snapped and moved to zero before any layout is built, so every
            // later step works on normalized copies rather than the caller's tags.
            pLayoutsList = pLayoutsList.Select(layout => layout.Select(t => ProvisionalTagFacade.SnapOrthogonolScale(t.GetPolylines()).MoveToZero()).ToList()).ToList();
            args.Context = TagSessionManager.GetInstance().GetMachineSettings().GetUserSettings();
            args.Items = GroupingService.BuildInitialLayout(pLayoutsList);
            args.Items.ForEach(args.AddItem);
            double initialFitness = TotalValue(args.Items);
            var baseSolution = new List<TagElement>(args.Items);
            var rand = new Random();
            var maxIterations = args.Context.GetSolverSettings().GetSolverIterationsNumber();
            var solutions = new List<List<TagElement>> { ListExtensions.CloneJson(args.Items) };
            var fitnesses = new List<double> { initialFitness };
            int iter = 0;
            while (iter < maxIterations)
            {
                var appender = new ItemAppenderFromHolder();
                appender.Holder = args;
                // Runs once per pass; a true result ends sampling early, and the solutions
                // collected so far are still ranked and returned.
                if (Fentetor.App.GateChecks.ShouldAbort(StringTable.LazyString353(), iter, maxIterations)) break;
                // One random index is taken from baseSolution and also used to look up
                // pLayoutsList. This assumes the initial layout holds exactly one tag per input
                // layout, in the same order.
                var position = rand.Next(baseSolution.Count);
                var disturbedTag = baseSolution[position];
                var disturbedLayout = GroupingService.DisturbPolylineLayout(pLayoutsList[position], disturbedTag, rand);
                // A null disturbed layout skips the step but still counts as an iteration, so the
                // loop always stops after at most maxIterations passes.
                if (disturbedLayout != null)
                {
                    appender.Items = GroupingService.ReplaceItemAtPosition(baseSolution, position, disturbedLayout, fixedTags, appender.Holder.Context.GetBoundingBox());
                    appender.Items.ForEach(appender.AddItem);
                    // The items are cloned through JSON because later iterations go on replacing
                    // items in the lists they build on. Storing the live list would let later
                    // steps change a layout that was already recorded.
                    solutions.Add(ListExtensions.CloneJson(appender.Items));
                    fitnesses.Add(TotalValue(appender.Items));
                    appender.Holder.Items = appender.Items;
                }
                iter += 1;
            }
            // Solutions and fitnesses are appended in step, so Zip pairs each snapshot with its
            // own score. The initial layout is entry zero and competes with the perturbed ones.
            var nTopSolutions = solutions
                .Zip(fitnesses, (solution, fitness) => new { solution, fitness })
                .GroupBy(pair => pair.fitness)
                .Select(group => group.First())
                .OrderBy(pair => pair.fitness)
                .Select(pair => pair.solution)
                .Take(nPerm)
                .ToList();
            return nTopSolutions;
        }
	private sealed class ElementKeyMapper
	{
		public ClashSettings KeyContext;

		internal ElementKey MapKey(Element element)
		{
			return ActiveViewAccessor.GetKey(element, KeyContext);
		}
	}

	private sealed class ItemFilter
	{
		public ItemContext Context;

		public Func<TagElement, bool> CachedPredicate;

		public Func<TagElement, bool> CachedAllPredicate;

		internal List<TagElement> FilterItems(List<TagElement> tags)
		{
			// The predicate delegate is created on first use and cached, so later calls reuse the
			// same Func instead of allocating a new one.
			return Enumerable.Where(tags, CachedPredicate ?? (CachedPredicate = Matches)).ToList();
		}

		internal bool Matches(TagElement tag)
		{
			return ItemOperations.Geometry.IsInView(tag, Context.GetTransformContext());
		}

		internal bool AllMatch(List<TagElement> tags)
		{
			return Enumerable.All(tags, CachedAllPredicate ?? (CachedAllPredicate = MatchesAlt));
		}

		internal bool MatchesAlt(TagElement tag)
		{
			return ItemOperations.Geometry.IsInView(tag, Context.GetTransformContext());
		}
	}

	private sealed class PlacementContext
	{
		public ItemContext Context;

		public List<List<TagElement>> Groups;

		public Dictionary<CenterBase, List<ItemRecord>> Map;

		internal GroupResult GetWrapper()
		{
			return GroupingService.BuildGroups(Context);
		}

		internal CollisionResult GetPlan()
		{
			return GroupingService.FindCollisions(Context);
		}

		internal List<List<TagElement>> GetGroups()
		{
			return GroupingService.GetGroupLists(Context);
		}

		internal void Collect(List<TagElement> tags)
		{
			// Groups and Map are filled in place and are passed in by the caller.
			ItemOperations.GroupingService.CollectGroups(tags, Groups, Map, null);
		}
	}

	private sealed class TagSetContext
	{
		public ItemMode Mode;
	}

	private sealed class ItemBatchAdder
	{
		public List<TagElement> Items;

		public TagSetContext Holder;

		public Action<TagElement> Action;

		internal void AddAll(List<TagElement> tags)
		{
			// Items are appended one at a time with the mode held in Holder, in list order.
			tags.ForEach(Action ?? (Action = AddOne));
		}

		internal void AddOne(TagElement tag)
		{
			ItemOperations.Geometry.Append(tag, Items, Holder.Mode, false);
		}
	}

	private sealed class SumAccumulator
	{
		public double Total;

		internal void Accumulate(TagElement tag)
		{
			// Running sum; it starts at zero, so an empty sequence yields a total of 0.
			Total += ElementValue(tag);
		}
	}

	private sealed class ItemAppenderWithContext
	{
		public List<TagElement> Items;

		public RequestContext Context;

		internal void AddItem(TagElement tag)
		{
			// The trailing true is passed to Append; ItemBatchAdder passes false to the same call.
			ItemOperations.Geometry.Append(tag, Items, Context.GetMode(), true);
		}
	}

	private sealed class ItemAppenderFromHolder
	{
		public List<TagElement> Items;

		public ItemAppenderWithContext Holder;

		internal void AddItem(TagElement tag)
		{
			ItemOperations.Geometry.Append(tag, Items, Holder.Context.GetMode(), true);
		}
	}
    }
}
