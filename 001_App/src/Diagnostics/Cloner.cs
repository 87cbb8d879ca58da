using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text.RegularExpressions;
using App.Attachments;
using App.Contracts3;

namespace Diagnostics
{
    /// <summary>
    /// Copies of records, reflection look-ups over the add-in's own assemblies (this assembly and
    /// every loaded assembly that references it), argument checks that log what they reject, and
    /// the message records of <see cref="Logger"/>.
    /// </summary>
    public static partial class Cloner
    {
        private const BindingFlags InstanceMembers = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        // Message records.

        public static List<TimestampedRecord> GetRecords() => Logger.Records;

        // The add-in's assemblies, types and methods.

        /// <summary>
        /// This assembly and the loaded assemblies that reference it.
        /// </summary>
        public static List<Assembly> GetLibraryAssemblies()
        {
            Assembly own = typeof(Cloner).Assembly;
            string ownName = own.GetName().Name;
            return AppDomain.CurrentDomain.GetAssemblies()
                .Where(a => a == own || (!a.IsDynamic && a.GetReferencedAssemblies().Any(r => r.Name == ownName)))
                .ToList();
        }

        public static List<Assembly> GetLoadedAssemblies() => AppDomain.CurrentDomain.GetAssemblies().ToList();

        private static IEnumerable<Type> LoadableTypes(Assembly assembly)
        {
            try { return assembly.GetTypes(); }
            catch (ReflectionTypeLoadException ex) { return ex.Types.Where(t => t != null); }
        }

        public static List<Type> GetAllTypes() => GetLibraryAssemblies().SelectMany(LoadableTypes).ToList();

        /// <summary>
        /// The public static methods declared by the add-in's types; accessors, operators and
        /// compiler-made methods are left out.
        /// </summary>
        public static List<MethodInfo> GetAllPublicStaticMethods() => GetPublicStaticMethods(GetAllTypes());

        /// <summary>
        /// The public static methods declared by <paramref name="types"/>, by the rule of
        /// <see cref="GetAllPublicStaticMethods"/>.
        /// </summary>
        public static List<MethodInfo> GetPublicStaticMethods(IEnumerable<Type> types)
        {
            return types
                .Where(t => !t.IsDefined(typeof(CompilerGeneratedAttribute), false))
                .SelectMany(t =>
                {
                    try { return t.GetMethods(BindingFlags.Public | BindingFlags.Static | BindingFlags.DeclaredOnly); }
                    catch (TypeLoadException) { return new MethodInfo[0]; }
                    catch (FileNotFoundException) { return new MethodInfo[0]; }
                })
                .Where(m => !m.IsSpecialName && !m.IsDefined(typeof(CompilerGeneratedAttribute), false))
                .ToList();
        }

        public static bool IsExtensionMethod(MethodBase method) => method != null && method.IsStatic && method.IsDefined(typeof(ExtensionAttribute), false);

        public static string GetNamespace(Type type) => type?.Namespace;

        public static string GetNamespace(MethodBase method, bool declaringType = true, bool reflected = false) => (reflected ? method?.ReflectedType : method?.DeclaringType)?.Namespace;

        public static bool Implements(Type interfaceType, Type type) => interfaceType != null && type != null && interfaceType.IsAssignableFrom(type);

        public static string GetVersion() => typeof(Cloner).Assembly.GetName().Version.ToString();

        /// <summary>
        /// The parameters the method's Action attributes name, with the side each gives them.
        /// </summary>
        public static Dictionary<string, Model.Sides.SideKind> GetArgumentDefinitions(MethodBase method)
        {
            var sides = new Dictionary<string, Model.Sides.SideKind>();
            if (method == null) return sides;
            foreach (App.Attributes.ActionAttribute action in method.GetCustomAttributes<App.Attributes.ActionAttribute>())
                if (action.Route != null && !sides.ContainsKey(action.Route)) sides[action.Route] = action.Access;
            return sides;
        }

        /// <summary>
        /// The base classes and interfaces of <paramref name="type"/> marked [Component]: an entity
        /// holds one component of each.
        /// </summary>
        public static List<Type> GetExclusiveBaseTypes(Type type)
        {
            var bases = new List<Type>();
            if (type == null) return bases;
            for (Type t = type.BaseType; t != null; t = t.BaseType)
                if (t.IsDefined(typeof(App.Attributes.ComponentAttribute), false)) bases.Add(t);
            bases.AddRange(type.GetInterfaces().Where(i => i.IsDefined(typeof(App.Attributes.ComponentAttribute), false)));
            return bases;
        }

