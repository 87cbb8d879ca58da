// The contract members stand in these records under other names. Each is joined to the record's
// own property of the member's type, in declaration order (as in the other record folders).
namespace App.Records2
{
    public partial class EventRecord
    {
        App.Trees.Condition App.Trees.IStamped.Condition { get => Kind; }
        string App.Trees.IStamped.Code { get => Name; }
        System.DateTime App.Trees.IStamped.Stamp { get => Timestamp; }
    }

    public partial class TreeItem
    {
        App.Trees.Condition App.Trees.IStamped.Condition { get => State; }
        string App.Trees.IStamped.Code { get => Name; }
        System.DateTime App.Trees.IStamped.Stamp { get => CreatedUtc; }
    }

    public partial class RangeKey
    {
        System.Collections.Generic.IReadOnlyList<TextSortableRecord> App.Contracts2.IMeasureCollection<TextSortableRecord>.Members { get => Entries; }
    }

    public partial class SortKey
    {
        System.IComparable App.Contracts2.IMeasureTagged.TagLabel { get => HighKey; }
        System.IComparable App.Contracts2.IMeasureLabeled.Label { get => LowKey; }
        double App.Contracts2.IMeasure.MeasureValue { get => Score; }
    }

    public partial class SortableRecord
    {
        System.IComparable App.Contracts2.IMeasureTagged.TagLabel { get => Rank; }
        System.IComparable App.Contracts2.IMeasureLabeled.Label { get => Order; }
        double App.Contracts2.IMeasure.MeasureValue { get => Weight; }
    }

    public partial class TextSortableRecord
    {
        System.IComparable App.Contracts2.IMeasureTagged.TagLabel { get => StartKey; }
        System.IComparable App.Contracts2.IMeasureLabeled.Label { get => EndKey; }
        double App.Contracts2.IMeasure.MeasureValue { get => Ratio; }
    }
}
