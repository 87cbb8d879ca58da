// Stored fields that the properties read.
using System.Collections.Generic;

namespace RoomData
{
    public partial class RoomInfo
    {
        private List<Autodesk.Revit.DB.XYZ> points;
        private List<Autodesk.Revit.DB.ElementId> elementIds;
    }
}
