// The root of 005's record model. IDescribable, IDescribed2, IHasKey and IQuantity are marker
// interfaces (no caller reads a member through them); RecordBase is the base of the records and
// holds the IProperties members and the text properties that the records override.
using System;
using System.Collections.Generic;

namespace Core
{
    public interface IDescribable { }

    public interface IDescribed2 { }

    public interface IHasKey { }

    public interface IQuantity { }

    /// <summary>An unordered collection of items of a record (children, points, values).</summary>
    public class Bag<T> : List<T>
    {
        public Bag() { }

        public Bag(IEnumerable<T> items) : base(items) { }
    }

    /// <summary>Two values: the flag or key in DDD and the value in DDd.</summary>
    public class Pair<TFirst, TSecond>
    {
        public TFirst DDD { get; set; }

        public TSecond DDd { get; set; }
    }

    public abstract class RecordBase : IProperties, IDescribable
    {
        public virtual Guid Id { get; set; } = Guid.NewGuid();

        public virtual string Name { get; set; }

        public virtual Metadata2 Metadata { get; set; }

        public virtual HashSet<string> Tags { get; set; } = new HashSet<string>();

        public virtual Dictionary<string, object> Values { get; set; } = new Dictionary<string, object>();

        public virtual string Title { get; set; }

        public virtual string Label { get; set; }

        public virtual string Label2 { get; set; }

        public virtual string Code { get; set; }

        public virtual string Identifier { get; set; }

        public virtual string Text { get; set; }

        /// <summary>The name a setting item's control carries (Families.IFamilyInfo): the record's name.</summary>
        public virtual string FamilyName { get => Name; set => Name = value; }

        public virtual string TypeName { get; set; }
    }
}

namespace Core
{
    /// <summary>The metadata of a record; a copy is made with the copy constructor.</summary>
    public class Metadata2 : Dictionary<string, object>
    {
        public Metadata2() { }

        public Metadata2(Metadata2 source) : base(source ?? new Metadata2()) { }
    }
}

namespace Core
{
    /// <summary>A set of strings that the usage log saves as a JSON snapshot.</summary>
    public interface IStringSet { }
}

namespace Core
{
    /// <summary>The row type of a table read without a target type.</summary>
    public class DefaultType : RecordBase
    {
        /// <summary>The columns of the row that name no property of the type.</summary>
        public virtual Dictionary<string, object> Extra { get; set; }
    }
}
