/*
 * Builds Registry2 subtypes through reflection and attaches model components to an IResettable's
 * Children list. Both CreateInstance overloads call the public constructor with the most
 * parameters. The first fills each parameter from its type and its name, and the second checks a
 * caller-supplied positional list against the parameter types. Problems are logged through
 * Diagnostics.Logger and return null instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using App.Core;
using Configuration;
using Contouring.Text;

namespace App.ServiceLocator
{
    public static class ObjectFactory
    {
        /// <summary>
        /// Returns null when type is null, when enabled is false, or when type does not derive from
        /// Registry2, in that order, so a null type is still logged even when disabled.
        /// </summary>
        public static Registry2 CreateInstance(Type type, string path = "", object argument = null, bool enabled = false)
        {
            if (type == null)
            {
                Diagnostics.Logger.LogError(StringTable.GetString76());
                return null;
            }
            if (!enabled) return default;
            if (!typeof(Registry2).IsAssignableFrom(type))
            {
                Diagnostics.Logger.LogError(StringTable.GetString77());
                return null;
            }
            // If more than one constructor has the highest count, the stable sort keeps the one
            // GetConstructors listed first. First throws if the type has no public constructor.
            var constructor = type.GetConstructors().OrderByDescending(c => c.GetParameters().Length).First();
            var parameters = new List<object>();
            foreach (var param in constructor.GetParameters())
            {
                if (param.ParameterType == typeof(string) && param.Name.ToLower().Contains(StringTable.GetString78())) parameters.Add(path);
                else if (param.ParameterType == typeof(ValueSettings))
                {
                    // path is split in two: Path gets its directory part and Host gets its last
                    // segment.
                    ValueSettings settings = new ValueSettings { Path = System.IO.Path.GetDirectoryName(path), Host = System.IO.Path.GetFileName(path) };
                    parameters.Add(settings);
                }
                else if (param.ParameterType == typeof(bool) && param.Name.ToLower().Contains(StringTable.GetString79())) parameters.Add(enabled);
                else
                {
                    // argument goes only to parameters whose name contains one of two string-table
                    // keys. Every other parameter, and all of them when argument is null, gets
                    // default(T) for value types or null for references.
                    if (argument != null)
                    {
                        if (param.Name.ToLower().Contains(StringTable.GetString80()) || param.Name.ToLower().Contains(StringTable.GetString81()))
                        {
                            // A name match with an incompatible argument type logs a warning and
                            // passes null instead of failing.
                            if (param.ParameterType.IsAssignableFrom(argument.GetType()))
                            {
                                parameters.Add(argument);
                                continue;
                            }
                            else
                            {
                                Diagnostics.Logger.LogWarning(StringTable.GetString82() + param.ParameterType.Name + StringTable.GetString83());
                                parameters.Add(null);
                                continue;
                            }
                        }
                        else
                        {
                            if (param.ParameterType.IsValueType) parameters.Add(Activator.CreateInstance(param.ParameterType));
                            else parameters.Add(null);
                        }
                    }
                    else
                    {
                        if (param.ParameterType.IsValueType) parameters.Add(Activator.CreateInstance(param.ParameterType));
                        else parameters.Add(null);
                    }
                }
            }
            return constructor.Invoke(parameters.ToArray()) as Registry2;
        }

        /// <summary>
        /// Every argument comes from the caller in constructor order, and the counts must match
        /// exactly. For example, a three-parameter constructor with two arguments logs both counts
        /// and returns null.
        /// </summary>
        public static Registry2 CreateInstance(Type type, List<object> arguments)
        {
            if (type == null)
            {
                Diagnostics.Logger.LogError(StringTable.GetString76());
                return null;
            }

            if (arguments == null)
            {
                Diagnostics.Logger.LogError(StringTable.GetString84());
                return null;
            }

            if (!typeof(Registry2).IsAssignableFrom(type))
            {
                Diagnostics.Logger.LogError(StringTable.GetString77());
                return null;
            }

            var constructor = type.GetConstructors().OrderByDescending(c => c.GetParameters().Length).First();
            var p = constructor.GetParameters();
            if (p.Length != arguments.Count)
            {
                Diagnostics.Logger.LogError(string.Format(StringTable.GetString85(), p.Length, arguments.Count));
                return null;
            }
            for (int i = 0; i < p.Length; i++)
            {
                // For a value-type parameter, a null is replaced with default(T) inside the
                // caller's own list. For a reference type, null is passed as is.
                if (arguments[i] == null)
                {
                    if (p[i].ParameterType.IsValueType)
                    {
                        arguments[i] = Activator.CreateInstance(p[i].ParameterType);
                        Diagnostics.Logger.LogWarning(string.Format(StringTable.GetString86(), arguments[i], p[i].Name));
                    }
                }
                else if (!p[i].ParameterType.IsAssignableFrom(arguments[i].GetType()))
                {
                    // One incompatible argument aborts the call, though earlier null entries in
                    // the list may already have been replaced.
                    Diagnostics.Logger.LogError(StringTable.GetString87() + p[i].Name + StringTable.GetString88() + p[i].ParameterType.Name + StringTable.GetString89() + arguments[i].GetType().Name + StringTable.GetString90());
                    return null;
                }
            }
            return constructor.Invoke(arguments.ToArray()) as Registry2;
        }
    }

    public static class ComponentExtensions
    {
        /// <summary>
        /// The value itself is added only when its runtime type is exactly type. A subclass or any
        /// other value becomes the Value of a new instance made with type's parameterless
        /// constructor.
        /// </summary>
        public static void AttachComponent<TValue>(this IResettable component, Type type, TValue value)
        {
            if (component == null)
            {
                Diagnostics.Logger.LogError(StringTable.GetString91());
                return;
            }

            if (!typeof(IModelType).IsAssignableFrom(type))
            {
                Diagnostics.Logger.LogError(StringTable.GetString92() + type.Name + StringTable.GetString93() + typeof(IModelType).Name + StringTable.GetString94());
                return;
            }
            if (value != null && value.GetType() == type)
            {
                component.Children.Add(value as AttributeInfo);
            }
            else
            {
                var instance = (IModelType)Activator.CreateInstance(type);
                instance.Value = value;
                component.Children.Add(instance);
            }
        }

        /// <summary>
        /// modelType is added as given, with no type check and no wrapping.
        /// </summary>
        public static void AttachComponent(this IResettable component, IModelType modelType)
        {
            if (component == null)
            {
                Diagnostics.Logger.LogError(StringTable.GetString91());
                return;
            }
            component.Children.Add(modelType);
        }
    }
}
