/*
 * Attribute giving classes, enums, methods or interfaces a title and an optional subtitle, both
 * fixed at construction by private setters.
 */
using System;
using App.Core;
using Contouring.Text;

namespace Annotations2;

[AttributeUsage(
    AttributeTargets.Class | AttributeTargets.Enum | AttributeTargets.Method | AttributeTargets.Interface
)]
public class LabelAttribute2 : Attribute, IAmount, IValued
{
    public virtual string Subtitle { get; private set; } = StringTable.GetString1();

    public virtual string Title { get; private set; } = StringTable.GetDefaultText();

    /// <summary>
    /// When the subtitle is omitted, it defaults to an empty string.
    /// </summary>
    public LabelAttribute2(string title, string? subtitle = "")
    {
        Subtitle = subtitle;
        Title        = title;
    }
}
