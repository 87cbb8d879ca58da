using System;
using System.Collections.Generic;
using System.Linq;
using App.Core;

namespace Annotations2;

/// <summary>
/// Only one instance is allowed per class, so every valid type goes into a single list.
/// </summary>
[AttributeUsage(
    AttributeTargets.Class
)]
public class ValidTypesAttribute : Attribute, IAmount, IValued
{
    public virtual List<Type> ValidTypes { get; private set; } = new();

    /// <param name="validTypes">The valid types; the list is copied.</param>
    public ValidTypesAttribute(List<Type> validTypes)
        => ValidTypes = validTypes.ToList();

    /// <param name="validTypes">The valid types.</param>
    public ValidTypesAttribute(params Type[] validTypes)
        => ValidTypes = validTypes.ToList();
}
