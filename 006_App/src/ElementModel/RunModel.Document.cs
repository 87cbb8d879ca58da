using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using GeometryModel;
using ScheduleModel;

namespace ElementModel
{
    // The element side of the document-wide review run, as TagExtensions3 reads it (CreateSegments,
    // AssignTagLeaders, AddMissingConnections, RemoveUnmatchedTags, CollectTagReferences).

    public partial class LeaderSegment
    {
        /// <summary>A segment without tags yet (its tags and ends are set after).</summary>
        public LeaderSegment() : this(new List<SegmentHandle>(), 0d, 0d)
        {
        }

        public void SetStart(double value) => start = value;

        public void SetEnd(double value) => end = value;
    }

    public partial class SegmentHandle
    {
        private CategoryKey side;

        public SegmentHandle() : this(null, false)
        {
        }

        /// <summary>The tag (<see cref="GetElement"/>).</summary>
        public Element GetTag() => element;

        public void SetTag(Element value) => element = value;

        /// <summary>Where the tag type sits at the element.</summary>
        public CategoryKey GetSide() => side;

        public void SetSide(CategoryKey value) => side = value;

        /// <summary>Whether the tag's leader end is free, so the segment moves it (<see cref="IsMoved"/>).</summary>
        public bool IsFreeEnd() => moved;

        public void SetFreeEnd(bool value) => moved = value;
    }

    public partial class ClashSettings
    {
        /// <summary>The enabled setting rows of the run by category id.</summary>
        public Dictionary<long, List<LayoutModel.FilterElement>> GetCategoryFilters()
        {
            if (GetRules() == null) return new Dictionary<long, List<LayoutModel.FilterElement>>();
            return GetRules().GetFilters().Where(f => f.IsEnabled()).GroupBy(f => f.GetCategoryId()).ToDictionary(group => group.Key, group => group.ToList());
        }
    }
}
