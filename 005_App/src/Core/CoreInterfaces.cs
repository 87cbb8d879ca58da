/*
 * Declares the core identity contracts. INamed, IValued and IWritable extend IHasKey, and
 * IWritable makes Value settable where IValued keeps it read-only. IIdentifier is comparable to
 * other identifiers, and IProperties bundles an id, a name, metadata, string tags and a keyed
 * value map.
 */
using System;
using System.Collections.Generic;

namespace Core
{
    public interface INamed : IHasKey, IDescribable
    {
        string Name { get; }
    }

    public interface IValued : IHasKey, IDescribable
    {
        object Value { get; }
    }

    public interface IWritable : IHasKey, IDescribable
    {
        object Value { get; set; }
    }

    /// <summary>
    /// C# is case-sensitive, so DDB and DDb are two separate members that an implementer must
    /// supply separately.
    /// </summary>
    public interface IDescribed : IDescribed2, IDescribable
    {
        string Title { get; }

        string Description { get; }

        string DDB { get; }

        string DDb { get; }
    }

    /// <summary>
    /// A class can satisfy ToString, Equals and GetHashCode with the public members it inherits
    /// from object, unless it overrides them.
    /// </summary>
    public interface IIdentifier : IComparable<IIdentifier>, IDescribable
    {
        string Code { get; }

        string DisplayName { get; }

        string ToString();

        bool Equals(object other);

        int GetHashCode();
    }

    /// <summary>
    /// Tags is a HashSet, so adding the same string twice keeps one copy. Values maps each string
    /// key to a single object.
    /// </summary>
    public interface IProperties : IDescribable
    {
        Guid Id { get; set; }

        string Name { get; set; }

        Metadata2 Metadata { get; set; }

        HashSet<string> Tags { get; set; }

        Dictionary<string, object> Values { get; set; }
    }
}
