using RequestModel;

namespace LayoutModel
{
    /// <summary>The settings side of a setting row.</summary>
    public partial class FilterElement
    {
        private LayoutSource source;

        /// <summary>Takes over the card's host category, tag category and switch as the row's scope.</summary>
        public void SetSource(LayoutSource value)
        {
            source = value;
            SetEnabled(value.IsEnabled());
            SetCategoryId(value.GetHostCategoryId());
            SetTagCategoryId((int)value.GetTagCategoryId());
        }

        public LayoutSource GetSource() => source;

        public void SetRequest(RequestSource value) => request = value;

    }

    /// <summary>The bases of the row and leader setting rows, as the settings code tells them apart.</summary>
    public class RowLayoutBase : FilterElement
    {
    }

    public class LeaderLayoutBase : FilterElement
    {
    }
}

namespace SettingsModels
{
    public partial class RowLayout
    {
        private string typicalPropertyName;
        private string typicalCountName;

        public void SetTypicalPropertyName(string value) => typicalPropertyName = value;

        public void SetTypicalCountName(string value) => typicalCountName = value;
    }

    public partial class DimensionFormat
    {
        private double duplicateTolerance;
        private double angleTolerance;

        public void SetDuplicateTolerance(double value) => duplicateTolerance = value;

        public void SetAngleTolerance(double value) => angleTolerance = value;
    }
}
