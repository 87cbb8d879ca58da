/*
 * Resolves a constructor or method on a type from a name plus a description of its parameters. The
 * string-based FindMethodByNames first tries an exact textual match of formatted parameter types.
 * It then makes a second pass over candidates with open generic parameters, resolving the names to
 * types and matching them structurally or against constraints. The Type-based overload asks
 * reflection directly and, failing that, formats its types with the same display settings and
 * delegates to the string-based search. FindDeclaredMethod is a separate search over public static
 * declared methods that closes generic methods before comparing types exactly.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System;
using Diagnostics;
using Resources;

namespace Reflection.Documentation
{
    public static class MethodLocator
    {

        /// <summary>
        /// Attempts to find a specific method based on the type and method called
        /// </summary>
        /// <param name="type"></param>
        /// <param name="methodName"></param>
        /// <param name="parameterTypeNames"></param>
        /// <returns></returns>
        public static MethodBase FindMethodByNames(Type type, string methodName, List<string> parameterTypeNames)
        {
            // A null type or name aborts with null after logging; a null parameter list is treated
            // as parameterless after a warning.
            if(type == null)
            {
                Logger.Error(StringTable.CachedString1023());
                return null;
            }
            if(methodName == null)
            {
                Logger.Error(StringTable.CachedString1024());
                return null;
            }
            if(parameterTypeNames == null)
            {
                Logger.Warn(StringTable.CachedString1025());
                parameterTypeNames = new List<string>();
            }

            List<MethodBase> candidates = null;
            // ".ctor" selects the type's public constructors; any other name matches only public
            // static methods declared on the type itself, so instance and inherited methods are
            // never found here.
            if(methodName == ".ctor")
                candidates = type.GetConstructors().ToList<MethodBase>();
            else
                candidates = type.GetMethods(BindingFlags.Static | BindingFlags.Public | BindingFlags.DeclaredOnly).Where(x => x.Name == methodName).ToList<MethodBase>();
            foreach(MethodBase item in candidates)
            {
                // An exception while resolving or formatting a candidate's parameters just skips
                // that candidate; the first full match in reflection order wins.
                try
                {
                    ParameterInfo[] parameters = ReflectionHelpers.GetResolvedParameters(item);
                    if(parameters.Length == parameterTypeNames.Count)
                    {
                        bool matches = true;
                        // Formatted with the same display arguments the Type-based overload uses,
                        // so names it converts compare equal here.
                        List<string> names = parameters.Select(x => MemberExtensions.ToDisplayString(x.ParameterType, true, false, StringTable.Text242(), StringTable.Text238(), StringTable.Text243())).ToList();
                        for(int h = 0 ; h < parameterTypeNames.Count ; h++)
                            matches &= names[h] == parameterTypeNames[h];
                        if(matches)
                            return item;
                    }
                }
                catch
                {
                }
            }
            // Second pass: only candidates with open generic parameters, whose formatted names may
            // differ from concrete type names, are rechecked by type.
            candidates = candidates.Where(x => x.ContainsGenericParameters).ToList();
            foreach(MethodBase item in candidates)
            {
                var parameters = item.GetParameters();
                if(parameters.Length == parameterTypeNames.Count)
                {
                    // A candidate is skipped if any name fails to resolve to a Type, since every
                    // position needs one for the checks below.
                    List<Type> types = parameterTypeNames.Select(x => ArgumentInvoker.getTypeFromNameString(x, false, false)).ToList();
                    if(types.Any(x => x == null))
                        continue;
                    bool matches = true;
                    for(int h = 0 ; h < parameters.Length ; h++)
                    {
                        var parameterType = parameters[h].ParameterType;
                        if(parameterType.IsGenericType)
                        {
                            // Generic parameter types match by type name and by closing their
                            // definition over the supplied type's arguments; MakeGenericType
                            // throws on a count mismatch or a broken constraint, which clears the
                            // match. For List<T> against a name resolving to List<int>, both names
                            // are List`1 and List<> closes over int, so the position matches.
                            if(parameterType.Name == types[h].Name)
                            {
                                try
                                {
                                    Type constructed = parameterType.GetGenericTypeDefinition().MakeGenericType(types[h].GenericTypeArguments);
                                    matches &= constructed != null;
                                }
                                catch
                                {
                                    matches = false;
                                }
                            }
                            else
                            {
                                matches = false;
                            }
                        }
                        //this is for methods that have an unknown generic parameter. in example (LongList structure with <T> typing, Add method. Instead of GenericMethodDefinition, checks to see if t is assignable)
                        else if(parameterType.IsGenericParameter)
                        {
                            // A bare generic parameter matches any supplied type assignable to the
                            // type the helper returns for that parameter.
                            matches &= ReflectionHelpers.GetConstraintTypeOrObject(parameterType).IsAssignableFrom(types[h]);
                        }
                        else
                            matches &= MemberExtensions.ToDisplayString(parameters[h].ParameterType, true, false, StringTable.Text242(), StringTable.Text238(), StringTable.Text243()) == parameterTypeNames[h];
                    }
                    if(matches)
                    {
                        // A matching generic method definition is closed over the resolved
                        // parameter types when the helper succeeds; otherwise the open definition
                        // itself is returned.
                        if(item.IsGenericMethodDefinition && item is MethodInfo)
                        {
                            try
                            {
                                MethodInfo generic = Logger.MakeGenericMethodFromTypes(item as MethodInfo, types);
                                if(generic != null)
                                    return generic;
                            }
                            catch
                            {
                            }
                        }
                        return item;
                    }
                }
            }
            // Null when neither pass matches.
            return null;
        }

        /// <summary>
        /// Attempts to find a specific method based on the type and method called
        /// </summary>
        /// <returns></returns>
        public static MethodBase FindMethodByNames(Type type, string methodName, List<Type> parameterTypes)
        {
            if(type == null)
            {
                Logger.Error(StringTable.CachedString1023());
                return null;
            }
            if(methodName == null)
            {
                Logger.Error(StringTable.CachedString1024());
                return null;
            }
            if(parameterTypes == null)
            {
                Logger.Warn(StringTable.CachedString1027());
                parameterTypes = new List<Type>();
            }

            MethodBase method = null;

            // Exact reflection lookup comes first; the non-constructor lookup covers public
            // instance and static methods, inherited ones included, and any exception, such as an
            // ambiguous match, falls through to the name-based search.
            try
            {
                if(methodName == ".ctor")
                    method = type.GetConstructor(parameterTypes.ToArray());
                else
                    method = type.GetMethod(methodName, parameterTypes.ToArray());
            }
            catch
            {
            }

            if(method != null)
                return method;

            // The fallback only considers public constructors or public static declared methods,
            // so an instance method missed above stays unfound.
            return FindMethodByNames(type, methodName, parameterTypes.Select(x => MemberExtensions.ToDisplayString(x, true, false, StringTable.Text242(), StringTable.Text238(), StringTable.Text243())).ToList());
        }

        /// <summary>
        /// Attempts to find a specific method based on the type and method called
        /// </summary>
        /// <param name="type"></param>
        /// <param name="methodName"></param>
        /// <param name="parameterTypes"></param>
        /// <returns></returns>
        public static MethodInfo FindDeclaredMethod(this Type type, string methodName, List<Type> parameterTypes)
        {
            if(type == null)
            {
                Logger.Error(StringTable.CachedString1028());
                return null;
            }
            if(methodName == null)
            {
                Logger.Error(StringTable.CachedString1029());
                return null;
            }
            if(parameterTypes == null)
            {
                Logger.Warn(StringTable.CachedString1027());
                parameterTypes = new List<Type>();
            }

            MethodInfo result = null;
            // Only public static methods declared on the type are scanned, and the first match in
            // the order GetMethods returns them is kept.
            List<MethodInfo> methods = type.GetMethods(BindingFlags.Static | BindingFlags.Public | BindingFlags.DeclaredOnly).ToList();
            for(int i = 0 ; i < methods.Count ; i++)
            {
                var method = methods[i];
                if(method.Name == methodName)
                {
                    var parameters = method.GetParameters();
                    if(parameters.Length == parameterTypes.Count)
                    {
                        // Open generic methods are closed by mapping each generic argument through
                        // ToConcreteType. An unconstrained M<T>(T x) becomes M<object>, which
                        // matches a requested object or null entry but not int. A closing failure
                        // skips the method.
                        if(method.ContainsGenericParameters)
                        {
                            var arguments = method.GetGenericArguments().Select(x => x.ToConcreteType()).ToArray();
                            try
                            {
                                method = method.MakeGenericMethod(arguments);
                            }
                            catch
                            {
                                continue;
                            }
                            // Reread so the comparison below sees the closed parameter types.
                            parameters = method.GetParameters();
                        }
                        bool matches = true;
                        for(int j = 0 ; j < parameterTypes.Count ; j++)
                        {
                            // A null entry matches any parameter type; every other entry needs
                            // exact equality, not assignability.
                            matches &= parameterTypes[j] == null || parameters[j].ParameterType == parameterTypes[j];
                        }
                        if(matches)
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
