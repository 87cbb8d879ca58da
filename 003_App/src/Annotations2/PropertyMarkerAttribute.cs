/*
 * Member-less marker attribute for properties.
 */
using System;
using App.Core;

namespace Annotations2;

[AttributeUsage(AttributeTargets.Property)]
public class PropertyMarkerAttribute : Attribute, IAmount, IValued
{
}
