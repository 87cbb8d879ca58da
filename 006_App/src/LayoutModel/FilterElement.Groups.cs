using RequestModel;

namespace LayoutModel
{
    // The setting row members that applying the saved settings and building the review's tag groups
    // read (TagExtensions5.ApplyTagSettings, TagExtensions2.BuildTagGroups).
    public partial class FilterElement
    {
        private bool active;
        private LayoutOptions options = new LayoutOptions();

        /// <summary>Whether the row applies in the view the filters were last applied to (ClashHelpers.ApplyFilters).</summary>
        public bool IsActive() => active;

        public void SetActive(bool value) => active = value;

        /// <summary>The row's layout options.</summary>
        public LayoutOptions GetOptions() => options;
    }

    /// <summary>The layout options of a setting row, as the saved settings set them.</summary>
    public class LayoutOptions
    {
        private bool showGuides;
        private bool keepOrder;
        private int passCount;
        private bool keepSpacing;
        private bool excludeNested;
        private int orientation;

        public void SetShowGuides(bool value) => showGuides = value;

        public void SetKeepOrder(bool value) => keepOrder = value;

        public void SetPassCount(int value) => passCount = value;

        public void SetKeepSpacing(bool value) => keepSpacing = value;

        public void SetExcludeNested(bool value) => excludeNested = value;

        /// <summary>The tags' orientation: 1 horizontal (0/180 degrees), 2 vertical (90/270 degrees), 0 unset.</summary>
        public void SetOrientation(int value) => orientation = value;
    }
}

namespace SettingsModels
{
    public partial class RowLayout
    {
        private bool mergeRows;

        public void SetMergeRows(bool value) => mergeRows = value;
    }

    public partial class DimensionFormat
    {
        /// <summary>A dimension row's request is a dimension request.</summary>
        public DimensionFormat()
        {
            SetRequest(new RequestModel.DimensionRequest());
        }

        /// <summary>The row's dimension request (null when another kind of request was set).</summary>
        public new RequestModel.DimensionRequest GetRequest() => base.GetRequest() as RequestModel.DimensionRequest;

    }
}
