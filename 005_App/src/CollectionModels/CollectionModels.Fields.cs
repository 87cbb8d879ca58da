// The stored fields of the settings records, which their properties read.
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using App.Owners;
using RoomData;

namespace CollectionModels
{
    public partial class BranchList { private List<IOwnerName> branches; }

    public partial class NetworkList
    {
        private List<IOwnerName> networks;

        /// <summary>The insulation rule groups of the list.</summary>
        public List<RuleSets.FilterGroup> Groups => Networks.OfType<RuleSets.FilterGroup>().ToList();
    }

    public partial class RouteList { private List<IOwnerName> routes; }

    public partial class SegmentList
    {
        private List<IOwnerName> segments;

        /// <summary>The insulation rule groups of the list.</summary>
        public List<RuleSets.FilterGroup> Groups => Segments.OfType<RuleSets.FilterGroup>().ToList();
    }

    public partial class RoomDisplaySettings
    {
        private List<OverrideOptions> bands;
        private Color fillColor;
        private Color hatchColor;
        private Color textColor;
        private Color lineColor;
        private Color patternColor;
        private Color highlightColor;
        private Color warningColor;
        private Color backgroundColor;
    }
}
