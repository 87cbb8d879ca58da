/*
 * Gathers what is known about one Revit room: the room, the link instance it comes from, its name,
 * label and level, its points, related element ids, and a bounding placement. The constructor
 * leaves every reference null except the two lists, which start empty. Callers fill the remaining
 * values in afterwards.
 */
using System.Collections.Generic;
using System.Diagnostics;
namespace RoomData
{
    public partial class RoomInfo
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Autodesk.Revit.DB.Architecture.Room room;

        /// <summary>
        /// LinkedInstance stays null unless it is assigned, so a null value here does not by itself
        /// show whether the room came through a link.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Autodesk.Revit.DB.RevitLinkInstance linkedInstance;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string name;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string label;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Autodesk.Revit.DB.Level level;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Geometry.BoundingVolume placement;

        public virtual Autodesk.Revit.DB.Architecture.Room Room
        {
            get { return room; }
            set { room = value; }
        }

        public virtual Autodesk.Revit.DB.RevitLinkInstance LinkedInstance
        {
            get { return linkedInstance; }
            set { linkedInstance = value; }
        }

        public virtual string Name
        {
            get { return name; }
            set { name = value; }
        }

        public virtual string Label
        {
            get { return label; }
            set { label = value; }
        }

        public virtual Autodesk.Revit.DB.Level Level
        {
            get { return level; }
            set { level = value; }
        }

        /// <summary>
        /// Points and ElementIds start as empty lists, so items can be appended to them without a
        /// null check. A setter can still replace either list with null.
        /// </summary>
        public virtual List<Autodesk.Revit.DB.XYZ> Points
        {
            get { return points; }
            set { points = value; }
        }

        public virtual List<Autodesk.Revit.DB.ElementId> ElementIds
        {
            get { return elementIds; }
            set { elementIds = value; }
        }

        public virtual Geometry.BoundingVolume Placement
        {
            get { return placement; }
            set { placement = value; }
        }

        public RoomInfo()
        {
            Room = null;
            LinkedInstance = null;
            Name = null;
            Label = null;
            Level = null;
            // This line assigns the points field directly, while every other line goes through a
            // property. As a result, an override of the Points setter does not run for this
            // default.
            points = new List<Autodesk.Revit.DB.XYZ>();
            ElementIds = new List<Autodesk.Revit.DB.ElementId>();
            Placement = null;
        }
    }
}
