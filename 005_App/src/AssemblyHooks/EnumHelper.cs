// Display text of types and values.
using System;
using System.Linq;

namespace AssemblyHooks
{
    public static class EnumHelper
    {
        /// <summary>
        /// The name of <paramref name="type"/> (with its namespace when <paramref name="fullName"/>),
        /// generic arguments written between <paramref name="open"/> and <paramref name="close"/>
        /// and parted by <paramref name="separator"/>; with <paramref name="withAssembly"/> the
        /// assembly's simple name follows after a comma.
        /// </summary>
        public static string GetTypeDisplayName(Type type, bool fullName, bool withAssembly, string open, string separator, string close)
        {
            if (type == null) return string.Empty;
            string name = fullName && type.Namespace != null ? type.Namespace + "." + type.Name : type.Name;
            int tick = name.IndexOf('`');
            if (tick >= 0) name = name.Substring(0, tick);
            if (type.IsGenericType)
                name += open + string.Join(separator, type.GetGenericArguments().Select(a => GetTypeDisplayName(a, fullName, false, open, separator, close))) + close;
            return withAssembly ? name + ", " + type.Assembly.GetName().Name : name;
        }

        /// <summary>
        /// The text a workbook cell shows for a value (invariant culture; null stays null); with
        /// <paramref name="useDescription"/> an enum value shows its description attribute when it has one.
        /// </summary>
        public static string ToText(object value, bool useDescription)
        {
            if (value == null) return null;
            if (useDescription && value is Enum)
            {
                var field = value.GetType().GetField(value.ToString());
                var description = field?.GetCustomAttributes(typeof(System.ComponentModel.DescriptionAttribute), false).OfType<System.ComponentModel.DescriptionAttribute>().FirstOrDefault();
                if (description != null) return description.Description;
            }
            return value is IFormattable formattable ? formattable.ToString(null, System.Globalization.CultureInfo.InvariantCulture) : value.ToString();
        }
    }
}
