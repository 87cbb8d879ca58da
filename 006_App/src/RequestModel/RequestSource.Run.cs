using System.Collections.Generic;
using Autodesk.Revit.DB;
using ScheduleModel;

namespace RequestModel
{
    // The request members a tagging run over views reads.

    public partial class RequestSource
    {
        /// <summary>The row's search options (its tag request).</summary>
        public override TagRequest GetSearchOptions() => GetTagRequest();

        public RequestContext GetContextOrDefault() => GetContext() ?? new RequestContext(ItemMode.Typed);
    }

    public partial class RequestContext
    {
        private readonly ItemOperations.SolverSettings solverSettings = new ItemOperations.SolverSettings();

        public ItemOperations.SolverSettings GetSolverSettings() => solverSettings;

        private BoundingBoxXYZ boundingBox;

        /// <summary>The box the layout keeps tags in (none unless set).</summary>
        public BoundingBoxXYZ GetBoundingBox() => boundingBox;

        public void SetBoundingBox(BoundingBoxXYZ value) => boundingBox = value;
    }

    /// <summary>The tag types a setting row places, where they sit, and the row's search tolerance and angle snap.</summary>
    public partial class TagRequest
    {
        private readonly List<TagGroupItem> items = new List<TagGroupItem>();
        private double tolerance;
        private double angleSnap = -1d;

        public List<TagGroupItem> GetItems() => items;

        public bool HasBelowPosition() => items.Exists(item => item.GetCategoryKey() == CategoryKey.Below);

        public bool HasEndPosition() => items.Exists(item => item.GetCategoryKey() == CategoryKey.End);

        public void SetTolerance(double value) => tolerance = value;

        public double GetTolerance() => tolerance;

        /// <summary>The angle tags snap to (-1: none).</summary>
        public void SetAngleSnap(double value) => angleSnap = value;

        public double GetAngleSnap() => angleSnap;
    }
}
