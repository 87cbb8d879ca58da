/*
 * Builds ConnectionOptions records from a plain name and type, from a reflected property, or from
 * a reflected method parameter. Every overload sets Name, TargetType and Mode to Default; the
 * property overload reads its value only when an instance is passed.
 */
using System;
using System.Reflection;
using Records;

namespace Metadata.Descriptors
{
    public static class DescriptorFactory
    {
        public static ConnectionOptions CreateDescriptor(string a, Type b = null, 
            DescriptorKind c = DescriptorKind.Default)
        {
            // A null type falls back to object, so TargetType is never null here.
            if (b == null) b = typeof(object);
            return new ConnectionOptions { Name = a, TargetType = b, Mode = c };
        }

        public static ConnectionOptions CreateDescriptor(this PropertyInfo a, 
            object b = null)
        {
            var prop = new ConnectionOptions {
                Name = a.Name, 
                TargetType = a.PropertyType, 
                Address = ReflectionExtensions.GetAddress(a), 
                Mode = DescriptorKind.Default, 
                IsReadOnly = ReflectionExtensions.IsReadOnly(a), 
                Label = ReflectionExtensions.GetLabel(a)
            };
            // Without an instance there is nothing to read, so IsEnabled and Context keep their
            // defaults.
            if (b != null)
            {
                prop.IsEnabled = true;
                prop.Context = a.GetValue(b);
            }
            return prop;
        }

        public static ConnectionOptions CreateDescriptor(this ParameterInfo a, 
            string b = "")
        {
            var parameterType = a.ParameterType;
            // A ref or out parameter reports a type such as Int32&; unwrapping gives Int32 as
            // TargetType.
            if (parameterType.IsByRef && parameterType.HasElementType) 
                parameterType = parameterType.GetElementType();
            // A parameter with a default value is enabled and writable, and Context holds that
            // default; one without a default is disabled and read-only.
            return new ConnectionOptions
            {
                Name = a.Name,
                TargetType = parameterType,
                Address = b,
                Mode = DescriptorKind.Default,
                IsEnabled = a.HasDefaultValue,
                IsReadOnly = !a.HasDefaultValue,
                Context = a.DefaultValue
            };
        }
    }
}
