/*
 * Loads extra assemblies from the application base directory on demand, based on a lookup key.
 * IsSupported takes assembly names from the key itself or from a key-to-names map. IsMatch takes
 * them from a per-key map indexed by a type's name, its base classes, its interfaces and its
 * generic definition. Both build each path as base directory plus assembly name plus a fixed
 * suffix and skip names already reported loaded. They load the rest with Assembly.LoadFrom and
 * return true only when at least one new load succeeds.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using App.Strings;
using AssemblyHooks;
using Callbacks;

namespace App.ActivityReport {
    public class DependencyLoader : IFileFilter {
        /// <summary>
        /// Maps a key that has no comma to the assembly names IsSupported should load for it.
        /// </summary>
        Dictionary<string, List<string>> dependenciesByKey = new Dictionary<string, List<string>>();
        /// <summary>
        /// Per key, maps a type's FullName (or its Name when FullName is null) to the assembly
        /// names IsMatch should load.
        /// </summary>
        Dictionary<string, Dictionary<string, List<string>>> typeDependenciesByKey = new Dictionary<string, Dictionary<string, List<string>>>();

        /// <summary>
        /// A null argument keeps the empty default map; a supplied dictionary is stored by
        /// reference, so later changes the caller makes to it are seen here.
        /// </summary>
        public DependencyLoader(Dictionary<string, List<string>> dependencies = null, Dictionary<string, Dictionary<string, List<string>>> typeDependencies = null) {
            if (dependencies != null) dependenciesByKey = dependencies;
            if (typeDependencies != null) typeDependenciesByKey = typeDependencies;
        }
        public bool IsSupported(string key) {
            // Keys that are null, empty or lack the required prefix are rejected before any
            // lookup.
            if (string.IsNullOrEmpty(key) || !key.StartsWith(StringTable.Text190())) return false;
            else {
                // With a comma, only the trimmed text after the first comma is used: a key ending
                // in ", Lib, 1.0" loads just Lib, and the map is not consulted. Split always
                // returns at least one part, so the else branch is the no-comma case, looked up
                // whole in dependenciesByKey.
                var parts = key.Split(',');
                var assemblyNames = new List<string>();
                if (parts.Length > 1) {
                    assemblyNames.Add(parts[1].Trim());
                } else if (parts.Length == 1) {
                    if (dependenciesByKey.ContainsKey(key)) assemblyNames.AddRange(dependenciesByKey[key]);
                }
                // Stays false if every name is already loaded or its file is missing, so true
                // means this call loaded at least one assembly.
                bool loaded = false;
                // Empty names, such as from a key ending in a comma, are skipped.
                foreach (var assemblyName in assemblyNames.Where(s => !string.IsNullOrEmpty(s))) {
                    if (!ObjectCloner.IsLoaded(assemblyName)) {
                        string path = Path.Combine(Cloner.GetBaseDirectory(), assemblyName + StringTable.Text342());
                        if (!File.Exists(path)) {
                            Logger.LogError($"{StringTable.DependencyFileMissingText()}{key}{StringTable.CachedString479()}{path}");
                        } else {
                            try {
                                var assembly = Assembly.LoadFrom(path);
                                if (assembly == null) Logger.LogError($"{StringTable.DependencyLoadFailedText()}{assemblyName}");
                                else loaded = true;
                            } catch (Exception ex) {
                                Logger.LogError(ex, $"{StringTable.DependencyLoadErrorText()}{key}{StringTable.CachedString479()}{path}{StringTable.Text168()}");
                                // Any load exception ends the whole check with false, even if an
                                // earlier name in the list was loaded.
                                return false;
                            }
                        }
                    }
                }
                return loaded;
            }
        }
        public bool IsMatch(string key, Type type) {
            // A key absent from the type map means nothing to load, so the result is false.
            if (string.IsNullOrEmpty(key) || type == null) return false;
            else if (!typeDependenciesByKey.ContainsKey(key)) return false;
            else {
                var byTypeName = typeDependenciesByKey[key];
                // A set is used so that an assembly listed under several of the type's ancestors
                // is tried only once.
                var assemblyNames = new HashSet<string>();
                var typeName = type.FullName ?? type.Name;
                if (byTypeName.ContainsKey(typeName)) assemblyNames.UnionWith(byTypeName[typeName]);
                var baseType = type.BaseType;
                // Walks every base class up to but not including object, so object's own name is
                // never looked up.
                while (baseType != null && baseType != typeof(object)) {
                    var baseName = baseType.FullName ?? baseType.Name;
                    if (byTypeName.ContainsKey(baseName)) assemblyNames.UnionWith(byTypeName[baseName]);
                    baseType = baseType.BaseType;
                }
                // GetInterfaces also returns interfaces inherited through base classes, so those
                // names match too.
                var interfaces = type.GetInterfaces();
                foreach (var implemented in interfaces) {
                    var interfaceName = implemented.FullName ?? implemented.Name;
                    if (byTypeName.ContainsKey(interfaceName)) assemblyNames.UnionWith(byTypeName[interfaceName]);
                }
                // For a constructed type such as List<int>, the open definition's name
                // System.Collections.Generic.List`1 is also looked up, since the constructed
                // FullName includes the type arguments.
                if (type.IsGenericType) {
                    var definition = type.GetGenericTypeDefinition();
                    var definitionName = definition.FullName ?? definition.Name;
                    if (byTypeName.ContainsKey(definitionName)) assemblyNames.UnionWith(byTypeName[definitionName]);
                }
                bool loaded = false;
                foreach (var assemblyName in assemblyNames) {
                    if (!ObjectCloner.IsLoaded(assemblyName)) {
                        string path = Path.Combine(Cloner.GetBaseDirectory(), assemblyName + StringTable.Text342());
                        if (!File.Exists(path)) {
                            // Unlike IsSupported, a missing file is only a warning and a load
                            // exception does not stop the loop, so the remaining names are still
                            // tried.
                            Logger.LogWarning($"{StringTable.TypeDependencyFileMissingText()}{key}{StringTable.CachedString479()}{path}");
                        } else {
                            try {
                                var assembly = Assembly.LoadFrom(path);
                                if (assembly == null) Logger.LogMessage($"{StringTable.DependencyLoadFailedText()}{assemblyName}");
                                else loaded = true;
                            } catch (Exception ex) {
                                Logger.LogError(ex, $"{StringTable.TypeDependencyLoadErrorText()}{key}{StringTable.CachedString479()}{path}");
                            }
                        }
                    }
                }
                return loaded;
            }
        }
    }
}
