/*
 * Builds the registry of menu entries and loader hooks from a line-per-record cache file in the
 * application data folder. Refresh runs the whole pipeline in order: it parses the cache into
 * Records, builds a DependencyLoader index and a class-to-context tree from those records, merges
 * in changed assemblies and rewrites the cache, turns the records into MenuEntry items after a
 * fixed default set, and finally invokes loader methods named in configuration files. All state is
 * held in static properties, so each stage reads what the one before it left there, and callers
 * see the results through Records, Index and Entries.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using App.Strings;
using Core;
using Documents;
using Plugin;
using ConstructorItem = App.Actions.CountAction;
using MethodItem = App.Actions.ConditionalAction;
using FieldAccessItem = App.Actions.FlaggedAction;
using OperatorItem = App.Actions.EventWatchAction;
using IndexerItem = App.Actions.CollectionCompareAction;
using ExtensionItem = App.Actions.SimplePlugin;
using ConversionItem = App.Actions.CountedField;
using NamespaceItem = App.Actions.SelectionFilterPlugin;
using ParameterItem = App.Actions.TypedResultField;
using ReturnItem = App.Actions.PropertyPathField;
using DestructorItem = App.Actions.ReflectionPlugin;
using AttributeItem = App.Actions.DateRangePlugin;
using EnumItem = App.Actions.MultiValueField;
using LambdaItem = App.Actions.DictionaryItem;

namespace App.ActivityReport;

public static class Registry {
    /// <summary>
    /// Stays null until Refresh has run once, and is then set to the UTC time of the last run
    /// whether or not every stage succeeded.
    /// </summary>
    public static DateTime?          LastUpdated { get; set; }
    /// <summary>
    /// Holds the parsed cache records. LoadCache and ApplyUpdates replace the whole list rather
    /// than changing it in place, and BuildIndex, CheckUpdates and BuildEntries all read it.
    /// </summary>
    public static List<FileRecord> Records { get; set; } = new List<FileRecord>();
    /// <summary>
    /// Starts as a loader built from two nulls, and BuildIndex replaces it with one built from the
    /// grouped records and the context tree.
    /// </summary>
    public static DependencyLoader   Index { get; set; } = new DependencyLoader(null, null);
    /// <summary>
    /// Rebuilt from scratch by BuildEntries on every Refresh, with the default entries first, then
    /// one entry per record, then one per key name.
    /// </summary>
    public static List<MenuEntry> Entries { get; set; } = new List<MenuEntry>();
           /// <summary>
           /// Path of the cache file. LoadCache reads it, ApplyUpdates rewrites it, and it sits
           /// under the application data folder.
           /// </summary>
           public static string            FilePath  { get; set; } =
               Path.Combine(AssemblyHooks.ObjectCloner.GetAppDataFolder(), StringTable.CachedString510());


    /// <summary>
    ///     Составляет кэш  и создает список классов ЛС.
    /// </summary>
    public static bool Refresh() {
        // The steps are combined with the non-short-circuit &=, so every stage still runs after an
        // earlier one fails and the result is true only if all of them return true. The order
        // matters: LoadCache must fill Records before BuildIndex and CheckUpdates read it, and
        // CheckUpdates may replace Records before BuildEntries turns them into menu entries.
        var result = true;
        result &= LoadCache();
        result &= BuildIndex();
        result &= CheckUpdates();
        result &= BuildEntries(Records);
        result &= InitializePlugins();
        LastUpdated = DateTime.UtcNow;
        return result;
    }

    /// <summary>
    ///     На основании путей к исполняемым методам загружает и вызывает сами методы.
    /// </summary>
    public static bool InitializePlugins() {
        // The stopwatch times only this method, and the note at the end reports the elapsed time
        // in seconds, for example 1500 ms is logged as 1.5.
        var watch  = new Stopwatch();
        watch.Start();
        var folder = Path.Combine(
            Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData),
            StringTable.Text344(), StringTable.Text350());

        // When the common application data folder is missing, the method logs a warning and
        // returns false before any configuration is loaded or any loader is invoked.
        if (!Directory.Exists( folder )) {
            Logger.RecordWarning(folder + StringTable.CachedString467());
            return false;
        }

        // Both configuration sets are loaded from the same folder before GetAllConfigs is queried,
        // so the loaders found below include entries from either load.
        App.Configuration2.ConfigLoader.LoadConfigDirectory(folder, StringTable.CachedString468(), false, false);
        App.Configuration2.ConfigLoader.LoadConfigDirectory(folder, StringTable.CachedString469(), false, false);

        var loaders = App.Configuration2.ConfigExtensions.GetAllConfigs()
                                   .OfType<IDescribed>().ToList();
        var success = true;

        // A loader that returns false clears success. A loader that throws is only logged, so an
        // exception leaves success as it was and the loop goes on to the next loader.
        foreach (var loader in loaders) {
            try {
                success &= InvokeLoader(loader);
            } catch (Exception ex) {
                AssemblyHooks.Logger.RecordWarning(ex, StringTable.CachedString470() + loader.GetType().Name + StringTable.Text168());
            }
        }

        watch.Stop();
        Logger.RecordNote(string.Format(StringTable.CachedString471(),
            watch.Elapsed.TotalMilliseconds / 1000.0));
        return success;
    }

    /// <summary>
    ///     Вызывает метод-загрузчик по его полному имени.
    /// </summary>
    private static bool InvokeLoader(IDescribed loader) {
        // DDB is split at its last dot: the text before the dot is the full type name and the text
        // after it is the method name. If there is no dot, Substring throws, and the loop in
        // InitializePlugins catches and logs that exception.
        var dotIndex = loader.DDB.LastIndexOf('.');
        var typeName = loader.DDB.Substring(0, dotIndex);
        var methodName = loader.DDB.Substring(dotIndex+1);

        // Грузим сборку.
        if (!string.IsNullOrEmpty( loader.DDb ) && !AssemblyHooks.ObjectCloner.IsLoaded(loader.DDb))
            System.Reflection.Assembly.LoadFrom(
                Path.Combine
                    (Cloner.GetBaseDirectory(), loader.DDb
                   + StringTable.Text342()));

        // Получаем тип класса-загрузчика.
        var types = Diagnostics.ArgumentInvoker.convertPrefixToType(typeName, false).Where(t => t.FullName == typeName).ToList();

        // The candidate types are filtered to an exact FullName match, so a prefix that only
        // partly matches a type yields no type and the loader is reported as failed.
        if (types.Count == 0) {
            Logger.RecordWarning(StringTable.CachedString472() + typeName + StringTable.CachedString473());
            return false;
        }

        // Получаем метод загрузчика.
        var type = types.First();
        // An empty list of parameter types is passed, which matches the parameterless method that
        // is invoked below with no arguments.
        var method = MethodLookup.MethodLocator.FindMethod(type, methodName, new List<Type>());

        if (method == null) {
            Logger.RecordWarning( StringTable.CachedString474() + loader.DDB );
            return false;
        }

        // The target is invoked with a null instance, so it must be a static method. An exception
        // it throws, which reflection wraps, is logged with its message and turned into a false
        // result instead of reaching the caller.
        try {
            method.Invoke(null, null);
            return true;
        } catch (Exception ex) {
            Logger.RecordWarning
                (StringTable.Text247() + loader.DDB + StringTable.CachedString475 () + ex.Message);
            return false;
        }
    }

    /// <summary>
    ///     Получает доступные хуки из файла кэша.
    /// </summary>
    private static bool LoadCache() {
        // A missing cache file counts as success and leaves Records as it was, empty on first
        // start.
        if (!File.Exists( FilePath )) return true;

        var watch = new Stopwatch();
        watch.Start();

        // Each line is parsed on its own, and lines that parse to null are dropped, so one
        // malformed line does not discard the rest. A read failure logs an error, returns false
        // and leaves Records unchanged.
        try {
            Records = File.ReadAllLines(FilePath)
                           .Select(line => FileRecords.RecordTextExtensions.ParseRecord(line))
                           .Where(record => record != null)
                           .ToList();
        } catch (Exception ex) {
            Logger.LogError
                (ex, StringTable.CachedString476() + Path.GetFileName(FilePath) + StringTable.Text222());
            return false;
        }

        watch.Stop();
        Logger.RecordNote(string.Format(StringTable.CachedString477(),
            watch.Elapsed.TotalMilliseconds / 1000.0));
        return true;
    }

    /// <summary>
    ///     Группирует записи по классам и строит индекс для загрузчика зависимостей.
    /// </summary>
    private static bool BuildIndex() {
        // Only records with role Value13 take part. They are grouped by Key, and each group keeps
        // the distinct Values in first-seen order: records (K,a), (K,a) and (K,b) give K -> [a,
        // b].
        var groups = Records.Where(record => record.Role == ItemRole.Value13)
                  .GroupBy(record => record.Key)
                  .ToDictionary
                       (group => group.Key, group => group.Select
                                             (record => record.Value)
                                         .Distinct()
                                         .ToList());

        // The context tree is built from all records, not only the Value13 ones, and
        // BuildContextTree selects its own roles.
        var contexts = BuildContextTree(Records);

        Index = new DependencyLoader(groups, contexts);
        AssemblyHooks.Logger.LogValue(Index);
        return true;
    }

    /// <summary>
    ///     Строит дерево классов для добавления в контекстные меню.
    ///     Для каждого ЛС извлекает его контекст и сохраняет соответствие.
    /// </summary>
    private static Dictionary<string, Dictionary<string, List<string>>> BuildContextTree(List<FileRecord> records) {
        // Словарь: класс -> { контекст -> [ЛС1, ЛС2, ...] }
        var tree = new Dictionary<string, Dictionary<string, List<string>>>();

        // Only records with roles Value10, Value6, Value7 or Value9 are placed in the tree. Other
        // roles are ignored here even though BuildEntries shows them.
        foreach (var record in records.Where(r =>
            r.Role == ItemRole.Value10
         || r.Role == ItemRole.Value6
         || r.Role == ItemRole.Value7
         || r.Role == ItemRole.Value9)) {
            // A failure on one record is logged with its key and that record is skipped, so the
            // tree still holds every record processed without error.
            try {
                var context = ExtractContextName(record.Detail);
                if (!string.IsNullOrEmpty(context)) {
                    // Records that share a short class name are merged under one entry, even when
                    // their full names differ in namespace.
                    var className = GetShortClassName(record.Key);

                    // Добавляем ЛС в словарь
                    if (!tree.ContainsKey(className))
                        tree[className] = new Dictionary<string, List<string>>();

                    if (!tree[className].ContainsKey(context))
                        tree[className][context] = new List<string>();

                    // A duplicate Value under the same class and context is added only once.
                    if (!tree[className][context].Contains(record.Value))
                        tree[className][context].Add(record.Value);
                }
            } catch (Exception ex) {
                Logger.RecordWarning(StringTable.CachedString478() + record.Key + StringTable.CachedString479() + ex.Message);
            }
        }

        return tree;
    }

    /// <summary>
    ///     Извлекает имя контекста из текста метода.
    ///     Простой и быстрый парсинг без сложных регексов.
    /// </summary>
    private static string ExtractContextName(string text) {
        // The scan moves forward step by step: find the marker, then the first '[' after it, skip
        // whitespace, reject an empty bracket, find the attribute text, then take the text between
        // the next two delimiter matches. Any step that finds nothing returns null.
        if (string.IsNullOrEmpty(text)) return null;

        try {
            var markerIndex = text.IndexOf(StringTable.CachedString480());
            if (markerIndex < 0) return null;

            var bracketIndex = text.IndexOf('[', markerIndex);
            if (bracketIndex < 0) return null;

            // Пропускаем пробелы
            var position = bracketIndex + 1;
            while (position < text.Length && char.IsWhiteSpace(text[position])) position++;

            if (position >= text.Length || text[position] == ']') return null;

            var attributeIndex = text.IndexOf(StringTable.CachedString481(), position);
            if (attributeIndex < 0) return null;

            // The delimiter search starts 8 characters past the start of the attribute match, and
            // the name starts 2 characters past the delimiter match.
            var start = text.IndexOf(StringTable.CachedString482(), attributeIndex + 8);
            if (start < 0) return null;
            start += 2;

            var end = text.IndexOf(StringTable.CachedString482(), start);
            if (end < 0) return null;

            // Извлекаем и очищаем имя контекста
            var name = text.Substring(start, end-start);
            // Only text before the first comma is kept, and only that part is trimmed: "Main,
            // Extra" gives "Main". A comma at position 0 does not satisfy commaIndex > 0, so the
            // whole name is returned untrimmed.
            var commaIndex = name.IndexOf(',');
            if (commaIndex > 0) name = name.Substring(0, commaIndex).Trim();
            return name;
        } catch (Exception ex) {
            // Any exception during parsing is logged as a note and the method returns null, so the
            // record is treated as having no context.
            Logger.RecordNote(StringTable.CachedString483() + ex.Message);
        }

        return null;
    }

    /// <summary>
    ///     Извлекает короткое имя класса,
    ///     отбрасывая часть в скобках, параметры generic-типов и namespace.
    /// </summary>
    private static string GetShortClassName(string fullName) {
        // Отбрасываем часть строки, начиная со скобки
        var parenIndex = fullName.IndexOf('(');
        // A name with no '(' is returned unchanged, namespace and generic arguments included. Only
        // names that contain a parenthesis are shortened.
        if (parenIndex < 0) return fullName;

        var name = fullName.Substring(0, parenIndex);

        // Убираем параметры generic-типов.
        var genericIndex = name.IndexOf('<');
        // With genericIndex > 0, a '<' in the first position is kept as it is.
        if (genericIndex > 0) name = name.Substring(0, genericIndex);

        // Возвращаем имя класса без namespace
        var dotIndex = name.LastIndexOf('.');
        // Example: "Ns.Outer.Widget<T>(x)" is cut to "Ns.Outer.Widget<T>", then to
        // "Ns.Outer.Widget", and "Widget" is returned.
        if (dotIndex >= 0) return name.Substring(dotIndex + 1);

        return name;
    }

    /// <summary>
    ///     Обновление ЛС, которые изменились
    /// </summary>
    private static bool CheckUpdates() {
        // The stopwatch here covers only the change detection. ApplyUpdates runs after the timing
        // note is logged and times itself.
        var watch = new Stopwatch();
        watch.Start();

        // Собираем даты установки для каждого ЛС
        var dates = Records.GroupBy(record => record.Value)
           .ToDictionary
                (group => group.Key, group => group.First()
                                  .TimestampUtc);

        var changed = FileRecords.TelemetryHub.FindChangedAssemblies(dates);

        watch.Stop();
        Logger.RecordNote(string.Format(StringTable.CachedString484(),
            watch.Elapsed.TotalMilliseconds / 1000.0));

        // The result of ApplyUpdates is ignored and this stage always reports success.
        ApplyUpdates(changed);
        return true;
    }

    /// <summary>
    ///     Удаляются ЛС, которые были обновлены, перезаписывается кэш
    /// </summary>
    private static bool ApplyUpdates(List<string> names) {
        // Формируем список ЛС для добавления
        var updated = FileRecords.MenuSearch.BuildCatalogue()
            .Where(record => names.Contains(record.Value, StringComparer.OrdinalIgnoreCase))
            .ToList();

        // When none of the changed names matches a catalogue record, Records and the cache file
        // are left untouched.
        if (updated.Count == 0) return true;

        var watch = new Stopwatch();
        watch.Start();
        // Old records for the changed names are removed and the fresh catalogue records are
        // appended, so the updated records end up at the end of the list. The catalogue match
        // ignores case, while this removal uses the default string comparison.
        Records = Records.Where(record => !names.Contains(record.Value))
                       .Concat(updated)
                       .ToList();

        // Records that format to null or an empty string are left out of the file, so the next
        // LoadCache will not see them.
        var lines = Records.Select(record => FileRecords.RecordTextExtensions.FormatRecord(record))
                         .Where(line => !string.IsNullOrEmpty( line ))
                         .ToList();

        // A write failure is only logged. Records in memory already hold the merged list, and the
        // method still returns true.
        try {
            File.WriteAllLines(FilePath, lines);
        } catch (Exception ex) {
            Logger.LogError(ex, StringTable.CachedString485() + FilePath + StringTable.Text168());
        }

        watch.Stop();
        Logger.RecordNote(string.Format(StringTable.CachedString486(),
            watch.Elapsed.TotalMilliseconds / 1000.0));
        return true;
    }

    /// <summary>
    ///     Формирует список ЛС: стандартные, из записей кэша и найденные файлы.
    /// </summary>
    private static bool BuildEntries(List<FileRecord> records) {
        var watch = new Stopwatch();
        watch.Start();

        // The default entries always come first in Entries, ahead of the cache records and the key
        // names.
        Entries = CreateDefaultEntries();

        // DisplayName is the record Key. ItemType and Icon come from the role, and both are null
        // for a role that GetItemType and GetItemImage do not map.
        Entries.AddRange(records.Select
                          (record => new MenuEntry
                                    {ItemType = GetItemType(record.Role),
                                     Icon = GetItemImage(record.Role),
                                     DisplayName = record.Key,
                                     Detail = record.Detail}));
        // Path separators become dots. For example, "a/b/c" on a platform whose separator is '/'
        // gives "a.b.c". The original path is kept in Target.
        Entries.AddRange(ObjectDiffing.DiffExtensions.GetKeyNames().Select(path => new MenuEntry
                                    {ItemType = typeof(ComponentItem),
                                     Icon = MenuIcons.IconCatalog.cqH,
                                     DisplayName = path.Replace( Path.DirectorySeparatorChar, '.' ),
                                     Target = path,}));

        watch.Stop();
        Logger.RecordNote(string.Format
            (StringTable.CachedString487(), watch.Elapsed.TotalMilliseconds/1000.0));
        return true;
    }

    /// <summary>
    ///     Возвращает тип, задаваемый в классе ЛС в зависимости от типа ЛС.
    /// </summary>
    private static Type GetItemType(ItemRole role) {
        // Value2 with Value11, and Value3 with Value12, share a type. Value5 and any other
        // unlisted role return null. GetItemImage maps the same set of roles, so a role added here
        // needs a matching case there.
        switch (role) {
            case ItemRole.Value1:
                return typeof (CachePlugin);
            case ItemRole.Value2:
            case ItemRole.Value11:
                return typeof (FieldItem);
            case ItemRole.Value3:
            case ItemRole.Value12:
                return typeof (ModuleItem);
            case ItemRole.Value4:
                return typeof (TemplateItem);
            case ItemRole.Value6:
                return typeof (ResourceItem);
            case ItemRole.Value7:
                return typeof (EventItem);
            case ItemRole.Value8:
                return typeof (ConstantItem);
            case ItemRole.Value9:
                return typeof (PropertyItem);
            case ItemRole.Value10:
                return typeof (InterfaceItem);
            case ItemRole.Value13:
                return typeof (DelegateItem);
            default:
                return null;
        }
    }

    /// <summary>
    ///     Возвращает изображения для ЛС.
    /// </summary>
    private static Bitmap GetItemImage(ItemRole role) {
        // The cases mirror GetItemType role for role, and an unmapped role gives a null icon.
        switch (role) {
            case ItemRole.Value1:
                return MenuIcons.IconCatalog.cqc;
            case ItemRole.Value2:
            case ItemRole.Value11:
                return MenuIcons.IconCatalog.cqP;
            case ItemRole.Value3:
            case ItemRole.Value12:
                return MenuIcons.IconCatalog.cqx;
            case ItemRole.Value4:
                return MenuIcons.IconCatalog.cqh;
            case ItemRole.Value6:
                return MenuIcons.IconCatalog.cqO;
            case ItemRole.Value7:
                return MenuIcons.IconCatalog.cqo;
            case ItemRole.Value8:
                return MenuIcons.IconCatalog.cqs;
            case ItemRole.Value9:
                return MenuIcons.IconCatalog.cqU;
            case ItemRole.Value10:
                return MenuIcons.IconCatalog.cqw;
            case ItemRole.Value13:
                return MenuIcons.IconCatalog.cqZ;
            default:
                return null;
        }
    }

    /// <summary>
    ///     Возвращает список классов ЛС с параметрами, показывающими, как их следует отрисовывать.
    /// </summary>
    private static List<MenuEntry> CreateDefaultEntries() {
        // A new list is built on each call, so BuildEntries can add to it without affecting later
        // calls. Target holds the MethodInfo found by name, which Type.GetMethod returns as null
        // when no public method has that name. The two entries whose types come from the
        // ExtensionItem and ConversionItem aliases take their method from CommandHost instead, and
        // six entries have no Target at all.
        return new List<MenuEntry> {
            new() {
                Target  = typeof(ConstructorItem).GetMethod
                    (StringTable.CachedString488()),
                ItemType = typeof (ConstructorItem),
                Icon = MenuIcons.IconCatalog.cqQ,
                DisplayName = StringTable.CachedString489()
            },
            new ()
                {Target  = typeof(MethodItem).GetMethod
                     (StringTable.CachedString490()),
                 ItemType = typeof (MethodItem),
                 Icon = MenuIcons.IconCatalog.cqr,
                 DisplayName = StringTable.CachedString491()},
            new ()
                {Target  = typeof(FieldAccessItem).GetMethod
                     (StringTable.CachedString492()),
                 ItemType = typeof (FieldAccessItem),
                 Icon = MenuIcons.IconCatalog.cqu,
                 DisplayName = StringTable.CachedString493()},
            new ()
                {Target  = typeof(OperatorItem).GetMethod
                     (StringTable.CachedString494()),
                 ItemType = typeof (OperatorItem),
                 Icon = MenuIcons.IconCatalog.cqv,
                 DisplayName  = StringTable.CachedString495()},
            new ()
                {Target  = typeof(IndexerItem).GetMethod
                     (StringTable.CachedString496()),
                 ItemType = typeof (IndexerItem),
                 Icon = MenuIcons.IconCatalog.cqW,
                 DisplayName = StringTable.CachedString497()},
            new ()
                {Target  = typeof(JsonSerialization.CommandHost).GetMethod
                     (StringTable.CachedString498()),
                 ItemType = typeof (ExtensionItem),
                 Icon = MenuIcons.IconCatalog.cqT,
                 DisplayName = StringTable.CachedString499()},
            new ()
                {Target  = typeof(JsonSerialization.CommandHost).GetMethod
                     (StringTable.CachedString500()),
                 ItemType = typeof (ConversionItem),
                 Icon = MenuIcons.IconCatalog.cqy,
                 DisplayName = StringTable.CachedString501()},
            new ()
                {Target  = null,
                 ItemType = typeof (NamespaceItem),
                 Icon = MenuIcons.IconCatalog.cqS,
                 DisplayName = StringTable.CachedString502()},
            new ()
                {Target  = null,
                 ItemType = typeof (ParameterItem),
                 Icon = MenuIcons.IconCatalog.cqJ,
                 DisplayName = StringTable.CachedString503()},
            new ()
                {Target  = null,
                 ItemType = typeof (ReturnItem),
                 Icon = MenuIcons.IconCatalog.cql,
                 DisplayName = StringTable.CachedString504()},
            new ()
                {Target  = null,
                 ItemType = typeof (DestructorItem),
                 Icon = MenuIcons.IconCatalog.cRB,
                 DisplayName = StringTable.CachedString505()},
            new ()
                {Target  = null,
                 ItemType = typeof (AttributeItem),
                 Icon = MenuIcons.IconCatalog.cRC,
                 DisplayName = StringTable.CachedString506()},
            new ()
                {Target  = null,
                 ItemType = typeof (EnumItem),
                 Icon = MenuIcons.IconCatalog.cqp,
                 DisplayName = StringTable.CachedString507()},
            new ()
                {Target  = typeof(LambdaItem).GetMethod
                     (StringTable.CachedString508()),
                 ItemType = typeof (LambdaItem),
                 Icon = MenuIcons.IconCatalog.cqq,
                 DisplayName = StringTable.CachedString509()}
        };
    }
}
