using System;
using System.Collections.Generic;
using System.IO.Packaging;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using App.Catalog;
using App.Contracts3;
using App.Geometry;
using App.Metrics2;
using App.Models3;
using App.Network;
using App.Records;
using ChartModel;
using DataBuilders;
using Diagnostics;
using Diffing;
using Geo.AngleUnits;
using Geometry;
using Model;
using Model.Groups;
using Model.Ports;
using Models5;
using Options;
using Preferences;
using Reflection.Documentation;
using Reporting.Options;
using Resources;
using Shared.Codes;
using Text;
using IRecord = App.Records.IRecord;

namespace Mapping
{
    public static partial class MetadataExtensions
    {
        private static Dictionary<Type, IEnumerable<PropertyInfo>> SerializablePropertyCache = new Dictionary<Type, IEnumerable<PropertyInfo>>();

        /// <summary>
        /// The null check is always true, since ToList never returns null, so Mappings is always
        /// replaced.
        /// </summary>
        public static TemplateSettings CreateModelCatalog()
        {
            var settings = ModelExtensions.MergeNodes(new TemplateSettings(),
                FileIndex.GetAllItems(StringTable.CachedString1938()).Where(x => x is TypeEntries).Cast<TypeEntries>(), true);

            var bindings = FileIndex.GetAllItems(StringTable.CachedString1939()).Where(x => x is TypeBinding).Cast<TypeBinding>().ToList();
            if (bindings != null) settings.Mappings = bindings;

            settings.Description = StringTable.CachedString1940();
            return settings;
        }

        public static string FormatWith(this string j, string k)
        {
            if (string.IsNullOrWhiteSpace(j) || string.IsNullOrWhiteSpace(k)) return null;
            return string.Format(StringTable.CachedString1946(), j, k);
        }

        /// <summary>
        /// Returns the public instance properties declared directly on the type that have a public
        /// setter and an enum or simple primitive/string type. IEntity types also get one named
        /// property that may be inherited. Results are cached per type in a plain Dictionary with
        /// no locking, so concurrent first calls for the same type can throw on Add.
        /// </summary>
        public static IEnumerable<PropertyInfo> GetSerializableProperties(this Type j)
        {
            if (j == null) return null;
            if (SerializablePropertyCache.ContainsKey(j)) return SerializablePropertyCache[j];

            var properties = new List<PropertyInfo>();
            // GetProperty returns null when the type has no property of this name, and the null
            // entry would then throw in the filter loop below.
            if (typeof(IEntity).IsAssignableFrom(j)) properties.Add(j.GetProperty(StringTable.Text117()));
            properties.AddRange(j.GetProperties(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public));

            // The loop walks backwards so that RemoveAt does not shift entries that are still to
            // be checked.
            for (var i = properties.Count - 1; i >= 0; i--)
            {
                var property = properties[i];
                if (property.GetSetMethod() == null)
                {
                    properties.RemoveAt(i);
                    continue;
                }
                var type = property.PropertyType;
                if (!type.IsEnum && type != typeof(double) && type != typeof(int) && type != typeof(string)
                    && type != typeof(long) && type != typeof(bool) && type != typeof(short))
                    properties.RemoveAt(i);
            }

            SerializablePropertyCache.Add(j, properties);
            return properties;
        }

        public static string GetName(this IEntity j)
        {
            var name = j != null ? GetEntry(j)?.Source : null;
            if (string.IsNullOrWhiteSpace(name) && j is ISpan span)
                name = span.Begin.Text;
            return name;
        }

        /// <summary>
        /// Returns -1 when there is no entity or no record entry. Otherwise the entry's Size is
        /// returned.
        /// </summary>
        public static long GetSequenceNumber(this IEntity j)
        {
            if (j == null) return -1;
            var entry = GetEntry(j);
            if (entry != null) return entry.Size;
            return -1;
        }

        /// <summary>
        /// A separator at position 0, or no separator at all, gives null. Otherwise the text before
        /// it is returned, trimmed.
        /// </summary>
        public static string GetPrefixText(this string j)
        {
            if (string.IsNullOrWhiteSpace(j)) return null;
            var index = j.IndexOf(StringTable.Text312());
            if (index <= 0) return null;
            return j.Substring(0, index).Trim();
        }

        /// <summary>
        /// Only the first separator counts, and everything after it is returned. Like
        /// GetPrefixText, the code assumes the separator is one character long.
        /// </summary>
        public static string GetSuffixText(this string j)
        {
            if (string.IsNullOrWhiteSpace(j)) return null;
            var index = j.IndexOf(StringTable.Text312());
            if (index <= 0) return null;
            return j.Substring(index + 1).Trim();
        }

        public static RecordEntry GetEntry(this IEntity j)
        {
            return j?.Origin?.FirstOrDefault(x => x is RecordEntry) as RecordEntry;
        }

    }
}
