// Stored fields that the properties read.
using System.Collections.Generic;

using RoomData;

namespace ElementModels
{
    public partial class ElementBinding { private List<RoomInfo> links; }
}
