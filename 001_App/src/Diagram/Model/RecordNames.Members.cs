// A member of the routing records under the name the Routing code reads it by.
using System.Collections.Generic;
using Geometry;

namespace Diagram.Model
{
    public partial class RangeSettings
    {
        // A block's range settings are found by the kind of their reading.
        public virtual SharedKindP Direction { get => Context.Kind; set => Context.Kind = value; }
    }
}
