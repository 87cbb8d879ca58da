using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using Diagnostics2;
using App.Reflection;
using App.Models2;
using BsonCodec;
using FileRecords;
using App.Core;
using MenuPlugins;
using Resources2;
using App.Configuration;

using static Contouring.Text.StringTable;

namespace App.Dependencies
{
    public static class PluginManager
	{
        public static DateTime? LastScan { get; set; }

        public static List<DocumentRecord> Entries { get; set; } = new List<DocumentRecord>();

        public static DependencyResolver Catalog { get; set; } = new DependencyResolver(null, null);

        public static List<IconStyle> Descriptors { get; set; } = new List<IconStyle>();

        public static string CachePath { get; set; } = Path.Combine(Cloner.GetAppDataFolder(), Text441());

        /// <summary>
        /// Every step uses a non-short-circuiting &amp;=, so all of them run even after an earlier
        /// one fails, and the result is true only if every step returned true.
        /// </summary>
        public static bool Refresh()
        {
            bool success = true;

            // The cache has to be read first because every later step works from Entries.
            success &= LoadCache();

            success &= BuildCatalog();

            // This can replace items in Entries and rewrite the cache, so the descriptors built
            // next come from the refreshed list. The catalog above was built before this step.
            success &= UpdateStaleEntries();

            success &= BuildDescriptors(Entries);

            // Plugins run last, after the catalog and descriptors have been set.
            success &= LoadPlugins();

            // The timestamp is set whether or not the steps succeeded.
            LastScan = DateTime.UtcNow;

            return success;
        }

        public static bool LoadPlugins()
        {
            Stopwatch sw = new Stopwatch();
            sw.Start();

            string pluginFolder = Path.Combine(
                Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData),
                GetString274(), GetString280());

            // A missing plugin folder counts as a failure, and nothing gets loaded or run.
            if (!Directory.Exists(pluginFolder))
            {
                Logger.LogWarning(pluginFolder + GetString398());
                return false;
            }

            ConfigFiles.LoadFolder(pluginFolder, GetString399(), false, false);
            ConfigFiles.LoadFolder(pluginFolder, GetString400(), false, false);

            List<IPlugin> plugins = ConfigExtensions.GetAllConfigs()
                .OfType<IPlugin>()
                .ToList();

            bool success = true;

            // Each plugin is wrapped separately so one exception does not stop the rest. An
            // exception is only logged and does not change success. Only a false return from
            // RunPlugin does.
            foreach (var extender in plugins)
            {
                try
                {
                    success &= RunPlugin(extender);
                }
                catch (Exception ex)
                {
                    Logger.LogWarning(ex, GetString401() + extender.GetType().Name + GetString96());
                }
            }

            sw.Stop();

            // Dividing milliseconds by 1000 logs seconds, e.g. 2500 ms is logged as 2.5. The same
            // pattern is used for every timing below.
            Logger.LogInfo(string.Format(GetString402(), sw.Elapsed.TotalMilliseconds / 1000));

            return success;
        }

        /// <summary>
        /// Runs a plugin's MethodPath, which is taken as "Type.FullName.Method" and split at the
        /// last dot. For example "A.B.Start" gives type "A.B" and method "Start". A path with no
        /// dot makes Substring throw, and that exception reaches the catch in LoadPlugins.
        /// </summary>
        static bool RunPlugin(IPlugin plugin)
        {
            int dotIndex = plugin.MethodPath.LastIndexOf('.');
            string typeName = plugin.MethodPath.Substring(0, dotIndex);
            string methodName = plugin.MethodPath.Substring(dotIndex + 1);

            // If declared for a particular file, Ensure file is open
            if(!string.IsNullOrEmpty(plugin.DocumentName) && !Cloner.IsDocumentOpen(plugin.DocumentName))
            {
                string documentPath = Path.Combine(
                    Cloner.GetDocumentsFolder(),
                    plugin.DocumentName + GetString272());

                Logger.OpenDocument(documentPath);
            }

            // FindTypes can return near matches, so only types whose FullName equals the requested
            // name are kept. When several remain, the first one is used.
            List<Type> types = AssemblyLoader.FindTypes(typeName, false)
                .Where(x => x.FullName == typeName)
                .ToList();

            if (types.Count == 0)
            {
                Logger.LogWarning(GetString403() + typeName + GetString404());
                return false;
            }

            // The empty type list means only a parameterless static method is found. That is why
            // Invoke passes null for both the target and the arguments.
            System.Reflection.MethodInfo method = MethodResolver.FindDeclaredStaticMethod(
                types.First(),
                methodName,
                new List<Type>());

            if (method == null)
            {
                Logger.LogWarning(GetString405() + plugin.MethodPath);
                return false;
            }

            try
            {
                method.Invoke(null, null);
                return true;
            }
            catch (Exception ex)
            {
                // Errors thrown by the plugin method are logged by message and reported as false,
                // not passed on.
                Logger.LogWarning(GetString175() + plugin.MethodPath + GetString406() + ex.Message);
                return false;
            }
        }

