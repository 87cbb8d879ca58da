// The add-in's folders, loaded assemblies, and how a stored item of a type is read (single value,
// list or list of lists). Copies, rounding, the version and the helper folder are 001's
// Diagnostics.Cloner (005's callers name it Cloner through GlobalUsings.cs).
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Diagnostics;

namespace AssemblyHooks
{
    public static class ObjectCloner
    {
        /// <summary>Whether an assembly of this simple name is loaded in the domain.</summary>
        public static bool IsLoaded(string assemblyName) => AppDomain.CurrentDomain.GetAssemblies().Any(a => string.Equals(a.GetName().Name, assemblyName, StringComparison.OrdinalIgnoreCase));

        /// <summary>The user's application-data folder (where the plug-in catalogue cache is kept).</summary>
        public static string GetAppDataFolder() => Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);

        /// <summary>The add-in's folder.</summary>
        public static string GetAssemblyDirectory() => Path.GetDirectoryName(typeof(ObjectCloner).Assembly.Location);

        /// <summary>The folder of the JSON snapshots, beside the add-in.</summary>
        public static string GetSchemaDirectory()
        {
            string folder = Path.Combine(GetAssemblyDirectory(), "Schemas");
            Directory.CreateDirectory(folder);
            return folder;
        }

        /// <summary>
        /// How an item of <paramref name="type"/> is read from an item store: code 0 a single value,
        /// 1 a list, 2 a list of lists; valType the element type read.
        /// </summary>
        public static (int code, Type valType) GetAccessorInfo(Type type)
        {
            Type element = ElementType(type);
            if (element == null) return (0, type);
            Type inner = ElementType(element);
            return inner == null ? (1, element) : (2, inner);
        }

        private static Type ElementType(Type type)
        {
            if (type == null || type == typeof(string)) return null;
            if (type.IsArray) return type.GetElementType();
            if (!typeof(IEnumerable).IsAssignableFrom(type)) return null;
            Type enumerable = type.IsGenericType && type.GetGenericTypeDefinition() == typeof(IEnumerable<>)
                ? type : type.GetInterfaces().FirstOrDefault(i => i.IsGenericType && i.GetGenericTypeDefinition() == typeof(IEnumerable<>));
            return enumerable?.GetGenericArguments()[0];
        }
    }
}
