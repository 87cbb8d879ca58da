// Missing members written from their callers: stored fields that the properties read and the
// first commit does not declare.
using System.Collections.Generic;

namespace RoomData
{
    public partial class RoomInfo
    {
        private List<Autodesk.Revit.DB.XYZ> points;
        private List<Autodesk.Revit.DB.ElementId> elementIds;
    }
}
