/*
 * Holds an immutable composite key with two comparable keys, a label, a kind, three payloads and a
 * weight. CompareTo orders keys by SecondaryKey first, then PrimaryKey, then Label, then Kind.
 * Weight, KeyType and the payloads never affect ordering.
 */
using System;
using Core;
using Measures;

namespace App.Records;

public class CompositeSortKey : IScored, IOrderedKey, IDescribable, IComparable<IOrderedKey>, IDescribed2, IRanked, IWeighted
{
    public virtual IComparable PrimaryKey { get; }

    public virtual IComparable SecondaryKey { get; }

    public virtual string Label { get; }

    public virtual Type KeyType { get; }

    public virtual double Weight2 { get; }

    public virtual CompositeKeyKind Kind { get; }

    public virtual object FirstPayload { get; }

    public virtual object SecondPayload { get; }

    public virtual object ThirdPayload { get; }

    /// <summary>
    /// Stores each argument as given with no checks; weight defaults to zero when omitted.
    /// </summary>
    public CompositeSortKey(IComparable primaryKey, IComparable secondaryKey, string label, Type keyType, CompositeKeyKind kind, object firstPayload, object secondPayload, object thirdPayload, double weight = 0d)
    {
        PrimaryKey = primaryKey;
        SecondaryKey = secondaryKey;
        Label = label;
        KeyType = keyType;
        Kind = kind;
        FirstPayload = firstPayload;
        SecondPayload = secondPayload;
        ThirdPayload = thirdPayload;
        Weight2 = weight;
    }

    public int CompareTo(IOrderedKey other)
    {
        // A key of any other type is ordered by comparing runtime type names.
        if (!(other is CompositeSortKey key)) return GetType().Name.CompareTo(other.GetType().Name);

        // The secondary key decides first: a key with primary 2 and secondary "a" sorts before one
        // with primary 1 and secondary "b".
        int result = SecondaryKey.CompareTo(key.SecondaryKey);
        if (result != 0) return result;

        result = PrimaryKey.CompareTo(key.PrimaryKey);
        if (result != 0) return result;

        result = Label.CompareTo(key.Label);
        if (result != 0) return result;

        return Kind.CompareTo(key.Kind);
    }
}
