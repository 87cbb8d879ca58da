using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using Autodesk.Revit.DB;
using RequestModel;
using ScheduleModel;

namespace Utilities
{
    /// <summary>The base of a tagging run's items (TagExtensions2.PlaceTags reads their categories through it).</summary>
    public class ModelItem : SharedModels.ModelItem
    {
    }
}

namespace ItemOperations
{
    // The grouping and layout steps of a tagging run over views (TagExtensions2.PlaceTags PlaceTagsAsync,
    // TagExtensions2.TagRun): every run item is a group of its own with one candidate (the item at its element's point), a
    // layout takes each group's first candidate, and a layout's value is the weighted count of its
    // items' clashes (TagExtensions2.TotalValue).

    public static partial class GroupingService
    {
        /// <summary>Multi-host groups of the context's items: none in a plain run (each item has one host).</summary>
        public static GroupResult BuildGroups(ItemContext context) => new GroupResult(new List<List<ItemRecord>>(), new Dictionary<CenterBase, List<ItemRecord>>());

        /// <summary>Planar pieces and clashing items: a plain run has no planar items and plans no clashes before placing.</summary>
        public static CollisionResult FindCollisions(ItemContext context) => new CollisionResult(new List<List<PlanarElement>>(), new List<List<TagElement>>());

        /// <summary>Each item is a group of its own (its one candidate).</summary>
        public static List<List<TagElement>> GetGroupLists(ItemContext context) => context.GetItems().Select(item => new List<TagElement> { item }).ToList();

        /// <summary>Adds a laid-out row's items to the groups (those not in one yet).</summary>
        public static void CollectGroups(List<TagElement> row, List<List<TagElement>> groups, Dictionary<CenterBase, List<ItemRecord>> map, object options)
        {
            foreach (TagElement item in row)
            {
                if (!groups.Any(group => group.Contains(item))) groups.Add(new List<TagElement> { item });
            }
        }

        /// <summary>A layout: the first candidate of each group.</summary>
        public static List<TagElement> InitialLayout(List<List<TagElement>> groups, object options) => BuildInitialLayout(groups);

        public static List<TagElement> BuildInitialLayout(List<List<TagElement>> groups) => groups.Where(group => group.Any()).Select(group => group.First()).ToList();

        /// <summary>Drops from the fixed groups the items the row has already.</summary>
        public static void RemoveRowItems(List<List<TagElement>> groups, List<TagElement> row)
        {
            foreach (List<TagElement> group in groups) group.RemoveAll(row.Contains);
            groups.RemoveAll(group => !group.Any());
        }

        /// <summary>The items of the groups that the row does not hold yet.</summary>
        public static List<TagElement> GetMissingItems(List<List<TagElement>> groups, List<TagElement> row, RequestSource source, bool multipleCategories)
            => groups.SelectMany(group => group).Where(item => !row.Contains(item)).Distinct().ToList();

        /// <summary>Another candidate of the group at random (null when it has no other).</summary>
        public static TagElement DisturbPolylineLayout(List<TagElement> candidates, TagElement current, Random random)
        {
            List<TagElement> others = candidates.Where(candidate => candidate != current).ToList();
            return others.Any() ? others[random.Next(others.Count)] : null;
        }

        /// <summary>A copy of the layout with the item at the position replaced.</summary>
        public static List<TagElement> ReplaceItemAtPosition(List<TagElement> layout, int position, TagElement item, List<TagElement> fixedItems, BoundingBoxXYZ bounds)
        {
            List<TagElement> result = new List<TagElement>(layout);
            result[position] = item;
            return result;
        }

        // Steps of the synchronous part of a run; a plain run has no multi-host groups, projections or placements beyond the items' own points.
        public static void AssignGroups(ItemContext context) => context.GetItems().ForEach(item => item.SetHost(item.GetHost()));

        public static void ResolveGroups(ItemContext context) => context.GetItems().ForEach(item => item.SetSide(item.GetSide()));

        public static void ProjectGroups(ItemContext context)
        {
        }

        /// <summary>Each item's planned head: its element's point.</summary>
        public static Dictionary<TagElement, XYZ> BuildPlacements(ItemContext context) => context.GetItems().ToDictionary(item => item, item => item.GetCenter().GetPoint());

        public static void ApplyPlacements(ItemContext context) => context.SetHeads(TagSessionManager.Current().GetPlacements());

