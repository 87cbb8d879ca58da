/*
 * Looks up a method or constructor on a type by name and by parameter types, given either as
 * formatted type names or as Type objects. The name-based FindMethod first compares each
 * candidate's formatted parameter names with the requested names. It then falls back to open
 * generic candidates, checking them against types resolved from those names. The Type-based
 * FindMethod tries reflection's exact lookup and hands off to the name-based one when that fails.
 * FindDeclaredStaticMethod closes generic candidates with ToConcreteType before it compares types
 * exactly.
 */
using System;
using System.Reflection;
using System.Collections.Generic;
using System.Linq;

namespace App.Reflection
{
    public static class MethodResolver
    {
        /// <summary>
        /// A null type or name logs an error and returns null. A null name list counts as empty, so
        /// only parameterless candidates can match. The first candidate in reflection order that
        /// passes is returned, or null if none does.
        /// </summary>
        public static MethodBase FindMethod(Type type, string methodName, List<string> parameterTypeNames)
		{
			if (type == null)
			{
                Diagnostics.Logger.LogError(Contouring.Text.StringTable.StringAt980());

				return null;
			}

			if (methodName == null)
			{
                Diagnostics.Logger.LogError(Contouring.Text.StringTable.StringAt981());

				return null;
			}

			if (parameterTypeNames == null)
			{
                Diagnostics.Logger.LogWarning(Contouring.Text.StringTable.StringAt982());

				parameterTypeNames = new List<string>();
			}

			List<MethodBase> candidates;
			// One string-table name selects the type's public constructors. Any other name takes
			// only public static methods declared on the type itself, so inherited and instance
			// methods are never candidates.
			if (methodName == Contouring.Text.StringTable.StringAt983())
			{
				candidates = type.GetConstructors().ToList<MethodBase>();
			}
			else
			{
				candidates = (from method in type.GetMethods(BindingFlags.Public | BindingFlags.Static | BindingFlags.DeclaredOnly)
				where method.Name == methodName
				select method).ToList<MethodBase>();
			}

			foreach (var candidate in candidates)
			{
				try
				{
					var parameters = ObjectConverter.GetParameters(candidate);
					// Arity is checked first, so a two-parameter candidate is skipped when three
					// names are given. Names must then match position by position. Any exception
					// while inspecting a candidate moves on to the next one.
					if (parameters.Length == parameterTypeNames.Count)
					{
						var matches = true;
						var names = parameters.Select(parameter => Diagnostics2.EnumFormatter.FormatTypeName(parameter.ParameterType, true, false, Contouring.Text.StringTable.GetString172(), Contouring.Text.StringTable.GetString168(), Contouring.Text.StringTable.GetString173())).ToList();
						for (var index = 0; index < parameterTypeNames.Count; index++) matches &= names[index] == parameterTypeNames[index];
						if (matches) return candidate;
					}
				}
				catch { }
			}
            
            // If no exact match is found, try to find a generic version of the method
            candidates = candidates.Where(candidate => candidate.ContainsGenericParameters).ToList();
			foreach (MethodBase genericCandidate in candidates)
			{
				var parameters = genericCandidate.GetParameters();
				if (parameters.Length == parameterTypeNames.Count)
				{
					// Each requested name is resolved to a Type. If any name fails to resolve, the
					// candidate is dropped, because the checks below need a Type for every
					// position.
					var argumentTypes = parameterTypeNames.Select(typeName => Diagnostics2.AssemblyLoader.FindType(typeName, false, false)).ToList();
					if (!argumentTypes.Any(argumentType => argumentType == null))
					{
						var isValid = true;
                        for (var index = 0; index < parameters.Length; index++)
						{
							// Check each parameters validity
							Type parameterType = parameters[index].ParameterType;
							// A generic parameter type matches only when the argument type has the
							// same simple name. The definition is then rebuilt with the argument's
							// type arguments, and if that construction throws, the candidate is
							// rejected.
							if (parameterType.IsGenericType)
							{
								if (parameterType.Name == argumentTypes[index].Name)
								{
									try
									{
										Type constructedType = parameterType.GetGenericTypeDefinition().MakeGenericType(argumentTypes[index].GenericTypeArguments);
										isValid &= constructedType != null;
										continue;
									}
									catch
									{
										isValid = false;
										continue;
									}
								}
								isValid = false;
							}
							else if (parameterType.IsGenericParameter)
							{
								// A bare type parameter accepts any argument assignable to the
								// type that ObjectConverter reports for its constraint.
								Type constraintType = ObjectConverter.GetGenericConstraintType(parameterType);
								isValid &= constraintType.IsAssignableFrom(argumentTypes[index]);	
							}
							else
							{
								isValid &= Diagnostics2.EnumFormatter.FormatTypeName(parameters[index].ParameterType, true, false, Contouring.Text.StringTable.GetString172(), Contouring.Text.StringTable.GetString168(), Contouring.Text.StringTable.GetString173()) == parameterTypeNames[index];
							}
						}
                        
                        if (isValid)
						{
                            // Only generic method definitions are closed with the resolved types.
                            // Constructors, and methods whose closing fails, are returned still
                            // open.
                            if (genericCandidate.IsGenericMethodDefinition && genericCandidate is MethodInfo)
							{
								try
								{
									MethodInfo genericMethod = Diagnostics2.Logger.TryMakeGenericMethod(genericCandidate as MethodInfo, argumentTypes);
									if (genericMethod != null) return genericMethod;
								}
								catch { }
							}
							return genericCandidate;
						}
					}
				}
			}

            return null;
		}