		static bool LoadCache()
		{
            // Having no cache file yet is not an error. Entries keeps its current contents and the
            // step succeeds.
            if (!File.Exists(CachePath))
                return true;

            Stopwatch sw = new Stopwatch();

			sw.Start();

            try
            {
                // Lines that ParseRecord returns null for are dropped, so one bad line does not
                // fail the whole load. Only an I/O or other thrown error makes this step return
                // false.
                Entries = File.ReadAllLines(CachePath)
                    .Select(x => RecordExtensions.ParseRecord(x))
                    .Where(x => x != null)
                    .ToList();
            }
            catch (Exception ex)
            {
                Logger.LogError(ex, GetString407() + Path.GetFileName(CachePath) + GetString150());
                return false;
            }

			sw.Stop();

			Logger.LogInfo(string.Format(GetString408(), sw.Elapsed.TotalMilliseconds / 1000));

            return true;
		}

        static bool BuildCatalog()
        {
            // Maps each TypeSetting entry's Summary to the distinct Titles that share it.
            // Duplicate titles under one key are collapsed.
            var groups = Entries
                .Where(x => x.Author == EntryKind.TypeSetting)
                .GroupBy(
                    x => x.Summary,
                    x => x.Title
                ).ToDictionary(
                    g => g.Key,
                    g => g.Distinct().ToList()
                );

            var dependencyMap = BuildDependencyMap(Entries);

            Catalog = new DependencyResolver(groups, dependencyMap);

            Logger.LogObject(Catalog);

            return true;
        }

        /// <summary>
        /// Builds method name, then first parameter type, then distinct Titles. It only covers
        /// callable kinds, and skips entries whose Body has no first parameter type. For each
        /// entry, an exception is logged and that entry is skipped without stopping the loop.
        /// </summary>
        static Dictionary<string, Dictionary<string, List<string>>> BuildDependencyMap(List<DocumentRecord> metadataList)
        {
            Dictionary<string, Dictionary<string, List<string>>> dependencyMap = 
                new Dictionary<string, Dictionary<string, List<string>>>();

            var callableEntries = metadataList
                .Where(x => x.Author == EntryKind.DefaultBinding || x.Author == EntryKind.Toolbar || x.Author == EntryKind.Export || x.Author == EntryKind.VoidMethod)
                ;

            foreach (var metadata in callableEntries)
            {
                try
                {

                    string parameterType = ExtractFirstParameterType(
                        metadata.Body);

                    if (string.IsNullOrEmpty(parameterType))
                        continue;

                    string methodName = GetMethodName(
                        metadata.Summary);

                    if(!dependencyMap.ContainsKey(methodName))
                        dependencyMap[methodName] =
                            new Dictionary<string, List<string>>();

                    if (!dependencyMap[methodName].ContainsKey(parameterType))
                        dependencyMap[methodName][parameterType] = 
                            new List<string>();

                    // Contains keeps each Title only once per method and parameter pair, even if
                    // Entries holds duplicates.
                    if (!dependencyMap[methodName][parameterType].Contains(metadata.Title))
                        dependencyMap[methodName][parameterType].Add(
                            metadata.Title);

                }
                catch (Exception ex)
                {
                    Logger.LogWarning(
                        $"{GetString409()}{metadata.Summary}{GetString410()}{ex.Message}");
                }
            }

            return dependencyMap;
        }

