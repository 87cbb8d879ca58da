/*
 * Attribute that gives a method one group name, and a method may carry it at most once.
 */
using Annotations5;
using System;
using App.Contracts3;
namespace Annotations5;
[AttributeUsage(AttributeTargets.Method, AllowMultiple = false)]
public class GroupAttribute : Attribute, IDescribed, IRecord
{
    public virtual string Group { get; }
    public GroupAttribute(string group)
    {
        Group = group;
    }
}
