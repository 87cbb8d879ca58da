// The string table's data is not in the source: Utf8Bytes is never assigned and nothing is
// decoded. Each cache slot holds the placeholder of its entry, the name of its accessor, so the
// accessors return it; a missing accessor returns its own name.
using System.Reflection;
using System.Text.RegularExpressions;

namespace App.Resources
{
    internal partial class StringTable
    {
        static StringTable()
        {
            cache = new string[5059];
            foreach (MethodInfo method in typeof(StringTable).GetMethods(BindingFlags.Public | BindingFlags.Static))
            {
                Match match = Regex.Match(method.Name, @"\d+$");
                if (match.Success && int.Parse(match.Value) < cache.Length) cache[int.Parse(match.Value)] = method.Name;
            }
        }
    }
}
