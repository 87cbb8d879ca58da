/*
 * Immutable sort key made of two comparable keys, a kind, a weight and a read-only list of items.
 * CompareTo orders by SecondaryKey, then PrimaryKey, then Kind. Unlike CompositeSortKey it has no
 * label step. Weight, KeyType and Items never affect ordering.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Core;
using Measures;

namespace App.Records;

public class SortKey : ISequence<SortKeyItem>, IOrderedKey, IDescribable, IComparable<IOrderedKey>, IDescribed2
{
    public virtual IComparable PrimaryKey { get; }

    public virtual IComparable SecondaryKey { get; }

    public virtual Type KeyType { get; }

    public virtual SortKeyKind Kind { get; }

    public virtual IReadOnlyList<SortKeyItem> Items { get; }

    public virtual double Weight { get; }

    public SortKey(IComparable primaryKey, IComparable secondaryKey, double weight, Type keyType, SortKeyKind kind, IEnumerable<SortKeyItem> items)
    {
        PrimaryKey = primaryKey;
        SecondaryKey = secondaryKey;
        Weight = weight;
        KeyType = keyType;
        Kind = kind;
        // Copies the items into a new list, so later changes to the caller's collection do not
        // show here; null yields an empty list.
        Items = items == null
            ? new ReadOnlyCollection<SortKeyItem>(new List<SortKeyItem>())
            : new ReadOnlyCollection<SortKeyItem>(items.ToList());
    }

    public int CompareTo(IOrderedKey other)
    {
        // Keys of another type are ordered by their runtime type names.
        if (!(other is SortKey key)) return GetType().Name.CompareTo(other.GetType().Name);

        int result = SecondaryKey.CompareTo(key.SecondaryKey);
        if (result != 0) return result;

        result = PrimaryKey.CompareTo(key.PrimaryKey);
        if (result != 0) return result;

        return Kind.CompareTo(key.Kind);
    }
}
