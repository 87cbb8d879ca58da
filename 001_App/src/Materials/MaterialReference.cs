// Used by part 007's family loader (compiled in 001).
using System.Collections.Generic;
using ModelBases;
using xa8e7d3177ba649f6;

namespace Materials
{
    /// <summary>The source of a family element: its family data, its material (leg) and the file name its built family is saved under.</summary>
    public class MaterialReference : ModelBase, ElementFilterItem
    {
        public virtual FamilyData Family { get; set; }

        public virtual Leg Leg { get; set; }

        public virtual string FileName { get; set; }
    }

    /// <summary>A material: the records it is made of (its band handlers decide the family's visibility filter mode).</summary>
    public class Leg : ModelBase, ElementFilterItem
    {
        public virtual List<ModelBase> Items { get; set; } = new List<ModelBase>();
    }
}
