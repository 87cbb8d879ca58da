using System;
using System.Collections.Generic;
using System.Linq;
using App.Core;
using Contouring.Text;

namespace Annotations2;

[AttributeUsage(
    AttributeTargets.Method,
    AllowMultiple = true
)]
public class TagsAttribute : Attribute, IAmount, IValued
{
    /// <summary>
    /// Several instances may mark one method, each with its own name and tags.
    /// </summary>
    public virtual List<string> Tags { get; private set; } = new();

    public virtual string Name { get; private set; } = StringTable.GetString1();

    /// <param name="tags">The tags; the list is copied.</param>
    public TagsAttribute(string? name, List<string> tags)
    {
        Name = name;
        Tags = tags.ToList();
    }

    /// <param name="tags">Tags separated with a comma (,), for example: "1,2,3". Surrounding whitespace is trimmed from each tag.</param>
    public TagsAttribute(string? name, string tags)
    {
        Name = name;
        // Splitting keeps empty entries, so "a,,b" gives three tags with an empty middle one, and
        // an empty string gives one empty tag.
        Tags = tags.Split(',').Select(a => a.Trim()).ToList();
    }
}
