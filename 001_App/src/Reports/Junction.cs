// Used by part 007's family loader (compiled in 001).
using ModelBases;

namespace Reports
{
    /// <summary>A junction of placed elements; the logs name it by identifier.</summary>
    public class Junction : ModelBase, ElementFilterItem { }
}
