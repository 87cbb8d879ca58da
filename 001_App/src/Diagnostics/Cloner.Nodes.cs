using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using App.Contracts3;

namespace Diagnostics
{
    // Members the compute nodes and actions (ComputeNodes, App.Actions) call.
    public static partial class Cloner
    {
        /// <summary>How deep a type nests lists, and the element type at the bottom.</summary>
        public class Nesting
        {
            public int Depth { get; set; }
            public Type ElementType { get; set; }
        }

        /// <summary>
        /// List&lt;List&lt;T&gt;&gt; gives depth 2 and T; an array or any other IEnumerable&lt;T&gt;
        /// counts as a level too; strings are values (depth 0).
        /// </summary>
        public static Nesting GetNesting(Type type)
        {
            var nesting = new Nesting { Depth = 0, ElementType = type ?? typeof(object) };
            Type element = nesting.ElementType;
            while (element != typeof(string) && TryGetItemType(element, out Type inner))
            {
                nesting.Depth++;
                element = inner;
            }
            nesting.ElementType = element;
            return nesting;
        }

        private static bool TryGetItemType(Type type, out Type itemType)
        {
            itemType = null;
            if (type.IsArray)
                itemType = type.GetElementType();
            else
            {
                Type enumerable = type.IsGenericType && type.GetGenericTypeDefinition() == typeof(IEnumerable<>)
                    ? type
                    : type.GetInterfaces().FirstOrDefault(i => i.IsGenericType && i.GetGenericTypeDefinition() == typeof(IEnumerable<>));
                itemType = enumerable?.GetGenericArguments()[0];
            }
            return itemType != null;
        }

        /// <summary>
        /// The index-th part of a result: an item of a list, or the index-th value of a holder
        /// (First, Second, …); null past the end.
        /// </summary>
        public static object GetElementAt(object result, int index)
        {
            if (result is IList list)
                return index >= 0 && index < list.Count ? list[index] : null;
            if (result is ArrayValue)
            {
                PropertyInfo[] values = result.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance).Where(p => p.GetIndexParameters().Length == 0).ToArray();
                return index >= 0 && index < values.Length ? values[index].GetValue(result) : null;
            }
            return index == 0 ? result : null;
        }

    }
}
