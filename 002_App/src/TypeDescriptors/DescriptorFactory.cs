/*
 * Builds MemberDescriptor values from a name and type, from a reflected property, or from a method
 * parameter, copying name, type and flags from the source.
 */
using System;
using System.Reflection;
using MethodLookup;
using MemberDescriptors;
namespace TypeDescriptors
{
	public static class DescriptorFactory
	{
		/// <summary>
		/// A null type falls back to object, so the descriptor always has a type.
		/// </summary>
		public static MemberDescriptor CreateDescriptor(string name, Type type = null, ValueKind kind = ValueKind.Input) { if (type == null) type = typeof(object); return new MemberDescriptor() { Name = name, Type = type, Kind = kind }; }
		/// <summary>
		/// The property's value is read, and HasValue set, only when an instance is passed.
		/// </summary>
		public static MemberDescriptor CreateDescriptor(this PropertyInfo property, object instance = null) { var descriptor = new MemberDescriptor() { Name = property.Name, Type = property.PropertyType, Description = ReflectionHelper.GetDescription(property), Kind = ValueKind.Input, IsRequired = ReflectionHelper.IsRequired(property), IsReadOnly = ReflectionHelper.IsReadOnly(property) }; if (instance != null) { descriptor.HasValue = true; descriptor.Value = property.GetValue(instance); } return descriptor; }
		/// <summary>
		/// A ref or out parameter type such as int&amp; is unwrapped to int. A parameter with a
		/// default value is treated as optional and carries that default as its Value.
		/// </summary>
		public static MemberDescriptor CreateDescriptor(this ParameterInfo parameter, string description = "") { Type type = parameter.ParameterType; if (type.IsByRef && type.HasElementType) type = type.GetElementType(); return new MemberDescriptor() { Name = parameter.Name, Type = type, Description = description, Kind = ValueKind.Input, HasValue = parameter.HasDefaultValue, IsRequired = !parameter.HasDefaultValue, Value = parameter.DefaultValue }; }
	}
}
