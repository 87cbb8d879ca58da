using System.Collections.Generic;
using ScheduleModel;

namespace RequestModel
{
    /// <summary>
    /// The search options of a setting row's request: the tag type items
    /// the row places. The row's <see cref="TagRequest"/> is its search options (the settings code
    /// passes one where the other is asked for).
    /// </summary>
    public abstract class RequestOptions
    {
        public abstract List<TagGroupItem> GetTagItems();
    }

    public partial class TagRequest : RequestOptions
    {
        private double minDistance;
        private double maxDistance;
        private bool attachLeader;
        private bool alignToHost;

        /// <summary>The tag type items are the request's items.</summary>
        public override List<TagGroupItem> GetTagItems() => GetItems();

        public TagRequest GetGroupSet() => this;

        public void SetMinDistance(double value) => minDistance = value;

        public double GetMinDistance() => minDistance;

        public void SetMaxDistance(double value) => maxDistance = value;

        public double GetMaxDistance() => maxDistance;

        public void SetAttachLeader(bool value) => attachLeader = value;

        public bool GetAttachLeader() => attachLeader;

        public void SetAlignToHost(bool value) => alignToHost = value;

        public bool GetAlignToHost() => alignToHost;
    }

    /// <summary>
    /// The options a setting card's tag placement is built with
    /// (<c>TagExtensions4.ToTagSettings</c>): the card's tag request, with its leader and spacing choices.
    /// </summary>
    public class PlacementOptions : TagRequest
    {
        private bool isPreview;
        private bool noLeaderFallback;
        private bool straightLeaderFallback;
        private double tagOffset;
        private double maxGroupingDistance;

        public void SetIsPreview(bool value) => isPreview = value;

        public void SetNoLeaderFallback(bool value) => noLeaderFallback = value;

        public void SetStraightLeaderFallback(bool value) => straightLeaderFallback = value;

        public void SetTagOffset(double value) => tagOffset = value;

        public void SetMaxGroupingDistance(double value) => maxGroupingDistance = value;
    }

    /// <summary>
    /// Where a setting row applies: the host category, its tag category
    /// and the card's switches. A row takes them over as its scope (<c>FilterElement.SetSource</c>).
    /// </summary>
    public class LayoutSource
    {
        private long hostCategoryId;
        private long tagCategoryId;
        private bool enabled;
        private bool excludeNotOnViewLevel;
        private bool skipEmptyTags;
        private bool replaceExistingTags;

        public void SetHostCategoryId(long value) => hostCategoryId = value;

        public long GetHostCategoryId() => hostCategoryId;

        public void SetTagCategoryId(long value) => tagCategoryId = value;

        public long GetTagCategoryId() => tagCategoryId;

        public void SetEnabled(bool value) => enabled = value;

        public bool IsEnabled() => enabled;

        public void SetExcludeNotOnViewLevel(bool value) => excludeNotOnViewLevel = value;

        public void SetSkipEmptyTags(bool value) => skipEmptyTags = value;

        public void SetReplaceExistingTags(bool value) => replaceExistingTags = value;
    }

    /// <summary>The same source under the name the settings conversion builds it by.</summary>
    public class TagRuleOptions : LayoutSource
    {
    }

    public partial class RequestSource
    {
        public void SetTagRequest(TagRequest value) => tagRequest = value;

    }

    /// <summary>The request of a row, dimension or leader setting row.</summary>
    public class RowRequest : RequestSource
    {
    }

    public partial class DimensionRequest : RequestSource
    {
    }

    public class LeaderRequest : RequestSource
    {
    }
}
