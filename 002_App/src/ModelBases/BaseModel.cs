using System;
using System.Collections.Generic;

namespace ModelBases
{
    /// <summary>Marker of a record with an identity.</summary>
    public interface IIdentified { }

    /// <summary>Marker of a record that carries descriptions.</summary>
    public interface IDescribed { }

    /// <summary>Marker of a record whose properties carry descriptor attributes.</summary>
    public interface IAttributed { }

    /// <summary>Marker of a shape with bounds.</summary>
    public interface IBounded { }

    /// <summary>Marker of a shape that can be described.</summary>
    public interface IDescribable { }

    /// <summary>Marker of a shape made of points.</summary>
    public interface IPointCollection { }

    /// <summary>Marker of a shape that can be projected.</summary>
    public interface IProjectable { }

    /// <summary>Marker of an entity record (listed beside DataEntityBase in the records' bases).</summary>
    public interface EntityBase { }

    /// <summary>
    /// Base of the part's data records: the common labels, which a record overrides under the name
    /// it uses, plus the attributes, id, tags and metadata that a converted record copies.
    /// </summary>
    public class DataEntityBase
    {
        public virtual string Name { get; set; }
        public virtual string Label { get; set; }
        public virtual string Title { get; set; }
        public virtual string Symbol { get; set; }
        public virtual string Heading { get; set; }
        public virtual string Exchange { get; set; }
        public virtual string Caption { get; set; }
        public virtual Dictionary<string, object> Attributes { get; set; } = new Dictionary<string, object>();
        public virtual Guid Id { get; set; } = Guid.NewGuid();
        public virtual HashSet<string> Tags { get; set; } = new HashSet<string>();
        public virtual EntityMetadata Metadata { get; set; } = new EntityMetadata();
    }

    /// <summary>Free-form metadata of a record; the copy constructor copies the entries.</summary>
    public class EntityMetadata : Dictionary<string, object>
    {
        public EntityMetadata() { }

        public EntityMetadata(EntityMetadata other) : base(other ?? new EntityMetadata()) { }
    }
}

namespace ModelBases
{
    /// <summary>Marker of a record that is stored.</summary>
    public interface IPersistable { }

    /// <summary>Marker of a record that holds a collection of T.</summary>
    public interface IEntityCollection<T> { }

    /// <summary>A list of records that tells its observers of each change.</summary>
    public class ObservableList<T> : System.Collections.ObjectModel.ObservableCollection<T> { }
}
