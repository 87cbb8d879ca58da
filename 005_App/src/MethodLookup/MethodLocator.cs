// Finds the static loader method of a type by name and parameter types
// (App/ActivityReport/Registry.cs).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace MethodLookup
{
    public static class MethodLocator
    {
        /// <summary>The public or non-public static or instance method <paramref name="name"/> of <paramref name="type"/> taking exactly <paramref name="parameterTypes"/>; null when there is none.</summary>
        public static MethodInfo FindMethod(Type type, string name, List<Type> parameterTypes) =>
            type?.GetMethods(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Instance)
                .FirstOrDefault(m => m.Name == name && m.GetParameters().Select(p => p.ParameterType).SequenceEqual(parameterTypes ?? new List<Type>()));
    }
}
