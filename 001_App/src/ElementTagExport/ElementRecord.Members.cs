using System.Collections.Generic;

namespace ElementTagExport
{
    public partial class ElementRecord
    {
        // The element groups a recorded tag stands for, which PartitionElements (RebarGeometry .5)
        // partitions again and compares new groups with; nothing sets it, so a record brings no
        // group and every partitioned group counts as new.
        public virtual List<ElementGroup> Groups { get; set; } = new List<ElementGroup>();
    }
}
