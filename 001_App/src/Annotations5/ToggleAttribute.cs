/*
 * Attribute for properties that holds two independent flags, required and optional, both false
 * unless given.
 */
using Annotations5;
using System;
using App.Contracts3;
namespace Annotations5;
[AttributeUsage(AttributeTargets.Property, AllowMultiple = false)]
public class ToggleAttribute : Attribute, IDescribed, IRecord
{
    public virtual bool IsRequired { get; }
    public virtual bool IsOptional { get; }
    /// <summary>
    /// Nothing here stops both flags from being true at once.
    /// </summary>
    public ToggleAttribute(bool isRequired = false, bool isOptional = false)
    {
        IsRequired = isRequired;
        IsOptional = isOptional;
    }
}