        /// <summary>Records each snapshot's head as the planned head of the item of its element.</summary>
        public static void ApplySnapshots(ItemContext context, Dictionary<ClashItem, TagSnapshot> snapshots)
        {
            foreach (TagElement item in context.GetItems())
            {
                ClashItem key = snapshots.Keys.FirstOrDefault(clash => clash.GetElementId() == item.GetCenter()?.GetElement()?.Id);
                if (key != null) context.GetHeads()[item] = snapshots[key].Head;
            }
        }

        /// <summary>The snapshots with the leader snapshots added (a leader snapshot of the same element wins).</summary>
        public static Dictionary<ClashItem, TagSnapshot> MergeSnapshots(Dictionary<ClashItem, TagSnapshot> snapshots, Dictionary<ClashItem, TagSnapshot> leaderSnapshots)
        {
            Dictionary<ClashItem, TagSnapshot> merged = new Dictionary<ClashItem, TagSnapshot>(snapshots);
            foreach (KeyValuePair<ClashItem, TagSnapshot> pair in leaderSnapshots) merged[pair.Key] = pair.Value;
            return merged;
        }
    }

    /// <summary>The run's checks of its item lists and snapshots.</summary>
    public static partial class TagDictionaryHelper
    {
        /// <summary>Drops empty groups and repeated items of a group.</summary>
        public static void CleanGroups(List<List<TagElement>> groups)
        {
            for (int index = 0; index < groups.Count; index++) groups[index] = groups[index].Where(item => item != null).Distinct().ToList();
            groups.RemoveAll(group => !group.Any());
        }

        /// <summary>Gives each item its clash set (read in the background).</summary>
        public static Task LoadClashesAsync(List<List<TagElement>> groups, object options) => Task.Run(() => groups.SelectMany(group => group).ToList().ForEach(item => item.GetClashes()));

        /// <summary>Drops snapshots without a head.</summary>
        public static void Normalize(List<TagSnapshot> snapshots) => snapshots.RemoveAll(snapshot => snapshot?.Head == null);
    }

    /// <summary>Copies of the run's objects.</summary>
    public static partial class ListExtensions
    {
        private static readonly MethodInfo memberwiseClone = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);

        /// <summary>A copy of the object (its fields copied).</summary>
        public static T Clone<T>(T value) where T : class => value == null ? null : (T)memberwiseClone.Invoke(value, null);

        /// <summary>The item's attachment of the type.</summary>
        public static T ConvertTo<T>(TagElement item, string name) where T : class => item?.FindChild<T>(name);

        /// <summary>A copy of a layout: each item copied.</summary>
        public static List<TagElement> CloneJson(List<TagElement> items) => items.Select(item => item.MoveToZero()).ToList();

