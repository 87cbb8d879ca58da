using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using App.Contracts3;

namespace Diagnostics
{
    /// <summary>
    /// Members of Cloner that the library services call (series clustering, diffing, persistence).
    /// </summary>
    public static partial class Cloner
    {
        /// <summary>
        /// The add-in's public static methods with the given name whose first parameter takes the
        /// given type, e.g. the ComputeDistance overload for one kind of clustering options.
        /// </summary>
        public static List<MethodInfo> GetMethodsByName(Type type, string name)
        {
            return GetAllPublicStaticMethods().Where(m => m.Name == name)
                .Where(m => { var p = m.GetParameters(); return p.Length > 0 && p[0].ParameterType.IsAssignableFrom(type); })
                .ToList();
        }

        /// <summary>
        /// The attribute of the given type (or of T when no type is given) that an entity carries in
        /// its Origin; the source itself when it already is of that type; otherwise null.
        /// </summary>
        public static T ConvertTo<T>(object source, Type type) where T : class
        {
            if (source == null) return null;
            Type wanted = type ?? typeof(T);
            if (wanted.IsInstanceOfType(source)) return source as T;
            var origin = (source as IEntity)?.Origin;
            if (origin == null) return null;
            return origin.FirstOrDefault(item => item != null && wanted.IsInstanceOfType(item)) as T;
        }

        /// <summary>
        /// The components of the given type that an entity carries in its Origin.
        /// </summary>
        public static List<Attribute2> FindMembers(IEntity entity, Type type)
        {
            if (entity?.Origin == null || type == null) return new List<Attribute2>();
            return entity.Origin.Where(item => item != null && type.IsInstanceOfType(item)).ToList();
        }

        /// <summary>The entities of a list that are of the given type, in their order (Analysis level and shipment lists).</summary>
        public static List<IEntity> FilterOfType(List<IEntity> entities, Type type) =>
            entities?.Where(item => item != null && type.IsInstanceOfType(item)).ToList() ?? new List<IEntity>();

        /// <summary>
        /// A hash of the record's public property values: members named in the query's excluded or
        /// forbidden tags are left out, and with checkMembersBy only the included tags count when
        /// there are any. The identity members an entity base holds (id, origin, tags, extras) are
        /// not part of the hash, so two copies of the same data hash alike.
        /// </summary>
        public static string ComputeHash(IRecord record, QueryConfig query, bool checkMembersBy)
        {
            if (record == null) return string.Empty;
            var text = new StringBuilder(record.GetType().FullName);
            foreach (var property in record.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance)
                .Where(p => p.CanRead && p.GetIndexParameters().Length == 0)
                .Where(p => p.DeclaringType != typeof(EntityBase) || p.Name == nameof(EntityBase.Name))
                .OrderBy(p => p.Name, StringComparer.Ordinal))
            {
                if (query != null)
                {
                    if (query.ExcludedTags.Contains(property.Name) || query.ForbiddenTags.Contains(property.Name)) continue;
                    if (checkMembersBy && query.IncludedTags.Any() && !query.IncludedTags.Contains(property.Name)) continue;
                }
                object value;
                try { value = property.GetValue(record); }
                catch (TargetInvocationException) { continue; }
                text.Append('|').Append(property.Name).Append('=').Append(ValueText(value));
            }
            using (var sha = SHA256.Create())
                return string.Concat(sha.ComputeHash(Encoding.UTF8.GetBytes(text.ToString())).Select(b => b.ToString("x2")));
        }

        static string ValueText(object value)
        {
            if (value == null) return "null";
            if (value is string s) return s;
            if (value is IDictionary dictionary)
                return "{" + string.Join(",", dictionary.Keys.Cast<object>().Select(k => ValueText(k) + ":" + ValueText(dictionary[k])).OrderBy(x => x, StringComparer.Ordinal)) + "}";
            if (value is IEnumerable sequence) return "[" + string.Join(",", sequence.Cast<object>().Select(ValueText)) + "]";
            if (value is IFormattable formattable) return formattable.ToString(null, System.Globalization.CultureInfo.InvariantCulture);
            return value.ToString();
        }

        /// <summary>The records logged in this session (messages and ready-made records).</summary>
        public static List<object> GetItems() => GetRecords().Cast<object>().ToList();

        /// <summary>The folder of the add-in's assembly, where its resource files lie.</summary>
        public static string GetBaseDirectory() => System.IO.Path.GetDirectoryName(typeof(Cloner).Assembly.Location);

        /// <summary>
        /// The marker stored with each written document: the writing assembly's name and version.
        /// </summary>
        public static string GetTypeMarker()
        {
            var name = typeof(Cloner).Assembly.GetName();
            return name.Name + " " + name.Version;
        }