        /// <summary>
        /// Whether <paramref name="component"/> may go on <paramref name="entity"/>: a component
        /// type marked [AllowedTypes] goes only on entities of those types.
        /// </summary>
        public static bool CanAttach(Attribute2 component, IEntity entity)
        {
            if (component == null || entity == null) return false;
            App.Attributes.AllowedTypesAttribute allowed = component.GetType().GetCustomAttribute<App.Attributes.AllowedTypesAttribute>(true);
            return allowed == null || allowed.AllowedTypes.Any(t => t.IsInstanceOfType(entity));
        }

        /// <summary>
        /// The dotted paths (type name, then property names) of the public readable properties of
        /// <paramref name="type"/> and of their property types, <paramref name="depth"/> levels deep.
        /// </summary>
        public static HashSet<string> GetMemberPaths(Type type, int depth, bool includeCollections = false)
        {
            var paths = new HashSet<string>();
            if (type != null) AddPaths(type, type.FullName, depth, includeCollections, paths, new HashSet<Type>());
            return paths;
        }

        /// <summary>
        /// The member paths of an instance: those of its run-time type.
        /// </summary>
        public static HashSet<string> GetMemberPaths(object instance, int depth) => GetMemberPaths(instance?.GetType(), depth, true);

        private static void AddPaths(Type type, string prefix, int depth, bool includeCollections, HashSet<string> paths, HashSet<Type> visiting)
        {
            if (depth <= 0 || !visiting.Add(type)) return;
            foreach (PropertyInfo property in type.GetProperties(BindingFlags.Instance | BindingFlags.Public).Where(p => p.CanRead && p.GetIndexParameters().Length == 0))
            {
                string path = prefix + "." + property.Name;
                paths.Add(path);
                Type next = property.PropertyType;
                if (includeCollections && next != typeof(string) && typeof(IEnumerable).IsAssignableFrom(next) && next.IsGenericType) next = next.GetGenericArguments().Last();
                if (!IsKept(next) && next != typeof(object) && !typeof(IEnumerable).IsAssignableFrom(next)) AddPaths(next, path, depth - 1, includeCollections, paths, visiting);
            }
            visiting.Remove(type);
        }

        /// <summary>
        /// A caption for a record: its type name and the values of its public properties that the
        /// query does not exclude (or, with <paramref name="includedOnly"/>, that it includes).
        /// </summary>
        public static string GetDisplayText(IRecord record, QueryConfig query, bool includedOnly)
        {
            if (record == null) return string.Empty;
            Type type = record.GetType();
            IEnumerable<PropertyInfo> properties = type.GetProperties(BindingFlags.Instance | BindingFlags.Public).Where(p => p.CanRead && p.GetIndexParameters().Length == 0 && IsKept(p.PropertyType));
            if (query != null)
                properties = properties.Where(p => includedOnly ? query.IncludedTags.Contains(p.Name) : !query.ExcludedTags.Contains(p.Name));
            return type.Name + "(" + string.Join(", ", properties.Select(p => p.Name + "=" + p.GetValue(record))) + ")";
        }

        /// <summary>
        /// A type name as JSON writes it (quoted, with escaped characters) back as the plain full
        /// name Type.GetType takes.
        /// </summary>
        public static string JsonLongDescriptionToFullTypeName(string description)
        {
            if (string.IsNullOrWhiteSpace(description)) return description;
            string name = description.Trim();
            if (name.Length >= 2 && name[0] == '"' && name[name.Length - 1] == '"') name = name.Substring(1, name.Length - 2);
            return Regex.Unescape(name);
        }

        // Numbers.

        public static bool IsIntegerType(Type type, bool includeNullable = false)
        {
            if (type == null) return false;
            if (includeNullable) type = Nullable.GetUnderlyingType(type) ?? type;
            return type == typeof(byte) || type == typeof(sbyte) || type == typeof(short) || type == typeof(ushort)
                || type == typeof(int) || type == typeof(uint) || type == typeof(long) || type == typeof(ulong);
        }

        public static bool IsFloatingType(Type type) => type == typeof(float) || type == typeof(double) || type == typeof(decimal);

