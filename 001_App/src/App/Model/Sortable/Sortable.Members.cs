// The sort contracts' members stand in these records under other names, in declaration order:
// IMeasureTagged.TagLabel = the first key, IMeasureLabeled.Label = the second, IMeasure.MeasureValue
// = the weight, IMeasureCollection.Members = the group's children.
using App.Contracts2;

namespace App.Model.Sortable
{
    public abstract partial class SortableKey
    {
        System.IComparable IMeasureTagged.TagLabel => Primary;
        System.IComparable IMeasureLabeled.Label => Secondary;
        double IMeasure.MeasureValue => Ordinal;
    }

    public partial class SortableGroup
    {
        System.IComparable IMeasureTagged.TagLabel => GroupKey;
        System.IComparable IMeasureLabeled.Label => GroupName;
        double IMeasure.MeasureValue => GroupWeight;
        System.Collections.Generic.IReadOnlyList<SortableKey> IMeasureCollection<SortableKey>.Members => Children;

        /// <summary>The first and second key under the names Analysis DistinctKeys/DistinctSortKeys read.</summary>
    }
}

namespace Model.Nodes
{
    public partial class SortableItem
    {
        System.IComparable IMeasureTagged.TagLabel => PrimarySortKey;
        System.IComparable IMeasureLabeled.Label => SecondarySortKey;
        double IMeasure.MeasureValue => SortWeight;
    }
}