        /// <summary>
        /// Reads the type of the first element of a JSON array by scanning strings, without a JSON
        /// parser. It returns null for empty or null input, a missing key, a missing or empty
        /// array, or an unterminated value. Exceptions are logged at info level and also give null.
        /// </summary>
        static string ExtractFirstParameterType(string jsonString)
        {
            if (string.IsNullOrEmpty(jsonString))
                return null;

            try
            {
                int keyIndex = jsonString.IndexOf(
                    GetString411());

                if (keyIndex < 0)
                    return null;

                int arrayStart = jsonString.IndexOf(
                    '[', keyIndex);

                if (arrayStart < 0)
                    return null;

                int position = arrayStart + 1;

                while (position < jsonString.Length
                    && char.IsWhiteSpace(jsonString[position]))
                {
                    position++;
                }

                // Reaching the end or an immediate ']' after whitespace means the array is empty,
                // so there is no first parameter.
                if (position >= jsonString.Length 
                    || jsonString[position] == ']')
                    return null;

                int typeKeyIndex = jsonString.IndexOf(
                    GetString412(),
                    position);

                if (typeKeyIndex < 0)
                    return null;

                int valueStart = jsonString.IndexOf(
                    GetString413(),
                    typeKeyIndex + 8);

                if (valueStart < 0)
                    return null;

                valueStart += 2;

                int valueEnd = jsonString.IndexOf(
                    GetString413(),
                    valueStart);

                if (valueEnd < 0)
                    return null;

                string typeName = jsonString.Substring(
                    valueStart,
                    valueEnd - valueStart);

                // Drops an assembly qualifier. For example "Ns.Wall, RevitAPI" becomes "Ns.Wall".
                // The check requires commaIndex > 0, so a value that starts with a comma is left
                // unchanged.
                int commaIndex = typeName.IndexOf(',');
                if (commaIndex > 0)
                    typeName = typeName
                        .Substring(0, commaIndex).Trim();

                return typeName;
            }
            catch (Exception ex)
            {
                Logger.LogInfo(GetString414() + ex.Message);
            }

            return null;
        }

        /// <summary>
        /// Reduces a signature to its bare method name. For example "Ns.Cls.Run&lt;T&gt;(int)"
        /// becomes "Ns.Cls.Run&lt;T&gt;", then "Ns.Cls.Run", then "Run". A name without '(' is
        /// returned unchanged, even if it contains dots.
        /// </summary>
        static string GetMethodName(string qualifiedName)
        {
            int parenIndex = qualifiedName.IndexOf('(');
            if (parenIndex < 0)
                return qualifiedName;

            string name = qualifiedName.Substring(0, parenIndex);
            int genericIndex = name.IndexOf('<');
            if (genericIndex > 0)
                name = name.Substring(0, genericIndex);
            int dotIndex = name.LastIndexOf('.');
            if (dotIndex >= 0)
                return name.Substring(dotIndex + 1);

            return name;
        }

        static bool UpdateStaleEntries()
        {
            Stopwatch sw = new Stopwatch();
            sw.Start();

            // Titles can repeat in Entries, so each title is sent once with the CreatedAt of its
            // first occurrence.
            var findings = LookupIndex.FindStale(
                Entries.GroupBy(x => x.Title)
                    .ToDictionary(
                        g => g.Key, 
                        g => g.First().CreatedAt)
            );
            
            sw.Stop();

            Logger.LogInfo(string.Format(GetString415(), sw.Elapsed.TotalMilliseconds / 1000));

            // Its return value is ignored, so this step always reports success.
            RescanEntries(findings);

            return true;
        }

