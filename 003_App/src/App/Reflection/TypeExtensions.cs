/*
 * Reflection helpers that copy properties, turn open generic types and methods into closed ones,
 * and fill null collection properties on a copy of an object. ToConcreteType replaces each type
 * parameter with its first constraint, or with object when it has none, and recurses through
 * generic arguments. MethodResolver uses it to close generic methods before comparing parameters.
 * InitializeEmptyCollections deep-clones its input and edits only the clone.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Linq;

namespace App.Reflection
{
    public static class TypeExtensions
    {
        /// <summary>
        /// The constraint makes the target a TSource as well. Values are read through TSource's
        /// properties and written to TTarget's public properties. If either side is null, nothing
        /// is copied.
        /// </summary>
        public static void CopyProperties<TSource, TTarget>(this TTarget target, TSource source) where TTarget : App.Core.IValued, TSource
		{
			if (target == null || source == null) return;

			var sourceType = typeof(TSource);
			var targetType = typeof(TTarget);

			var sourceProperties = sourceType.GetProperties();
			var targetProperties = targetType.GetProperties();

			for (var i = 0; i < targetProperties.Length; i++)
			{
                
				var targetProperty = targetProperties[i];
				// Matching is by name only, with no check on type; read-only target properties are
				// skipped.
				var sourceProperty = sourceProperties.FirstOrDefault(property => property.Name == targetProperty.Name);
				
				if (sourceProperty == null || !targetProperty.CanWrite) continue;
				
				var value = sourceProperty.GetValue(source);
				targetProperty.SetValue(target, value);
			}
		}
        public static Type ToConcreteType(this Type type)
		{
			if (type == null)
			{
                Diagnostics.Logger.LogError(Contouring.Text.StringTable.StringAt987());

				return null;
			}


			// An unconstrained T becomes object. A T constrained to IComparable becomes
			// IComparable, and is reduced further if that constraint is itself open. Only the
			// first constraint is used.
			if (type.IsGenericParameter)
			{
				var constraints = type.GetGenericParameterConstraints();
				if (constraints.Length == 0) return typeof(object);
				else return constraints[0].ToConcreteType();
			}
			if (type.ContainsGenericParameters)
			{
				// Uses object in every argument when an argument is constrained to this very type,
				// since recursing on a self-referencing constraint would not end; a definition whose
				// own arguments are constrained cannot take object, so object stands for it.
				if (type.GetGenericArguments().Any(argument => argument.IsGenericParameter && argument.GetGenericParameterConstraints().Any(constraint => constraint == type)))
				{
					var definition = type.GetGenericTypeDefinition();
					if (definition.GetGenericArguments().Any(argument => argument.GetGenericParameterConstraints().Length > 0)) return typeof(object);
					return definition.MakeGenericType(definition.GetGenericArguments().Select(argument => typeof(object)).ToArray());
				}
                
				// Otherwise each argument is reduced on its own, so List<T> with an unconstrained
				// T becomes List<object>.
				var concreteArguments = type.GetGenericArguments().Select(argument => argument.ToConcreteType()).ToArray();
				return type.GetGenericTypeDefinition().MakeGenericType(concreteArguments);
			}
			return type;
		}

		public static MethodInfo ToConcreteType(this MethodInfo method)
		{
			if (method == null)
			{
                Diagnostics.Logger.LogError(Contouring.Text.StringTable.StringAt988());

				return null;
			}


			// Closed or non-generic methods come back unchanged.
			if (method.ContainsGenericParameters)
			{
				var concreteArguments = method.GetGenericArguments().Select(argument => argument.ToConcreteType()).ToArray();
				method = method.MakeGenericMethod(concreteArguments);
			}

			return method;
		}


		public static T InitializeEmptyCollections<T>(this T source, bool logWarnings = true) where T : class
		{
			// A null source gives null.
			if (source == null) return default(T);
			var clone = Diagnostics2.Cloner.DeepClone<T>(source);
			foreach (var property in clone.GetType().GetProperties())
			{
				// The null test reads the source, while writes go to the clone. Properties that
				// take index parameters are excluded.
				if (property.CanRead && property.GetMethod.GetParameters().Count() <= 0 && property.CanWrite && property.GetValue(source, null) == null)
				{
					// We pretty much only care about initializing lists
					if (typeof(IEnumerable).IsAssignableFrom(property.PropertyType) && property.PropertyType != typeof(string))
					{
						try
						{
							// Activator needs a public parameterless constructor, so interface,
							// abstract and array types throw here. Such properties stay null and
							// are reported only when logWarnings is true.
							var instance = Activator.CreateInstance(property.PropertyType);
							property.SetValue(clone, instance);
						}
						catch
						{
							if (logWarnings) Diagnostics.Logger.LogWarning(Contouring.Text.StringTable.StringAt989() + property.Name + Contouring.Text.StringTable.StringAt990() + property.DeclaringType.FullName + Contouring.Text.StringTable.StringAt991() + property.PropertyType.FullName + Contouring.Text.StringTable.GetString94());
						}
					}
				}
			}

			return clone;
		}
	}
}
