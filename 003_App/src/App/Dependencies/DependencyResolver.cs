/*
 * Loads plugin dependency assemblies from the application's base folder on demand, using two
 * lookup tables that map a title, or a name plus a type name, to file names. TryLoadAssembly turns
 * one title into file names. LoadDependenciesFor gathers the file names registered for a type, its
 * base classes, its interfaces and its generic definition. Both skip names already reported as
 * loaded, build each path by adding a fixed suffix, and log missing files. Each returns true only
 * when at least one new load returned an assembly.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using App.Plugins;
using Contouring.Text;

namespace App.Dependencies
{
    public class DependencyResolver : BasePlugin 
    {
        /// <summary>
        /// Maps a title to file names; TryLoadAssembly uses it only when the title has no comma
        /// part.
        /// </summary>
        private Dictionary<string, List<string>> assemToFilePaths = new Dictionary<string, List<string>>();

        /// <summary>
        /// The outer key is the name passed to LoadDependenciesFor; the inner key is a type name as
        /// produced by ComposeTypeName.
        /// </summary>
        private Dictionary<string, Dictionary<string, List<string>>> typeToFilePaths = new Dictionary<string, Dictionary<string, List<string>>>();

        /// <summary>
        /// A null argument keeps the empty table, so lookups find nothing; a supplied dictionary is
        /// used as is, not copied.
        /// </summary>
        public DependencyResolver(Dictionary<string, List<string>> assemblyTitleToFilePaths = null, Dictionary<string, Dictionary<string, List<string>>> typeNameToFilePaths = null)
        {
            if (assemblyTitleToFilePaths != null)
                assemToFilePaths = assemblyTitleToFilePaths;
            if (typeNameToFilePaths != null)
                typeToFilePaths = typeNameToFilePaths;
        }

        public bool TryLoadAssembly(string title)
        {
            if (string.IsNullOrEmpty(title)) return false;

            // Titles that do not start with the fixed prefix are rejected before any lookup.
            if (!title.StartsWith(StringTable.GetString118())) return false;

            var assem = title.Split(',');

            var toLoadAssem = new List<string>();
            // With a comma, only the second segment is loaded and the table is ignored: "P,Dep"
            // loads "Dep", and "P,Dep,More" still loads only "Dep".
            if (assem.Length > 1) toLoadAssem.Add(assem[1].Trim());
            else if (assem.Length == 1 && assemToFilePaths.ContainsKey(title)) 
                toLoadAssem.AddRange(assemToFilePaths[title]);

            bool isLoaded = false;
            // Empty names, such as the trimmed segment after "P,", are skipped.
            foreach (var nameToCheck in toLoadAssem.Where(x => !string.IsNullOrEmpty(x)))
            {
                if (!Diagnostics2.Cloner.IsAssemblyLoaded(nameToCheck))
                {
                    string npath = Path.Combine(Diagnostics2.Cloner.GetBaseFolder(), nameToCheck + StringTable.GetString272());
                    if (!File.Exists(npath)) Diagnostics.Logger.LogError(StringTable.MissingFileMessage() + title + StringTable.GetString410() + npath);
                    else
                    {
                        try
                        {
                            if (Diagnostics2.Logger.LoadAssembly(npath) == null) Diagnostics.Logger.LogError(StringTable.NotLoadedMessage() + nameToCheck);
                            else isLoaded = true;
                        }
                        catch (Exception ex)
                        {
                            Diagnostics.Logger.LogError(ex, StringTable.LoadErrorMessage() + title + StringTable.GetString410() + npath + StringTable.GetString96());
                            // A thrown load stops the loop and returns false, even if an earlier
                            // name already loaded.
                            return false;
                        }
                    }
                }
            }
            // Stays false when every name was already loaded or missing, so false does not mean
            // the assembly is absent.
            return isLoaded;
        }

        public bool LoadDependenciesFor(string name, Type plugin)
        {
            if (string.IsNullOrEmpty(name) || plugin == null) return false;

            if (!typeToFilePaths.ContainsKey(name)) return false;

            var oldFiles = typeToFilePaths[name];

            HashSet<string> filesToLoad = new HashSet<string>();
            string qnam = ComposeTypeName(plugin);
            // Takes the exact type's entry first; the HashSet drops file names that base types or
            // interfaces list again.
            if (oldFiles.ContainsKey(qnam)) filesToLoad.UnionWith(oldFiles[qnam]);

            Type baseType = plugin.BaseType;
            // Walks up the inheritance chain; object itself is never looked up.
            while (baseType != null && baseType != typeof(object))
            {
                string baseTypeName = ComposeTypeName(baseType);
                if (oldFiles.ContainsKey(baseTypeName)) filesToLoad.UnionWith(oldFiles[baseTypeName]);
                baseType = baseType.BaseType;
            }

            foreach (var intface in plugin.GetInterfaces())
            {
                string ifaceName = ComposeTypeName(intface);
                if (oldFiles.ContainsKey(ifaceName)) filesToLoad.UnionWith(oldFiles[ifaceName]);
            }

            // A closed generic also picks up entries registered for its open definition.
            if (plugin.IsGenericType)
            {
                string genericTypeName = ComposeTypeName(plugin.GetGenericTypeDefinition());
                if (oldFiles.ContainsKey(genericTypeName)) filesToLoad.UnionWith(oldFiles[genericTypeName]);
            }

            bool isLoaded = false;

            foreach (var fileName in filesToLoad)
            {
                if (!Diagnostics2.Cloner.IsAssemblyLoaded(fileName))
                {
                    var fullFilePath = Path.Combine(Diagnostics2.Cloner.GetBaseFolder(), fileName + StringTable.GetString272());
                    // Unlike TryLoadAssembly, a missing file here is only logged as info, and an
                    // exception below is logged without stopping the loop, so the remaining files
                    // are still tried.
                    if (!File.Exists(fullFilePath)) Diagnostics.Logger.LogInfo(StringTable.MissingDependencyMessage() + name + StringTable.GetString410() + fullFilePath);
                    else
                    {
                        try
                        {
                            if (Diagnostics2.Logger.LoadAssembly(fullFilePath) == null) Diagnostics.Logger.LogWarning(StringTable.NotLoadedMessage() + fileName);
                            else isLoaded = true;
                        }
                        catch (Exception ex)
                        {
                            Diagnostics.Logger.LogError(ex, StringTable.ReadErrorMessage() + name + StringTable.GetString410() + fullFilePath);
                        }
                    }
                }
            }
            return isLoaded;
        }

        private static string ComposeTypeName(Type type)
        {
            // Cuts the name at the first comma or '[', so
            // "System.Collections.Generic.List`1[[System.Int32, ...]]" becomes
            // "System.Collections.Generic.List`1", the same key as its open definition; a cut at
            // position 0 is not applied.
            string typeName = type.FullName ?? type.Name;
            int commaOrBracketIndex = typeName.IndexOfAny(new char[] { ',', '[' });
            if (commaOrBracketIndex > 0) typeName = typeName.Substring(0, commaOrBracketIndex);
            return typeName;
        }
    }
}
