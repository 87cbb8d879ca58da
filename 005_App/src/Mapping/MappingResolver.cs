// The display name of a family type (family and type name in the string table's format; the format
// is hidden, so the placeholder stands here).
namespace Mapping
{
    public static partial class MappingResolver
    {
        public static string ComposeDisplayName(string familyName, string typeName)
        {
            if (string.IsNullOrWhiteSpace(familyName) || string.IsNullOrWhiteSpace(typeName)) return null;
            return string.Format(App.Strings.StringTable.DisplayNameFormat(), familyName, typeName);
        }
    }
}