        public static bool IsNumericType(Type type, bool includeNullable = false)
        {
            if (type == null) return false;
            if (includeNullable) type = Nullable.GetUnderlyingType(type) ?? type;
            return IsIntegerType(type) || IsFloatingType(type);
        }

        /// <summary>
        /// The multiple of <paramref name="step"/> nearest to <paramref name="value"/>; the value
        /// itself when the step is zero.
        /// </summary>
        public static double RoundTo(double value, double step) => step == 0 ? value : Math.Round(value / step) * step;

        /// <summary>
        /// Rounds to the accuracy <paramref name="accuracy"/> (e.g. 0.01).
        /// </summary>

        // Text.

        /// <summary>
        /// True when <paramref name="text"/> matches the pattern, in which '*' stands for any run of
        /// characters and '?' for one character.
        /// </summary>
        public static bool MatchesPattern(string text, string pattern)
        {
            if (text == null || pattern == null) return false;
            string regex = "^" + Regex.Escape(pattern).Replace(@"\*", ".*").Replace(@"\?", ".") + "$";
            return Regex.IsMatch(text, regex, RegexOptions.IgnoreCase);
        }

        public static bool SameText(string first, string second) => string.Equals(first?.Trim(), second?.Trim(), StringComparison.OrdinalIgnoreCase);

        public static string GetCallStack() => Environment.StackTrace;

        private static readonly string sessionId = Guid.NewGuid().ToString();

        public static string GetSessionId() => sessionId;

        // Argument checks: each logs an error naming the method and the argument it rejects.

        private static bool Reject(string method, string argument)
        {
            Logger.Error(method + ": " + argument);
            return true;
        }

        public static bool IsNullOrEmpty(object value, string method, string argument)
        {
            if (value == null || (value is string text && text.Length == 0) || (value is IEnumerable items && !(value is string) && !items.GetEnumerator().MoveNext()))
                return Reject(method, argument);
            return false;
        }

        public static bool IsNullOrEmpty<T>(IEnumerable<T> value, string method, string argument) => IsNullOrEmpty((object)value, method, argument);

        /// <summary>True for members declared outside the add-in's own assemblies (framework and host code).</summary>
        public static bool IsSystemMember(MemberInfo member)
        {
            var type = member as Type ?? member?.DeclaringType;
            return type == null || !GetLibraryAssemblies().Contains(type.Assembly);
        }

        /// <summary>The element type of an array, a generic sequence or a nullable; otherwise the type itself.</summary>
        public static UnwrappedType Unwrap(Type type)
        {
            if (type == null) return new UnwrappedType(null, false);
            if (type.IsArray) return new UnwrappedType(type.GetElementType(), true);
            var nullable = Nullable.GetUnderlyingType(type);
            if (nullable != null) return new UnwrappedType(nullable, false);
            if (type != typeof(string))
            {
                var sequence = type.IsGenericType && type.GetGenericTypeDefinition() == typeof(IEnumerable<>) ? type : type.GetInterfaces().FirstOrDefault(i => i.IsGenericType && i.GetGenericTypeDefinition() == typeof(IEnumerable<>));
                if (sequence != null) return new UnwrappedType(sequence.GetGenericArguments()[0], true);
            }
            return new UnwrappedType(type, false);
        }

        /// <summary>A type with its collection shell removed.</summary>
        public class UnwrappedType
        {
            public UnwrappedType(Type elementType, bool isCollection) { ElementType = elementType; IsCollection = isCollection; }
            public Type ElementType { get; }
            public bool IsCollection { get; }
        }

        /// <summary>The folder the add-in's assembly was loaded from.</summary>
        public static string GetAppDirectory() => Path.GetDirectoryName(typeof(Cloner).Assembly.Location);

        /// <summary>
        /// The root page of the add-in's documentation: the description of its assembly, under which
        /// the per-type pages lie (ReflectionHelpers.BuildDocumentPath), or the add-in's folder when
        /// the assembly has none.
        /// </summary>
        public static string GetDocumentationRoot() =>
            typeof(Cloner).Assembly.GetCustomAttribute<AssemblyDescriptionAttribute>()?.Description is string root && root.Length > 0 ? root : GetAppDirectory();

