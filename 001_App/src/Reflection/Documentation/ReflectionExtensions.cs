/*
 * Provides reflection helpers for three jobs: copying same-named property values from one object
 * to another, and closing open generic types and methods by substituting each generic parameter
 * with its first constraint or object. The third produces a deep clone whose null collection
 * properties are filled with new empty instances. The MethodInfo form of ToConcreteType builds on
 * the Type form, which recurses through generic arguments.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System;
using App.Contracts3;
using Diagnostics;
using Resources;

namespace Reflection.Documentation
{
    public static class ReflectionExtensions
    {

        public static void CopyProperties<TSource, TTarget>(this TTarget target, TSource source) where TTarget : IRecord, TSource
        {
            if(target == null || source == null)
                return;
            // Properties come from the static types TSource and TTarget rather than the runtime
            // types, so members found only on a more derived runtime type are not copied; a null
            // target or source copies nothing.
            PropertyInfo[] sourceProperties = typeof(TSource).GetProperties();
            PropertyInfo[] targetProperties = typeof(TTarget).GetProperties();
            foreach(PropertyInfo targetProperty in targetProperties)
            {
                PropertyInfo sourceProperty = sourceProperties.FirstOrDefault(x => x.Name == targetProperty.Name);
                // Target properties with no same-named source property, or with no setter, are
                // skipped; values are assigned as read, with no conversion.
                if(sourceProperty == null || !targetProperty.CanWrite)
                    continue;
                object value = sourceProperty.GetValue(source);
                targetProperty.SetValue(target, value);
            }
        }

        /// <summary>
        ///  Takes a type and converts it into a generic compatible type 
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        public static Type ToConcreteType(this Type type)
        {
            if(type == null)
            {
                Logger.Error(StringTable.CachedString1030());
                return null;
            }
            // A generic parameter becomes its first constraint, itself made concrete, or object
            // when unconstrained: T where T : IComparable gives IComparable.
            if(type.IsGenericParameter)
            {
                Type[] constraints = type.GetGenericParameterConstraints();
                if(constraints.Length == 0)
                    return typeof(object);
                else
                    return (constraints[0]).ToConcreteType();
            }
            else if(type.ContainsGenericParameters)
            {
                // When an argument's constraint refers back to this type itself, the definition is
                // closed over object in every argument to avoid endless recursion; a definition
                // whose own arguments are constrained cannot take object, so object stands for it.
                if(type.GetGenericArguments().Any(x => x.IsGenericParameter && x.GetGenericParameterConstraints().Any(t => t == type)))
                {
                    Type definition = type.GetGenericTypeDefinition();
                    if(definition.GetGenericArguments().Any(x => x.GetGenericParameterConstraints().Length > 0))
                        return typeof(object);
                    return definition.MakeGenericType(definition.GetGenericArguments().Select(x => typeof(object)).ToArray());
                }
                else
                {
                    // Otherwise each argument is made concrete in turn, so List<T> with an
                    // unconstrained T becomes List<object>.
                    var arguments = type.GetGenericArguments().Select(x => x.ToConcreteType()).ToArray();
                    return type.GetGenericTypeDefinition().MakeGenericType(arguments);
                }
            }
            else
                return type;
        }

        /// <summary>
        /// Takes a type and converts it into a generic compatible type 
        /// </summary>
        /// <param name="method"></param>
        /// <returns></returns>
        public static MethodInfo ToConcreteType(this MethodInfo method)
        {
            if(method == null)
            {
                Logger.Error(StringTable.CachedString1031());
                return null;
            }
            if(method.ContainsGenericParameters)
            {
                // An ArgumentException from MakeGenericMethod, raised when a substituted type
                // breaks a constraint, reaches the caller; a method with no generic parameters is
                // returned unchanged.
                Type[] arguments = method.GetGenericArguments().Select(x => x.ToConcreteType()).ToArray();
                method = method.MakeGenericMethod(arguments);
            }
            return method;
        }

        public static A InitializeNullCollections<A>(this A source, bool logFailures = true) where A : class
        {
            A copy = null;
            if(source == null)
                return copy;
            // The source itself is never modified: a null source returns null, and otherwise a
            // deep clone is the object edited and returned.
            copy = Cloner.DeepClone<A>(source);

            var properties = ((object)copy).GetType().GetProperties();
            foreach(var property in properties)
            {
                // Only readable, non-indexed, writable properties are considered, and values are
                // read from the source rather than from the copy.
                if((property.CanRead && property.GetMethod.GetParameters().Length <= 0) && property.CanWrite == true)
                {
                    object value = property.GetValue(source, null);

                    // Null collection-typed properties, string excluded, get a new instance of
                    // their declared type. This works for a type such as List<int> with a public
                    // parameterless constructor. Interfaces and arrays throw instead, which is
                    // logged when logFailures is true and leaves the property null.
                    if(value == null && typeof(System.Collections.IEnumerable).IsAssignableFrom(property.PropertyType) && property.PropertyType != typeof(string))
                    {
                        try
                        {
                            object instance = Activator.CreateInstance(property.PropertyType);
                            property.SetValue(copy, instance);
                        }
                        catch
                        {
                            if(logFailures)
                                Logger.Warn(StringTable.CachedString1032() + property.Name + StringTable.CachedString1033()
                                    + property.DeclaringType.FullName + StringTable.CachedString1034()
                                    + property.PropertyType.FullName + StringTable.Text164());
                        }
                    }
                }
            }
            return copy;
        }
    }
}
