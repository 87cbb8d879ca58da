/*
 * Attribute that gives classes, enums, methods or interfaces a name plus an optional group, value
 * type and format. Private setters fix these values at construction.
 */
using System;
using App.Core;
using Contouring.Text;

namespace Annotations2;

[AttributeUsage(
    AttributeTargets.Class | AttributeTargets.Enum | AttributeTargets.Method | AttributeTargets.Interface
)]
public class BindingAttribute : Attribute, IAmount, IValued
{
    public virtual string Group { get; private set; } = StringTable.GetString1();

    public virtual string? Name { get; private set; } = StringTable.GetDefaultText();

    public virtual Type? ValueType { get; private set; }

    public virtual string Format { get; private set; } = StringTable.GetString1();

    /// <summary>
    /// The constructor assigns all four properties, so none of the StringTable initializer values
    /// outlives construction.
    /// </summary>
    public BindingAttribute(string name, string? group = "", Type? valueType = null, string? format = "")
    {
        Group = group;
        Name      = name;
        ValueType  = valueType;
        Format = format;
    }
}
