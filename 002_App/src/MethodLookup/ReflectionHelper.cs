using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Reflection;

namespace MethodLookup
{
    /// <summary>What a property's attributes say about it.</summary>
    public static class ReflectionHelper
    {
        /// <summary>The text of the property's [Description], or null.</summary>
        public static string GetDescription(PropertyInfo property) =>
            property.GetCustomAttribute<DescriptionAttribute>()?.Description;

        /// <summary>Whether the property is marked [Required].</summary>
        public static bool IsRequired(PropertyInfo property) =>
            property.GetCustomAttribute<RequiredAttribute>() != null;

        /// <summary>Whether the property cannot be written or is marked [ReadOnly(true)].</summary>
        public static bool IsReadOnly(PropertyInfo property) =>
            !property.CanWrite || (property.GetCustomAttribute<ReadOnlyAttribute>()?.IsReadOnly ?? false);
    }
}
