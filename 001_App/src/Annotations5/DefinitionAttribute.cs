/*
 * Attribute that carries one MaskFlags value, set once by its constructor and read through
 * Definition.
 */
using Annotations5;
using System;
using App.Contracts3;
namespace Annotations5;
public class DefinitionAttribute : Attribute, IDescribed, IRecord
{
    public MaskFlags Definition { get; }
    public DefinitionAttribute(MaskFlags definition)
    {
        Definition = definition;
    }
}
