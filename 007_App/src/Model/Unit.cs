/*
 * Records a unit's level, home and goal nodes, and lists of waypoints and routes. Both lists start
 * empty, while Home and Goal stay null until assigned.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Model
{
    public class Unit : ModelBase
    {
        /// <summary>
        /// A new Unit starts at level -1 rather than 0 until a level is set.
        /// </summary>
        public virtual int Level { get; set; } = -1;
        public virtual ShapeModels.Node Home { get; set; } = default!;
        public virtual ShapeModels.Node Goal { get; set; } = default!;
        public virtual List<ShapeModels.Node> Waypoints { get; set; } = new List<ShapeModels.Node>();
        public virtual List<ShapeModels.Node> Routes { get; set; } = new List<ShapeModels.Node>();

    }
}
