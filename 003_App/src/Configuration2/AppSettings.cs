/*
 * Holds two key strings, each loaded once from the string table when the type initializes.
 */
using Contouring.Text;

namespace Configuration2
{
    public class AppSettings
    {
        public static string PrimaryKey = StringTable.GetPrimaryKeyText();
        public static string SecondaryKey = StringTable.GetSecondaryKeyText();
    }
}
