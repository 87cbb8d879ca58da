using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Reflection;

namespace Metadata
{
    /// <summary>Where a described value comes from.</summary>
    public enum ValueSource
    {
        Default
    }

    /// <summary>A description of a property or a parameter and, when read, its value.</summary>
    public class MemberDescriptor
    {
        public string Name { get; set; }
        public Type Type { get; set; }
        public ValueSource Source { get; set; }
        public string Description { get; set; }
        public string Category { get; set; }
        public bool IsRequired { get; set; }
        public bool HasValue { get; set; }
        public object Value { get; set; }
    }

    /// <summary>What a property's attributes say about it.</summary>
    public static class ReflectionHelper
    {
        /// <summary>The text of the property's [Description], or null.</summary>
        public static string GetDescription(PropertyInfo property) =>
            property.GetCustomAttribute<DescriptionAttribute>()?.Description;

        /// <summary>Whether the property is marked [Required].</summary>
        public static bool IsRequired(PropertyInfo property) =>
            property.GetCustomAttribute<RequiredAttribute>() != null;

        /// <summary>The name of the property's [Category], or null.</summary>
        public static string GetCategory(PropertyInfo property) =>
            property.GetCustomAttribute<CategoryAttribute>()?.Category;
    }
}