        /// <summary>The file of the assembly that declares a type, a member or an object's type.</summary>
        public static string GetSourceFile(object value)
        {
            var type = value as Type ?? (value as MemberInfo)?.DeclaringType ?? value?.GetType();
            return type?.Assembly.Location;
        }

        /// <summary>
        /// A value read under a path, rounded to the epsilon of the precision option whose label is
        /// the path (or, failing that, of the option without a label); without one it is returned as
        /// it is.
        /// </summary>
        public static double Evaluate(double value, string path, QueryConfig config)
        {
            var options = config?.Triggers;
            if (options == null || options.Count == 0) return value;
            var option = options.FirstOrDefault(o => o.Label == path) ?? options.FirstOrDefault(o => string.IsNullOrEmpty(o.Label));
            if (option == null || option.Epsilon <= 0) return value;
            return Math.Round(value / option.Epsilon) * option.Epsilon;
        }

        /// <summary>
        /// The geometry of an entity: the entity itself when it is geometry, else the result of the
        /// add-in's public static ToComponent method that takes its type; null when there is none.
        /// </summary>
        public static Geometry.Component ToComponent(IEntity entity)
        {
            if (entity == null) return null;
            if (entity is Geometry.Component component) return component;
            var method = typeof(Cloner).Assembly.GetTypes()
                .SelectMany(type => type.GetMethods(BindingFlags.Public | BindingFlags.Static))
                .Where(m => m.Name == nameof(ToComponent) && m.ReturnType == typeof(Geometry.Component))
                .Where(m => m.GetParameters().Length >= 1 && m.GetParameters()[0].ParameterType != typeof(IEntity) && m.GetParameters()[0].ParameterType.IsInstanceOfType(entity))
                .FirstOrDefault();
            if (method == null) return null;
            var arguments = method.GetParameters().Select((p, i) => i == 0 ? entity : p.HasDefaultValue ? p.DefaultValue : null).ToArray();
            return (Geometry.Component)method.Invoke(null, arguments);
        }

        /// <summary>
        /// True, with an error, when the list is null, empty or holds a null item.
        /// </summary>
        public static bool IsInvalid(IEnumerable value, string method, string argument)
        {
            if (IsNullOrEmpty(value, method, argument)) return true;
            return value.Cast<object>().Any(item => item == null) && Reject(method, argument);
        }

        public static bool ReportIfNull(object value, string method, string argument) => value == null && Reject(method, argument);

        // Members by name.

        /// <summary>
        /// The value of the property or field <paramref name="name"/>, or of the dictionary entry
        /// of that key; null when there is none.
        /// </summary>
        public static object GetPropertyValue(object target, string name)
        {
            if (target == null || name == null) return null;
            if (target is IDictionary dictionary) return dictionary.Contains(name) ? dictionary[name] : null;
            return Logger.TryGetProperty(target, name, out object value) ? value : null;
        }

        /// <summary>
        /// Follows a dotted path of member names.
        /// </summary>
        public static object GetValue(object target, string path)
        {
            if (string.IsNullOrEmpty(path)) return target;
            foreach (string name in path.Split('.'))
            {
                if (target == null) return null;
                target = GetPropertyValue(target, name);
            }
            return target;
        }

        // The Origin items of an entity.

        public static List<Attribute2> FindAttributes(IEntity entity, Type type) =>
            entity?.Origin?.Where(item => item != null && type.IsInstanceOfType(item)).ToList() ?? new List<Attribute2>();

        public static T FindAttribute<T>(IEntity entity, Type type) where T : Attribute2 =>
            FindAttributes(entity, type ?? typeof(T)).OfType<T>().FirstOrDefault();

        public static bool TryFindAttribute(TypeKeyedCollection origin, Type type, out Attribute2 found)
        {
            found = origin?.FirstOrDefault(item => item != null && type.IsInstanceOfType(item));
            return found != null;
        }

        // Copies.

        /// <summary>
        /// A copy of the object graph: every object reachable through fields is copied once
        /// (shared and cyclic references stay shared); strings, types, reflection objects,
        /// delegates and the host's objects are kept as they are.
        /// </summary>
        public static T DeepClone<T>(T source) => (T)CopyObject(source, new Dictionary<object, object>(ReferenceComparer.Instance));

        private static readonly MethodInfo memberwiseClone = typeof(object).GetMethod("MemberwiseClone", InstanceMembers);

