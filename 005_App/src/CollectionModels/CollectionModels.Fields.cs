// Missing members written from their callers: the stored fields of the settings records, whose
// properties read them and which the first commit does not declare.
using System.Collections.Generic;
using System.Drawing;
using App.Owners;
using RoomData;

namespace CollectionModels
{
    public partial class BranchList { private List<IOwnerName> CwW; }

    public partial class NetworkList { private List<IOwnerName> cBb; }

    public partial class RouteList { private List<IOwnerName> Cwv; }

    public partial class SegmentList { private List<IOwnerName> cBB; }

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
