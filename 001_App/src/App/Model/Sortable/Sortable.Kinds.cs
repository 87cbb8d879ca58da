// Group kinds that Analysis' FilterByLowerBound/FilterByUpperBound (GeometryExtensions.Filters.cs) test
// for: a range group keeps the groups whose key lies at or past the bound, a value group the one
// whose key is the bound; their key is the group's GroupKey. The key comparisons are the ones
// those filters call; a missing key
// (the ?. of a group of the other kind) is at neither side.
namespace App.Model.Sortable
{
    public class RangeGroup : SortableGroup
    {
        public RangeGroup(System.IComparable groupKey, System.IComparable groupName, double groupWeight, System.Collections.Generic.IEnumerable<SortableKey> children)
            : base(groupKey, groupName, groupWeight, children)
        {
        }
    }

    public class ValueGroup : SortableGroup
    {
        public ValueGroup(System.IComparable groupKey, System.IComparable groupName, double groupWeight, System.Collections.Generic.IEnumerable<SortableKey> children)
            : base(groupKey, groupName, groupWeight, children)
        {
        }
    }

    public static class SortableKeyBounds
    {
        public static bool IsAtLeast(this System.IComparable key, System.IComparable bound) => key != null && key.CompareTo(bound) >= 0;

        public static bool IsAtMost(this System.IComparable key, System.IComparable bound) => key != null && key.CompareTo(bound) <= 0;
    }
}
