// Members of ElementConverters that the wall records of ElementConverters.Placement call
// (BuildBoundedWall, ResolveWall): a host type's layer map, a wall's holes and the two kinds of
// inserts it holds.
using System.Collections.Generic;
using App.Contracts3;
using Autodesk.Revit.DB;
using Geometry;
using Model;
using Options;

namespace RevitExtensions
{
    public static partial class ElementConverters
    {
        /// <summary>A hole of a wall's outline as an entry of the wall record, as ShapeFactory keeps obstacles: a NoteRecord of the shape.</summary>
        public static IParentBinding TraverseSpaceSeparatorToMesh(this ConstraintGroup hole) => hole == null ? null : new NoteRecord { Ticket = hole };

        /// <summary>An insert with a door or window role (ToUnitRole): it becomes a hosted-instance record.</summary>
        public static bool IsSwingDoor(this FamilyInstance insert) => insert != null && ElementExtensions.ToUnitRole(insert.Category) != null;

        /// <summary>Any other insert: only its opening in the wall is kept.</summary>
        public static bool IsSlidingDoor(this FamilyInstance insert) => insert != null && !IsSwingDoor(insert);

        /// <summary>The insert's opening in the wall (FindHostedPart) as a NoteRecord; none without an opening.</summary>
        public static IParentBinding TraverseSlidingDoorToMesh(this FamilyInstance insert, Wall wall, ConfigRoot config = null, Dictionary<string, List<IEntity>> cache = null)
        {
            Element2 opening = ElementExtensions.FindHostedPart(insert, wall, config);
            return opening == null ? null : new NoteRecord { Ticket = opening };
        }
    }
}
