using System.Collections.Generic;
using System.Linq;
using ElementModel;
using LayoutModel;

namespace KeyHelpers
{
    /// <summary>The groups of a run's placement: each group's setting row joins the placement's rows.</summary>
    public partial class TagPlacement
    {
        private List<ElementCollection> typicalGroups = new List<ElementCollection>();
        private List<ElementCollection> individualGroups = new List<ElementCollection>();
        private List<ElementCollection> leaderGroups = new List<ElementCollection>();
        private List<ElementCollection> hostGroups = new List<ElementCollection>();
        private List<ElementCollection> verticalGroups = new List<ElementCollection>();
        private readonly List<ElementCollection> extraGroups = new List<ElementCollection>();

        private void AddFilters(List<ElementCollection> groups)
        {
            foreach (FilterElement filter in groups.Select(group => group.GetFilter()))
            {
                if (filter != null && !filters.Contains(filter)) filters.Add(filter);
            }
        }

        public List<ElementCollection> GetTypicalGroups() => typicalGroups;

        public void SetTypicalGroups(List<ElementCollection> value) { typicalGroups = value; AddFilters(value); }

        public List<ElementCollection> GetIndividualGroups() => individualGroups;

        public void SetIndividualGroups(List<ElementCollection> value) { individualGroups = value; AddFilters(value); }

        public List<ElementCollection> GetLeaderGroups() => leaderGroups;

        public void SetLeaderGroups(List<ElementCollection> value) { leaderGroups = value; AddFilters(value); }

        public void SetHostGroups(List<ElementCollection> value) => hostGroups = value;

        public void SetVerticalGroups(List<ElementCollection> value) => verticalGroups = value;

        /// <summary>The host groups (the base the others stand on).</summary>
        public List<ElementCollection> GetBaseGroups() => hostGroups;

        /// <summary>The vertical groups.</summary>
        public List<ElementCollection> GetAuxiliaryGroups() => verticalGroups;

        /// <summary>Groups beside those (none unless added).</summary>
        public List<ElementCollection> GetExtraGroups() => extraGroups;

        /// <summary>The groups whose elements get tags.</summary>
        public List<ElementCollection> GetTargets() => typicalGroups.Concat(individualGroups).Concat(leaderGroups).ToList();

        /// <summary>The groups whose elements the tags go around.</summary>
        public List<ElementCollection> GetObstacles() => hostGroups.Concat(verticalGroups).ToList();
    }
}
