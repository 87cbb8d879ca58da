// Missing own type written from its callers: copies, the add-in's folders and version, and how a
// stored item of a type is read (single value, list or list of lists). Copies and the version
// forward to 001's Diagnostics.Cloner, which does the same.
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
        public static T DeepClone<T>(T source) => Cloner.DeepClone(source);
        public static T Clone<T>(T source) => Cloner.Clone(source);
        public static T x7214900d59106f62<T>(T source) => Cloner.x7214900d59106f62(source);
        /// <summary>A copy of the object alone (the route planner then copies a placement's state sets itself).</summary>
        public static T x57287637d2b95144<T>(T source) => Cloner.ShallowClone(source);
        public static T CloneAs<T>(object source, Type type = null) => Cloner.CloneAs<T>(source, type);

        public static string GetVersion() => Cloner.GetVersion();

        /// <summary>A value rounded to a number of decimals.</summary>
        public static double RoundValue(double value, int decimals) => Cloner.RoundTo(value, decimals);

        /// <summary>A value rounded to a multiple of the step.</summary>
        public static double RoundToPrecision(double value, double step) => Cloner.RoundTo(value, step);

        public static List<System.Reflection.Assembly> GetLoadedAssemblies() => Cloner.GetLoadedAssemblies();

        /// <summary>Whether an assembly of this simple name is loaded in the domain.</summary>
        public static bool IsLoaded(string assemblyName) => AppDomain.CurrentDomain.GetAssemblies().Any(a => string.Equals(a.GetName().Name, assemblyName, StringComparison.OrdinalIgnoreCase));
        public static bool xa691cb45213663b7(string assemblyName) => IsLoaded(assemblyName);

        /// <summary>The folder the add-in's helper assemblies are loaded from.</summary>
        public static string GetBaseDirectory() => Cloner.GetBaseDirectory();
        public static string xae9765de957e82a9() => GetBaseDirectory();

        /// <summary>The user's application-data folder (where the plug-in catalogue cache is kept).</summary>
        public static string x013325a346742f5d() => Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);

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
