using System;
using System.Collections.Generic;
using System.Linq;
using Analytics;
using RequestModel;
using ScheduleModel;

namespace ItemOperations
{
    // The session steps of the document-wide review run that TagExtensions3.TagDocumentElements
    // calls (StoreSession, ResetSession).

    public static partial class GroupingService
    {
        /// <summary>The clash entries of one kind, each clashed element once (the first entry of it).</summary>
        public static List<T> Group<T>(IEnumerable<T> items) where T : ClashItem
            => items.Where(item => item != null).GroupBy(item => item.GetElementId()?.Value ?? -1L).Select(group => group.First()).ToList();

        /// <summary>The value of the context's layout: the weighted count of its items' clashes (TagExtensions2.TotalValue).</summary>
        public static double Summarize(ItemContext context) => RevitTagging.TagExtensions2.TotalValue(context.GetItems());
    }

    /// <summary>
    /// A box index of the clash entries: part 001's bounding-box tree (<c>DataBuilders.Builders.BuildTree</c>,
    /// called there with the same 16, 16, 60), which this run calls by another name.
    /// </summary>
    public static class GridPacker
    {
        public static TreeNode<T> Pack<T>(IEnumerable<T> items, Func<T, IntervalVector> bounds, int leafSize, int fanOut, int samples)
            => DataBuilders.Builders.BuildTree(items, bounds, leafSize, fanOut, samples);
    }

    /// <summary>The view a review session was read in: the run's view context (its view, scale and frame).</summary>
    public class SessionViewState
    {
        private ExportTransformContext transform;

        public ExportTransformContext GetTransform() => transform;

        public void SetTransform(ExportTransformContext value) => transform = value;
    }

    public partial class TagSessionManager
    {
        private readonly SessionViewState viewState = new SessionViewState();
        private List<ReferenceBase> references = new List<ReferenceBase>();
        private TreeNode<ClashItem> ruleLayout;
        private TreeNode<ClashItem> exclusionLayout;
        private TreeNode<ClashItem> conditionLayout;
        private double summary;

        public SessionViewState GetViewState() => viewState;

        /// <summary>The records of the view's existing tags the session was read with.</summary>
        public void SetReferences(List<ReferenceBase> value) => references = value;

        /// <summary>The box indexes of the run's rule, exclusion and condition entries.</summary>
        public void SetRuleLayout(TreeNode<ClashItem> value) => ruleLayout = value;

        public void SetExclusionLayout(TreeNode<ClashItem> value) => exclusionLayout = value;

        public void SetConditionLayout(TreeNode<ClashItem> value) => conditionLayout = value;

        /// <summary>The value of the session's layout when it was read (<see cref="GroupingService.Summarize"/>).</summary>
        public void SetSummary(double value) => summary = value;
    }

    public static partial class TagDictionaryHelper
    {
        private static Dictionary<Autodesk.Revit.DB.ElementId, ElementRole> registered = new Dictionary<Autodesk.Revit.DB.ElementId, ElementRole>();

        /// <summary>Keeps the run's obstacle elements by id with their roles.</summary>
        public static void Register(Dictionary<Autodesk.Revit.DB.ElementId, ElementRole> roles) => registered = roles;
    }
}
