using GeometryModel;

namespace ScheduleModel
{
    /// <summary>
    /// The export rule of the tag search: the scale of the view whose tags
    /// are exported, by which a tag's text offsets (paper space) are scaled to the model.
    /// </summary>
    public partial class ExclusionRule
    {
        private double scaleFactor = 1;

        /// <summary>Sets the rule for a view of the given scale.</summary>
        public void Init(int viewScale) => scaleFactor = viewScale;

        public double GetScaleFactor() => scaleFactor;
    }

    /// <summary>
    /// A rule that also carries the user coordinate system the exported points are moved into (the
    /// export context casts its rule to this type for every point).
    /// </summary>
    public partial class ExportTransformContext : ExclusionRule
    {
        private LeaderBuilder ucs = LeaderBuilder.Identity;

        public LeaderBuilder GetUcs() => ucs;
    }
}