        /// <summary>
        /// The largest allowed difference for the member at path: the Epsilon of the first
        /// precision option whose label matches the path, else maxDifference (double.MinValue when
        /// nothing is configured).
        /// </summary>
        public static double GetMaxDifference(HashSet<PrecisionOptions> precisions, double maxDifference, string path, bool exact)
        {
            var match = precisions?.FirstOrDefault(p => p?.Label != null && (exact ? p.Label == path : MatchesPattern(path, p.Label)));
            return match != null ? match.Epsilon : maxDifference;
        }

        /// <summary>
        /// The number of decimals compared for the member at path: the Limit of the first limit
        /// option whose title matches the path, else decimals (int.MaxValue when nothing is
        /// configured).
        /// </summary>
        /// <summary>Rounds to the given number of decimals (the diff's precision rules).</summary>
        public static double RoundTo(double value, int decimals) => Math.Round(value, Math.Max(0, Math.Min(15, decimals)));

        /// <summary>
        /// A number as the display rules give it for the member at path (exact labels only): rounded
        /// to a multiple of the configured difference when one applies, else to the configured
        /// decimals; unchanged when neither is configured (double.MinValue, int.MaxValue).
        /// </summary>
        public static double ApplyPrecision(double value, string path, HashSet<PrecisionOptions> precisions, double maxDifference, HashSet<LimitOptions> limits, int decimals)
        {
            double step = GetMaxDifference(precisions, maxDifference, path, true);
            if (step != double.MinValue && step > 0) return RoundTo(value, step);
            var match = limits?.FirstOrDefault(l => l?.Title != null && l.Title == path);
            int precision = match != null ? match.Limit : decimals;
            return precision != int.MaxValue ? RoundTo(value, precision) : value;
        }

        public static int GetPrecision(HashSet<LimitOptions> limits, int decimals, string path)
        {
            var match = limits?.FirstOrDefault(l => l?.Title != null && MatchesPattern(path, l.Title));
            return match != null ? match.Limit : decimals;
        }
    

        /// <summary>
        /// The parts of a composite repository item, nested composites expanded in place.
        /// </summary>
        public static IEnumerable<object> ExpandComposite(Repositories.ICompositeItem composite)
        {
            var parts = new List<object>();
            if (composite == null) return parts;
            foreach (var part in composite)
            {
                if (part is Repositories.ICompositeItem nested) parts.AddRange(ExpandComposite(nested));
                else parts.Add(part);
            }
            return parts;
        }
    

        /// <summary>
        /// A type with its collection shells removed: Rank counts them (0 for a single value, 1 for
        /// a list, 2 for a list of lists), ResolvedType is what is left.
        /// </summary>
        public class TypeEntry
        {
            public TypeEntry(Type resolvedType, int rank) { ResolvedType = resolvedType; Rank = rank; }
            public Type ResolvedType { get; }
            public int Rank { get; }
        }

        public static TypeEntry GetTypeEntry(Type type)
        {
            int rank = 0;
            var current = Unwrap(type);
            while (current.IsCollection && current.ElementType != null)
            {
                rank++;
                type = current.ElementType;
                current = Unwrap(type);
            }
            return new TypeEntry(current.ElementType ?? type, rank);
        }

        /// <summary>The add-in's assembly name, the report title when the install gives none.</summary>
        public static string GetFallbackTitle() => typeof(Cloner).Assembly.GetName().Name;

        /// <summary>The name of the given culture, or of the current user interface culture.</summary>
        public static string GetLanguage(System.Globalization.CultureInfo culture) => (culture ?? System.Globalization.CultureInfo.CurrentUICulture).Name;

        /// <summary>The add-in's public static methods, as method bases.</summary>
        public static List<MethodBase> GetMethodBases() => GetAllPublicStaticMethods().Cast<MethodBase>().ToList();

        /// <summary>The public types of the add-in's assemblies.</summary>
        public static List<Type> GetExportedTypes() => GetLibraryAssemblies().SelectMany(a => a.GetExportedTypes()).ToList();

        /// <summary>
        /// The public types of the host's API beside the add-in's own (elements, documents, geometry),
        /// which the add-in's methods take and return.
        /// </summary>
        public static List<Type> GetExtraTypes() => typeof(Autodesk.Revit.DB.Element).Assembly.GetExportedTypes().ToList();
    

        /// <summary>
        /// The method that asked for the current lookup: the first caller on the stack outside the
        /// file index and the diagnostics classes, as Type.Method.
        /// </summary>
        public static string GetContextName()
        {
            foreach (var frame in new System.Diagnostics.StackTrace().GetFrames() ?? new System.Diagnostics.StackFrame[0])
            {
                var method = frame.GetMethod();
                var type = method?.DeclaringType;
                if (type == null || type.Namespace == typeof(Cloner).Namespace || type.FullName.StartsWith("App.Catalog.FileIndex")) continue;
                return type.Name + "." + method.Name;
            }
            return string.Empty;
        }
    

    }
}
