/*
 * Attribute that gives a method a single label string, stored as passed with no checks.
 */
using Annotations5;
using System;
using App.Contracts3;
namespace Annotations5;
[AttributeUsage(AttributeTargets.Method, AllowMultiple = false)]
public class LabelAttribute2 : Attribute, IDescribed, IRecord
{
    public virtual string Label { get; }
    public LabelAttribute2(string label)
    {
        Label = label;
    }
}
