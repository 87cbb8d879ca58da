// Used by part 007's family loader (compiled in 001).
using x6a2cd1f8a574f009;

namespace Reports
{
    /// <summary>A junction of placed elements; the logs name it by identifier.</summary>
    public class Junction : ModelBase, ElementFilterItem { }
}
