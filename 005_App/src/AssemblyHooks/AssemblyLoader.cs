// Missing own type written from its callers (App/ActivityReport/Registry.cs): the types of the
// loaded library whose name ends with the given name; part 001's ArgumentInvoker does the same.
using System;
using System.Collections.Generic;

namespace AssemblyHooks
{
    public static class AssemblyLoader
    {
        /// <summary>Types whose full name ends with <paramref name="typeName"/> (near matches included).</summary>
        public static List<Type> xd9bb29ae7247b7c6(string typeName, bool suppress) => Diagnostics.ArgumentInvoker.convertPrefixToType(typeName, suppress);
    }
}
