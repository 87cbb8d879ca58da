// The sort contracts' members stand in these records under other names, in declaration order (as
// App.Ranges.OrderedRecord, the same four-key record, joins them): IMeasureDual.FirstLabel/
// SecondLabel = the primary/secondary key, IMeasureTagged.TagLabel = the tertiary key,
// IMeasureLabeled.Label = the quaternary key; a group's tag and label are its two keys and its
// members are Members2.
using App.Contracts2;

namespace App.Ordering
{
    public abstract partial class OrderedRecord
    {
        System.IComparable IMeasureDual.FirstLabel => PrimaryKey;
        System.IComparable IMeasureDual.SecondLabel => SecondaryKey;
        System.IComparable IMeasureTagged.TagLabel => TertiaryKey;
        System.IComparable IMeasureLabeled.Label => QuaternaryKey;
    }

    public partial class OrderedGroup
    {
        System.IComparable IMeasureTagged.TagLabel => GroupKey;
        System.IComparable IMeasureLabeled.Label => SubKey;
        System.Collections.Generic.IReadOnlyList<OrderedRecord> IMeasureCollection<OrderedRecord>.Members => Members2;
    }
}