        /// <summary>
        /// A copy of the object alone; with <paramref name="copyCollections"/> its list and
        /// dictionary members are new collections holding the same items.
        /// </summary>
        public static T ShallowClone<T>(T source, bool copyCollections = false)
        {
            if (source == null) return source;
            object copy = memberwiseClone.Invoke(source, null);
            if (copyCollections)
                foreach (FieldInfo field in AllFields(copy.GetType()))
                    if (field.GetValue(copy) is ICollection collection && !(collection is Array))
                    {
                        try { field.SetValue(copy, Activator.CreateInstance(collection.GetType(), collection)); }
                        catch (MissingMethodException) { }
                    }
            return (T)copy;
        }

        /// <summary>
        /// A new <paramref name="type"/> (T when null) whose public properties take the values of
        /// the same-named readable properties of <paramref name="source"/>. For an attribute type
        /// of an entity it is a copy of the entity's attribute of that type, or null without one.
        /// </summary>
        public static T CloneAs<T>(object source, Type type = null)
        {
            if (source == null) return default(T);
            type = type ?? typeof(T);
            if (source is IEntity entity && typeof(Attribute2).IsAssignableFrom(type))
                return (T)(object)DeepClone(FindAttributes(entity, type).FirstOrDefault());
            object target = Activator.CreateInstance(type);
            foreach (PropertyInfo property in type.GetProperties(BindingFlags.Instance | BindingFlags.Public).Where(p => p.CanWrite && p.GetIndexParameters().Length == 0))
            {
                PropertyInfo from = source.GetType().GetProperty(property.Name, BindingFlags.Instance | BindingFlags.Public);
                if (from == null || !from.CanRead || from.GetIndexParameters().Length > 0) continue;
                object value = from.GetValue(source);
                if (value == null || property.PropertyType.IsInstanceOfType(value)) property.SetValue(target, DeepClone(value));
            }
            return (T)target;
        }

        private static IEnumerable<FieldInfo> AllFields(Type type)
        {
            for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
                foreach (FieldInfo field in t.GetFields(InstanceMembers | BindingFlags.DeclaredOnly))
                    yield return field;
        }

        private static bool IsKept(Type type) =>
            type.IsPrimitive || type.IsEnum || type == typeof(string) || type == typeof(decimal) || type == typeof(DateTime) || type == typeof(Guid)
            || typeof(MemberInfo).IsAssignableFrom(type) || typeof(Delegate).IsAssignableFrom(type) || typeof(Assembly).IsAssignableFrom(type)
            || type.IsPointer || type == typeof(IntPtr) || (type.Namespace != null && type.Namespace.StartsWith("Autodesk."));

        private static object CopyObject(object source, Dictionary<object, object> copies)
        {
            if (source == null) return null;
            Type type = source.GetType();
            if (IsKept(type)) return source;
            if (!type.IsValueType && copies.TryGetValue(source, out object known)) return known;
            if (type.IsArray)
            {
                var array = (Array)source;
                var arrayCopy = (Array)array.Clone();
                copies[source] = arrayCopy;
                if (!IsKept(type.GetElementType()))
                {
                    int[] index = new int[array.Rank];
                    CopyElements(array, arrayCopy, 0, index, copies);
                }
                return arrayCopy;
            }
            object copy = memberwiseClone.Invoke(source, null);
            if (!type.IsValueType) copies[source] = copy;
            foreach (FieldInfo field in AllFields(type))
                if (!(field.FieldType.IsPrimitive || field.FieldType.IsEnum || field.FieldType == typeof(string)))
                    field.SetValue(copy, CopyObject(field.GetValue(source), copies));
            return copy;
        }

        private static void CopyElements(Array source, Array target, int dimension, int[] index, Dictionary<object, object> copies)
        {
            for (int i = source.GetLowerBound(dimension); i <= source.GetUpperBound(dimension); i++)
            {
                index[dimension] = i;
                if (dimension + 1 < source.Rank) CopyElements(source, target, dimension + 1, index, copies);
                else target.SetValue(CopyObject(source.GetValue(index), copies), index);
            }
        }

        private sealed class ReferenceComparer : IEqualityComparer<object>
        {
            public static readonly ReferenceComparer Instance = new ReferenceComparer();
            public new bool Equals(object x, object y) => ReferenceEquals(x, y);
            public int GetHashCode(object obj) => RuntimeHelpers.GetHashCode(obj);
        }
    }
}
