// Used by part 007's family loader (compiled in 001): the rules
// that host objects are distributed into (their own segments, or the chains they lie on).
using System.Collections.Generic;
using Geometry;
using ModelBases;

namespace HostRules
{
    public class SegmentRule : ModelBase, ElementFilterItem
    {
        public virtual List<Curve2> Segments { get; set; } = new List<Curve2>();
    }

    public class ChainRule : ModelBase, ElementFilterItem
    {
        public virtual List<CompositeCurve> Chains { get; set; } = new List<CompositeCurve>();
    }
}