        static bool RescanEntries(List<string> names)
        {
            // Titles are matched against the stale names ignoring case.
            var freshEntries = ApiScanner.CollectApiEntries()
                .Where(x => names.Contains(x.Title, StringComparer.OrdinalIgnoreCase))
                .ToList();

            // If nothing fresh was found, Entries and the cache file are left untouched.
            if (freshEntries.Count == 0)
                return true;

            Stopwatch sw = new Stopwatch();
            sw.Start();

            // Stale titles are removed and the fresh entries are added at the end, so the order of
            // Entries changes after a rescan.
            Entries = Entries.Where(x => !names.Contains(x.Title))
                .Concat(freshEntries)
                .ToList();

            // Records that FormatRecord turns into null or empty text are left out of the file, so
            // they will be missing on the next LoadCache.
            var lines = Entries.Select(x => RecordExtensions.FormatRecord(x))
                .Where(x => !string.IsNullOrEmpty(x)).ToList();

            try
            {
                // A failed write is only logged. The in-memory Entries keep the new data and the
                // method still returns true.
                File.WriteAllLines(CachePath, lines);
            }
            catch (Exception ex)
            {
                Logger.LogError(ex, GetString416() + CachePath + GetString96());
            }

            sw.Stop();

            Logger.LogInfo(string.Format(GetString417(), sw.Elapsed.TotalMilliseconds / 1000));

            return true;
        }

        static bool BuildDescriptors(List<DocumentRecord> records)
        {
            Stopwatch sw = new Stopwatch();
            sw.Start();

            // A new built-in list is created on every call, so repeated refreshes replace
            // Descriptors instead of adding to it.
            Descriptors = CreateBuiltInDescriptors();

            // A kind that GetElementType and GetIcon do not handle produces a descriptor with a
            // null ElementType and a null Icon.
            Descriptors.AddRange(
                records.Select(
                    x => new IconStyle()
                    {
                        ElementType = GetElementType(x.Author),
                        Icon = GetIcon(x.Author),
                        Caption = x.Summary,
                        Tooltip = x.Body,
                    }));

            // Source-file captions turn directory separators into dots. For example
            // "Tools\Export\Run" becomes "Tools.Export.Run". The original path is kept in Payload.
            Descriptors.AddRange(
                ApiScanner.FindSourceFiles().Select(x => new IconStyle()
                {
                    ElementType = typeof(FileSetting),
                    Icon = Icons.FileSettingIcon,
                    Caption = x.Replace(Path.DirectorySeparatorChar, '.'),
                    Payload = x,
                }));

            sw.Stop();

            Logger.LogInfo(string.Format(GetString418(), sw.Elapsed.TotalMilliseconds / 1000));

            return true;
        }

        /// <summary>
        /// The list kinds share the element types of their single-item kinds. Keep this switch in
        /// step with GetIcon so that each kind gets a matching type and icon.
        /// </summary>
        static Type GetElementType(EntryKind extenderType)
        {
            switch (extenderType)
            {
                case EntryKind.Primary: return typeof(PrimaryProvider);
                case EntryKind.Item: return typeof(ItemSetting);
                case EntryKind.Secondary: return typeof(SecondaryProvider);
                case EntryKind.EnumType: return typeof(EnumTypeSetting);
                case EntryKind.Toolbar: return typeof(ToolbarCommand);
                case EntryKind.Export: return typeof(ExportCommand);
                case EntryKind.Import: return typeof(ImportCommand);
                case EntryKind.VoidMethod: return typeof(VoidMethodAdapter);
                case EntryKind.DefaultBinding: return typeof(DefaultBindingSource);
                case EntryKind.ItemList: return typeof(ItemSetting);
                case EntryKind.SecondaryList: return typeof(SecondaryProvider);
                case EntryKind.TypeSetting: return typeof(TypeSetting);
                default: return null;
            }
        }

