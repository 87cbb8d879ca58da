// The key a range record or node is matched to its record by, under the name the dynamic
// dispatch (Geometry4.DynamicBindingHelpers.BuildSectionsByKey) reads it: the record's tag
// (IMeasureTagged.TagLabel).
using System;
using App.Contracts2;

namespace App.Ranges
{
    public partial class OrderedRecord
    {
        public virtual IComparable ElementId => ((IMeasureTagged)this).TagLabel;
    }

    public partial class OrderedRecord2
    {
        public virtual IComparable ElementId => ((IMeasureTagged)this).TagLabel;
    }

    public partial class Node
    {
        public virtual IComparable ElementId => ((IMeasureTagged)this).TagLabel;
    }
}
