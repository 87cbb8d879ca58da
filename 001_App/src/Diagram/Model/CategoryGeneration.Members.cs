using System.Collections.Generic;
using Geometry;

namespace Diagram.Model
{
    /// <summary>
    /// Routing figures of a node: the collision cost and the merge count, each a value of its own
    /// (Weight and Density are not read by the routing code).
    /// </summary>
    public partial class Metrics3
    {
        public virtual double Cost { get; set; }
        public virtual double Extension { get; set; }
    }
}
