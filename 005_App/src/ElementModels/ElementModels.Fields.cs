// Missing members written from their callers: stored fields that the properties read and the
// first commit does not declare.
using System.Collections.Generic;

using RoomData;

namespace ElementModels
{
    public partial class ElementBinding { private List<RoomInfo> FJ; }
}
