/*
 * Attribute that gives a method one name string, and only one may be applied per method.
 */
using Annotations5;
using System;
using App.Contracts3;
namespace Annotations5;
[AttributeUsage(AttributeTargets.Method, AllowMultiple = false)]
public class NameAttribute : Attribute, IDescribed, IRecord
{
    public virtual string Name { get; }
    public NameAttribute(string name)
    {
        Name = name;
    }
}
