/*
 * Writes a SettingsFile as JSON and reads it back. Serializing first refreshes Layout and Catalog
 * from the live view models and empties the layout's filter list while it writes; afterwards the
 * filters and leader ids are put back. Reading first rewrites the version marker, rejects JSON
 * that fails to parse or crosses the 2024/2025 boundary, and restricts resolved types through
 * TagGroupBinder. It then rebuilds the view models and shows at most one warning when some
 * selection could not be restored.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Autodesk.Revit.DB;
using static Fentetor.App;
using App.ElementExport;
using App.Strings;
using SettingsModels;
using FilterElement = LayoutModel.FilterElement;

using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Serialization;

namespace RevitTagging
{
    public static partial class TagExtensions4
    {
        /// <summary>
        /// Converts a length from feet into the project's length unit using Revit's UnitUtils.
        /// </summary>
        public static double FeetToProjectUnits(this double value)
        {
            ForgeTypeId unit = TagExtensions3.GetLengthUnitId();
            return UnitUtils.Convert(value, UnitTypeId.Feet, unit);
        }

        public static string SerializeTagGroup(this SettingsFile file)
        {
            // With no session, an empty HostOptions is written in place of the editor state.
            if (file.Session != null)
                file.Layout = ToGroupingSettings(file.Session);
            else
                file.Layout = new HostOptions();
            file.Catalog = ToGroupSettings(file.Lookup);

            // The rules are copied before the clear so they can be re-added after writing. The
            // JSON therefore holds an empty filter list.
            var rules = new List<FilterElement>(file.Catalog.Layout.GetFilters());
            file.Catalog.Layout.GetFilters().Clear();

            // TypeNameHandling.All writes a type name for every object, so FilterElement
            // subclasses keep their concrete type. Reading needs the same setting.
            var settings = new JsonSerializerSettings
            {
                Formatting = Formatting.Indented,
                TypeNameHandling = TypeNameHandling.All
            };
            // Leader ids are captured before writing and restored after it, so the live objects
            // end up as they were before the call.
            TagExtensions5.CaptureLeaderIds(file);
            string json = JsonConvert.SerializeObject(file, settings);
            TagExtensions5.RestoreLeaderIds(file);
            file.Catalog.Layout.AddRules(rules);
            return json;
        }

        public static SettingsFile DeserializeTagGroup(this string json)
        {
            // When a version marker is found, the saved version is derived from it by a
            // string-table replacement. If that differs from the running version, the marker in
            // the JSON is rewritten with the current version.
            string match = TagExtensions3.ExtractMatch(json);
            if (match != null)
            {
                string currentVersion = cFe.GetRevitVersion();
                string savedVersion = match.Replace(StringTable.LazyString357(), StringTable.LazyString68());
                if (savedVersion != currentVersion)
                    json = json.Replace(match, StringTable.LazyString357() + currentVersion);
            }

            // Incompatible or unparsable JSON makes the method return null instead of a file.
            if (IsIncompatible(json))
                return null;

            json = TagExtensions5.NormalizeSeparators(json);
            var settings = new JsonSerializerSettings
            {
                Formatting = Formatting.Indented,
                TypeNameHandling = TypeNameHandling.All,
                SerializationBinder = new TagGroupBinder()
            };
            var file = JsonConvert.DeserializeObject<SettingsFile>(json, settings);
            // Bindings are restored before the view models are built from Layout and Catalog.
            TagExtensions5.RestoreTagBindings(file);
            file.Session = ToGroupingModel(file.Layout);
            file.Lookup = ToTagGroupModel(file.Catalog, true);

            // The break limits the warning to one message, and the file is returned even when
            // selections are missing.
            foreach (TagConfigViewModel config in file.Lookup.CategorySettings.Configs)
            {
                if (config.TagHostsViewModel.HostFilters.Any(filter => filter.SelectedValue == null)
                    || config.TagTypesViewModel.TagTypeSelectors.Any(selector => selector.SelectedTagType == null))
                {
                    string message = StringTable.LazyString358();
                    System.Windows.MessageBox.Show(message, StringTable.LazyString359(), System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Exclamation);
                    break;
                }
            }
            return file;
        }

        /// <summary>
        /// Unparsable JSON counts as incompatible and shows no message. A missing or non-numeric
        /// version counts as compatible. Saved 2024 with current 2025 is rejected with a message,
        /// saved 2025 with current 2024 is rejected too, and saved 2023 with current 2024 is
        /// allowed.
        /// </summary>
        private static bool IsIncompatible(string json)
        {
            JObject root = null;
            try
            {
                root = JObject.Parse(json);
            }
            catch (Exception)
            {
                return true;
            }

            JToken versionToken = root[StringTable.LazyString360()];
            string version = versionToken?.ToString();
            if (!string.IsNullOrEmpty(version) && int.TryParse(version, out int savedVersion))
            {
                if (int.TryParse(cFe.GetRevitVersion(), out int currentVersion))
                {
                    if (savedVersion <= 2024 && currentVersion > 2024)
                    {
                        System.Windows.MessageBox.Show(StringTable.LazyString361(), StringTable.LazyString362(), System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Hand);
                        return true;
                    }
                    if (savedVersion >= 2025 && currentVersion < 2025)
                    {
                        System.Windows.MessageBox.Show(StringTable.LazyString363(), StringTable.LazyString362(), System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Hand);
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Every type name in the JSON goes through this binder. Any type it does not allow throws
        /// JsonSerializationException, which stops the whole deserialization.
        /// </summary>
        private sealed class TagGroupBinder : DefaultSerializationBinder
        {
            public override Type BindToType(string assemblyName, string typeName)
            {
                Type type = base.BindToType(assemblyName, typeName);
                if (!IsAllowed(type))
                    throw new JsonSerializationException("Type not permitted in settings file: " + typeName);
                return type;
            }

            /// <summary>
            /// Arrays are checked by element type. Closed generics are checked by their definition
            /// and by every type argument, so List&lt;FilterElement&gt; passes because List&lt;&gt;
            /// lies in System.Collections.Generic and FilterElement lies in a listed assembly. Also
            /// allowed are primitives, enums, string, decimal, Guid, DateTime, and types from the
            /// assemblies of the listed model types or Revit's ElementId.
            /// </summary>
            private static bool IsAllowed(Type type)
            {
                if (type.IsArray)
                    return IsAllowed(type.GetElementType());
                if (type.IsGenericType && !type.IsGenericTypeDefinition)
                    return IsAllowed(type.GetGenericTypeDefinition()) && type.GetGenericArguments().All(IsAllowed);
                if (type.IsPrimitive || type.IsEnum || type == typeof(string) || type == typeof(decimal)
                    || type == typeof(Guid) || type == typeof(DateTime) || type == typeof(Nullable<>))
                    return true;
                if (type.Namespace == "System.Collections.Generic" || type.Namespace == "System.Collections.ObjectModel")
                    return true;
                var assembly = type.Assembly;
                return assembly == typeof(SettingsFile).Assembly
                    || assembly == typeof(FilterElement).Assembly
                    || assembly == typeof(HostOptions).Assembly
                    || assembly == typeof(TagExtensions4).Assembly
                    || assembly == typeof(ElementId).Assembly;
            }
        }
    }
}
