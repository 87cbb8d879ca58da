using LayoutModel;

namespace SettingsModels
{
    /// <summary>
    /// The setting rows of the tag sets (declared from their callers: each set's row is read as a
    /// <see cref="FilterElement"/>): a row layout (row settings), a dimension format (dimension
    /// settings, dimension-like tags) and a leader style (alignment settings).
    /// </summary>
    public partial class RowLayout : RowLayoutBase
    {
    }

    public partial class DimensionFormat : DimensionLayoutBase
    {
    }

    public partial class LeaderStyleOptions : LeaderLayoutBase
    {
    }
}
