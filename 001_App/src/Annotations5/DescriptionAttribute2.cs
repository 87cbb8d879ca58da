/*
 * Attaches description text to methods, and one method may carry several of these attributes.
 */
using Annotations5;
using System;
using App.Contracts3;
namespace Annotations5;
[AttributeUsage(AttributeTargets.Method, AllowMultiple = true)]
public class DescriptionAttribute2 : Attribute, IDescribed, IRecord
{
    public virtual string Description { get; } = Resources.StringTable.Text010();
    public DescriptionAttribute2(string description)
    {
        // Overwrites the string-table default from the initializer, with null included.
        Description = description;
    }
}
