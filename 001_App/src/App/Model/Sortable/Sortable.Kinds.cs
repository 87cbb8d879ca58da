// Group kinds that Analysis' FilterByLowerBound/FilterByUpperBound (GeometryExtensions.2.cs) test
// for, held by no file of parts 001-007: a range group keeps the groups whose key lies at or past
// the bound, a value group the one whose key is the bound; their key is the group's GroupKey.
// Written from those callers (r22val, guess), with the key comparisons they call; a missing key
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
