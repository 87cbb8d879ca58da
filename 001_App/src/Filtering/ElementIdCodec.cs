// Used by part 007's family loader (compiled in 001).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Families;

namespace Filtering
{
    public static class ElementIdCodec
    {
        /// <summary>The family names the requirements list for the type; null when they list none.</summary>
        public static List<string> GetRequiredFamilyNames(FamilyRequirements requirements, Type type)
        {
            return type != null && requirements.TryGetValue(type, out var names) ? names : null;
        }

        /// <summary>
        /// The family files of the library folder (searched with its subfolders, in path order) whose
        /// name is the family's; with a category, only those in the category's subfolder. The symbol
        /// name does not narrow the search: a family file holds all its types.
        /// </summary>
        public static IEnumerable<string> FindFamilyFiles(string folder, string familyName, string category, string symbolName)
        {
            if (string.IsNullOrWhiteSpace(familyName) || !Directory.Exists(folder)) return Enumerable.Empty<string>();
            return Directory.EnumerateFiles(folder, "*", SearchOption.AllDirectories)
                .Where(path => string.Equals(Path.GetFileNameWithoutExtension(path), familyName, StringComparison.OrdinalIgnoreCase))
                .Where(path => category == null || string.Equals(Path.GetFileName(Path.GetDirectoryName(path)), category, StringComparison.OrdinalIgnoreCase))
                .OrderBy(path => path, StringComparer.Ordinal).ToList();
        }
    }
}
