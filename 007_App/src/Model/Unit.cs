using System.Collections.Generic;
using System.Xml.Serialization;

namespace Model
{
    public class Unit : ModelBase
    {
        /// <summary>
        /// Level starts at -1, which sets a new unit apart from any level of zero or above.
        /// </summary>
        public virtual int Level { get; set; } = -1;
        /// <summary>
        /// Home and Goal start as null, while Waypoints and Routes start empty.
        /// </summary>
        public virtual x22e585460b2c5857.Node Home { get; set; } = default!;
        public virtual x22e585460b2c5857.Node Goal { get; set; } = default!;
        public virtual List<x22e585460b2c5857.Node> Waypoints { get; set; } = new List<x22e585460b2c5857.Node>();
        public virtual List<x22e585460b2c5857.Node> Routes { get; set; } = new List<x22e585460b2c5857.Node>();

    }
}
