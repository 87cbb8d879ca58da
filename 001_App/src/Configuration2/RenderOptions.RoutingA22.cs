// Route settings the column layout of Routing Route(bounds, …)/CreateRouteCandidates reads and no
// file held (issue 5 job 3, round 22); plain settings, defaults from how the code uses them (guesses).
using System.Collections.Generic;
using Diagram.Model;

namespace Configuration2
{
    public partial class RenderOptions
    {
        // NaN: unset, the caller then takes a quarter of the tallest tag.
        public virtual double TagBuffer { get; set; } = double.NaN;
        // The minimum column height ratio is the first entry's value (90-degree columns only);
        // one reading of 0 by default, so the clearance is ColumnBoundaryClearance alone.
        public virtual List<Reading> ColumnHeightRatios { get; set; } = new List<Reading> { new Reading() };
        public virtual double ColumnBoundaryClearance { get; set; } = 0;
    }
}
