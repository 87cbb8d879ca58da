namespace App.Contracts3
{
    /// <summary>
    /// Marker of every record type of the add-in; the records carry their data in their own
    /// properties.
    /// </summary>
    public interface IRecord { }

    /// <summary>
    /// Marker of records that describe something (attributes, labels, keys).
    /// </summary>
    public interface IDescribed { }

    /// <summary>
    /// Marker of the items an entity's Origin collection holds, at most one per concrete type.
    /// </summary>
    public interface Attribute2 { }

    /// <summary>
    /// Marker of the settings and layout types saved as one JSON file each under the storage
    /// path.
    /// </summary>
    public interface Command { }

    /// <summary>
    /// Marker of the value holders (ValueHolder … DecaHolder), whose members are read by position.
    /// </summary>
    public interface ArrayValue { }

    /// <summary>
    /// Marker of records whose columns are read by property name.
    /// </summary>
    public interface ColumnSource { }

    /// <summary>
    /// Marker of column sources that set their values through their own SetOnSink method.
    /// </summary>
    public interface DynamicSource { }

    /// <summary>
    /// Marker of the configuration entries (name lists, ribbon bindings, pane items).
    /// </summary>
    public interface IConfigEntry : IRecord { }
}
