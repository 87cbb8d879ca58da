// Used by part 007's family loader (compiled in 001).
using System.Collections.Generic;
using ModelBases;

namespace Scheduling
{
    /// <summary>A list of parts; the logs name it with its count.</summary>
    public class PartList : ModelBase, ElementFilterItem
    {
        public virtual List<ModelBase> Items { get; set; } = new List<ModelBase>();
    }
}
