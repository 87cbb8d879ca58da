// Interfaces of part 003's own models: the models implement them as markers and the generic
// helpers use them as constraints.
namespace App.Core
{
    /// <summary>A model whose values are read and written through its properties (saved, compared, listed).</summary>
    public interface IValued { }

    /// <summary>
    /// A model that can be created empty and filled again (rows read back from a store); rules
    /// read its name, its components and its stored values (Builders/ComparisonExtensions.cs).
    /// </summary>
    public interface IResettable
    {
        string Name { get; }
        ComponentCollection Components { get; }
        System.Collections.Generic.Dictionary<string, object> Properties { get; }
    }

    /// <summary>A model that carries an amount or a collection of values.</summary>
    public interface IAmount { }

    /// <summary>A plain record of values (pairs, triples, slot records).</summary>
    public interface IRecord { }

    /// <summary>A value identified by its key (<see cref="NamedValue"/> compares and sorts by it).</summary>
    public interface IKeyed
    {
        string Key { get; }
    }

    /// <summary>A part attached to a model, kept one per runtime type in a <see cref="ComponentCollection"/>.</summary>
    public interface AttributeInfo { }

    /// <summary>A model that carries a name or label.</summary>
    public interface INamed { }

    /// <summary>A model that holds a list of other models.</summary>
    public interface IEntityContainer { }

    /// <summary>A section of a configuration.</summary>
    public interface IConfigSection { }

    /// <summary>A source of configuration values.</summary>
    public interface ConfigSource { }
}