        /// <summary>A copy of the groups (new lists of the same items).</summary>
        public static List<List<TagElement>> CopyGroups(List<List<TagElement>> groups) => groups.Select(group => new List<TagElement>(group)).ToList();
    }

    /// <summary>Normalises a candidate before a layout (the candidate as it is).</summary>
    public static class ProvisionalTagFacade
    {
        public static TagElement SnapOrthogonolScale(TagElement item) => item;
    }

    /// <summary>The session of a tagging run: its context, request, scope, planned heads and snapshots, and the machine's settings.</summary>
    public partial class TagSessionManager
    {
        private static readonly TagSessionManager current = new TagSessionManager();
        private readonly MachineSettings machineSettings = new MachineSettings();
        private ItemContext context;
        private RequestSource requestSource;
        private ItemContext scope;
        private Dictionary<TagElement, XYZ> placements = new Dictionary<TagElement, XYZ>();
        private Dictionary<ClashItem, TagSnapshot> snapshots = new Dictionary<ClashItem, TagSnapshot>();

        public static TagSessionManager Current() => current;

        public static TagSessionManager GetInstance() => current;

        public static TagSessionManager x6beeaffe57c9fd0b() => current;

        public MachineSettings GetMachineSettings() => machineSettings;

        public MachineSettings x82b392628deb2b7a() => machineSettings;

        public ItemContext GetContext() => context;

        public void SetContext(ItemContext value) => context = value;

        public void SetRequestSource(RequestSource value) => requestSource = value;

        public RequestSource GetRequestSource() => requestSource;

        public void SetScope(ItemContext value) => scope = value;

        public Dictionary<TagElement, XYZ> GetPlacements() => placements;

        public void SetPlacements(Dictionary<TagElement, XYZ> value) => placements = value;

        public Dictionary<ClashItem, TagSnapshot> GetSnapshots() => snapshots;

        public void SetSnapshots(Dictionary<ClashItem, TagSnapshot> value) => snapshots = value;
    }

    /// <summary>The machine's settings of the run: the user's request settings and the layout value's weights.</summary>
    public class MachineSettings
    {
        private readonly RequestContext userSettings = new RequestContext(ItemMode.Typed);
        private readonly FitnessWeights weights = new FitnessWeights();

        public RequestContext GetUserSettings() => userSettings;

        public FitnessWeights GetWeights() => weights;
    }

    /// <summary>The weights of a layout's value: one per clash kind and per leader, piece and solid (each 1 unless set).</summary>
    public class FitnessWeights
    {
        public double TagClashes { get; set; } = 1;
        public double ElementClashes { get; set; } = 1;
        public double LinkClashes { get; set; } = 1;
        public double AnnotationClashes { get; set; } = 1;
        public double Leaders { get; set; } = 1;
        public double Pieces { get; set; } = 1;
        public double Solids { get; set; } = 1;

        public double GetTagClashWeight() => TagClashes;
        public double GetElementClashWeight() => ElementClashes;
        public double GetLinkClashWeight() => LinkClashes;
        public double GetAnnotationClashWeight() => AnnotationClashes;
        public double GetLeaderWeight() => Leaders;
        public double GetPieceWeight() => Pieces;
        public double GetSolidWeight() => Solids;
    }

    /// <summary>The layout search settings: the number of iterations (none unless set).</summary>
    public class SolverSettings
    {
        public int Iterations { get; set; }

        public int GetSolverIterationsNumber() => Iterations;
    }

    public static partial class Geometry
    {
        /// <summary>Whether the item's point is inside the view's crop box when the crop is on (always inside otherwise).</summary>
        public static bool IsInView(TagElement item, ExclusionRule context)
        {
            View view = context?.GetView();
            XYZ point = item.GetCenter()?.GetPoint();
            if (view == null || point == null || !view.CropBoxActive || view.CropBox == null) return true;
            XYZ local = view.CropBox.Transform.Inverse.OfPoint(point);
            return local.X >= view.CropBox.Min.X - 1e-9 && local.X <= view.CropBox.Max.X + 1e-9 && local.Y >= view.CropBox.Min.Y - 1e-9 && local.Y <= view.CropBox.Max.Y + 1e-9;
        }

        public static double Coordinate(TagElement item, PointAxis axis)
        {
            XYZ point = item.GetCenter()?.GetPoint() ?? XYZ.Zero;
            return axis == PointAxis.X ? point.X : axis == PointAxis.Y ? point.Y : point.Z;
        }

        /// <summary>Adds the item to the layout once.</summary>
        public static void Append(TagElement item, List<TagElement> items, ItemMode mode, bool unique)
        {
            if (!items.Contains(item)) items.Add(item);
        }

        /// <summary>Each item's head: its snapshot's head, else its element's point.</summary>
        public static Dictionary<TagElement, XYZ> ComputeHeads(List<TagElement> items, Dictionary<ClashItem, TagSnapshot> snapshots)
        {
            Dictionary<TagElement, XYZ> heads = new Dictionary<TagElement, XYZ>();
            foreach (TagElement item in items)
            {
                ClashItem key = snapshots.Keys.FirstOrDefault(clash => clash.GetElementId() == item.GetCenter()?.GetElement()?.Id);
                heads[item] = key != null ? snapshots[key].Head : item.GetCenter()?.GetPoint();
            }
            return heads;
        }

        /// <summary>A snapshot of each item: its element's point as head.</summary>
        public static Task<Dictionary<ClashItem, TagSnapshot>> CaptureSnapshotsAsync(ItemContext context)
            => Task.FromResult(context.GetItems().Where(item => item.GetCenter()?.GetElement() != null)
                .GroupBy(item => item.GetCenter().GetElement().Id)
                .ToDictionary(group => new ClashItem(group.Key), group => new TagSnapshot { Head = group.First().GetCenter().GetPoint() }));

        /// <summary>Snapshots of leader items (multi-host items): none in a plain run.</summary>
        public static Task<Dictionary<ClashItem, TagSnapshot>> CaptureLeaderSnapshotsAsync(ItemContext context) => Task.FromResult(new Dictionary<ClashItem, TagSnapshot>());

        /// <summary>The items the run keeps in place (as one group each).</summary>
        public static List<List<TagElement>> GetFixedGroups(ItemContext context, bool multipleCategories) => context.GetFixedItems().Select(group => new List<TagElement>(group)).ToList();
    }
}
