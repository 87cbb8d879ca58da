using ScheduleModel;

namespace SettingsModels
{
    /// <summary>
    /// The layout rules of a tagging run (engine members only): how the
    /// leaders of placed tags end.
    /// </summary>
    public partial class LayoutRules
    {
        private LeaderMode leaderMode = LeaderMode.Free;

        private readonly System.Collections.Generic.List<LayoutModel.FilterElement> filters = new System.Collections.Generic.List<LayoutModel.FilterElement>();

        /// <summary>The setting rows of the run.</summary>
        public System.Collections.Generic.List<LayoutModel.FilterElement> GetFilters() => filters;

        private readonly RequestModel.RequestSource request = new RequestModel.RequestSource();

        public RequestModel.RequestSource GetRequest() => request;

        public LeaderMode GetLeaderMode() => leaderMode;

        public void SetLeaderMode(LeaderMode value) => leaderMode = value;
    }
}
