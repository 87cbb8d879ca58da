/*
 * Keeps configuration objects in a process-wide store keyed by their runtime type, and moves them
 * between that store and JSON files. ConfigStore holds the shared dictionaries: the object for
 * each type, the file it was read from, and which folder and pattern pairs have already been
 * scanned. ConfigLoader reads files, parses them into Command objects and puts them in the store,
 * and it writes stored objects back to disk; SaveConfig finishes by registering the object through
 * ConfigRegistry. ConfigExtensions reads the store, scanning the default folder first and creating
 * a missing configuration through its parameterless constructor. ConfigEntry is a separate record
 * with settable properties.
 */
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace App.Configuration2
{
    /// <summary>
    /// Shared state of the configuration store.
    /// </summary>
    internal static class ConfigStore
    {
        #region Properties

        /// <summary>
        /// Configurations loaded from disk or registered, by type.
        /// </summary>
        internal static ConcurrentDictionary<System.Type, App.Contracts3.Command>
        ConfigByType { get; set; } =
        new();

        /// <summary>
        /// The file each configuration type was loaded from.
        /// </summary>
        internal static ConcurrentDictionary<System.Type, string> SourcePathByType { get; set; } =
        new();

        /// <summary>
        /// Combinations of folder and search pattern that have already been scanned,
        /// so that the same location is not browsed again.
        /// </summary>
        internal static ConcurrentBag<string> LoadedPaths { get; set; } = new();

        #endregion
    }

    /// <summary>
    /// This class exclusively deals with file operation.
    /// </summary>
    public static class
    ConfigLoader
    {
        #region Static methods

        /// <summary>
        /// Loads every configuration file found in the folder into the store.
        /// </summary>
        public static void
        LoadConfigDirectory
        (
            string scopePath = null,

            string searchPattern = "*.json",

            bool forceRebuild = false,
            bool includes = false
        )
        {
            //Default folder.
            if
            (
                string.IsNullOrEmpty(scopePath)
            )
                scopePath =
                    System.IO.Path.Combine
                    (
                        System.Environment.GetFolderPath
                        (
                            System.Environment.SpecialFolder.
                            CommonApplicationData
                        ),
                        Resources.StringTable.Text340(),
                        Resources.StringTable.Text346()
                    );

            //Is this a valid request?
            //A file search attempt on the same scopePath with the same searchPattern must not be re-done.
            //Check if this combo has been through this method moments before.
            string comboBreaksScopePattern =
                scopePath + Resources.StringTable.Text350() + searchPattern;

            // LINQ Contains scans every key recorded in the bag. A folder already scanned with the
            // same pattern is skipped unless forceRebuild is set. With forceRebuild the key is
            // added again below, so the bag can hold duplicates, which this check tolerates. A
            // missing folder returns before its key is recorded, so it is checked again on the
            // next call.
            if
            (
                ConfigStore.LoadedPaths.Contains(comboBreaksScopePattern) &&
                !forceRebuild
            )
                return;

            //If we're to encounter sub directories, they're included.
            SearchOption searchOption =
                (
                    includes
                ) ?
                    SearchOption.
                    AllDirectories
                :
                    SearchOption.
                    TopDirectoryOnly;

            //Nothing to load from a missing folder.
            if
            (
                !System.IO.Directory.Exists(scopePath)
            )
                return;

            //Process path and search pattern.
            System.Collections.Generic.IEnumerable<string> allFiles =
                System.IO.Directory.
                EnumerateFiles
                (scopePath,
                searchPattern,
                searchOption);

            //Load each file.
            foreach
            (
                string
                sF in allFiles
            )
            {
                // If the read fails, this initial value is kept and the emptiness check below
                // decides whether the file is skipped. A read error never stops the loop over the
                // remaining files.
                string fileContent = Resources.StringTable.Text010();

                //Read JSON.
                try
                {
                    fileContent =
                        System.IO.File.ReadAllText(sF);
                }
                catch
                (
                    System.Exception ex
                )
                {
                    Diagnostics.Logger.
                    LogError
                    (ex,

                    Resources.StringTable.ReadFailedPrefix() +
                    sF +
                    Resources.StringTable.
                    Text166());
                }

                //Anyway.
                if
                (
                    string.IsNullOrEmpty
                    (fileContent)
                )
                    continue;

                // If the parsed object is not a Command, the as cast yields null and GetType
                // throws. That exception lands in this catch and is logged as a warning, and the
                // store is left unchanged for that file.
                try
                {
                    //Deserialize.
                    App.Contracts3.Command node =
                        App.Serialization.BsonExtensions.
                        ParseJson
                        (fileContent) as App.Contracts3.Command;

                    // The runtime type of the parsed object becomes the key. When two files in the
                    // folder parse to the same type, the one enumerated later wins, and its path
                    // is recorded with it.
                    System.Type nType =
                        node.GetType();

                    //Override existing entries.
                    ConfigStore.ConfigByType[nType] =
                        node;

                    ConfigStore.SourcePathByType[nType] =
                        sF;
                }
                catch
                (
                    System.Exception ex
                )
                {
                    Diagnostics.Logger.
                    LogWarning(ex,
                    Resources.StringTable.ParseFailedPrefix() + sF + Resources.StringTable.ParseFailedSuffix());
                }
            }

            //Keep a note.
            ConfigStore.LoadedPaths.Add(comboBreaksScopePattern);

            //Done
        }

        /// <summary>
        /// Load and replaced existing store with latest store
        /// </summary>
        public static void
        LoadConfigFile(string pathTostore)
        {
            // Unlike LoadConfigDirectory, this method logs each failure as an error and neither
            // consults nor updates LoadedPaths, so every call rereads the file.
            if
            (
                string.IsNullOrEmpty
                (pathTostore)
            )
            {
                Diagnostics.Logger.
                    LogError
                    (Resources.StringTable.MissingPathMessage());
                return;
            }

            if
            (
                !System.IO.File.Exists
                (pathTostore)
            )
            {
                Diagnostics.Logger.
                    LogError
                    (Resources.StringTable.FileNotFoundPrefix() +
                    pathTostore +
                    Resources.StringTable.FileNotFoundSuffix());
                return;
            }

            string fileContent = Resources.StringTable.Text010();

            //Read JSON.
            try
            {
                fileContent =
                    System.IO.
                    File.ReadAllText(pathTostore);
            }
            catch
            (
                System.Exception ex
            )
            {
                Diagnostics.Logger.
                    LogError
                    (ex,

                    Resources.StringTable.FileReadFailedPrefix() +
                    pathTostore +
                    Resources.StringTable.
                    Text166());
            }

            //Anyway.
            if
            (
                string.IsNullOrEmpty
                (fileContent)
            )
            {
                // Null or empty content stops the load before parsing, and no store entry changes.
                Diagnostics.Logger.
                    LogError
                    (Resources.StringTable.EmptyFilePrefix() +
                    pathTostore +
                    Resources.StringTable.
                    Text166());

                return;
            }

            try
            {
                //Deserialize.
                App.Contracts3.Command node =
                    App.Serialization.BsonExtensions.
                    ParseJson
                    (fileContent) as App.Contracts3.Command;

                // Keying works as in the folder load: any existing entry for this runtime type is
                // replaced, along with its source path.
                System.Type nType =
                    node.GetType();

                //Override existing entries.
                ConfigStore.ConfigByType[nType] =
                    node;

                ConfigStore.SourcePathByType[nType] =
                    pathTostore;
            }
            catch
            (
                System.Exception ex
            )
            {
                Diagnostics.Logger.
                    LogError
                    (ex,

                    Resources.StringTable.ParseFailedPrefix() +
                    pathTostore +
                    Resources.StringTable.ParseFailedSuffix());
            }
        }

        /// <summary>
        /// Place the specified node's Json data on a new location.
        /// If location is not specified, the archive location will be used.
        /// The file name must be included.
        /// </summary>
        public static bool
        SaveConfig
        (
            App.Contracts3.Command tokenNode,

            bool discharge = false,
            string atPath = null
        )
        {
            // Nothing happens unless discharge is true. With the default false, a plain call
            // returns false without writing or logging; SaveConfigDirectory passes true
            // explicitly.
            if (!discharge)
                return
                    false;

            if
            (
                tokenNode ==
                null
            )
            {
                Diagnostics.Logger.
                LogError
                (Resources.StringTable.NullConfigMessage());

                return
                    false;
            }

            // Without a path, the file goes into the same default folder the loader scans, named
            // by formatting the node's runtime type into ConfigFileNameFormat. The folder is not
            // created here, so if it is missing, WriteAllText throws and the save is reported as a
            // write failure below.
            if
            (
                string.IsNullOrEmpty(atPath)
            )
                atPath =
                    System.IO.Path.Combine
                    (
                        System.Environment.
                        GetFolderPath
                        (
                        System.Environment.
                        SpecialFolder.
                        CommonApplicationData
                        ),
                        Resources.StringTable.Text340(),
                        Resources.StringTable.Text346(),

                        string.
                        Format
                        (Resources.StringTable.ConfigFileNameFormat(), tokenNode.
                        GetType())
                    );

            //Serialize.
            string nBytes =
                App.Serialization.
                BsonExtensions.ToJsonString
                (tokenNode);

            //Byte -> location
            try
            {
                // Serialization above sits outside this try, so an exception from ToJsonString
                // reaches the caller instead of producing false. Only write errors are logged and
                // turned into false.
                System.IO.File.
                WriteAllText(atPath, nBytes);
            }
            catch
            (
                System.Exception ex
            )
            {
                Diagnostics.Logger.
                LogError
                (ex,

                string.Format
                (Resources.StringTable.WriteFailedFormat(),
                tokenNode.GetType(),
                atPath));

                // On a failed write the store is left untouched, because registration happens only
                // after the file is written. That registration updates ConfigByType but not
                // SourcePathByType.
                return false;
            }

            //Update local store
            tokenNode.RegisterConfig();

            //Done
            return
                true;
        }

        /// <summary>
        /// Writes every configuration in the store to the given folder.
        /// Without a folder, the default location is used.
        /// </summary>
        public static bool
        SaveConfigDirectory(string outFolder = null, bool discharge = false)
        {
            // SaveConfig uses the same discharge gate: unless it is true, nothing is written and
            // false is returned.
            if (!discharge)
                return
                    false;

            //Default folder.
            if
            (
                string.IsNullOrEmpty(outFolder)
            )
                outFolder =
                    System.IO.Path.Combine
                    (
                        System.Environment.
                        GetFolderPath
                        (
                        System.Environment.
                        SpecialFolder.
                        CommonApplicationData
                        ),
                        Resources.StringTable.Text340(),
                        Resources.StringTable.Text346()
                    );

            //Confirms completion of everything we've been asked to write.
            bool dischargationIsDone = true;

            //Compose all of the stores we have back into text form and write to disk.
            foreach
            (
                System.Collections.Generic.
                KeyValuePair<System.Type,
                App.Contracts3.Command>
                t in ConfigStore.ConfigByType
            )
            {
                //Process path.
                string outPath =
                    Resources.StringTable.Text010();

                // A type reuses its recorded source file only when that path contains outFolder as
                // a substring. For example, with outFolder /cfg, a source /cfg/sub/a.json is
                // rewritten in place, while a file loaded from /other is written to a new file
                // under outFolder.
                if
                (
                    ConfigStore.SourcePathByType.ContainsKey
                    (t.Key) &&
                    ConfigStore.SourcePathByType[t.Key].
                    Contains(outFolder)
                )
                    outPath =
                        ConfigStore.SourcePathByType[t.Key];

                // Types that were never loaded from a file, or were loaded from elsewhere, get a
                // file name built from their runtime type, the same naming SaveConfig uses by
                // default.
                if
                (
                    string.IsNullOrEmpty
                    (outPath)
                )
                    outPath =
                            System.IO.Path.
                            Combine
                            (
                            outFolder,

                            string.
                            Format
                            (Resources.StringTable.ConfigFileNameFormat(),
                            t.Value.
                            GetType())
                            );

                //Process.
                if
                (
                    SaveConfig
                    (
                        t.Value,
                        true,
                        outPath
                    ) ==
                    false
                )
                {
                    // A failed type is logged and the loop goes on, so the others are still
                    // written. SaveConfig also re-registers each object into ConfigByType while
                    // this loop enumerates it; ConcurrentDictionary's enumerator allows writes
                    // during enumeration.
                    Diagnostics.Logger.
                    LogError
                    (
                    string.
                    Format(Resources.StringTable.SaveFailedFormat(),
                    t.Key,
                    outPath));

                    dischargationIsDone =
                        false;
                }
            }

            // Returns false if any single save failed, and true for an empty store, since the flag
            // starts true and no iteration clears it.
            return
                dischargationIsDone;
        }

        #endregion
    }

    public static class
    ConfigRegistry
    {
        #region Static methods

        /// <summary>
        /// Puts the configuration into the store under its type.
        /// </summary>
        public static void
        RegisterConfig(this App.Contracts3.Command config)
        {
            // The object is stored under its runtime type, replacing any earlier object of that
            // type; a null argument is only logged. SourcePathByType is not touched, so the type
            // keeps any path already recorded for it.
            if
            (
                config ==
                null
            )
            {
                Diagnostics.Logger.
                LogError
                (Resources.StringTable.RegisterNullMessage());
            }
            else
            {
                ConfigStore.ConfigByType[config.GetType()] =
                    config;
            }
        }

        #endregion
    }

    public static class
    ConfigExtensions
    {
        #region Static methods

        /// <summary>
        /// All configurations held in the store.
        /// </summary>
        public static System.Collections.Generic.List<App.Contracts3.Command>
        GetAllConfigs()
        {
            // Returns a snapshot list that later registrations do not change. Its order follows
            // the dictionary's enumeration, not the load order.
            return
                ConfigStore.ConfigByType.Values.ToList();
        }

        /// <summary>
        /// Returns the stored configuration of the type, creating a new one when none was loaded.
        /// </summary>
        public static object
        GetOrCreateConfig(this System.Type configType)
        {
            // Scans the default folder first, with the pattern from GetCachedText463, unforced and
            // top level only. Once that pair is recorded in LoadedPaths, later calls skip the
            // scan, so files added afterwards are not picked up here.
            ConfigLoader.LoadConfigDirectory(null, Resources.StringTable.GetCachedText463(), false, false);

            App.Contracts3.Command existing = null;

            if
            (
                !ConfigStore.ConfigByType.TryGetValue(configType, out existing)
            )
            {
                Diagnostics.Logger.
                LogWarning
                (string.Format(Resources.StringTable.ConfigMissingFormat(), configType));

                App.Contracts3.Command created = null;

                try
                {
                    // Activator needs a public parameterless constructor; without one, or for an
                    // abstract type, the outer catch logs the error and returns null.
                    object instance =
                        System.Activator.CreateInstance(configType);

                    try
                    {
                        created =
                            (App.Contracts3.Command)instance;
                    }
                    catch
                    (
                        System.Exception ex
                    )
                    {
                        Diagnostics.Logger.
                        LogError
                        (ex,
                        string.Format(Resources.StringTable.CastFailedFormat(), instance.GetType()));

                        // An instance that is not a Command is still returned to the caller but
                        // never stored, so each such call creates a fresh instance.
                        return
                            instance;
                    }
                }
                catch
                (
                    System.Exception ex
                )
                {
                    Diagnostics.Logger.
                    LogError
                    (ex,
                    string.Format(Resources.StringTable.CreateFailedFormat(), configType));

                    return
                        null;
                }

                // The created object is stored for later calls but gets no entry in
                // SourcePathByType, so SaveConfigDirectory writes it under a name derived from its
                // type.
                ConfigStore.ConfigByType[configType] =
                    created;

                return
                    created;
            }
            else
                return
                    existing;
        }

        #endregion
    }
} //namespace

namespace App.Entries
{
    /// <summary>
    /// Mutable record with no logic: every property is a settable pass-through to its field, and
    /// nothing is initialized, so the string and list fields start out null.
    /// </summary>
    public class ConfigEntry :
        App.Contracts3.EntityBase, App.Contracts3.IConfigEntry,
        App.Contracts3.IRecord
    {
        #region Fields

        private string _name;

        private string _description;

        private App.Options2.ConfigOptions _options;

        private System.Collections.Generic.List
        <App.Items.IRecord> _items;

        #endregion

        #region Properties

        public virtual string Name2
        {
            get => _name;
            set => _name = value;
        }

        public virtual string Description2
        {
            get => _description;
            set => _description = value;
        }

        public virtual App.Options2.ConfigOptions Options
        {
            get => _options;
            set => _options = value;
        }

        public virtual
        System.Collections.Generic.List<App.Items.IRecord>
        Items
        {
            get => _items;
            set => _items = value;
        }

        #endregion
    }
}
