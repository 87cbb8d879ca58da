using ScheduleModel;

namespace SettingsModels
{
    /// <summary>
    /// The layout rules of a tagging run (written from its callers, engine members only): how the
    /// leaders of placed tags end.
    /// </summary>
    public partial class LayoutRules
    {
        private LeaderMode leaderMode = LeaderMode.Free;

        public LeaderMode GetLeaderMode() => leaderMode;

        public void SetLeaderMode(LeaderMode value) => leaderMode = value;
    }
}
