/*
 * Attribute for constructors and methods that holds a group, a label and an optional
 * DescriptionAttributeBase handler. The three-argument constructors chain through the two-argument
 * one to set group and label, then choose the handler.
 */
using System;
using App.Core;
using Contouring.Text;

namespace Annotations2;

[AttributeUsage(
    AttributeTargets.Constructor | AttributeTargets.Method
)]
public class HandlerAttribute : Attribute, IAmount, IValued
{
    public virtual string Group => _group;

    public virtual string Label => _label;

    public virtual DescriptionAttributeBase? Handler => _handler;

    private readonly string? _group = StringTable.GetString1();
    private readonly string? _label = StringTable.GetString1();
    private readonly DescriptionAttributeBase? _handler;

    /// <summary>
    /// Only the label is set here, so the group keeps its StringTable initializer value.
    /// </summary>
    public HandlerAttribute(string? label) => _label = label;

    public HandlerAttribute(
        string? group,
        string? label
        )
    {
        _group = group;
        _label = label;
    }

    /// <param name="handlerType">A non-abstract type deriving from DescriptionAttributeBase; an instance of it becomes the handler.</param>
    public HandlerAttribute(
        string? group,
        string? label,
        Type? handlerType
        ) : this(group, label)
    {
        // If the type is null, not assignable to DescriptionAttributeBase, or abstract, the
        // handler silently stays null. Otherwise the type's parameterless constructor creates it.
        if (handlerType != null && typeof(DescriptionAttributeBase).IsAssignableFrom(handlerType) && !handlerType.IsAbstract) _handler = (DescriptionAttributeBase)Activator.CreateInstance(handlerType)!;
    }

    /// <param name="handler">An instance of DescriptionAttributeBase.</param>
    public HandlerAttribute(
        string? group,
        string? label,
        DescriptionAttributeBase? handler
        ) : this(group, label)
    {
        _handler = handler;
    }
}
