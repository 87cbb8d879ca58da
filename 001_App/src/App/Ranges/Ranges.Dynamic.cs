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

    // A span result under the names the result diagrams read it by
    // (Geometry4.DynamicBindingHelpers.BuildIsochrones): its key text, its position along the
    // member (Offset, as the range records place their labels) and the six forces and moments
    // (Span1..Span6 in that order; Span5/Span6 are the pair ComputePlanarLength combines).
    public partial class SpanRecord
    {
        public virtual string Name => PrimaryKey?.ToString();
        public virtual double Position => Offset;
        public virtual double Fx => Span1;
        public virtual double Fy => Span2;
        public virtual double Fz => Span3;
        public virtual double Mx => Span4;
        public virtual double My => Span5;
        public virtual double Mz => Span6;
    }

    public partial class Node
    {
        public virtual IComparable ElementId => ((IMeasureTagged)this).TagLabel;
    }
}
