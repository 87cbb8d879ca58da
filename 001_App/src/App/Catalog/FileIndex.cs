/*
 * Builds an in-memory index of .shimmers files under the base directory and under each directory
 * listed in the Synopsis.shim config, then answers lookups from it. One lazy scan fills shared
 * maps under a single lock: each file's lines keyed by its relative path without extension, and a
 * name index from file names, relative paths, ancestor folders and aliases to those keys. Lookups
 * go from name to keys to LoadEntry, which parses lines as JSON into cached ProfileEntry objects.
 * Queries, reports and name resolution build on that path, and ReloadIndex discards everything and
 * rescans.
 */
namespace App.Catalog
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.IO;
    using Profiles3;
    using App.Contracts3;
    using Diagnostics;
    using App.Attachments;
    using App.Serialization;
    using BsonTools;
    using Annotations;
    using Analytics;
    using DataBuilders;
    using Resources;
    using App.Enums.Misc;

    public static class FileIndex
    {
        /// <summary>
        /// Returns every name the index answers to, not only file keys: bare file names, relative
        /// paths, each ancestor folder name and path, and aliases.
        /// </summary>
        public static List<string> ListIndexedNames() => GetNameIndex().Keys.ToList();

        /// <summary>
        /// Returns Mode0 when the source is blank, matches nothing, or any matched entry has null
        /// Details; otherwise the priorities are sorted ascending and the first wins, so two
        /// entries give the smaller of their two priorities.
        /// </summary>
        public static OperationMode GetPreferredMatch(this string source)
        {
            if(string.IsNullOrWhiteSpace(source))
                return OperationMode.Mode0;

            List<ProfileDetails> details = GetEntryList(source);
            // A single null detail makes the whole result Mode0, even when the other entries are
            // valid.
            if(details == null || details.Count == 0 || details.Any(item => item == null))
                return OperationMode.Mode0;

            return details
                .Select(item => item.Priority)
                .OrderBy(priority => priority)
                .First();
        }

        /// <summary>
        /// Maps a name to every file key registered under it and loads each one; keys come back in
        /// hash-set order, not sorted. source must not be null, since a Dictionary lookup throws on
        /// a null key.
        /// </summary>
        public static List<ProfileEntry> LookupEntries(string source)
        {
            HashSet<string> paths;
            // Reading the index triggers the first scan if it is still empty.
            if(!GetNameIndex().TryGetValue(source, out paths))
            {
                Logger.Info(string.Format(@"No vector source of type '{0}' found", source));
                return new List<ProfileEntry>();
            }

            // Each key goes through LoadEntry, so its stored messages are logged again on every
            // lookup.
            return paths.Select(path => LoadEntry(path)).ToList();
        }

        /// <summary>
        /// Fixed closing line that BuildReport appends to every report.
        /// </summary>
        public static string GetFooter() => @"Function 'IE_FETCH' clears the entire stopwatch cache";

        /// <summary>
        /// True only when the list has at least one name and this name is not in it; with a missing
        /// or empty IgnoreTags.txt, every name gives false. Matching is exact and case-sensitive.
        /// </summary>
        public static bool IsOutsideAllowList(this string name)
        {
            // The list is read once per process; ResetCache does not clear listedNames, so later
            // edits to the file are not seen.
            if(listedNames == null)
                LoadListedNames();

            return listedNames.Count > 0 && !listedNames.Contains(name);
        }

        static void LoadListedNames()
        {
            string path = Path.Combine(Cloner.GetBaseDirectory(), @"IgnoreTags.txt");
            if(File.Exists(path))
                listedNames = new HashSet<string>(File.ReadAllLines(path));
            else
                listedNames = new HashSet<string>();
        }

        /// <summary>
        /// Rejects a blank path and any path that is textually an ancestor or a descendant of the
        /// base directory, comparing lower-cased strings. Example: with base C:\Data\Root, C:\Data
        /// is rejected as an ancestor and C:\Data\Root\Sub as a descendant.
        /// </summary>
        public static bool IsValidSearchPath(this string directory)
        {
            if(string.IsNullOrWhiteSpace(directory))
            {
                Logger.Info(@"Empty source specified. Please double-check Tags.Excel and ensure term '<DIRECTORY>' is ideally in cell B2.");
                return false;
            }

            // GetFullPath resolves relative input against the current directory before the
            // comparison.
            string fullPath = Path.GetFullPath(directory);
            // The base directory itself also matches here, so it is reported as an ancestor.
            if(rootDirectory.ToLower().Contains(fullPath.ToLower()))
            {
                Logger.Info(@"Can't use ancestor directory as end students' source. Please ensure the terms <ROOT_STUDENT_DIRECTORY> and<ROOT_UPLOADED_DIRECTORY> in cell B2 complement each other." + rootDirectory + ".");
                return false;
            }
            else if(fullPath.ToLower().Contains(rootDirectory.ToLower()))
            {
                Logger.Info(@"Can't use descendant directory as end students' source. Please ensure the terms <ROOT_STUDENT_DIRECTORY> and<ROOT_UPLOADED_DIRECTORY> in cell B2 complement each other." + rootDirectory + ".");
                return false;
            }

            return true;
        }

        /// <summary>
        /// Flattens the Records of every entry matched by the source into one list, in entry order.
        /// </summary>
        public static List<IEntity> GetAllItems(this string source) => LookupEntries(source)
            .SelectMany(entry => entry.Records)
            .ToList();

        /// <summary>
        /// Returns the cached entry for a file key and parses its lines on first use. Messages
        /// gathered while parsing are stored per key and replayed to the logger on every call that
        /// reaches the end.
        /// </summary>
        static ProfileEntry LoadEntry(string path)
        {
            lock(syncRoot)
            {
                ProfileEntry entry;
                if(!entryCache.TryGetValue(path, out entry))
                {
                    // Messages for this key start fresh on each parse, so a retry does not pile up
                    // old ones.
                    messages[path] = new List<Tuple<AccessMode, string>>();
                    string[] lines = GetLines(path);
                    // An unknown key yields null lines and is handled like an empty file; the
                    // empty result is not cached, so the next call tries again.
                    if(lines == null || lines.Length == 0)
                    {
                        AddMessage(path, AccessMode.Append, @"No shimmerings found for vector source '" + path + "'.");
                        return new ProfileEntry();
                    }
                    else if(lines.Length == 1)
                    {
                        // A one-line file holds a single JSON value: either a whole ProfileEntry,
                        // used as is, or one entity that is wrapped as the only record.
                        IEntity item;
                        try
                        {
                            // as turns a parsed value that is not an IEntity into null, which the
                            // check below treats like a parse failure.
                            item = BsonExtensions.ParseJson(lines[0]) as IEntity;
                        }
                        catch
                        {
                            AddMessage(path, AccessMode.Write, @"Failed to deserialize vector source '" + path);
                            return new ProfileEntry();
                        }

                        if(item == null)
                        {
                            AddMessage(path, AccessMode.Write, @"Failed to deserialize vector source '" + path);
                            return new ProfileEntry();
                        }

                        entry = item as ProfileEntry;
                        if(entry == null)
                        {
                            entry = new ProfileEntry() { Records = new List<IEntity>() { item } };
                            AddMessage(path, AccessMode.Append, @"File #0 found for vector source '" + path);
                        }
                    }
                    else
                    {
                        // Multi-line files are read as one JSON entity per line. Blank lines are
                        // skipped, and a line that fails to parse or fails the IEntity cast is
                        // dropped with a message while the rest are kept. Example: three lines
                        // with one bad line give two records.
                        List<IEntity> items = new List<IEntity>();
                        foreach(string line in lines)
                        {
                            if(!string.IsNullOrWhiteSpace(line))
                            {
                                IEntity item;
                                try
                                {
                                    item = (IEntity) BsonExtensions.ParseJson(line);
                                }
                                catch
                                {
                                    AddMessage(path, AccessMode.Append, @"Failed to deserialize a file for vector source '" + path);
                                    item = null;
                                }

                                if(item != null)
                                    items.Add(item);
                            }
                        }

                        AddMessage(path, AccessMode.Append, @"File #0 found for vector source '" + path);
                        entry = new ProfileEntry() { Records = items };
                    }

                    // Only successfully built entries reach the cache; the early returns above
                    // leave it untouched.
                    entryCache[path] = entry;
                }

                // This also runs for cache hits, so the same messages are logged each time this
                // key is loaded.
                foreach(var message in messages[path])
                {
                    Logger.Record(message.Item2, message.Item1);
                }

                return entry;
            }
        }

        /// <summary>
        /// Requires messages[path] to exist already, which LoadEntry sets up before parsing.
        /// </summary>
        static void AddMessage(string path, AccessMode mode, string text) => messages[path].Add(new Tuple<AccessMode, string>(mode, text));

        /// <summary>
        /// Returns the key-to-lines map and scans first when it is empty; if no .shimmers file is
        /// found, every call scans again.
        /// </summary>
        static Dictionary<string, string[]> GetContentMap()
        {
            lock(syncRoot)
            {
                if(fileContents.Count < 1)
                    ResetCache();

                return fileContents;
            }
        }

        /// <summary>
        /// Same lazy rule as GetContentMap, applied to the name index; one scan fills both.
        /// </summary>
        static Dictionary<string, HashSet<string>> GetNameIndex()
        {
            lock(syncRoot)
            {
                if(nameIndex.Count < 1)
                    ResetCache();

                return nameIndex;
            }
        }

        /// <summary>
        /// Returns null for a key that was never scanned.
        /// </summary>
        static string[] GetLines(string path)
        {
            string[] lines;
            if(!GetContentMap().TryGetValue(path, out lines))
            {
                lines = null;
            }

            return lines;
        }

        /// <summary>
        /// Swaps in new, empty caches before scanning, so entries parsed from old contents are
        /// dropped with them, and the empty nameTree makes GetNameTree rebuild.
        /// </summary>
        static void ResetCache()
        {
            lock(syncRoot)
            {
                nameIndex = new Dictionary<string, HashSet<string>>();
                fileContents = new Dictionary<string, string[]>();
                entryCache = new Dictionary<string, ProfileEntry>();
                messages = new Dictionary<string, List<Tuple<AccessMode, string>>>();
                nameTree = new KeyedNode<string>();
                ScanDirectories();
            }
        }

        /// <summary>
        /// The base directory is scanned first, so its files keep their contents when a config path
        /// holds the same key; aliases apply only to it.
        /// </summary>
        static void ScanDirectories()
        {
            Dictionary<string, List<string>> aliases = ResourceLoader.GetListMap();

            ScanDirectory(rootDirectory, StringTable.Text010(), StringTable.Text010(), aliases);
            // Each Tags entry of Synopsis.shim, returned by GetExcludedPaths, is scanned as
            // another root without aliases.
            foreach(string directory in GetExcludedPaths())
            {
                ScanDirectory(directory, StringTable.Text010(), StringTable.Text010(), null);
            }
        }

        /// <summary>
        /// Walks one folder depth-first; relativePath is the folder's path below root and also the
        /// key prefix. Example: Item.shimmers in a folder with relative path P gets key P\Item. A
        /// folder that does not exist is skipped silently.
        /// </summary>
        static void ScanDirectory(string root, string name, string parent, Dictionary<string, List<string>> aliases)
        {
            string relativePath = Path.Combine(parent, name);
            string fullPath = Path.Combine(root, relativePath);
            if(!Directory.Exists(fullPath))
                return;

            foreach(string file in Directory.GetFiles(fullPath))
            {
                // The extension match is case-insensitive, so .SHIMMERS files count too.
                if(Path.HasExtension(file) && Path.GetExtension(file).ToLower() == @".shimmers")
                {
                    string key = Path.Combine(relativePath, Path.GetFileNameWithoutExtension(file));
                    RegisterName(key, key);
                    // This root check and the null aliases passed for config roots both keep alias
                    // registration to the base directory.
                    if(aliases != null && root == rootDirectory)
                    {
                        RegisterAliases(key, key, aliases);
                    }

                    // On a duplicate key the first file read keeps its lines and a warning is
                    // logged; the name index already holds the key, so nothing else changes.
                    if(!fileContents.ContainsKey(key))
                        fileContents[key] = File.ReadAllLines(file);
                    else
                        Logger.Warn(@"Duplicate alias '" + key + @"' found in '" + root + StringTable.Text166());
                }
            }

            foreach(string subdirectory in Directory.GetDirectories(fullPath))
            {
                ScanDirectory(root, Path.GetFileName(subdirectory), relativePath, aliases);
            }
        }

        /// <summary>
        /// Registers path under the last segment of name, under name itself when that differs, then
        /// recursively under each ancestor folder. Example: name A\B\C adds path to C, A\B\C, B,
        /// A\B and A, so a folder name returns every file beneath it.
        /// </summary>
        static void RegisterName(string name, string path)
        {
            string fileName = Path.GetFileName(name);
            if(nameIndex.ContainsKey(fileName))
                nameIndex[fileName].Add(path);
            else
            {
                nameIndex[fileName] = new HashSet<string>();
                nameIndex[fileName].Add(path);
            }

            // For a single-segment name both keys are the same, so the path is added once.
            if(fileName != name)
            {
                if(nameIndex.ContainsKey(name))
                    nameIndex[name].Add(path);
                else
                {
                    nameIndex[name] = new HashSet<string>();
                    nameIndex[name].Add(path);
                }
            }

            // Recursion stops when GetDirectoryName returns an empty string for the top segment.
            string directoryName = Path.GetDirectoryName(name);
            if(!string.IsNullOrWhiteSpace(directoryName))
                RegisterName(directoryName, path);
        }

        /// <summary>
        /// Registers path under each alias of name and, recursively, under the aliases of those
        /// aliases. There is no visited set, so the alias map must hold no cycles.
        /// </summary>
        static void RegisterAliases(string name, string path, Dictionary<string, List<string>> aliases)
        {
            List<string> aliasNames;
            if(aliases != null && aliases.TryGetValue(name, out aliasNames))
            {
                foreach(string alias in aliasNames)
                {
                    RegisterName(alias, path);
                    RegisterAliases(alias, path, aliases);
                }
            }
        }

        /// <summary>
        /// Lists each scanned file key once, unlike ListIndexedNames.
        /// </summary>
        public static List<string> ListFileNames() => GetContentMap().Keys.ToList();

        /// <summary>
        /// Reads the file again on every call and returns null when it is missing, blank, or its
        /// JSON is not a TagContainer.
        /// </summary>
        public static TagContainer LoadConfig()
        {
            if(File.Exists(configPath))
            {
                string text = File.ReadAllText(configPath);
                if(!string.IsNullOrWhiteSpace(text))
                    return BsonExtensions.ParseJson(text) as TagContainer;
            }

            return null;
        }

        /// <summary>
        /// Builds the tree from the file keys split on backslashes under the
        /// StringTable.TreeRootName() root, then passes it through FlattenChains. The result is
        /// kept until ResetCache replaces nameTree with an empty node.
        /// </summary>
        public static KeyedNode<string> GetNameTree()
        {
            // An empty node from the initializer or from ResetCache counts as not built.
            if(nameTree == null || SpatialExtensions.CountItems(nameTree) == 0 || nameTree.ChildrenByKey.Count == 0)
            {
                List<string> names = GetContentMap()
                    .Keys
                    .ToList();
                nameTree = GraphExtensions.FlattenChains(Builders.CreateTreeNode(
                    names,
                    names.Select(name => name.Split('\\').ToList()).ToList(),
                    StringTable.TreeRootName()));
            }

            return nameTree;
        }

        /// <summary>
        /// Returns the first record whose Name equals name after the same optional normalization on
        /// both sides: StringTable.Text001() replaced by StringTable.Text010(), then lower-casing.
        /// Returns null when nothing matches; name must not be null.
        /// </summary>
        public static IEntity FindItem(string source, string name, bool replaceSeparators = true, bool toLowerCase = true)
        {
            name = replaceSeparators ? name.Replace(StringTable.Text001(), StringTable.Text010()) : name;
            name = toLowerCase ? name.ToLower() : name;
            return source
                .GetAllItems()
                .Where(item =>
                    {
                        string itemName = item.Name;
                        itemName = replaceSeparators ? itemName.Replace(StringTable.Text001(), StringTable.Text010()) : itemName;
                        itemName = toLowerCase ? itemName.ToLower() : itemName;
                        return itemName == name;
                    })
                .FirstOrDefault();
        }

        /// <summary>
        /// Exact match on the string form of a property, through FilterByField.
        /// </summary>
        public static List<IEntity> FindItemsFiltered(string source, string field, string value) => source
            .GetAllItems()
            .FilterByField(field, value);

        public static List<string> ListItemPaths(string source) => source
            .GetAllItems()
            .Select(item => item.Name)
            .ToList();

        /// <summary>
        /// Works like FindItem but matches substrings and returns all hits; an empty fragment
        /// matches every record.
        /// </summary>
        public static List<IEntity> FindItemsContaining(string source, string fragment, bool replaceSeparators = true, bool toLowerCase = true)
        {
            fragment = replaceSeparators ? fragment.Replace(StringTable.Text001(), StringTable.Text010()) : fragment;
            fragment = toLowerCase ? fragment.ToLower() : fragment;
            return source
                .GetAllItems()
                .Where(item =>
                    {
                        string itemName = item.Name;
                        itemName = replaceSeparators ? itemName.Replace(StringTable.Text001(), StringTable.Text010()) : itemName;
                        itemName = toLowerCase ? itemName.ToLower() : itemName;
                        return itemName.Contains(fragment);
                    })
                .ToList();
        }

        /// <summary>
        /// Forces a full rescan; parsed entries and stored messages are rebuilt on next use.
        /// </summary>
        public static void ReloadIndex()
        {
            ResetCache();
            Logger.Info(@"Function 'IE_FETCH' clears the project cache");
        }

        /// <summary>
        /// An entry with null Details yields a null element here, which callers filter out or test
        /// for.
        /// </summary>
        public static List<ProfileDetails> GetEntryList(string source) => LookupEntries(source)
            .Select(entry => entry.Details)
            .ToList();

        /// <summary>
        /// A single non-null detail gives one header, several give a numbered block each, and none
        /// give a bare header; each report ends with a blank line and the footer. Example: two
        /// details give STOPWATCH #1 and STOPWATCH #2 blocks.
        /// </summary>
        public static string BuildReport(string source)
        {
            List<ProfileDetails> details = GetEntryList(source)
                .Where(item => item != null)
                .ToList();
            string report;
            if(details.Count == 1)
            {
                report = @"STOPWATCH:" + Environment.NewLine;
                report += RecordDescriber.Describe(details[0]);
            }
            else if(details.Count > 1)
            {
                report = @"PARTIAL STOPWATCHES:" + Environment.NewLine;
                for(int index = 0; index < details.Count; index++)
                {
                    report += Environment.NewLine;
                    report += @"STOPWATCH #" + (index + 1).ToString() + StringTable.Text312() + Environment.NewLine;
                    report += RecordDescriber.Describe(details[index]);
                }
            }
            else
            {
                report = @"NO STOPWATCHES:" + Environment.NewLine;
            }

            report += Environment.NewLine;
            report += GetFooter();

            return report;
        }

        /// <summary>
        /// Compares the ToString of each item's field value with value, exactly and
        /// case-sensitively.
        /// </summary>
        public static List<IEntity> FilterByField(this List<IEntity> items, string field, string value) => items.Where(item => Cloner.GetPropertyValue(item, field).ToString() == value).ToList();

        /// <summary>
        /// Returns the config's Tags, or an empty list when the config is missing, is not a
        /// TagContainer, or has no Tags; the file is read on every call.
        /// </summary>
        public static List<string> GetExcludedPaths()
        {
            TagContainer config = LoadConfig();
            List<string> paths = config == null ?
                null :
                config.Tags == null ?
                null :
                config.Tags.ToList();
            return paths ?? new List<string>();
        }

        /// <summary>
        /// Returns name unchanged when it is already a file key. Otherwise it follows the name map
        /// link by link; a file key at the end is logged and returned, else the alias of name or of
        /// the end point is logged, or a warning, and name comes back unchanged. Example: map X to
        /// Y and Y to Z, with Z a key, gives Z.
        /// </summary>
        public static string ResolveName(this string name, string context = @"")
        {
            List<string> fileNames = ListFileNames();
            if(fileNames.Contains(name))
                return name;

            string resolved = name;
            string next;
            Dictionary<string, string> nameMap = ResourceLoader.GetNameMap();
            // Chains are followed with no visited set, so the name map must hold no cycles.
            while(nameMap.TryGetValue(resolved, out next))
            {
                resolved = next;
            }

            if(string.IsNullOrWhiteSpace(resolved) || !fileNames.Contains(resolved))
            {
                Dictionary<string, string> aliasMap = ResourceLoader.GetAliasMap();
                string alias;
                // && binds tighter than ||, so the resolved name is tried only when name itself
                // has no alias and resolved is not blank.
                if(aliasMap.TryGetValue(name, out alias) || !string.IsNullOrWhiteSpace(resolved) && aliasMap.TryGetValue(resolved, out alias))
                {
                    Logger.LogRecord(new ExportSettings()
                    {
                        Title = name,
                        Subtitle = @"tie(" + alias,
                        Caption = string.IsNullOrWhiteSpace(context) ? @"<TIE>" : context,
                        Footer = Cloner.GetContextName(),
                        Code = @"tie(" + alias
                    });
                    Logger.Warn(alias);
                }
                else
                {
                    Logger.Warn(@"Cannot find any suitable tie for tag '" + name + @"'");
                }

                return name;
            }
            else
            {
                string contextName = Cloner.GetContextName();
                string caption = string.IsNullOrWhiteSpace(context) ? @"<TIE>" : context;
                // The logged code joins name, caption, resolved name and context with separators
                // from StringTable.
                string code = name + @" <-- " + caption + @" ..." + resolved + StringTable.ContextSeparator() + contextName + StringTable.Text239();
                Logger.LogRecord(new ExportSettings()
                {
                    Title = name,
                    Subtitle = resolved,
                    Caption = caption,
                    Footer = contextName,
                    Code = code
                });
                return resolved;
            }
        }

        /// <summary>
        /// Null until IsOutsideAllowList first loads it.
        /// </summary>
        static HashSet<string> listedNames = null;
        /// <summary>
        /// Captured once when the type is initialised.
        /// </summary>
        static readonly string rootDirectory = Cloner.GetBaseDirectory();
        /// <summary>
        /// File key to parsed entry; holds only successful parses.
        /// </summary>
        static Dictionary<string, ProfileEntry> entryCache = new Dictionary<string, ProfileEntry>();
        /// <summary>
        /// File key to the messages from its last parse, which LoadEntry replays.
        /// </summary>
        static Dictionary<string, List<Tuple<AccessMode, string>>> messages = new Dictionary<string, List<Tuple<AccessMode, string>>>();
        /// <summary>
        /// File key to raw lines; an empty map means no scan has run or the scan found nothing.
        /// </summary>
        static Dictionary<string, string[]> fileContents = new Dictionary<string, string[]>();
        /// <summary>
        /// Any registered name to the set of file keys it covers.
        /// </summary>
        static Dictionary<string, HashSet<string>> nameIndex = new Dictionary<string, HashSet<string>>();
        static KeyedNode<string> nameTree = new KeyedNode<string>();
        /// <summary>
        /// Guards the caches in LoadEntry, GetContentMap, GetNameIndex and ResetCache; Monitor
        /// locks are re-entrant, so ResetCache can run inside the other locked methods.
        /// </summary>
        static object syncRoot = new object();
        public static readonly string configPath = Path.Combine(Cloner.GetBaseDirectory(), @"Synopsis.shim");
    }
}
