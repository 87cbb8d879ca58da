/*
 * Member-less marker attribute for classes and interfaces.
 */
using System;
using App.Core;

namespace Annotations2;

[AttributeUsage(AttributeTargets.Class | AttributeTargets.Interface)]
public class ClassMarkerAttribute2 : Attribute, IValued
{
}
