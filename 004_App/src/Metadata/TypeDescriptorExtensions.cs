/*
 * Builds MemberDescriptor objects in three ways: from a bare name and type, from a reflected
 * property (optionally reading its current value from an instance), or from a method parameter
 * (taking its default value).
 */
using System;
using System.Reflection;

namespace Metadata {
    public static class TypeDescriptorExtensions {
        public static MemberDescriptor CreateDescriptor(string name, Type type = null, ValueSource source = ValueSource.Default) {
            // A null type falls back to object, so the descriptor always carries a type.
            if (type == null) type = typeof(object);
            return new MemberDescriptor{ Name = name, Type = type, Source = source };
        }
        public static MemberDescriptor CreateDescriptor(this PropertyInfo property, object instance = null) {
            var descriptor = new MemberDescriptor{
                Name = property.Name, Type = property.PropertyType,
                Description = ReflectionHelper.GetDescription(property),
                Source = ValueSource.Default, IsRequired = ReflectionHelper.IsRequired(property),
                Category = ReflectionHelper.GetCategory(property),
            };
            // The property is read only when an instance is given; otherwise Value and HasValue
            // are left unset.
            if (instance != null) {
                descriptor.HasValue = true;
                descriptor.Value = property.GetValue(instance);
            }
            return descriptor;
        }
        public static MemberDescriptor CreateDescriptor(this ParameterInfo parameter, string description = "") {
            var type = parameter.ParameterType;
            // By-ref parameters report a type such as Int32&, and unwrapping it yields Int32.
            if (type.IsByRef && type.HasElementType) type = type.GetElementType();
            // A parameter counts as required exactly when it lacks a default, and any default
            // becomes the value.
            return new MemberDescriptor{ Name = parameter.Name, Type = type, Description = description, Source = ValueSource.Default, HasValue = parameter.HasDefaultValue, IsRequired = !parameter.HasDefaultValue, Value = parameter.DefaultValue};
        }
    }
}
