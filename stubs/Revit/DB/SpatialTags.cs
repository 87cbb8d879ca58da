// Stand-in for the host's API (Autodesk.Revit.Creation): room and space tags made at a point of a view.
namespace Autodesk.Revit.Creation
{
    using Autodesk.Revit.DB;

    public partial class Document
    {
        /// <summary>A room tag in the view, its head at the point, for a host room or a room of a link.</summary>
        public DB.Architecture.RoomTag NewRoomTag(LinkElementId roomId, UV point, ElementId viewId)
        {
            var view = document.GetElement(viewId) as View;
            return document.AddElement(new DB.Architecture.RoomTag(document, view, new XYZ(point.U, point.V, 0), roomId));
        }

        /// <summary>A space tag in the view, its head at the point.</summary>
        public DB.Mechanical.SpaceTag NewSpaceTag(DB.Mechanical.Space space, UV point, View view)
        {
            return document.AddElement(new DB.Mechanical.SpaceTag(document, view, new XYZ(point.U, point.V, 0), space));
        }
    }
}
