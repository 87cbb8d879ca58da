/*
 * Builds IBindingResolver instances through reflection, always with the public constructor that
 * has the most parameters. Create fills that constructor's arguments by matching parameter names
 * and types against a path, an optional object and a flag. CreateFromArgs takes an argument list
 * whose positions must line up with the parameters. Both log an error and return null when the
 * type is missing or does not implement IBindingResolver, and each returns the constructed object
 * cast to IBindingResolver.
 */
using Resources;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using App.Contracts3;
using System.Runtime.CompilerServices;
using System.Security;
using Diagnostics;

namespace App.Creation
{
    public static class InstanceFactory
    {
        public static App.Binding.IBindingResolver Create(Type type, string path = "", object obj = null, bool useDefContructor = false)
        {
            if (type == null)
            {
                Logger.LogError(StringTable.Text146());
                return null;
            }    
            
            // Returns null without logging when the flag is false, so construction only goes ahead
            // when it is true.
            if (!useDefContructor)
                return null;
            
            if (!typeof(App.Binding.IBindingResolver).IsAssignableFrom(type))
            {
                Logger.LogError(StringTable.Text147());
                return null;
            }

            // With ties on parameter count, the first constructor in reflection order wins; a type
            // with no public constructor makes First throw.
            var constructorInfo = type.GetConstructors().OrderByDescending(a => a.GetParameters().Length).First();
            var oParams         = new List<object>();
            // The checks run in a fixed order and the first match decides the argument. A string
            // parameter whose name matches the path keyword therefore gets the path even if it
            // also matches the object keywords.
            foreach (var paramInfo in constructorInfo.GetParameters())
            {
                if (paramInfo.ParameterType == typeof(string) && paramInfo.Name.ToLower().Contains(StringTable.Text148()))
                {
                    oParams.Add(path);
                    continue;
                }

                if (paramInfo.ParameterType == typeof(App.Binding.TextPair))
                {
                    // The path is split into folder and file name, for example "C:\data\a.txt"
                    // gives SecondaryText "C:\data" and PrimaryText "a.txt".
                    var pathInfo = new App.Binding.TextPair
                    {
                        SecondaryText = System.IO.Path.GetDirectoryName(path),
                        PrimaryText = System.IO.Path.GetFileName(path)
                    };
                    oParams.Add(pathInfo);
                    continue;
                }

                if (paramInfo.ParameterType == typeof(bool) && paramInfo.Name.ToLower().Contains(StringTable.Text149()))
                {
                    // Only reached with the flag set, so this argument is always true.
                    oParams.Add(useDefContructor);
                    continue;
                }

                if (obj != null && (paramInfo.Name.ToLower().Contains(StringTable.Text150()) ||
                                    paramInfo.Name.ToLower().Contains(StringTable.Text151())))
                {
                    // An obj of the wrong type still lets construction go ahead, with a warning
                    // and null for that parameter.
                    if (paramInfo.ParameterType.IsAssignableFrom(obj.GetType()))
                        oParams.Add(obj);
                    else
                    {
                        Logger.LogWarning($"{StringTable.Text152()}{paramInfo.ParameterType.Name}{StringTable.Text153()}");
                        oParams.Add(null);
                    }
                    continue;
                }

                // Parameters matched by none of the checks get default values: zero, false or a
                // zeroed struct for value types, and null for reference types.
                if (paramInfo.ParameterType.IsValueType)
                    oParams.Add(Activator.CreateInstance(paramInfo.ParameterType));
                else
                    oParams.Add(null);
            }

            return constructorInfo.Invoke(oParams.ToArray()) as App.Binding.IBindingResolver;
        }


        public static App.Binding.IBindingResolver CreateFromArgs(Type type, List<object> prms)
        {
            if (type == null)
            {
                Logger.LogError(StringTable.Text146());
                return null;
            }

            if (prms == null)
            {
                Logger.LogError(StringTable.Text154());
                return null;
            }

            if (!typeof(App.Binding.IBindingResolver).IsAssignableFrom(type))
            {
                Logger.LogError(StringTable.Text147());
                return null;
            }

            var constructorInfo = type.GetConstructors().OrderByDescending(a => a.GetParameters().Length).First();
            var parameters      = constructorInfo.GetParameters();
            // Arguments are positional, so their count must equal the widest constructor's
            // parameter count exactly.
            if (parameters.Length != prms.Count)
            {
                Logger.LogError(string.Format(StringTable.Text155(),parameters.Length , prms.Count));
                return null;
            }

            for (var i = 0; i < parameters.Length; i++)
            {
                // The caller's list is changed in place. For a constructor (int, string), the list
                // [null, null] becomes [0, null] with one warning, because a null reference
                // argument is left as it is.
                if (prms[i] == null)
                {
                    if (parameters[i].ParameterType.IsValueType)
                    {
                        prms[i] = Activator.CreateInstance(parameters[i].ParameterType);
                        Logger.LogWarning(string.Format(StringTable.Text156(), prms[i], parameters[i].Name));
                    }
                }
                else
                {
                    // A non-null argument has to be assignable to its parameter type; a single
                    // mismatch aborts the whole call with null.
                    if (!parameters[i].ParameterType.IsAssignableFrom(prms[i].GetType()))
                    {
                        Logger.LogError($"{StringTable.Text157()}{parameters[i].Name}{StringTable.Text158()}{parameters[i].ParameterType.Name}{StringTable.Text159()}{prms[i].GetType().Name}{StringTable.Text160()}");
                        return null;
                    }
                }
            }

            return constructorInfo.Invoke(prms.ToArray()) as App.Binding.IBindingResolver;
        }
    }
}
