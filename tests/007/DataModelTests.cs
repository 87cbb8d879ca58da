using System.Collections.Generic;
using System.Linq;
using App.Keys;
using App.Ranking;
using App.Sorting;
using Xunit;

/// <summary>The data model's one rule: sortable items order by key, then group, then label, then order.</summary>
public class Part007DataModelTests
{
    [Fact]
    public void ItemsSortByKeyThenGroupThenLabelThenOrderAndGroupsByName()
    {
        var items = new List<PrioritizedItem>
        {
            new PrioritizedItem("b", "a", "a", 0, 9),
            new PrioritizedItem("a", "a", "z", 2, 1),
            new PrioritizedItem("a", "z", "a", 0, 5),
            new PrioritizedItem("a", "a", "z", 1, 3),
        };

        var sorted = items.OrderBy(i => (IRangeValue)i, Comparer<IRangeValue>.Create((x, y) => ((SortableItem)x).CompareTo(y))).ToList();

        // (key, label, group, order, priority): the group decides before the label (label z with
        // group a comes first), the order only on a tie; priority never takes part.
        Assert.Equal(new[] { 5.0, 3.0, 1.0, 9.0 }, sorted.Select(i => i.Priority));
        var group = new SortableGroup("g", "t", 0, items);
        Assert.True(group.CompareTo(new SortableGroup("h", "a", 0, null)) < 0);
        // A value of another kind is ordered by type name.
        Assert.True(items[0].CompareTo(group) < 0);
    }
}
