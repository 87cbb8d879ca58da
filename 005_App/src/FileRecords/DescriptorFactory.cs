/*
 * Builds ColumnSpec descriptions from a name and optional type, from a reflected property, or from
 * a method parameter. The property form fills description, required flag and options through
 * DescriptionHelper, and can capture the current value from an instance. The parameter form treats
 * a declared default as both the value and the sign that the parameter is optional.
 */
using System;
using System.Reflection;
using MethodLookup;
using Documents;
namespace FileRecords
{
    public static class DescriptorFactory
    {
        public static ColumnSpec CreateDescriptor
        (
            string a,
            Type? b = null,
            ItemKind c = ItemKind.Value1
        )
        {
            // A missing type falls back to object, so the descriptor's Type is never null.
            if (b is null) b = typeof(object);
            return new ColumnSpec()
            {
                Name = a,
                Type = b,
                Kind = c,
            };
        }
        public static ColumnSpec CreatePropertyDescriptor(this PropertyInfo a, object? b = null)
        {
            ColumnSpec c = new()
            {
                Name = a.Name,
                Type = a.PropertyType,
                Description = DescriptionHelper.GetDescription(a),
                Kind = ItemKind.Value1,
                IsRequired = DescriptionHelper.IsRequired(a),
                Options = DescriptionHelper.GetOptions(a),
            };
            // The value is read only when an instance is passed; otherwise HasValue and Value are
            // left at ColumnSpec's defaults.
            if (b is not null)
            {
                c.HasValue = true;
                c.Value = a.GetValue(b);
            }
            return c;
        }
        public static ColumnSpec CreateParameterDescriptor(this ParameterInfo a, string b = "")
        {
            Type c = a.ParameterType;
            // Ref and out parameters report a by-ref type (Int32& for ref int), so it is unwrapped
            // to the element type Int32.
            if (c.IsByRef && c.HasElementType) c = c.GetElementType();
            // A parameter without a default is marked required, and its Value is whatever
            // reflection reports as DefaultValue, which for no default is DBNull.Value.
            return new ColumnSpec()
            {
                Name = a.Name,
                Type = c,
                Description = b,
                Kind = ItemKind.Value1,
                HasValue = a.HasDefaultValue,
                IsRequired = !a.HasDefaultValue,
                Value = a.DefaultValue
            };
        }
    }
}
