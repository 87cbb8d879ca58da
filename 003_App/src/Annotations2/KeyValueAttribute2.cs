/*
 * Attribute pairing a key with a value on constructors or methods. AllowMultiple lets one member
 * carry several pairs.
 */
using System;
using App.Core;
using Contouring.Text;

namespace Annotations2;

[AttributeUsage(
    AttributeTargets.Constructor | AttributeTargets.Method,
    AllowMultiple = true
)]
public class KeyValueAttribute2 : Attribute, IAmount, IValued
{
    public virtual string? Key { get; private set; } = StringTable.GetDefaultText();

    public virtual string Value { get; private set; } = StringTable.GetString1();

    /// <summary>
    /// Both properties are always overwritten here.
    /// </summary>
    public KeyValueAttribute2(string? key, string? value = "")
    {
        Key = key;
        Value = value;
    }
}
