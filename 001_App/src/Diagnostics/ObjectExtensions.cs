/*
 * Extension helpers that return modified copies of entities, assign values to objects by property
 * name or dotted path, and widen query tag settings with the member paths they match.
 * AddComponent, RemoveComponent and the Clone methods deep-clone an entity before changing its
 * Origin, while SetProperty and SetPropertyValue change their target in place. SetPropertyValue
 * converts the incoming value to the property's type and, when no property exists, dispatches at
 * runtime to a TrySetValue overload picked by the owner's type. Both ApplyRules methods filter the
 * configured tags, test them against member paths through MatchesName, and append the matches to
 * the config. ApplyRulesForType also keeps its results in the static caches below.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using App.Contracts3;
using App.Attributes;
using Resources;

namespace Diagnostics
{
    public static class ObjectExtensions
    {
        /// <summary>
        /// Keyed by member type and config; once a pair is recorded, ApplyRulesForType returns at
        /// once for it. Nothing in this class removes entries, so this and the caches below live
        /// for the whole process.
        /// </summary>
        static Dictionary<Tuple<Type, object>, object> appliedRules = new Dictionary<Tuple<Type, object>, object>();
        /// <summary>
        /// Maps a type name plus the joined raw tag list to the member paths those tags matched, so
        /// later configs with the same tags skip the path scan.
        /// </summary>
        static Dictionary<string, List<string>> excludedCache = new Dictionary<string, List<string>>();
        static Dictionary<string, List<string>> includedCache = new Dictionary<string, List<string>>();
        /// <summary>
        /// Holds the expanded trigger options for a type; its key also folds in each trigger's
        /// Epsilon, so equal labels with different precisions are cached apart.
        /// </summary>
        static Dictionary<string, HashSet<PrecisionOptions>> triggerCache = new Dictionary<string, HashSet<PrecisionOptions>>();

        /// <summary>
        /// Returns null when either argument is null. Otherwise the clone gets the component, and
        /// the passed entity is left unchanged. A rejected component still yields the clone,
        /// unmodified, after the error is logged.
        /// </summary>
        public static IEntity AddComponent(this IEntity entity, Attribute2 component, bool replace = false)
        {
            if (entity == null || component == null)
                return null;

            IEntity copy = Cloner.DeepClone(entity);

            // The existing types are read from the original entity, not the clone, so they reflect
            // the state before the add.
            List<Type> existingTypes = entity.Origin.Select(item => item.GetType()).ToList(); // types of all Attribute2 objects in this
            foreach (var baseType in Cloner.GetExclusiveBaseTypes(component.GetType()))
            {
                // Warns once per exclusive base type that some other component type already
                // derives from. A component of exactly the same type is skipped here and is left
                // to Add or AddOrReplace.
                if (existingTypes.Any(existingType => baseType.IsAssignableFrom(existingType) && existingType != component.GetType()))
                    Logger.Warn($"{StringTable.Text306()}{baseType?.ToString()}{StringTable.Text307()}");
            }

            if (Cloner.CanAttach(component, entity))
            {
                if (!replace)
                    copy.Origin.Add(component);
                else
                    copy.Origin.AddOrReplace(component);
            }
            else
            {
                Logger.Error($"{StringTable.Text308()}{entity.GetType()?.ToString()}{StringTable.Text309()}{component.GetType()?.ToString()}{StringTable.Text310()}");
            }

            return copy;
        }

        public static object CastEnumerable<T>(this IEnumerable<T> items, Type elementType)
        {
            // Calls a static Enumerable method, whose name comes from the string table, closed
            // over elementType and given items as its single argument. SetPropertyValue uses it to
            // turn a generic value into one whose element type matches the property's first
            // generic argument.
            return typeof(Enumerable).GetMethod(StringTable.Text311()).MakeGenericMethod(elementType).Invoke(null, new object[] { items });
        }

        public static void ApplyRulesForType(this QueryConfig config, Type type, bool useCache = true)
        {
            // Only types assignable to IRecord are processed; other types leave the config
            // untouched.
            if (config == null || typeof(IRecord).IsAssignableFrom(type) == false)
                return;

            Tuple<Type, object> key = new Tuple<Type, object>(type, config);
            if (appliedRules.Keys.Contains(key))
            {
                config = (QueryConfig)appliedRules[key];
                return;
            }

            List<string> excludedMatches = null, includedMatches = null;
            HashSet<PrecisionOptions> triggerMatches = null;

            // A tag that starts with one marker string is dropped unless it also contains a second
            // one. The same filter is applied to each of the three lists, and a null list counts
            // as empty.
            List<string> excluded = config.ExcludedTags?.Where(tag => !tag.StartsWith(StringTable.Text188()) || tag.Contains(StringTable.Text313())).ToList() ?? new List<string>(),
                included = config.IncludedTags?.Where(tag => !tag.StartsWith(StringTable.Text188()) || tag.Contains(StringTable.Text313())).ToList() ?? new List<string>(),
                triggers = config.Triggers?.Select(trigger => trigger.Label).Where(tag => !tag.StartsWith(StringTable.Text188()) || tag.Contains(StringTable.Text313())).ToList() ?? new List<string>();

            if (!excluded.Any() && !included.Any() && !triggers.Any())
                return; // no arg metadata specified

            // Member paths come from the type, not an instance, and are bounded by the config's
            // PageSize.
            HashSet<string> memberPaths = Cloner.GetMemberPaths(type, config.PageSize, true);

            // The cache key joins the raw tag list, not the filtered one, so two configs with the
            // same tags share matches. A null ExcludedTags is joined as an empty list.
            string excludedKey = type.FullName + StringTable.Text312() + string.Join(StringTable.Text289(), config.ExcludedTags ?? new List<string>());
            // The scan for excluded tags is needed only when filtered tags exist and either
            // caching is off or the cache has no entry. On a cache hit, TryGetValue fills
            // excludedMatches, and those cached paths are appended directly.
            bool applyExcluded = excluded.Any() && (!useCache || !excludedCache.TryGetValue(excludedKey, out excludedMatches));

            string includedKey = type.FullName + StringTable.Text312() + string.Join(StringTable.Text289(), config.IncludedTags);
            bool applyIncluded = included.Any() && (!useCache || !includedCache.TryGetValue(includedKey, out includedMatches));

            string triggerKey = type.FullName + StringTable.Text312() + string.Join(StringTable.Text289(), config.Triggers?.Select(trigger => trigger.Label + trigger.Epsilon.ToString()));
            bool applyTriggers = triggers.Any() && (!useCache || !triggerCache.TryGetValue(triggerKey, out triggerMatches));

            // These defaults replace nulls left by a disabled or missed lookup. A list filled from
            // the cache is kept as the same instance.
            excludedMatches = excludedMatches ?? new List<string>();
            includedMatches = includedMatches ?? new List<string>();
            triggerMatches = triggerMatches ?? new HashSet<PrecisionOptions>();
            // Each path is checked against every tag, so a path matched by two tags is added
            // twice. The cache entry is rewritten with the same list instance on every pass.
            foreach (var path in memberPaths)
            {
                if (applyExcluded)
                {
                    foreach (var tag in excluded)
                        if (MatchesName(path, tag))
                            excludedMatches.Add(path);
                    if (useCache)
                        excludedCache[excludedKey] = excludedMatches;
                }
                if (applyIncluded)
                {
                    foreach (var tag in included)
                        if (MatchesName(path, tag))
                            includedMatches.Add(path);
                    if (useCache)
                        includedCache[includedKey] = includedMatches;
                }
                if (applyTriggers)
                {
                    // A matched path becomes a new trigger whose label is the full path and whose
                    // Epsilon is taken from the first configured trigger with that label. For
                    // example, label "Speed" with Epsilon 0.1 matching "Car.Speed" adds
                    // ("Car.Speed", 0.1).
                    foreach (var label in triggers)
                        if (MatchesName(path, label))
                            triggerMatches.Add(new PrecisionOptions { Label = path, Epsilon = config.Triggers.Where(trigger => trigger.Label == label).First().Epsilon });
                    if (useCache)
                        triggerCache[triggerKey] = triggerMatches;
                }
            }

            // The matches are appended to the config's own lists in place, so any other holder of
            // those lists sees them. The config is then recorded, which stops a second expansion
            // for this type.
            config.ExcludedTags?.AddRange(excludedMatches);
            config.IncludedTags.AddRange(includedMatches);
            config.Triggers.UnionWith(triggerMatches);
            appliedRules[key] = config;
        }

        /// <summary>
        /// Like ApplyRulesForType, but the member paths come from a live instance, nothing is
        /// cached, and the config gets new lists rather than having its lists extended in place.
        /// </summary>
        public static void ApplyRulesToInstance(this QueryConfig config, object instance)
        {
            if (config == null || instance == null)
                return;

            List<string> excluded = config.ExcludedTags?.Where(tag => !tag.StartsWith(StringTable.Text188()) || tag.Contains(StringTable.Text313())).ToList() ?? new List<string>(),
                included = config.IncludedTags?.Where(tag => !tag.StartsWith(StringTable.Text188()) || tag.Contains(StringTable.Text313())).ToList() ?? new List<string>(),
                triggers = config.Triggers?.Select(trigger => trigger.Label).Where(tag => !tag.StartsWith(StringTable.Text188()) || tag.Contains(StringTable.Text313())).ToList() ?? new List<string>();

            if (!excluded.Any() && !included.Any() && !triggers.Any())
                return; // no arg metadata specified

            List<string> excludedMatches = new List<string>(), includedMatches = new List<string>();
            HashSet<PrecisionOptions> triggerMatches = new HashSet<PrecisionOptions>();
            HashSet<string> memberPaths = Cloner.GetMemberPaths(instance, config.PageSize);

            foreach (var path in memberPaths)
            {
                foreach (var tag in excluded)
                    if (MatchesName(path, tag))
                        excludedMatches.Add(path);

                foreach (var tag in included)
                    if (MatchesName(path, tag))
                        includedMatches.Add(path);

                foreach (var label in triggers)
                    if (MatchesName(path, label))
                        triggerMatches.Add(new PrecisionOptions { Label = path, Epsilon = config.Triggers.Where(trigger => trigger.Label == label).First().Epsilon });
            }

            // Concat builds new lists, so lists shared with other configs are left as they were. A
            // null list is replaced by the matches alone.
            config.ExcludedTags = config.ExcludedTags?.Concat(excludedMatches).ToList() ?? excludedMatches;
            config.IncludedTags = config.IncludedTags?.Concat(includedMatches).ToList() ?? includedMatches;
            // Union drops duplicate options under PrecisionOptions' equality before the result is
            // wrapped in a new set.
            config.Triggers = config.Triggers != null ? new HashSet<PrecisionOptions>(config.Triggers.Union(triggerMatches)) : triggerMatches;
        }

        /// <summary>
        /// First tries a plain suffix test: the path ends with a fixed string followed by the name.
        /// Failing that, it prefixes the name with a marker unless it already starts with one of
        /// two markers, then uses Cloner's pattern match.
        /// </summary>
        static bool MatchesName(string path, string name)
        {
            if (path.EndsWith(StringTable.Text166() + name))
                return true;
            if (name.StartsWith(StringTable.Text248()) == false && name.StartsWith(StringTable.Text313()) == false)
                name = StringTable.Text313() + name;
            return Cloner.MatchesPattern(path, name);
        }

        /// <summary>
        /// A null type returns the same entity, and a null entity returns null. On failure the
        /// original instance comes back, and only a successful removal returns the clone.
        /// </summary>
        public static IEntity RemoveComponent(this IEntity entity, Type componentType = null)
        {
            if (componentType == null)
                return entity;
            if (entity == null)
                return null;
            IEntity copy = Cloner.DeepClone(entity);
            // The type must derive from Attribute2, because Origin holds only Attribute2
            // components.
            if (!typeof(Attribute2).IsAssignableFrom(componentType))
            {
                Logger.Error(StringTable.Text314());
                return entity;
            }
            else if (!entity.Origin.Contains(componentType))
            {
                Logger.Warn(entity.GetType().Name + StringTable.Text315() + componentType.Name + StringTable.Text316());
                return entity;
            }
            else
            {
                copy.Origin.Remove(componentType);
                return copy;
            }
        }

        /// <summary>
        /// Each entity is cloned on its own with Clone, so every copy gets its own display text
        /// caption. A null list throws when it is enumerated.
        /// </summary>
        public static List<T> CloneList<T>(this List<T> entities, DefaultQuery query = null) where T : IEntity
        {
            List<T> copies = new List<T>();
            foreach (T entity in entities)
                copies.Add(Clone(entity, query));
            return copies;
        }

        public static T Clone<T>(this T entity, DefaultQuery query = null) where T : IEntity
        {
            // The text is computed from the original entity before cloning, then passed to
            // CloneWithText.
            string text = Cloner.GetDisplayText((IRecord)entity, query, false);
            return CloneWithText(entity, text);
        }

        /// <summary>
        /// The caption goes in through AddOrReplace on the copy, so the source entity keeps its own
        /// LabelledItem.
        /// </summary>
        public static T CloneWithText<T>(this T entity, string text) where T : IEntity
        {
            if (entity == null)
                return default(T);
            T copy = Cloner.DeepClone(entity);
            copy.Origin.AddOrReplace(new LabelledItem { Caption = text });
            return copy;
        }

        /// <summary>
        /// Changes the entity in place and returns it. An Attribute2 value goes into Origin and the
        /// name is ignored. Any other value is stored in Extras under the name, with a warning
        /// unless quiet is set.
        /// </summary>
        public static IEntity SetProperty(this IEntity entity, string name, object value, bool quiet = false)
        {
            if (value is Attribute2)
            {
                entity.Origin.AddOrReplace(value as Attribute2);
            }
            else
            {
                entity.Extras[name] = value;
                if (!quiet)
                    Logger.Warn(string.Format(StringTable.Text317(), entity, name));
            }
            return entity;
        }

        /// <summary>
        /// Every path returns target itself, including every error path, so callers can't tell
        /// success from failure by the result. Errors are logged rather than thrown.
        /// </summary>
        public static object SetPropertyValue(this object target, string propertyName, object value = null)
        {
            if (target == null)
            {
                Logger.Error(StringTable.Text318());
                return target;
            }

            if (propertyName == null)
            {
                Logger.Error(StringTable.Text319());
                return target;
            }

            object owner = target;
            // For "A.B.C" the loop reads A from target and B from A, then C is set on B. A null
            // link ends the call without a log.
            if (propertyName.Contains("."))
            {
                string[] parts = propertyName.Split('.');
                for (int index = 0; index < parts.Length - 1; index++)
                {
                    owner = Cloner.GetPropertyValue(owner, parts[index]);
                    if (owner == null)
                    {
                        break; // No need to continue if an intermediate property is null
                    }
                }
                propertyName = parts.Last();
                if (owner == null)
                    return target;
            }

            // GetProperty matches only public properties by exact name, so a miss falls through to
            // the TrySetValue dispatch.
            var property = owner.GetType().GetProperty(propertyName);
            if (property != null)
            {
                if (!property.CanWrite)
                {
                    Logger.Error(StringTable.Text320());
                    return target;
                }

                var propertyType = property.PropertyType; // type of the property to set

                // A null value becomes a default only for strings, value types and enumerables
                // with a parameterless constructor; other reference types keep null.
                if (value == null) // if no value specified, try default value for the type of the property to set
                {
                    if (propertyType == typeof(string))
                        value = StringTable.Text010();
                    else if (propertyType.IsValueType || (typeof(IEnumerable).IsAssignableFrom(propertyType) && propertyType.GetConstructor(Type.EmptyTypes) != null))
                        value = Activator.CreateInstance(propertyType);
                }

                // String input is converted to the property's type. Enum names take only the text
                // after the last dot, so "Color.Red" is parsed as "Red".
                if (value is string) // - in case user gives enum as string
                {
                    if (propertyType.IsEnum)
                    {
                        string enumName = ((string)value).Split('.').Last();
                        try
                        {
                            var parsed = Logger.ParseEnum(propertyType, enumName, false);
                            if (parsed != null)
                                value = parsed;
                        }
                        catch
                        {
                            Logger.Error($"{StringTable.Text321()}{MemberExtensions.ToDisplayString(propertyType, true, false, "<", StringTable.Text238(), ">")}{StringTable.Text322()}{enumName}");
                        }
                    }
                    if (typeof(IKey).IsAssignableFrom(propertyType)) // if it's a data type string, transform it to its static value
                    {
                        value = GetStaticNamedValue(propertyType, value as string);
                    }
                    // Numbers and booleans that fail to parse silently become 0 or false.
                    if (propertyType == typeof(Type))
                        value = ArgumentInvoker.getTypeFromNameString(value as string, false, false);
                    else if (propertyType == typeof(double))
                    {
                        double number = 0;
                        double.TryParse(value as string, out number);
                        value = number;
                    }
                    else if (propertyType == typeof(int))
                    {
                        int integer = 0;
                        int.TryParse(value as string, out integer);
                        value = integer;
                    }
                    else if (propertyType == typeof(bool))
                    {
                        bool flag = false;
                        bool.TryParse(value as string, out flag);
                        value = flag;
                    }
                }

                // A double is read as an OLE Automation date, so 0 gives midnight on 30 December
                // 1899. An unparsable string becomes DateTime.MinValue after an error is logged.
                if (propertyType == typeof(DateTime))
                {
                    if (value is string)
                    {
                        DateTime date;
                        if (DateTime.TryParse((string)value, out date))
                            value = date;
                        else
                        {
                            Logger.Error(StringTable.Text323() + propertyName + StringTable.Text324());
                            value = DateTime.MinValue;
                        }
                    }
                    else if (value is double)
                        value = DateTime.FromOADate((double)value);
                }

                // A single Attribute2 is wrapped in a new collection. Any other enumerable is
                // filtered to its Attribute2 items, and the rest are dropped.
                if (propertyType == typeof(TypeKeyedCollection))
                {
                    if (value is Attribute2)
                    {
                        TypeKeyedCollection collection = new TypeKeyedCollection();
                        collection.Add(value as Attribute2);
                        value = collection;
                    }
                    else if (value is IEnumerable && (value is TypeKeyedCollection) == false)
                        value = new TypeKeyedCollection(((IEnumerable)value).OfType<Attribute2>().ToList());
                }

                if (value != null)
                {
                    // Applies only when both types are generic and differ, for example when a
                    // List<object> is assigned to a List<int> property. The elements are then
                    // converted to the property's first generic argument through CastEnumerable.
                    if (value.GetType() != propertyType && value.GetType().GenericTypeArguments.Length != 0 && propertyType.GenericTypeArguments.Length != 0)
                        value = CastEnumerable((dynamic)value, propertyType.GenericTypeArguments[0]);

                    // As a last conversion, the property type's constructor that takes the value's
                    // type is used. For example, a List<T> property given an IEnumerable<T> gets a
                    // new list.
                    if (value.GetType() != propertyType)
                    {
                        var constructor = propertyType.GetConstructor(new Type[] { value.GetType() });
                        if (constructor != null)
                            value = constructor.Invoke(new object[] { value });
                    }
                }

                try
                {
                    property.SetValue(owner, value);
                }
                catch (Exception)
                {
                    Logger.Error($"{StringTable.Text325()}{propertyName}{StringTable.Text326()}{target.GetType().ToString()}{StringTable.Text327()}{value?.ToString()}");
                }
                return target;
            }
            else
            {
                // The dynamic call chooses the TrySetValue overload at runtime from owner's actual
                // type: record, string-keyed dictionary, enumerable, or the object fallback that
                // only warns.
                TrySetValue((dynamic)owner, propertyName, value);
                return target;
            }
        }

        /// <summary>
        /// Tries, in order, the sink method of a DynamicSource, the enum-keyed dictionaries of a
        /// ColumnSource, and finally SetProperty for entities.
        /// </summary>
        private static bool TrySetValue(this IRecord record, string name, object value)
        {
            if (record == null || name == null)
                return false;

            if (record is ColumnSource)
            {
                if (record is DynamicSource)
                {
                    // Reflectively calls a method named SetOnSink on the record. It counts only
                    // when the call succeeds and returns true, otherwise the entity path below is
                    // tried.
                    if (Logger.TryInvoke(record, nameof(SetOnSink), new object[] { name, value }, out object result) == true && (bool)result == true)
                        return true;
                }
                else
                {
                    // Picks properties that carry SkipAttribute, are dictionaries, and have an
                    // enum as their first generic argument. Each is tried quietly, and the first
                    // that accepts the name wins.
                    List<PropertyInfo> dictionaries = record.GetType().GetProperties().Where(propertyInfo =>
                    propertyInfo.GetCustomAttribute<SkipAttribute>() != null &&
                    typeof(IDictionary).IsAssignableFrom(propertyInfo.PropertyType) &&
                    propertyInfo.PropertyType.GenericTypeArguments.First().IsEnum).ToList();

                    foreach (PropertyInfo dictionary in dictionaries)
                        if (TrySetValue((dynamic)dictionary.GetValue(record), name, value, true))
                            return true;
                }
            }

            if (record is IEntity)
            {
                // SetProperty is called without quiet, so a non-Attribute2 value stored in Extras
                // logs a warning.
                SetProperty(record as IEntity, name, value);
                return true;
            }
            else
            {
                Logger.Warn($"{StringTable.Text328()}{name}{StringTable.Text166()}");
                return false;
            }
        }

        /// <summary>
        /// The key is used as given. The conversion goes through dynamic, so runtime conversions
        /// such as int to double apply. A failed conversion is logged and not rethrown.
        /// </summary>
        private static bool TrySetValue<T>(this IDictionary<string, T> dictionary, string key, object value)
        {
            if (dictionary.IsReadOnly)
            {
                Logger.Error(StringTable.Text329());
                return true;
            }
            try
            {
                dictionary[key] = (T)(dynamic)value;
                return true;
            }
            catch (Exception)
            {
                Logger.Error(string.Format(StringTable.Text330(), value?.GetType()?.ToString() ?? StringTable.Text236(), typeof(T)));
                return true;
            }
        }

        private static bool TrySetValue<TKey, TValue>(this IDictionary<TKey, TValue> dictionary, string key, object value, bool quiet = false)
            where TKey : struct, Enum
        {
            // Enum.TryParse also accepts numeric strings such as "2". On failure it returns false,
            // which lets the caller go on to the next dictionary.
            if (Enum.TryParse(key, out TKey enumKey) == false)
            {
                if (!quiet)
                    Logger.Warn(string.Format(StringTable.Text331(), key, typeof(TKey)));
                return false;
            }

            // Once the key has parsed, the result is true even when only an error was logged, so
            // the loop in the record overload stops at this dictionary.
            if (dictionary.IsReadOnly)
            {
                Logger.Error(StringTable.Text332() + key + StringTable.Text333());
                return true;
            }
            try
            {
                dictionary[enumKey] = (TValue)(dynamic)value;
                return true;
            }
            catch (Exception)
            {
                Logger.Error(string.Format(StringTable.Text330(), value?.GetType()?.ToString() ?? StringTable.Text236(), typeof(TValue)));
                return true;
            }
        }

        /// <summary>
        /// SetPropertyValue is applied to each item with the same name and value. It returns its
        /// target, so an item counts as a failure only when that item is null.
        /// </summary>
        private static bool TrySetValue<T>(this IEnumerable<T> items, string name, object value)
        {
            bool success = true;
            foreach (T item in items)
                success &= item.SetPropertyValue(name, value) != null;
            return success;
        }

        /// <summary>
        /// The runtime fallback for owners that match no more specific overload; it only warns and
        /// reports false.
        /// </summary>
        private static bool TrySetValue(this object target, string name, object value)
        {
            Logger.Warn(StringTable.Text334() + name + StringTable.Text166());
            return false;
        }

        /// <summary>
        /// Searches only public static fields declared on the type itself, not inherited ones, for
        /// a NamedValue whose Key or DisplayLabel equals the name. The first match is returned, or
        /// null after an error is logged.
        /// </summary>
        private static NamedValue GetStaticNamedValue(Type type, string name)
        {
            if (type == null)
            {
                Logger.Error(StringTable.Text261());
                return null;
            }

            NamedValue match = type.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Static | BindingFlags.Public).Select(field => field.GetValue(null)).OfType<NamedValue>().Where(namedValue => namedValue.Key == name || namedValue.DisplayLabel == name).FirstOrDefault();
            if (match == null)
                Logger.Error(StringTable.Text262() + type.ToString() + StringTable.Text263() + name);
            return match;
        }

        /// <summary>
        /// Rotates left by offset, wrapping either way: with 5 items, offset 7 gives turns 1 and
        /// offset 2, so [a,b,c,d,e] becomes [c,d,e,a,b]. With offset -3, turns goes from 0 to -1
        /// and offset becomes 2, which gives the same result.
        /// </summary>
        public static List<T> RotateList<T>(this List<T> list, int offset)
        {
            if (list.Count == 0)
                return new List<T>();
            int turns = offset / list.Count;
            if (offset < 0)
                turns--;
            offset -= turns * list.Count;
            return list.Skip(offset).Concat(list.Take(offset)).ToList();
        }

        /// <summary>
        /// Each index ends a part, and the item at that index belongs to no part. For [a,b,c,d,e]
        /// with indices [2], the parts are [a,b] and [d,e]. Out-of-range indices and empty parts
        /// are skipped.
        /// </summary>
        public static List<List<T>> SplitList<T>(this List<T> list, List<int> splitIndices)
        {
            int start = 0;
            // Appending the count makes the last part run to the end of the list.
            splitIndices.Add(list.Count); // add the remainder - from the set intervals to the end
            List<List<T>> parts = new List<List<T>>();
            foreach (int index in splitIndices)
            {
                if (index < 0 || index > list.Count)
                    continue;

                List<T> part = list.Skip(start).Take(index - start).ToList();
                if (part.Any())
                    parts.Add(part);
                start = index + 1;
            }
            return parts;
        }

        /// <summary>
        /// The method the DynamicSource path in TrySetValue invokes by name. It stores the value
        /// quietly and reports true.
        /// </summary>
        public static bool SetOnSink(this DefaultEntity entity, string name, object value)
        {
            entity.SetProperty(name, value, true);
            return true;
        }
    }
}
