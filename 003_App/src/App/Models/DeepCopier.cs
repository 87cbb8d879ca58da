using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Contouring.Text;
using Diagnostics2;

namespace App.Models
{
    /// <summary>
    /// Deep-copies an object graph by reflection; the type parameter is not used by the members,
    /// which take their own type argument.
    /// </summary>
    public class DeepCopier<T>
    {
        /// <summary>
        /// Clone()
        /// </summary>
        public static TValue Clone<TValue>(TValue ob, BindingFlags binding = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public)
        {
            // The cast throws if cloning logged an error and returned null for a non-nullable
            // value type, and returns null for reference types.
            return (TValue)CloneOne(ob, binding);
        }
        /// <summary>
        /// CloneOne(object ob)
        /// </summary>
        /// <param name="ob"></param>
        /// <returns></returns>
        static private object CloneOne(object ob, BindingFlags binding = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public)
        {
            // Null input gives null output, so null fields and list items stay null in the copy.
            if (ob == null)
                return null;

            // Cloned object will be of the same type.
            var type = ob.GetType();

            // Copy it right away if this is a value-type or string (which is immutable).
            if (type.IsValueType || type == typeof(string)) return ob;

            // Clone the list.
#pragma warning disable IDE0019 // Use pattern matching
            var list = ob as System.Collections.IList;
#pragma warning restore IDE0019 // Use pattern matching
            // Lists are rebuilt element by element instead of field by field, so the copy gets its
            // own backing store.
            if (list != null)
            {
                // Needs a public parameterless constructor on the list type; arrays implement
                // IList but have none, so they throw here.
                var cloneList = (System.Collections.IList)Activator.CreateInstance(type);
                // Each element is cloned recursively; there is no cycle tracking, so a
                // self-referencing graph recurses until the stack overflows.
                foreach (var item in (System.Collections.IList)ob)
                    cloneList.Add(CloneOne(item, binding));
                return cloneList;
            }

            // Object will have to be cloned member-wise.
            if (type.IsClass)
            {
                // Requires a parameterless constructor; a class without one throws here rather
                // than reaching the log below.
                var cloneObject = Activator.CreateInstance(type);
                // Private fields of base classes are not returned by GetFields on the derived
                // type, so each level is collected separately.
                var fields = new List<FieldInfo>();

                // Also include fields from base class.
                CollectFields(type, binding, fields);

                // Clone all fields.
                foreach (var field in fields)
                {
                    // Fields holding null are skipped and keep whatever the constructor set in the
                    // new instance.
                    var fieldValue = field.GetValue(ob);
                    if (fieldValue != null)
                        field.SetValue(cloneObject, CloneOne(fieldValue, binding));
                }

                // Revit API fields were filtered out in CollectFields, so they keep their
                // constructor default in the copy.
                return cloneObject;
            }

            // Log and give up if cloning is not possible.
            Logger.LogError("Cannot clone: " + type.FullName + StringTable.Text619());
            // Reached only for types that are neither value types, strings, lists nor classes,
            // such as interfaces or pointers.
            return null;
        }

        /// <summary>
        /// CollectFields(Type type, BindingFlags binding, List<FieldInfo> fields)
        /// </summary>
        /// <param name="type"></param>
        /// <param name="binding"></param>
        /// <param name="fields"></param>
        static void CollectFields(Type type, BindingFlags binding, List<FieldInfo> fields)
        {
            // Add all fields in this type that are NOT form Revit API.
            fields.AddRange(from f in type.GetFields(binding) where f.FieldType.FullName.Contains("Revit.Api") == false select f);

            // Include fields of base class recursively.
            if (type.BaseType != null)
                CollectFields(type.BaseType, binding, fields);
        }
    }
}
