/*
 * Attribute that ties a method to a target type and a required flag.
 */
using Annotations5;
using System;
using App.Contracts3;
namespace Annotations5;
[AttributeUsage(AttributeTargets.Method, AllowMultiple = false)]
public class TypeAttribute : Attribute, IDescribed, IRecord
{
    public virtual Type TargetType { get; } = null;
    public virtual bool IsRequired { get; } = false;
    /// <summary>
    /// Leaves TargetType null and IsRequired false, so TargetType may be null on any instance.
    /// </summary>
    public TypeAttribute()
    {
    }
    public TypeAttribute(Type targetType, bool isRequired)
    {
        TargetType = targetType;
        IsRequired = isRequired;
    }
}