		/// <summary>
		/// Null inputs are handled as in the name-based overload. If the type-array lookup finds
		/// nothing or throws, the types are formatted into names and the name-based overload
		/// searches, generic fallback included.
		/// </summary>
		public static MethodBase FindMethod(Type type, string methodName, List<Type> parameterTypes)
		{
			if (type == null)
			{
                Diagnostics.Logger.LogError(Contouring.Text.StringTable.StringAt980());

				return null;
			}


			if (methodName == null)
			{
                Diagnostics.Logger.LogError(Contouring.Text.StringTable.StringAt981());

				return null;
			}

			if (parameterTypes == null)
			{
                Diagnostics.Logger.LogWarning(Contouring.Text.StringTable.StringAt984());
                 
				parameterTypes = new List<Type>();
			}

			MethodBase method = null;

			try
			{
				if (methodName == Contouring.Text.StringTable.StringAt983()) method = type.GetConstructor(parameterTypes.ToArray());
				else method = type.GetMethod(methodName, parameterTypes.ToArray());
			}
			catch { }
			if (method != null) return method;

			// If exact method is not found, try to find a generic version of the method
			return FindMethod(type, methodName, parameterTypes.Select(parameterType => Diagnostics2.EnumFormatter.FormatTypeName(parameterType, true, false, Contouring.Text.StringTable.GetString172(), Contouring.Text.StringTable.GetString168(), Contouring.Text.StringTable.GetString173())).ToList());
		}
	    
	    
        /// <summary>
        /// A null entry in parameterTypes matches any parameter. For example, [int, null] matches
        /// both Foo(int, string) and Foo(int, object), and the one reflection lists first wins.
        /// Generic candidates are closed first, so an unconstrained T compares as object.
        /// </summary>
        public static MethodInfo FindDeclaredStaticMethod(this Type type, string methodName, List<Type> parameterTypes)
		{
			if (type == null)
			{
                Diagnostics.Logger.LogError(Contouring.Text.StringTable.StringAt985());

				return null;
			}


			if (methodName == null)
			{
                Diagnostics.Logger.LogError(Contouring.Text.StringTable.StringAt986());

				return null;
			}

			if (parameterTypes == null)
			{
                Diagnostics.Logger.LogWarning(Contouring.Text.StringTable.StringAt984());

				parameterTypes = new List<Type>();
			}

			MethodInfo result = null;

			var methods = type.GetMethods(BindingFlags.Public | BindingFlags.Static | BindingFlags.DeclaredOnly).ToList();

			for (var j = 0; j < methods.Count; j++)
			{
				var method = methods[j];

				if (method.Name == methodName)
				{
					var parameters = method.GetParameters();
					if (parameters.Length == parameterTypes.Count)
					{
						if (method.ContainsGenericParameters)
						{
							var genericArguments = method.GetGenericArguments().Select(argument => argument.ToConcreteType()).ToArray();
							method = method.MakeGenericMethod(genericArguments);
							parameters = method.GetParameters();

						}

						var matches = true;

						for (var i = 0; i < parameterTypes.Count; i++)
						{
							matches &= parameterTypes[i] == null || parameters[i].ParameterType == parameterTypes[i];
						}

						if (matches)
						{
							result = method;
							break;
						}
					}
				}
			}

			return result;
		}
	}
}
