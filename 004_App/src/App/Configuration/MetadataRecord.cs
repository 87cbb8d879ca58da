/*
 * Holds one named metadata entry over MetadataRecordBase: text fields, an untyped current value
 * and default value, and an optional DetailBlock, all starting null.
 */
namespace App.Configuration;

using ReportBlocks;
using ModelBases;
using MetadataBases;

public class MetadataRecord : MetadataRecordBase, IIdentified
{
    public virtual string Name
    {
        get => name;
        set => name = value;
    }

    private string name;

    public virtual string Alias
    {
        get => alias;
        set => alias = value;
    }

    private string alias;

    public virtual object Value
    {
        get => value;
        // The setter's implicit value parameter hides the field, so this.value is needed here. The
        // getter has no such parameter, so value there refers to the field.
        set => this.value = value;
    }

    private object value;

    public virtual object DefaultValue
    {
        get => defaultValue;
        set => defaultValue = value;
    }

    private object defaultValue;

    public virtual string Category
    {
        get => category;
        set => category = value;
    }

    private string category;

    public virtual string Key
    {
        get => key;
        set => key = value;
    }

    private string key;

    public virtual DetailBlock Details
    {
        get => details;
        set => details = value;
    }

    private DetailBlock details;

}
