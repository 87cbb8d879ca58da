using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace Diagnostics
{
    /// <summary>
    /// Records a loaded assembly and its types in AssemblyTracker: exported and internal types,
    /// and the types by name, so type names written in text can be resolved.
    /// </summary>
    internal static class AssemblyScanner
    {
        internal static void AddAssemblies(Assembly assembly)
        {
            if (assembly == null || assembly.IsDynamic) return;
            string name = assembly.GetName().Name;
            if (AssemblyTracker.IgnoredPattern.IsMatch(name)) return;
            if (!AssemblyTracker.LoadedAssemblies.TryAdd(assembly.FullName, assembly)) return;
            Type[] types;
            try { types = assembly.GetTypes(); }
            catch (ReflectionTypeLoadException ex) { types = ex.Types.Where(t => t != null).ToArray(); }
            catch (FileNotFoundException) { return; }
            foreach (Type type in types)
            {
                if (type.IsPublic || type.IsNestedPublic) AssemblyTracker.ExportedTypes.Add(type);
                else AssemblyTracker.InternalTypes.Add(type);
                AssemblyTracker.ScannedTypes.Add(type);
                foreach (string key in new[] { type.FullName, type.Name }.Where(k => k != null).Distinct())
                {
                    List<Type> known = AssemblyTracker.TypesByNamespace.GetOrAdd(key, k => new List<Type>());
                    lock (known) known.Add(type);
                }
            }
        }
    }

    /// <summary>The add-in's folders.</summary>
    internal static class AppDirectory
    {
        /// <summary>The folder of the add-in's assemblies, where assemblies they share are looked for.</summary>
        internal static string SharedDir() => Path.GetDirectoryName(typeof(AppDirectory).Assembly.Location);
    }
}
