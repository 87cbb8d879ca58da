/*
 * Builds readable documentation text for types, members, parameters and enum values from their
 * attributes, and supplies the reflection queries that text needs: base-type and interface walks,
 * implementation lookup, property value and type collection, flattening object graphs into
 * path-keyed dictionaries, and IL scanning for called methods and referenced types. The
 * documentation methods feed into each other: parameter and member text end in
 * GetTypeDocumentation, which sends any attached AttributeBase binding through the AttributeBase
 * overload of GetObjectDocumentation. The only shared state is excludedFileNames, which is filled
 * on first use from a list file in the application directory and then kept. Text fragments come
 * from StringTable, type lists and source files from Cloner, and warnings and errors go to Logger.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using Mono.Reflection;
using App.Attributes;
using App.Contracts3;
using App.Models.Mapping;
using App.Settings2;
using Diagnostics;
using Measurements3;
using Resources;


namespace Reflection.Documentation {

    public static class ReflectionHelpers {



        /// <summary>
        /// Filled by IsInExcludedFileList on its first call and never reset afterwards; it holds
        /// bare file names only, because each line of the list file is reduced with
        /// Path.GetFileName.
        /// </summary>
        private static HashSet<string> excludedFileNames;



        /// <summary>
        /// Returns every interface the type implements, followed by its base-class chain from the
        /// nearest base up to object. For class C : B implementing I, the result is [I, B, object].
        /// Interfaces have no BaseType, so for them only the inherited interfaces appear.
        /// </summary>
        public static List<Type> GetInterfacesAndBaseTypes(this Type type) {
            if (type == null)   return new List<Type>();
            else {
                List<Type> types = new List<Type>();
                types.AddRange(type.GetInterfaces());
                // The loop ends after object, because object's BaseType is null.
                for (Type baseType = type.BaseType; baseType != null; baseType = baseType.BaseType) {
                    types.Add(baseType);
                }
                return types;
            }
        }

        /// <summary>
        /// Finds a shared base class by lifting list entries up their BaseType chains until every
        /// entry equals entry 0, which is then returned. Null entries are dropped first, and ToList
        /// makes a new list, so the caller's list is not changed. Example [ArgumentNullException,
        /// ArgumentOutOfRangeException]: neither is the other's direct base, so both move up to
        /// ArgumentException, the next pass finds them equal, and ArgumentException is returned.
        /// </summary>
        public static Type FindCommonBaseType(this List<Type> types) {
            if (types == null || !types.Any()) return null;
            else {
                types = types.Where(k => k != null).ToList();
                // With one or zero entries left after filtering, there is nothing to compare, and
                // the else branch returns the sole entry or null.
                if (types.Count > 1) {
                    var settled = false;
                    Type candidate = null;
                    // Each pass either confirms that all entries match the candidate or changes
                    // some entries and restarts with a fresh candidate from entry 0.
                    while (!settled) {
                        candidate = types[0];
                        settled = true;
                        for (int c = 1; c < types.Count; ++c) {
                            // An entry that is a direct child of the candidate is lifted in place
                            // so that it matches, and the pass goes on.
                            if (candidate.Equals(types[c])) continue;
                            else if (candidate.Equals(types[c].BaseType)) { types[c] = types[c].BaseType; continue; }
                            else if (candidate.BaseType != null && candidate.BaseType.Equals(types[c])) {
                                // The candidate is a direct child of entry c, and entries 0 to c-1
                                // all equal the candidate at this point, so lifting them one level
                                // makes them equal entry c. Example [string, object]: string is
                                // lifted to object, and the next pass returns object.
                                for (int s = 0; s <= c - 1; ++s) {
                                    types[s] = types[s].BaseType;
                                }
                                settled = false;
                                break;
                            }
                            else {
                                // There is no direct relation, so entries 0 to c all move up one
                                // level and the comparison starts over. Interfaces and object
                                // itself move to object.
                                for (int g = 0; g <= c; ++g) {
                                    types[g] = types[g].BaseType ?? typeof(object);
                                }
                                settled = false;
                                break;
                            }
                        }
                    }
                    // The candidate is entry 0 of the last pass, in which every other entry
                    // matched it.
                    return candidate;
                }
                else {
                    return types.FirstOrDefault();
                }
            }
        }


        /// <summary>
        /// Returns the Label of the property's LabelAttribute, or the Text010 fallback when the
        /// property is null or unlabeled. Unlike the other documentation methods, it logs nothing
        /// for null.
        /// </summary>
        public static string GetPropertyDocumentation(this PropertyInfo property) {
            if (property == null) return StringTable.Text010();
            else {
                LabelAttribute labelAttribute = property.GetCustomAttribute<LabelAttribute>();
                if (labelAttribute == null) return StringTable.Text010();
                else return labelAttribute.Label;
            }
        }


        /// <summary>
        /// Member text is the DescriptionAttribute text plus a newline. For properties whose type
        /// implements IRecord, or that carry an AttributeBase, the documentation of the property
        /// type follows. Passing includeParameter false drops that second part.
        /// </summary>
        public static string GetMemberDocumentation(this MemberInfo memberInfo, bool includeParameter = true) {
            if (memberInfo == null) {
                Logger.LogWarning(StringTable.CachedString1035());
                return StringTable.Text010();
            } else {
                DescriptionAttribute descriptionAttribute = memberInfo.GetCustomAttribute<DescriptionAttribute>();
                AttributeBase binding = null;
                // Methods are never searched for an AttributeBase binding, so a method member only
                // gets its description text.
                if (!(memberInfo is MethodInfo)) binding = memberInfo.GetCustomAttribute<AttributeBase>();
                string description = StringTable.Text010();
                // A blank or whitespace-only description is ignored, and the fallback text stays.
                if (descriptionAttribute != null && !string.IsNullOrWhiteSpace(descriptionAttribute.Description)) description = descriptionAttribute.Description + Environment.NewLine;
                // When a binding is present, GetTypeDocumentation prints the binding text and the
                // type's display string instead of the type's own description.
                if (includeParameter && memberInfo is PropertyInfo && (typeof(IRecord).IsAssignableFrom(((PropertyInfo)memberInfo).PropertyType)
                            || binding != null)) {
                    description += GetTypeDocumentation(((PropertyInfo)memberInfo).PropertyType, binding) + Environment.NewLine;
                }
                return description;
            }
        }


        /// <summary>
        /// Attributes are read from the member that declares the parameter and matched to it by
        /// parameter name. The order of priority is: an ActionAttribute whose Route matches; else a
        /// CaptionAttribute whose Text matches and points at a property of the return element type;
        /// else an ArgumentAttribute whose Key matches. Type documentation is then appended unless
        /// includeParameter is false.
        /// </summary>
        public static string GetParameterDocumentation(this ParameterInfo parameterInfo, bool includeParameter = true) {
            if (parameterInfo == null) {
                Logger.LogWarning(StringTable.CachedString1036());
                return StringTable.Text010();
            } else {
                // Both queries are lazy and are enumerated again by Count and First further down.
                IEnumerable<ActionAttribute> actions = parameterInfo.Member.GetCustomAttributes<ActionAttribute>().Where(k => { return k.Route == parameterInfo.Name; });
                // This keyed binding can be replaced later by the action's Binding or by the
                // argument's Source.
                AttributeBase binding = parameterInfo.Member.GetCustomAttributes<AttributeBase>().FirstOrDefault(k => { return k.Key == parameterInfo.Name; });
                string description = StringTable.Text010();
                // The first matching action's Verb starts the text. Its Binding is used only when
                // no AttributeBase was keyed to this parameter.
                if (actions.Count() > 0) {
                    description = actions.First().Verb + Environment.NewLine;
                    if (binding == null) binding = actions.First().Binding;
                }
                else {
                    IEnumerable<CaptionAttribute> captions = parameterInfo.Member.GetCustomAttributes<CaptionAttribute>().Where(k => { return k.Text == parameterInfo.Name; });
                    MethodInfo method = parameterInfo.Member as MethodInfo;
                    // When captions exist but the member is not a MethodInfo with a declaring
                    // type, for example a constructor, control goes to the ArgumentAttribute
                    // branch instead.
                    if (captions.Count() > 0 && method != null && method.DeclaringType != null) {
                        // The element type that Cloner.Unwrap reports for the return type is
                        // searched for a property named by the first caption's Caption and typed
                        // exactly as the parameter.
                        Type returnType = Cloner.Unwrap(method.ReturnType).ElementType;
                        if (returnType != null) {
                            PropertyInfo property = returnType.GetProperty(captions.First().Caption, parameterInfo.ParameterType);
                            // When that property is found, its member documentation replaces all
                            // other text. When it is not found, control falls through to the
                            // common tail with the fallback text.
                            if (property != null) return GetMemberDocumentation(property);
                        }
                    }
                    else {
                        ArgumentAttribute argument = parameterInfo.Member.GetCustomAttributes<ArgumentAttribute>().FirstOrDefault(k => { return k.Key == parameterInfo.Name; });
                        if (argument != null) {
                            // The cast to object selects the object overload of
                            // GetObjectDocumentation, which dispatches on ParameterInfo, Type,
                            // MemberInfo or Enum. A null Value, or a value of any other kind,
                            // gives the fallback text.
                            description = (((object)argument.Value)?.GetObjectDocumentation() ?? StringTable.Text010());
                            if (includeParameter) {
                                // The argument's Source overrides the keyed binding. The early
                                // return keeps the common tail from appending the type
                                // documentation a second time.
                                if (argument.Source != null) binding = argument.Source;
                                description += GetTypeDocumentation(parameterInfo.ParameterType, binding);
                            }
                            return description;
                        }
                    }
                }
                // This common tail serves the action case, the unmatched case, and the caption
                // case when no property was found.
                if (includeParameter && parameterInfo.ParameterType != null) {
                    description += GetTypeDocumentation(parameterInfo.ParameterType, binding);
                }
                return description;
            }
        }

        /// <summary>
        /// Same as the two-argument overload with no binding.
        /// </summary>
        public static string GetTypeDocumentation(this Type t) {
            return GetTypeDocumentation(t, null);
        }

        /// <summary>
        /// With a binding, the result is the binding text plus the type's wrapped display string,
        /// and nothing else. For IWeighted types it is either the description followed by the
        /// base-type chain, or, for the type named CachedString1039, the instance documentation of
        /// its first generic argument. All other types get their display string, description, enum
        /// options and, for interface element types, up to 15 implementations.
        /// </summary>
        public static string GetTypeDocumentation(this Type t, AttributeBase binding) {
            if (t == null) {
                Logger.LogWarning(StringTable.CachedString1037());
                return StringTable.Text010();
            } else {
                DescriptionAttribute descriptionAttribute = t.GetCustomAttribute<DescriptionAttribute>();
                string description = StringTable.Text010();
                if (binding != null) {
                    description += GetObjectDocumentation(binding);
                    // The second ToDisplayString argument is true for types whose namespace starts
                    // with Text188, the same prefix test used elsewhere in this class to pick
                    // application types.
                    description = description + StringTable.CachedString1038() + MemberExtensions.ToDisplayString(t, t.Namespace.StartsWith(StringTable.Text188()), false, StringTable.Text242(), StringTable.Text238(), StringTable.Text243()) + StringTable.Text239();
                    return description;
                }
                if (typeof(IWeighted).IsAssignableFrom(t)) {
                    if (t.Name != StringTable.CachedString1039()) {
                        if (descriptionAttribute != null) description = description + descriptionAttribute.Description + Environment.NewLine;
                        // The recursion climbs the base chain. Each IWeighted base adds its own
                        // description, and the first base that is not IWeighted gets the full
                        // general documentation. For t → B (IWeighted) → C (not IWeighted), the
                        // text is t's description, then B's, then C's general text.
                        if (t.BaseType != null) description += GetTypeDocumentation(t.BaseType);
                        return description;
                    }
                    Type valueType = t.GenericTypeArguments.FirstOrDefault();
                    // Activator.CreateInstance needs a public parameterless constructor. If the
                    // instance is not a SchemaEntryBase, `as` yields null, and
                    // GetInstanceDocumentation logs a warning and returns the fallback. A
                    // non-generic type goes on to the general section.
                    if (valueType != null) return description + GetInstanceDocumentation(Activator.CreateInstance(valueType) as SchemaEntryBase);
                }

                description += StringTable.CachedString1040() + MemberExtensions.ToDisplayString(t, t.Namespace.StartsWith(StringTable.Text188()), false, StringTable.Text242(), StringTable.Text238(), StringTable.Text243());
                if (descriptionAttribute != null) {
                    description += StringTable.Text312() + Environment.NewLine;
                    description += descriptionAttribute.Description;
                }
                if (t.IsEnum) description += GetEnumOptions(t);
                var elementType = t;
                // The empty loop body peels generic enumerable types down to their first type
                // argument: List<IFoo> becomes IFoo, and List<List<IFoo>> also becomes IFoo. The
                // walk stops at the first type that is non-generic or not enumerable.
                for (; typeof(IEnumerable).IsAssignableFrom(elementType) && elementType.IsGenericType; elementType = elementType.GenericTypeArguments.First()) { }
                if (elementType.IsInterface) {
                    description += Environment.NewLine;
                    description += StringTable.CachedString1041();
                    List<Type> implementations = GetInterfaceImplementations(elementType);
                    // At most 15 implementations are listed, each followed by the Text238
                    // separator.
                    int count = Math.Min(15, implementations.Count);
                    for (int c = 0; c < count; ++c) description += MemberExtensions.ToDisplayString(implementations[c], false, false, StringTable.Text242(), StringTable.Text238(), StringTable.Text243()) + StringTable.Text238();
                    // When more than 15 exist, CachedString1042 is appended after the last
                    // separator. Otherwise the last two characters are cut from the end of the
                    // text.
                    if (implementations.Count > count) description += StringTable.CachedString1042();
                    else description = description.Remove(description.Length - 2, 2);
                    return description;
                }
                else return description;
            }
        }

        /// <summary>
        /// The order of the tests matters. Type is tested before MemberInfo because Type derives
        /// from MemberInfo, so a Type gets type documentation rather than member documentation.
        /// Null and any value of another kind fail every `is` test and get the fallback.
        /// </summary>
        public static string GetObjectDocumentation(this object value) {
            if (value is ParameterInfo) return GetParameterDocumentation(value as ParameterInfo);
            if (value is Type) return GetTypeDocumentation(value as Type);
            if (value is MemberInfo) return GetMemberDocumentation(value as MemberInfo);
            if (value is Enum) return GetEnumDocumentation(value as Enum);
            else return StringTable.Text010();
        }

        /// <summary>
        /// Picks a formatter by attribute subtype. Any kind without its own branch goes to
        /// GetAttributeDocumentation, which returns the fallback text.
        /// </summary>
        public static string GetObjectDocumentation(this AttributeBase attribute) {
            object value = attribute;
            if (value is NameAttribute) return GetEmptyDocumentation((NameAttribute)value);
            if (value is AliasesAttribute) return GetListDocumentation((AliasesAttribute)value);
            if (value is SchemaEntryBase) return GetInstanceDocumentation((SchemaEntryBase)value);
            return GetAttributeDocumentation(attribute);
        }

        /// <summary>
        /// Text is CachedString1040, then the runtime type name, CachedString1044, the entry's Key2
        /// and Text373. A null entry logs a warning and returns the fallback.
        /// </summary>
        public static string GetInstanceDocumentation(this SchemaEntryBase entry) {
            if (entry == null) {
                Logger.LogWarning(StringTable.CachedString1043());
                return StringTable.Text010();
            }
            return StringTable.CachedString1040() + entry.GetType().Name + StringTable.CachedString1044() + entry.Key2 + StringTable.Text373();
        }

        /// <summary>
        /// Always returns the same fixed text; nothing on the attribute is read.
        /// </summary>
        public static string GetEmptyDocumentation(this NameAttribute attribute) {
            return StringTable.CachedString1045();
        }
        public static string GetListDocumentation(this AliasesAttribute attribute) {
            string description = StringTable.CachedString1046();
            // Null or empty Aliases leave only the lead text. Otherwise the aliases follow, joined
            // with Text238 and closed with Text166.
            if (attribute.Aliases != null && attribute.Aliases.Length > 0) description += StringTable.CachedString1047() + string.Join(StringTable.Text238(), attribute.Aliases) + StringTable.Text166();
            return description;
        }


        public static string GetEnumDocumentation(this Enum value) {
            // The field is looked up by value.ToString(). A combination of flags or an undefined
            // number gives a string such as "A, B" or "3" that names no field, so GetField returns
            // null and the fallback is returned.
            FieldInfo field = value.GetType().GetField(value.ToString());
            if (field == null) return StringTable.Text010();
            // Only attributes declared directly on the enum field are read, and the first one's
            // Description wins.
            DescriptionAttribute[] attributes = field.GetCustomAttributes(typeof(DescriptionAttribute), false) as DescriptionAttribute[];
            if (attributes != null && attributes.Count() > 0) return attributes.First().Description;
            return StringTable.Text010();
        }


        private static string GetAttributeDocumentation(this AttributeBase attribute) {
            return StringTable.Text010();
        }



        /// <summary>
        /// Lists enum field names, each with its description when present, one per line. Only the
        /// first 20 public fields are examined. The field whose name equals CachedString1049 is
        /// skipped but still uses one of the 20 slots.
        /// </summary>
        private static string GetEnumOptions(this Type type) {
            var fieldInfos = type.GetFields();
            var description = Environment.NewLine + StringTable.CachedString1048();
            int count = Math.Min(fieldInfos.Length, 20);
            for (int c = 0; c < count; ++c) {
                var field = fieldInfos[c];
                if(field.Name == StringTable.CachedString1049()) continue;
                description += Environment.NewLine;
                description += StringTable.Text214() + field.Name;
                var attr = field.GetCustomAttribute<DescriptionAttribute>();
                if (attr != null) {
                    description += StringTable.CachedString1050() + attr.Description;
                }
            }
            // With 25 fields, 20 are examined and CachedString1051 is appended, because fields
            // remain beyond the window.
            if (fieldInfos.Length > count) description += Environment.NewLine + StringTable.CachedString1051();
            return description;
        }

        /// <summary>
        /// Reflectively finds the other overload, which is the only generic definition with a
        /// single parameter, closes it over (T, valueType) and invokes it. MakeGenericMethod throws
        /// an ArgumentException when valueType does not meet that overload's IEntity constraint.
        /// </summary>
        public static IEnumerable<object> SelectPropertyValues<T>(this IEnumerable<T> items, Type valueType) where T : IEntity {

            var outerGenericMethod =
                typeof(ReflectionHelpers).GetMethods().Single(l => l.Name == nameof(SelectPropertyValues) && l.IsGenericMethodDefinition && l.GetParameters().Count() == 1);

            var innerGenericMethod = outerGenericMethod.MakeGenericMethod(typeof(T), valueType);

            return (IEnumerable<object>)innerGenericMethod.Invoke(null, new object[] { items });
        }

        /// <summary>
        /// Gathers every TResult reachable from each item through TSource's public properties:
        /// those typed exactly TResult, List&lt;TResult&gt; or EntityList&lt;TResult&gt;, plus,
        /// when TResult derives from Attribute2, the TResult elements of item.Origin. Properties
        /// are grouped by exact declared type, so properties typed as a base or derived type of
        /// TResult are not read.
        /// </summary>
        public static IEnumerable<TResult> SelectPropertyValues<TSource, TResult>(this IEnumerable<TSource> items) where TSource : IEntity where TResult : IEntity {
            if (items == null) return new List<TResult>();
            else {
                var propertiesByType = typeof(TSource).GetProperties().GroupBy(k => k.PropertyType).ToDictionary(k => k.Key, k => k.ToList());
                bool acceptsAttributes = typeof(Attribute2).IsAssignableFrom(typeof(TResult));
                bool acceptsValue;
                List<PropertyInfo> valueProperties;
                // TryGetValue leaves the out list null on a miss, so an empty list takes its place
                // and the loops below need no null checks.
                if (!(acceptsValue = propertiesByType.TryGetValue(typeof(TResult), out valueProperties))) { acceptsValue = false; valueProperties = new List<PropertyInfo>(); }
                bool acceptsList;
                List<PropertyInfo> listProperties;
                if (!(acceptsList = propertiesByType.TryGetValue(typeof(List<TResult>), out listProperties))) { acceptsList = false; listProperties = new List<PropertyInfo>(); }
                List<PropertyInfo> entityListProperties;
                if (!propertiesByType.TryGetValue(typeof(EntityList<TResult>), out entityListProperties)) {
                    // The early return happens only when none of the four sources can supply a
                    // value.
                    if (!acceptsValue && !acceptsList && !acceptsAttributes) {
                        return new List<TResult>();
                    }
                    entityListProperties = new List<PropertyInfo>();
                }
                List<TResult> values = new List<TResult>();
                foreach(var p in valueProperties) {
                    // Null values are dropped. The result holds single values first, then List
                    // contents, then EntityList entries, then Origin elements, and duplicates are
                    // kept.
                    values.AddRange(items.Select(item => (TResult)p.GetValue(item)).Where(k => k != null));
                }
                foreach(var p in listProperties) {
                    // A null List property counts as empty.
                    values.AddRange(items.SelectMany(item => (List<TResult>)p.GetValue(item) ?? new List<TResult>()).Where(k => k != null));
                }
                foreach(var p in entityListProperties) {
                    // A null EntityList, or one whose Entries is null, counts as empty.
                    values.AddRange(items.SelectMany(item => (IEnumerable<TResult>)(((EntityList<TResult>)p.GetValue(item))?.Entries ?? new List<TResult>())).Where(k => k != null));
                }
                if (acceptsAttributes) {
                    // OfType keeps only the Origin elements of type TResult, which also drops
                    // nulls.
                    values.AddRange(items.SelectMany(item => ((IEnumerable)item.Origin).OfType<TResult>()));
                }
                return values;

            }
        }

        /// <summary>
        /// A null member is logged as an error, not a warning, and gives an empty list.
        /// </summary>
        public static List<RuleAttribute> GetAttributeList(this MemberInfo member) {
            if (member == null) {
                Logger.LogError(StringTable.CachedString1052());
                return new List<RuleAttribute>();
            }
            return member.GetCustomAttributes<RuleAttribute>().ToList();
        }

        /// <summary>
        /// The enum type comes from the runtime type of value, so a boxed enum works. A value that
        /// is not an enum makes Enum.GetValues throw an ArgumentException. For value-type T the
        /// null check never fires.
        /// </summary>
        public static IEnumerable<T> GetEnumValues<T>(this T value) {
            if (value == null) {
                Logger.LogWarning(StringTable.CachedString1053());
                return new List<T>();
            }
            return Enum.GetValues(value.GetType()).Cast<T>();
        }

        /// <summary>
        /// Cast is lazy, so a T that does not match the enum type only throws once the result is
        /// enumerated.
        /// </summary>
        public static IEnumerable<T> GetEnumValues<T>(this Type type) {
            if (type == null) {
                Logger.LogWarning(StringTable.CachedString1054());
                return new List<T>();
            }
            return Enum.GetValues(type).Cast<T>();
        }


        /// <summary>
        /// If type does not have generic parsm, returns object.
        /// Otherwise, returns the first constraint with actual constraints instead of params. e.g.
        /// for IList&lt;[T]&gt;, which has constraint T, it resolves as IList&lt;object&gt;,
        /// for IList&lt;[T] where [T] : IList&lt;int&gt;&gt; it resolves as IList&lt;int&gt;
        /// </summary>
        public static Type GetConstraintTypeOrObject(this Type type)
        {
            // Only the first constraint is used. GetGenericParameterConstraints throws an
            // InvalidOperationException for types that are not generic parameters. A null type is
            // logged as an error and returns null.
            if (type == null) {
                Logger.LogError(StringTable.CachedString1055());
                return null;
            }
            var constraint = type.GetGenericParameterConstraints().FirstOrDefault();
            if (constraint == null) return typeof(object);
            else if (constraint.ContainsGenericParameters) {
                // A self-referencing constraint such as T : IComparable<T> is closed over object,
                // giving IComparable<object>, so the recursion below cannot loop on T.
                if (constraint.GetGenericArguments().Any(k => k == type))
                    return constraint.GetGenericTypeDefinition().MakeGenericType(typeof(object));
                // Each open argument is resolved the same way. For T : IList<U> with U
                // unconstrained, U resolves to object and the result is IList<object>.
                Type[] argumentTypes = constraint.GetGenericArguments().Select(k => k.GetConstraintTypeOrObject()).ToArray();
                if (argumentTypes.Length == 0) argumentTypes = new Type[] { typeof(object) };
                return constraint.GetGenericTypeDefinition().MakeGenericType(argumentTypes);
            }
            else return constraint;
        }

        /// <summary>
        /// must be interface.
        /// </summary>
        public static List<Type> GetInterfaceImplementations(this Type type) {

            // A null type is logged; a non-interface type returns an empty list without logging.
            // Otherwise the search scans every type that Cloner.GetAllTypes returns.
            if (type == null) {
                Logger.LogWarning(StringTable.CachedString1056());
                return new List<Type>();
            }
            if (!type.IsInterface) return new List<Type>();

            return FindImplementingTypes(type);
        }

        /// <summary>
        /// GetInterfaces returns inherited interfaces as well, while only the immediate base class
        /// is added, and never object. With appTypesOnly, only types whose namespace starts with
        /// the Text188 prefix are kept.
        /// </summary>
        public static List<Type> GetDeclaredBaseTypes(this Type type, bool appTypesOnly = false) {
            if (type == null) {
                Logger.LogWarning(StringTable.CachedString1057());
                return new List<Type>();
            }
            var t = type.GetInterfaces().ToList();
            if (type.BaseType != null && type.BaseType != typeof(object)) t.Add(type.BaseType);
            if (appTypesOnly) return t.Where(k => k.Namespace.StartsWith(StringTable.Text188())).ToList();
            else return t;
        }

        /// <summary>
        /// Maps each parameter name to the text from GetParameterDocumentation with
        /// includeParameter left at true, so each entry includes type documentation.
        /// </summary>
        public static Dictionary<string, string> GetParameterDocumentationMap(this MethodBase method) {
            if (method == null) {
                Logger.LogWarning(StringTable.CachedString1058());
                return new Dictionary<string, string>();
            }
            Dictionary<string, string> d = new Dictionary<string, string>();
            foreach (var p in method.GetParameters()) d[p.Name] = GetParameterDocumentation(p);
            return d;
        }

        /// <summary>
        /// A type is documentable when it has no EntityAttribute and does not derive from
        /// System.Attribute. Null is never documentable.
        /// </summary>
        public static bool IsDocumentable(this Type type) {
            if (type == null) return false;
            var entityAttribute = type.GetCustomAttribute<EntityAttribute>();
            return entityAttribute == null && !typeof(Attribute).IsAssignableFrom(type);
        }

        /// <summary>
        /// The dynamic call picks the MethodBase or Type overload at run time from the value's
        /// actual type. Any other value binds to the private object overload, which returns false.
        /// Null returns false without dispatch.
        /// </summary>
        public static bool IsExportMarked(this object value) { return value == null ? false : HasExportMarker((dynamic)value); }
        /// <summary>
        /// A ResourceAttribute or ProviderAttribute marks a method. A constructor also takes the
        /// mark of its declaring type; an ordinary method does not.
        /// </summary>
        public static bool HasExportMarker(this MethodBase method) {
            if (method == null) return false;
            var resource = method.GetCustomAttribute<ResourceAttribute>();
            var provider = method.GetCustomAttribute<ProviderAttribute>();
            if (resource != null || provider != null) return true;
            if (method is ConstructorInfo) {
                return HasExportMarker(method.DeclaringType);
            }
            return false;
        }

        public static bool HasExportMarker(this Type type) {
            if (type == null) return false;
            var resource = type.GetCustomAttribute<ResourceAttribute>();
            var provider = type.GetCustomAttribute<ProviderAttribute>();
            if (resource != null || provider != null) return true;
            return false;
        }

        /// <summary>
        /// Catch-all target of the dynamic dispatch in IsExportMarked.
        /// </summary>
        private static bool HasExportMarker(object value) { return false; }


        /// <summary>
        /// Same dynamic pattern: methods and types are included when neither excluded nor
        /// export-marked, delegates whenever non-null, and any other non-null value reaches the
        /// private overload below, which returns true.
        /// </summary>
        public static bool IsIncluded(this object value) { return value == null ? false : IsIncludable((dynamic)value); }
        public static bool IsIncludable(this MethodBase method) {
            if (method == null) return false;
            return !(method.IsExcluded() || method.HasExportMarker());
        }
        public static bool IsIncludable(this Type type) {
            if (type == null) return false;
            return !(type.IsExcluded() || type.HasExportMarker());
        }
        public static bool IsIncludable(this Delegate value) { return value != null; }
        private static bool IsIncludable(this object value) { return true; }

        public static bool ReturnsResultType(this MethodBase method) {
            MethodInfo mi = method as MethodInfo;
            // Only a MethodInfo counts; constructors always give false, as does a return type not
            // assignable to ArrayValue.
            return mi != null && typeof(ArrayValue).IsAssignableFrom(mi.ReturnType);
        }

        /// <summary>
        /// Presence of a SummaryAttribute alone marks a method as excluded, and null counts as
        /// excluded.
        /// </summary>
        public static bool IsExcluded(this MethodBase method) {
            if (method == null) return true;
            var summary = method.GetCustomAttribute<SummaryAttribute>();
            return summary != null;
        }

        public static bool IsExcluded(this Type type) {
            if (type == null) return true;
            var summary = type.GetCustomAttribute<SummaryAttribute>();
            return summary != null;
        }

        /// <summary>
        /// IsValueType covers primitives, enums, structs and nullables. With the defaults, int,
        /// DateTime, any enum and string all give true. With includeValueTypes false, DateTime
        /// gives false while int still gives true.
        /// </summary>
        public static bool IsPrimitiveLike(this Type type, bool includeString = true, bool includeValueTypes = true) {
            if (type == null) return false;
            bool b = type.IsPrimitive;
            if (includeString) b |= type == typeof(string);
            if (includeValueTypes) b |= type.IsValueType;
            return b;
        }

        /// <summary>
        /// The first call loads the list from the application directory combined with
        /// CachedString1059. A missing file leaves the set empty, and then this method returns
        /// false for every value. Otherwise it returns true when the value's source file name is
        /// not in the list; a Type must also appear in Cloner.GetAllTypes.
        /// </summary>
        public static bool IsInExcludedFileList(this object value) {
            if(excludedFileNames == null) {
                string f = Path.Combine(Cloner.GetAppDirectory(), StringTable.CachedString1059());
                if (File.Exists(f)) {
                    string[] lines = File.ReadAllLines(f);
                    excludedFileNames = new HashSet<string>(lines.Select(k => Path.GetFileName(k)));
                }
                else excludedFileNames = new HashSet<string>();
            }
            // The GetAllTypes test comes first in the chain, so types unknown to Cloner give false
            // before any source file is looked up.
            if(value is Type) return Cloner.GetAllTypes().Contains(value as Type) && excludedFileNames.Count > 0 && !excludedFileNames.Contains(Path.GetFileName(Cloner.GetSourceFile(value)));
            else return excludedFileNames.Count > 0 && !excludedFileNames.Contains(Path.GetFileName(Cloner.GetSourceFile(value)));
        }

        /// <summary>
        /// Returns true only when the property carries an OptionalAttribute.
        /// </summary>
        public static bool HasPropertyMarker(this PropertyInfo property) {
            if (property == null) return false;
            var optional = property.GetCustomAttribute<OptionalAttribute>();
            return optional != null;
        }

        /// <summary>
        /// Public methods of the type come first, then those of its public nested types, one
        /// nesting level at a time. Each nested type also contributes the public methods it
        /// inherits.
        /// </summary>
        public static List<MethodInfo> GetAllMethods(this Type type)  {
            if (type == null) {
                Logger.LogWarning(StringTable.CachedString1060());
                return new List<MethodInfo>();
            }
            var vals = type.GetMethods().ToList();
            var nestedTypes = type.GetNestedTypes();
            while (nestedTypes.Length > 0) {
                vals.AddRange(nestedTypes.SelectMany(k => k.GetMethods()));
                nestedTypes = nestedTypes.SelectMany(k => k.GetNestedTypes()).ToArray();
            }
            return vals;
        }

        /// <summary>
        /// Without children, values are grouped by exact runtime type. With children, the reference
        /// values reachable through properties come first, then the values themselves, and Distinct
        /// removes equal entries before grouping.
        /// </summary>
        public static Dictionary<Type, List<object>> GroupByRuntimeType(this IEnumerable<object> values, bool includeChildrenInList = false) {
            if (values == null) return new Dictionary<Type, List<object>>();
            if (!includeChildrenInList)
                return values.GroupBy(m => m.GetType()).ToDictionary(m => m.Key, m => m.ToList());
            else {
                var grouped = values.SelectMany(k => GetReferenceValues(k, true)).Concat(values).Distinct().GroupBy(k => k.GetType()).ToDictionary(k => k.Key, k => k.ToList());
                return grouped;
            }
        }

        /// <summary>
        /// Methods returning an ArrayValue type get one ScopeAttribute per generic argument of the
        /// return type. A SequenceAttribute at that position supplies the header and the Format
        /// text, followed by the type documentation. Other positions get the first letter of the
        /// element type name. If one earlier scope's Group starts with "O", the new header becomes
        /// "O2".
        /// </summary>
        public static List<ScopeAttribute> GetGenericParameterDocs(this MethodBase method) {
            if (method == null) return new List<ScopeAttribute>();
            if (method.ReturnsResultType()) {
                // Two SequenceAttributes with the same Position make ToDictionary throw.
                Dictionary<int, SequenceAttribute> sequenceByPosition = method.GetCustomAttributes<SequenceAttribute>().ToDictionary(k => k.Position);
                Type[] typeArguments = method.GetReturnType().GetGenericArguments();
                List<ScopeAttribute> scopes = new List<ScopeAttribute>();
                for(int c = 0; c < typeArguments.Length; ++c) {
                    if (sequenceByPosition.ContainsKey(c)) {
                        string desc = sequenceByPosition[c].Format;
                        if (typeArguments[c] != null) {
                            desc += Environment.NewLine;
                            AttributeBase binding = sequenceByPosition[c].Binding;
                            // The element type that Cloner.Unwrap reports is documented together
                            // with the sequence's Binding.
                            desc += GetTypeDocumentation(Cloner.Unwrap(typeArguments[c]).ElementType, binding);
                        }
                        scopes.Add(new ScopeAttribute(sequenceByPosition[c].Header, desc));
                    }else {
                        string prefix = Cloner.Unwrap(typeArguments[c]).ElementType.Name.Substring(0, 1);
                        int count = scopes.Where(k => k.Group.StartsWith(prefix)).Count();
                        if (count > 0) prefix = prefix + (count+1).ToString();
                        scopes.Add(new ScopeAttribute(prefix, StringTable.Text010()));
                    }
                }
                return scopes;
            } else {
                // Any other method yields at most its own ScopeAttribute.
                var scope = method.GetCustomAttribute<ScopeAttribute>();
                if (scope != null) return new List<ScopeAttribute>() { scope };
                return new List<ScopeAttribute>();
            }
        }

        /// <summary>
        /// The count comes from the runtime type; a non-generic value gives 0.
        /// </summary>
        public static int CountGenericArguments(this ArrayValue value) {
            if (value == null) return 0;
            return value.GetType().GenericTypeArguments.Count();
        }

        /// <summary>
        /// The text is the scope's Scope followed by the return-type documentation using the
        /// scope's Binding. Constructors document their declaring type, and a MethodBase of any
        /// other kind yields a null type, which is logged and gives the fallback.
        /// </summary>
        public static string GetMethodDocumentation(this MethodBase method) {
            if (method == null) return StringTable.Text010();

            ScopeAttribute scope = method.GetCustomAttribute<ScopeAttribute>();
            AttributeBase returnBinding = scope?.Binding;
            string description = StringTable.Text010();
            if (scope != null && !string.IsNullOrWhiteSpace(scope.Scope)) description = scope.Scope + Environment.NewLine;
            description += GetTypeDocumentation(method.GetReturnType(), returnBinding);
            return description;
        }

        public static string GetReturnDocumentation(this MethodBase method) {
            if (method == null) return StringTable.Text010();
            ScopeAttribute scope = method.GetCustomAttribute<ScopeAttribute>();

            // The return documentation is the Group of the method's ScopeAttribute, or the
            // fallback text when there is none.
            if (scope != null) return scope.Group;
            return StringTable.Text010();
        }

        /// <summary>
        /// A constructor's result type is its declaring type. Null, or any other MethodBase kind,
        /// gives null.
        /// </summary>
        public static Type GetReturnType(this MethodBase method) {
            MethodInfo methodInfo = method as MethodInfo;
            if (methodInfo != null) return methodInfo.ReturnType;
            ConstructorInfo constructorInfo = method as ConstructorInfo;
            if (constructorInfo != null) return constructorInfo.DeclaringType;
            return null;
        }

        /// <summary>
        /// For open generic methods, each type parameter is closed over its resolved constraint so
        /// that parameter types become concrete: Foo&lt;T&gt;(T x) where T : IList&lt;int&gt;
        /// yields x typed as IList&lt;int&gt;. Constructors keep their open parameters.
        /// </summary>
        public static ParameterInfo[] GetResolvedParameters(this MethodBase method) {
            if (method == null) {
                Logger.LogWarning(StringTable.CachedString1061());
                return new ParameterInfo[0];
            }
            var paraInfos = method.GetParameters();

            if (method.ContainsGenericParameters) {
                var typeArguments = method.GetGenericArguments().Select(k => k.GetConstraintTypeOrObject()).ToArray();
                MethodInfo methodInfo = method as MethodInfo;
                if (methodInfo != null)
                    paraInfos = methodInfo.MakeGenericMethod(typeArguments).GetParameters();
            }
            return paraInfos;
        }

        /// <summary>
        /// Searches the type, then its base chain when includeHidden is set, then its interfaces,
        /// which are searched with no further recursion. Grouping by name keeps the first property
        /// found, so the type's own property wins over a base one and a base one wins over an
        /// interface one. Null arguments, or an attributeType that is not an Attribute, are logged
        /// as errors.
        /// </summary>
        public static List<PropertyInfo> GetPropertiesWithAttribute(this Type type, Type attributeType, bool includeHidden = true, bool includeInterfaces = true) {
            if (type == null || attributeType == null) {
                Logger.LogError(StringTable.CachedString1062());
                return new List<PropertyInfo>();
            }
            if (!typeof(Attribute).IsAssignableFrom(attributeType)) {
                Logger.LogError(StringTable.CachedString1063() + typeof(Attribute).FullName + StringTable.Text166());
                return new List<PropertyInfo>();
            }
            var properties = type.GetProperties().Where(k => k.GetCustomAttribute(attributeType) != null).ToList();
            if (includeHidden && type.BaseType != null) {
                properties.AddRange(type.BaseType.GetPropertiesWithAttribute(attributeType, true, false));
            }
            if (includeInterfaces) {
                foreach (var xx in type.GetInterfaces()) properties.AddRange(xx.GetPropertiesWithAttribute(attributeType, false, false));
            }
            properties = properties.GroupBy(k => k.Name).Select(k => k.First()).ToList();
            return properties;
        }

        /// <summary>
        /// Only an attribute declared directly on the property counts, and exactly one must be
        /// present. In every other case the fallback is returned, and null arguments are logged as
        /// errors.
        /// </summary>
        public static string GetDisplayName(this object value, string propertyName) {
            if (value == null) {
                Logger.LogError(StringTable.CachedString1064());
                return StringTable.Text010();
            }
            if (propertyName == null) {
                Logger.LogError(StringTable.CachedString1065());
                return StringTable.Text010();
            }
            var xx = value.GetType().GetProperty(propertyName);
            if (xx != null) {
                var nameAttributes = xx.GetCustomAttributes(typeof(PropertyNameAttribute), false);
                if (nameAttributes.Length == 1) {
                    var nameAttribute = (PropertyNameAttribute)nameAttributes[0];
                    if (nameAttribute != null) return nameAttribute.Name;
                }
            }
            return StringTable.Text010();
        }
        /// <summary>
        /// DefaultEntity values go to their own overload. For all others, each readable,
        /// non-indexed public property is read, and a getter that throws stops the whole call.
        /// </summary>
        public static Dictionary<string, object> GetPropertyValues(this object value) {

            if(value == null) {
                Logger.LogWarning(StringTable.CachedString1066());
                return new Dictionary<string, object>();
            }
            if (value is DefaultEntity) return (value as DefaultEntity).GetPropertyValues();
            Dictionary<string, object> d = new Dictionary<string, object>();
            foreach (var p in value.GetType().GetProperties()) {
                if (!p.CanRead || p.GetMethod.GetParameters().Count() > 0) continue;
                object val = p.GetValue(value, null);
                d[p.Name] = val;
            }
            return d;
        }
        public static Dictionary<string, object> GetPropertyValues(this DefaultEntity entity) {
            if (entity == null) {
                Logger.LogWarning(StringTable.CachedString1067());
                return new Dictionary<string, object>();
            }
            // Starts from a copy of Attributes2. The three entity properties are added only when
            // their keys are absent, so stored attribute values take priority.
            Dictionary<string, object> values = new Dictionary<string, object>(entity.Attributes2);
            if (!values.ContainsKey(StringTable.Text117())) values[StringTable.Text117()] = entity.Description;
            if (!values.ContainsKey(StringTable.Text255())) values[StringTable.Text255()] = entity.UniqueId;
            if (!values.ContainsKey(StringTable.Text260())) values[StringTable.Text260()] = entity.Labels;
            return values;
        }

        /// <summary>
        /// When valueType is given, the one-type-parameter overload is found by name and closed
        /// over it. The result is copied into a Dictionary&lt;string, object&gt; with the same
        /// keys and values.
        /// </summary>
        public static Dictionary<string, object> FlattenToDictionary(this object value, Type valueType = null, Type outerMostParent = null, int level = -1) {
            // A null value returns an empty dictionary.
            if (value == null) return new Dictionary<string, object>();


            if (valueType != null) {
                // GetCurrentMethod returns this non-generic overload. Among same-named methods,
                // only the generic one has exactly one generic argument, because
                // GetGenericArguments is empty for non-generic methods.
                MethodBase currentMethod = MethodBase.GetCurrentMethod();
                var outerGenericMethod =
                    currentMethod.DeclaringType.GetMethods().First(k => k.Name == currentMethod.Name && k.GetGenericArguments().Length == 1);

                var innerGenericMethod = outerGenericMethod.MakeGenericMethod(valueType);
                // The generic overload returns a Dictionary<string, valueType>, which is copied so
                // that the caller gets object values.
                var result = innerGenericMethod.Invoke(null, new object[] { value, outerMostParent, level }) as IDictionary;
                return ToObjectDictionary(result);
            } else return FlattenToDictionary<object>(value, outerMostParent, level);

        }

        /// <summary>
        /// Keys are cast to string because they are the property paths built by CollectValues.
        /// </summary>
        private static Dictionary<string, object> ToObjectDictionary(IDictionary dictionary) {
            var copy = new Dictionary<string, object>();
            foreach (DictionaryEntry entry in dictionary) copy[(string)entry.Key] = entry.Value;
            return copy;
        }

        public static Dictionary<string, T> FlattenToDictionary<T>(this object value, Type outerMostParent = null, int level = -1) {
            if (value == null) return new Dictionary<string, T>();

            var dict = FlattenCore<T>(value, outerMostParent, level, false);
            // In flat mode FlattenCore returns a Dictionary<string, T>, so the `as` cast succeeds.
            return dict as Dictionary<string, T>;
        }

        /// <summary>
        /// The walk starts with the root's full type name as the path and depth 0, and fills group
        /// path → (child path → value). Flat mode merges all groups with ToDictionary, which throws
        /// if one key appears in two groups.
        /// </summary>
        private static IDictionary FlattenCore<T>(this object value, Type outerMostParent = null, int level = -1, bool groupByObject = false) {
            Dictionary<string, Dictionary<string, T>> dict = new Dictionary<string, Dictionary<string, T>>();
            CollectValues<T>(value.GetType().FullName, 0, value, outerMostParent, level, dict);
            if (!groupByObject) return dict.Values.SelectMany(k => k).ToDictionary(k => k.Key, k => k.Value);
            else return dict;
        }

        /// <summary>
        /// Stops at null, at string and all value types, and at reflection objects. A non-list
        /// value records each public property whose type is assignable to T, and whose declaring
        /// type is outerMostParent or one of its subtypes when that filter is set, and then
        /// descends into it. A list records its items and walks each of them.
        /// </summary>
        private static void CollectValues<T>(string path, int depth, object value, Type outerMostParent, int level, Dictionary<string, Dictionary<string, T>> values, PropertyInfo property = null) {
            if (value == null) return;
            Type type = value.GetType();
            if (IsPrimitiveLike(type, true, true)) return;
            if (value is Type || value is Assembly || value is Module || value is Attribute || value is MemberInfo) return;
            IList list = value as IList;
            if (list == null) {
                foreach (PropertyInfo p in type.GetProperties()) {
                    string childPath = path + StringTable.Text166() + p.Name;
                    // The recorded value may be null, and with T = object, int and string
                    // properties are recorded too. This GetValue sits outside the try, so a
                    // throwing getter aborts the walk.
                    if (typeof(T).IsAssignableFrom(p.PropertyType) && (outerMostParent == null || outerMostParent.IsAssignableFrom(p.DeclaringType)))
                        values.AddValue((T)p.GetValue(value), path, childPath);
                    // Depth grows once per nesting level. A non-negative level limits how many
                    // levels below the root are walked, and a negative level means no limit.
                    int childDepth = depth + 1;
                    if (IsPrimitiveLike(p.PropertyType, true, true)) continue;
                    // With level 1, the root's properties are recorded, their children are walked
                    // and record their own properties, and grandchildren at depth 2 are not
                    // entered. Level 0 records only the root's properties.
                    if (level < 0 || childDepth <= level) {
                        // A getter that throws during descent only skips that branch.
                        try {
                            object child = p.GetValue(value);
                            CollectValues<T>(childPath, childDepth, child, outerMostParent, level, values, p);
                        } catch {
                        }
                    }
                }
            } else {
                // Arrays have no generic arguments, so their items are walked but never recorded
                // themselves.
                Type itemType = type.GetGenericArguments().FirstOrDefault();
                for (int i = 0; i < list.Count; i++) {
                    object item = list[i];
                    string itemPath = string.Format(StringTable.CachedString914(), path, i);
                    // The outerMostParent filter uses the declaring type of the property that held
                    // the list.
                    if (itemType != null && typeof(T).IsAssignableFrom(itemType) && (outerMostParent == null || outerMostParent.IsAssignableFrom(property.DeclaringType)))
                        values.AddValue((T)item, path, itemPath);
                    // List items keep the list's depth, so list nesting does not count against
                    // level.
                    CollectValues<T>(itemPath, depth, item, outerMostParent, level, values, property);
                }
            }
        }

        /// <summary>
        /// The group dictionary is created on first use; a repeated key overwrites, so the last
        /// value wins.
        /// </summary>
        private static void AddValue<T>(this Dictionary<string, Dictionary<string, T>> values, T value, string group, string key) {
            if (!values.ContainsKey(group)) values[group] = new Dictionary<string, T>();
            values[group][key] = value;
        }

        /// <summary>
        /// Same as FlattenToDictionary, but grouped: each parent path maps to the dictionary of its
        /// child paths and values.
        /// </summary>
        public static Dictionary<string, Dictionary<string, object>> FlattenToNestedDictionary(this object value, Type valueType = null, Type outerMostParent = null, int level = -1) {
            if (value == null) return new Dictionary<string, Dictionary<string, object>>();
            if (valueType != null) {
                MethodBase currentMethod = MethodBase.GetCurrentMethod();
                var outerGenericMethod =
                currentMethod.DeclaringType.GetMethods().First(k => k.Name == currentMethod.Name && k.GetGenericArguments().Length == 1);

                var innerGenericMethod = outerGenericMethod.MakeGenericMethod(valueType);
                var result = innerGenericMethod.Invoke(null, new object[] { value, outerMostParent, level }) as IDictionary;
                // Each inner dictionary is copied to object values under its string group key.
                return result.Keys.Cast<string>().ToDictionary(k => k, k => ToObjectDictionary((IDictionary)result[k]));
            } else {
                var result = FlattenCore<object>(value, outerMostParent, level, true);
                // In grouped mode FlattenCore returns the nested dictionary itself, so the cast
                // succeeds.
                return result as Dictionary<string, Dictionary<string, object>>;
            }
        }

        public static Dictionary<string, Dictionary<string, T>> FlattenToNestedDictionary<T>(this object value, Type outerMostParent = null, int level = -1) {
            if (value == null) return new Dictionary<string, Dictionary<string, T>>();

            var dict = FlattenCore<T>(value, outerMostParent, level, true);
            return dict as Dictionary<string, Dictionary<string, T>>;
        }

        /// <summary>
        /// A DefaultEntity is tested before a ColumnSource, so a value that is both takes the first
        /// branch. Everything else gets the readable public property names of its runtime type.
        /// </summary>
        public static List<string> GetPropertyNames(this object value) {
            if (value == null) {
                Logger.LogWarning(StringTable.CachedString1068());
                return new List<string>();
            }
            if (value is DefaultEntity) return (value as DefaultEntity).GetPropertyNames();
            if (value is ColumnSource) return (value as ColumnSource).GetPropertyNames();
            else return value.GetType().GetPropertyNames();
        }

        /// <summary>
        /// Indexers are not filtered out here, unlike in GetPropertyValues.
        /// </summary>
        public static List<string> GetPropertyNames(this Type type) {
            if (type == null) {
                Logger.LogWarning(StringTable.CachedString1069());
                return new List<string>();
            }

            List<string> d = new List<string>();
            foreach (var p in type.GetProperties()) {
                if (!p.CanRead) continue;
                d.Add(p.Name);
            }
            return d;
        }

        private static List<string> GetPropertyNames(this DefaultEntity entity) {
            // Concat keeps duplicates, so an attribute key equal to a property name appears twice.
            return entity.GetType().GetPropertyNames().Where(k=> k != StringTable.GetCachedText432()).Concat(entity.Attributes2.Keys.ToList()).ToList();
        }

        /// <summary>
        /// A DynamicSource gets its names from the keys of the ColumnMapping list returned by the
        /// method named CachedString1070, called through Logger.TryInvoke with no arguments. A
        /// failed call or a result of another type gives an empty list.
        /// </summary>
        private static List<string> GetPropertyNames(this ColumnSource source) {
            if ((object)source is DynamicSource) {
                object result;
                bool worked = Logger.TryInvoke(source, StringTable.CachedString1070(), new object[0], out result);
                List<ColumnMapping> mappings = result as List<ColumnMapping>;
                if (worked && mappings != null) return mappings.Select(k => k.Key).ToList();
                else return new List<string>();
            }
            List<string> val = new List<string>();

            foreach (var p in source.GetType().GetProperties()) {
                // A property with SkipAttribute whose type is an IDictionary with an enum first
                // type argument is replaced by that dictionary's enum keys. OrderBy sorts them by
                // underlying value. Every other property contributes its own name.
                if (p.GetCustomAttribute<SkipAttribute>() != null
                    && typeof(IDictionary).IsAssignableFrom(p.PropertyType)
                    && p.PropertyType.GenericTypeArguments.First().IsEnum) {
                    IDictionary dictionary = p.GetValue(source) as IDictionary;
                    val.AddRange(dictionary.Keys.OfType<Enum>().OrderBy(k => k).Select(k => k.ToString()).Where(k => !string.IsNullOrEmpty(k)));
                } else {
                    val.Add(p.Name);
                }
            }
            return val;
        }


        /// <summary>
        /// Collects non-null values of readable, non-indexed public properties, except boxed value
        /// types; strings are kept. In recursive mode an enumerable is added and then each of its
        /// elements is expanded into its own property values, while the elements themselves are not
        /// added.
        /// </summary>
        public static List<object> GetReferenceValues(this object value, bool recursive = false) {
            if (value == null) {
                Logger.LogWarning(StringTable.CachedString1071());
                return new List<object>();
            }
            List<object> val = new List<object>();
            foreach (var p in value.GetType().GetProperties()) {
                if (!p.CanRead || p.GetMethod.GetParameters().Count() > 0) continue;
                object obj = p.GetValue(value, null);
                if (obj != null && !(obj is ValueType)) {
                    val.Add(obj);
                    if (recursive) {
                        if (obj is IEnumerable) {
                            foreach (var c in (IEnumerable)obj) val.AddRange(GetReferenceValues(c, true));
                        }
                        else val.AddRange(GetReferenceValues(obj, true));
                    }
                }
            }
            return val;
        }

        public static Dictionary<Type, List<object>> GroupPropertyValuesByType(this IEnumerable<object> values, Type type) {
            if (values == null) {
                Logger.LogWarning(StringTable.CachedString1072());
                return new Dictionary<Type, List<object>>();
            }
            if (type == null) {
                Logger.LogWarning(StringTable.CachedString1073());
                return new Dictionary<Type, List<object>>();
            }
            Dictionary<Type, List<object>> val = new Dictionary<Type, List<object>>();
            foreach (var p in type.GetProperties()) {
                // Only readable, non-indexed, reference-typed properties are grouped. Properties
                // sharing a declared type have their values merged under one key. Every value must
                // be an instance of the given type.
                if (!p.CanRead || p.PropertyType.IsValueType || p.GetMethod.GetParameters().Count() > 0) continue;
                var propertyValues = new List<object>();
                foreach (var k in values) {
                    object propertyValue = p.GetValue(k, null);
                    if (propertyValue != null) propertyValues.Add(propertyValue);
                }
                if (propertyValues.Count > 0) {
                    // Values from properties that share a declared type are merged: Name and Code,
                    // both strings, land under the string key with Name's values first. A type
                    // with no non-null values gets no key.
                    if (val.ContainsKey(p.PropertyType)) val[p.PropertyType].AddRange(propertyValues);
                    else val.Add(p.PropertyType, propertyValues);
                }
            }
            return val;
        }

        /// <summary>
        /// Uses the value's runtime type, not its declared type.
        /// </summary>
        public static List<Type> GetPropertyTypes(this object value, bool includeChildren = false) {
            if (value == null) {
                Logger.LogWarning(StringTable.CachedString1074());
                return new List<Type>();
            }
            return GetPropertyTypes(value.GetType(), includeChildren);
        }

        /// <summary>
        /// Returns the distinct declared types of readable, non-indexed public properties. The list
        /// comes from a HashSet, which promises no order.
        /// </summary>
        public static List<Type> GetPropertyTypes(this Type type, bool includeChildren = false) {
            if (type == null) {
                Logger.LogWarning(StringTable.CachedString1075());
                return new List<Type>();
            }
            HashSet<Type> val = new HashSet<Type>();
            foreach (var p in type.GetProperties()) {
                if (!p.CanRead || p.GetMethod.GetParameters().Count() > 0) continue;
                val.Add(p.PropertyType);
                // The child walk adds the property types found below each property's type,
                // visiting each type once.
                if (includeChildren) CollectPropertyTypes(p.PropertyType, val);
            }
            return val.ToList();
        }

        /// <summary>
        /// A type is entered only the first time it is added to seen, which also ends the walk on
        /// cycles such as a type with a property of its own type.
        /// </summary>
        private static void CollectPropertyTypes(Type type, HashSet<Type> seen) {
            foreach (var p in type.GetProperties()) {
                if (!p.CanRead || p.GetMethod.GetParameters().Count() > 0) continue;
                if (seen.Add(p.PropertyType)) CollectPropertyTypes(p.PropertyType, seen);
            }
        }

        /// <summary>
        /// must be interface.
        /// </summary>
        public static List<Type> FindImplementingTypes(this Type interfaceType) {
            // A null interfaceType is logged and returns an empty list. Otherwise every type from
            // Cloner.GetAllTypes except the interface itself is tested with Cloner.Implements, so
            // each call scans all known types.
            if (interfaceType == null) {
                Logger.LogWarning(StringTable.CachedString1076());
                return new List<Type>();
            }
            List<Type> lt = new List<Type>();

            foreach (var k in Cloner.GetAllTypes()) {
                if (k == interfaceType) continue;
                if(Cloner.Implements(interfaceType, k)) lt.Add(k);
            }
            return lt;
        }


        /// <summary>
        /// Only Type and MethodBase values get a path; everything else, including null, gives null.
        /// </summary>
        public static string GetDocumentPath(this object member) {
            if (member == null) {
                return null;
            }
            else if (member is Type) {
                return (member as Type).BuildDocumentPath();
            } else if (member is MethodBase) {
                return (member as MethodBase).BuildDocumentPath();
            }
            else {
                return null;
            }
        }

        /// <summary>
        /// The path is joined from the assembly's AssemblyDescriptionAttribute text,
        /// CachedString1077, the assembly name, the namespace segments after the first three, an
        /// extra folder for enums and interfaces, and finally type.Name plus CachedString1080.
        /// Namespace A.B.C.D.E contributes D and E, and a namespace of three segments or fewer
        /// contributes none.
        /// </summary>
        public static string BuildDocumentPath(this Type type) {
            if (type == null) return null;
            if (type.Assembly == null) return null;

            var attributes = type.Assembly.GetCustomAttributes(typeof(AssemblyDescriptionAttribute), false);
            if (attributes.Length == 0) return null;

            string ex0 = ((AssemblyDescriptionAttribute)attributes[0]).Description;
            // A description equal to Text010 means no path is produced.
            if (ex0 == StringTable.Text010()) return null;
            List<string> val1 = new List<string>() { ex0,
                StringTable.CachedString1077(),
            };
            val1.Add(type.Assembly.GetName().Name);
            val1.AddRange(type.Namespace.Split('.').Skip(3));
            if (type.IsEnum) val1.Add(StringTable.CachedString1078());
            else if (type.IsInterface) val1.Add(StringTable.CachedString1079());
            val1.Add(type.Name + StringTable.CachedString1080());
            ex0 = Path.Combine(val1.ToArray());
            return ex0;
        }



        /// <summary>
        /// Same layout as for types, but ending in a folder named after the declaring type and a
        /// file named after the method. There is no Text010 check on the description and no enum or
        /// interface folder. Overloads share one path, because only the Name is used.
        /// </summary>
        public static string BuildDocumentPath(this MethodBase type) {
            if (type == null) return null;
            if (type.DeclaringType.Assembly == null) return null;

            object[] attributes = type.DeclaringType.Assembly.GetCustomAttributes(typeof(AssemblyDescriptionAttribute), false);
            if (attributes.Length == 0) return null;

            string ex0 = ((AssemblyDescriptionAttribute)attributes[0]).Description;

            List<string> val1 = new List<string>() { ex0,
                StringTable.CachedString1077(),
            };
            val1.Add(type.DeclaringType.Assembly.GetName().Name);
            val1.AddRange(type.DeclaringType.Namespace.Split('.').Skip(3));
            val1.Add(type.DeclaringType.Name);
            val1.Add(type.Name + StringTable.CachedString1080());
            ex0 = Path.Combine(val1.ToArray());
            return ex0;
        }

        public static List<MethodBase> GetCalledMethods(this MethodBase method, bool includeCallingMethods = false) {
            if (method == null) {
                Logger.LogWarning(StringTable.CachedString1081());
                return new List<MethodBase>();
            }
            // Each call starts with a fresh visited set, so results are not shared across calls.
            return CollectCalledMethods(method, includeCallingMethods, new HashSet<MethodBase>());
        }

        private static List<MethodBase> CollectCalledMethods(MethodBase method, bool includeCallingMethods, HashSet<MethodBase> visited) {
            // A method already expanded in this walk is not expanded again, so recursive system
            // methods end.
            if (!visited.Add(method)) return new List<MethodBase>();
            try {
                // Abstract and extern methods have no body. GetInstructions from Mono.Reflection
                // decodes the IL, and operands that are MethodBase come from calls, newobj and
                // ldftn.
                if (method.GetMethodBody() == null) return new List<MethodBase>();
                // Operands that are methods are collected once each. Non-system callees are kept,
                // while system callees are replaced by what they call, recursively.
                var x = method.GetInstructions().Select(k => k.Operand).OfType<MethodBase>()
                    .Distinct().Where(k => k.DeclaringType.Namespace != null)
                    .SelectMany(k => !Cloner.IsSystemMember(k) ? new List<MethodBase>() { k } : CollectCalledMethods(k, includeCallingMethods, visited));
                // The query above is lazy, so IL reading and recursive expansion both happen in
                // the ToList calls inside this try. Callees whose declaring type has no namespace
                // are dropped, and with includeCallingMethods only callees in Text188-prefixed
                // namespaces are kept.
                if (includeCallingMethods) {
                    return x.Where(k => k.DeclaringType.Namespace.StartsWith(StringTable.Text188())).ToList();
                }
                return x.ToList();
            } catch (Exception ex) {
                // Any failure is logged with the namespace, method name and exception, and that
                // method contributes nothing.
                Logger.LogError(StringTable.Text245() + method.DeclaringType.Namespace + StringTable.Text166() + method.Name + StringTable.CachedString1082() + ex.ToString());
                return new List<MethodBase>();
            }
        }

        public static List<string> GetNamespacePrefixes(this MethodBase method, bool includeCallingMethods = false, int truncateLength = 10) {
            if (method == null) {
                Logger.LogWarning(StringTable.CachedString1083());
                return new List<string>();
            }
            // Each referenced type's namespace is cut to its first truncateLength segments, and
            // duplicates are removed. With 2, A.B.C becomes A and B joined by Text166.
            return method.GetReferencedTypes(includeCallingMethods).Select(k => TruncateNamespace(k.Namespace, truncateLength)).Distinct().ToList();
        }

        public static List<string> GetNamespacePrefixes(this Type type, bool includeCallingMethods = false, int truncateLength = 10) {
            if (type == null) {
                Logger.LogWarning(StringTable.CachedString1084());
                return new List<string>();
            }
            // Base types and interfaces count as referenced here.
            return type.GetReferencedTypes(includeCallingMethods, true).Select(k => TruncateNamespace(k.Namespace, truncateLength)).Distinct().ToList();
        }

        private static string TruncateNamespace(string name, int length) {
            // truncateLength must be at least 1, because Aggregate without a seed throws on an
            // empty sequence.
            return name.Split('.').Take(length).Aggregate((k, l) => k + StringTable.Text166() + l);
        }

        /// <summary>
        /// Combines the declaring types of called methods, the parameter types and the local
        /// variable types. includeCallingMethods is passed on to GetCalledMethods and also limits
        /// the result to Text188-prefixed namespaces. Any exception is logged and gives an empty
        /// list.
        /// </summary>
        public static List<Type> GetReferencedTypes(this MethodBase method, bool includeCallingMethods = false) {
            if (method == null) {
                Logger.LogWarning(StringTable.CachedString1085());
                return new List<Type>();
            }

            try {
                IEnumerable<Type> locals = new List<Type>();
                var methodBody = method.GetMethodBody();
                if (methodBody != null)
                    locals = method.GetMethodBody().LocalVariables.Select(k => k.LocalType);
                var indirectCalls = method.GetCalledMethods(includeCallingMethods).Select(k => k.DeclaringType);
                var directCalls =
                    indirectCalls.Union(method.GetParameters().Select(k => k.ParameterType)).Union(locals).Distinct();
                if (includeCallingMethods) {
                    return directCalls.Where(k => k.Namespace.StartsWith(StringTable.Text188())).ToList();
                }
                return directCalls.ToList();
            } catch (Exception ex) {
                Logger.LogError(method.ToString() + StringTable.CachedString1086() + ex.ToString());
                return new List<Type>();
            }
        }

        public static List<Type> GetReferencedTypes(this Type type, bool includeCallingMethods = false, bool includeBaseTypes = true) {
            if (type == null) {
                Logger.LogWarning(StringTable.CachedString1087());
                return new List<Type>();
            }

            // DeclaredOnly with every visibility and both static and instance covers the members
            // this type itself declares. GetMethods returns no constructors, so constructor bodies
            // are not scanned.
            BindingFlags flags = BindingFlags.DeclaredOnly | BindingFlags.Instance
                | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;

            var field = type.GetFields(flags).Select(k => k.FieldType).Distinct();
            var property = type.GetProperties(flags).Select(k => k.PropertyType).Distinct();
            var methodresult = type.GetMethods(flags).SelectMany(
                k => ReflectionHelpers.GetReferencedTypes(k, false)).Distinct();
            // System members are filtered out before the base types are added, so system
            // interfaces and base classes still appear when includeBaseTypes is set.
            List<Type> directCalls = field.Union(property).Union(methodresult)
                .Distinct().Where(k => !Cloner.IsSystemMember(k)).ToList();
            if (includeBaseTypes) {
                directCalls = directCalls.Union(type.GetInterfaces()).Distinct().ToList();
                // object is never added as a base type.
                if (type.BaseType != null && type.BaseType != typeof(object)) directCalls.Add(type.BaseType);
            }
            if (includeCallingMethods) {
                // Only types whose namespace starts with the Text188 prefix are kept.
                return directCalls.Where(k => k.Namespace.StartsWith(StringTable.Text188())).ToList();
            }
            return directCalls;



        }
    }
}
