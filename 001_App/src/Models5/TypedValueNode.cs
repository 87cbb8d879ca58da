/*
 * Describes a configuration value by name, by runtime Type and by a string-keyed property bag that
 * starts empty.
 */
using System;
using System.Collections.Generic;
using App.Contracts3;
using Resources;

namespace Models5;

public class TypedValueNode : ConfigBase, IRecord
{
    /// <summary>
    /// The starting name comes from the resource table, not a literal.
    /// </summary>
    private string name = StringTable.Text010();

    /// <summary>
    /// ValueType stays null until it is set, so code reading it has to allow for a missing type.
    /// </summary>
    private Type valueType = null;

    private Dictionary<string, object> properties = new Dictionary<string, object>();

    public virtual string Name
    {
        get
        {
            return name;
        }
        set
        {
            name = value;
        }
    }

    public virtual Type ValueType
    {
        get
        {
            return valueType;
        }
        set
        {
            valueType = value;
        }
    }

    public virtual Dictionary<string, object> Properties
    {
        get
        {
            return properties;
        }
        set
        {
            properties = value;
        }
    }
}
