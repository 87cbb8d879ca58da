/*
 * Holds two read-only collections of arbitrary objects that are captured when an instance is
 * built.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Core;

namespace App.Tracing;

public class ItemGroups : RecordBase, IDescribed2, IDescribable
{
    public virtual ReadOnlyCollection<object> FirstItems { get; set; }

    public virtual ReadOnlyCollection<object> SecondItems { get; set; }

    /// <summary>
    /// Copies each sequence with ToList, so later changes to the source do not show here. A null
    /// argument becomes an empty collection. The public setters can still replace either collection
    /// afterwards.
    /// </summary>
    public ItemGroups(IEnumerable<object> firstItems, IEnumerable<object> secondItems)
    {
        FirstItems = new ReadOnlyCollection<object>(firstItems == null ? new List<object>() : firstItems.ToList());
        SecondItems = new ReadOnlyCollection<object>(secondItems == null ? new List<object>() : secondItems.ToList());
    }
}