        static Bitmap GetIcon(EntryKind extenderType)
        {
            switch (extenderType)
            {
                case EntryKind.Primary: return Icons.PrimaryProviderIcon;
                case EntryKind.Item: return Icons.ItemSettingIcon;
                case EntryKind.Secondary: return Icons.SecondaryProviderIcon;
                case EntryKind.EnumType: return Icons.EnumTypeSettingIcon;
                case EntryKind.Toolbar: return Icons.ToolbarCommandIcon;
                case EntryKind.Export: return Icons.ExportCommandIcon;
                case EntryKind.Import: return Icons.ImportCommandIcon;
                case EntryKind.VoidMethod: return Icons.VoidMethodIcon;
                case EntryKind.DefaultBinding: return Icons.DefaultBindingIcon;
                case EntryKind.ItemList: return Icons.ItemSettingIcon;
                case EntryKind.SecondaryList: return Icons.SecondaryProviderIcon;
                case EntryKind.TypeSetting: return Icons.TypeSettingIcon;
                default: return null;
            }
        }

        /// <summary>
        /// Entries with a null Payload carry only a type, caption and icon. Payload is a MethodInfo
        /// when there is one, and GetMethod returns null if no public method has that name.
        /// </summary>
        private static List<IconStyle> CreateBuiltInDescriptors() => new List<IconStyle>
        {
            new IconStyle()
            {
                Payload = typeof(CountOperation).GetMethod(GetString419()),
                ElementType = typeof(CountOperation),
                Icon = Icons.CountOperationIcon,
                Caption = GetString420(),
            },
            new IconStyle()
            {
                Payload = typeof(ResultFilterProvider).GetMethod(GetString421()),
                ElementType = typeof(ResultFilterProvider),
                Icon = Icons.ResultFilterIcon,
                Caption = Text422(),
            },
            new IconStyle()
            {
                Payload = typeof(ActionNode).GetMethod(Text423()),
                ElementType = typeof(ActionNode),
                Icon = Icons.ActionNodeIcon,
                Caption = Text424(),
            },
            new IconStyle()
            {
                Payload = typeof(ObservableSource).GetMethod(Text425()),
                ElementType = typeof(ObservableSource),
                Icon = Icons.ObservableSourceIcon,
                Caption = Text426(),
            },
            new IconStyle()
            {
                Payload = typeof(CountMatchFilter).GetMethod(Text427()),
                ElementType = typeof(CountMatchFilter),
                Icon = Icons.CountMatchFilterIcon,
                Caption = Text428(),
            },
            new IconStyle()
            {
                Payload = typeof(BsonExtensions).GetMethod(Text429()),
                ElementType = typeof(SortableCommand),
                Icon = Icons.SortableCommandIcon,
                Caption = Text430(),
            },
            new IconStyle()
            {
                Payload = typeof(BsonExtensions).GetMethod(Text431()),
                ElementType = typeof(SimpleRecord),
                Icon = Icons.SimpleRecordIcon,
                Caption = Text432(),
            },

            new IconStyle()
            {
                Payload = null,
                ElementType = typeof(MenuCommand),
                Icon = Icons.MenuCommandIcon,
                Caption = Text433(),
            },
            new IconStyle()
            {
                Payload = null,
                ElementType = typeof(ParameterTracker),
                Icon = Icons.ParameterTrackerIcon,
                Caption = Text434(),
            },
            new IconStyle()
            {
                Payload = null,
                ElementType = typeof(PropertyPathResolver),
                Icon = Icons.PropertyPathIcon,
                Caption = Text435(),
            },
            new IconStyle()
            {
                Payload = null,
                ElementType = typeof(ProcessSnapshot),
                Icon = Icons.ProcessSnapshotIcon,
                Caption = Text436(),
            },
            new IconStyle()
            {
                Payload = null,
                ElementType = typeof(ScheduleReport),
                Icon = Icons.ScheduleReportIcon,
                Caption = Text437(),
            },
            new IconStyle()
            {
                Payload = null,
                ElementType = typeof(ToggleableSource),
                Icon = Icons.ToggleableSourceIcon,
                Caption = Text438(),
            },
            new IconStyle()
            {
                Payload = typeof(DictionarySetting).GetMethod(Text439()),
                ElementType = typeof(DictionarySetting),
                Icon = Icons.DictionarySettingIcon,
                Caption = Text440(),
            },
        };
    }
}
