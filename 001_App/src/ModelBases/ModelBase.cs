using System;

namespace ModelBases
{
    /// <summary>Base of the part's data classes; the classes hold their own state.</summary>
    public class ModelBase
    {
        public ModelBase() { }

        public virtual string Name { get; set; }

        public virtual string Label { get; set; }

        public virtual string DisplayName { get; set; }

        /// <summary>The record's identifier, as the logs name the record.</summary>
        public virtual string Identifier { get; set; }
    }

    /// <summary>Marker of a model record.</summary>
    public interface IEntity { }

    /// <summary>Marker of a record with bounded values.</summary>
    public interface IBounded { }

    /// <summary>A record that element filters can select; the logs name it by identifier and name.</summary>
    public interface ElementFilterItem
    {
        string Identifier { get; }

        string Name { get; }
    }

    /// <summary>Marker of a record that is stored.</summary>
    public interface IPersistable { }

    /// <summary>Base of the record attributes (the descriptors are applied as attributes).</summary>
    public abstract class RecordBase : Attribute { }
}

namespace ModelBases
{
    /// <summary>Marker of a record that holds settings.</summary>
    public interface IConfigurable { }
}
