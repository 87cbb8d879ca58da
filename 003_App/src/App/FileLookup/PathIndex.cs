/*
 * Builds a lookup index over entry files found under the install directory and under any extra
 * roots named in the settings file, then loads and parses those entries on demand. Import clears
 * every cache under SyncRoot and walks each root recursively, filling SourceLines with raw file
 * lines per entry key and NameIndex with every name that should reach that key. The lazy getters
 * call Import whenever their dictionary is empty, so the first lookup of any kind triggers the
 * scan. Public lookups go from a name through NameIndex to entry keys, then through LoadEntry to
 * cached Datasets and their tasks or candidates. ResolveName separately follows a rename table to
 * turn an old name into a current entry key.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Annotations;
using App.Core;
using BsonCodec;
using BsonTypeResolution;
using Contouring.Text;
using Diagnostics2;
using Factories;
using Indexing;
using Links2;
using Records;

namespace App.FileLookup
{
    public static class PathIndex
    {
        /// <summary>
        /// Stays null until the first IsUnlisted call, then is loaded once; Import does not reset
        /// it.
        /// </summary>
        private static HashSet<string> KnownNames = null;
        private static readonly string ApplicationDirectory = Cloner.GetInstallDirectory();
        /// <summary>
        /// Parsed Datasets keyed by entry key, not by lookup name; several lookup names can share
        /// one cached entry.
        /// </summary>
        private static Dictionary<string, Dataset> LoadedEntries = new Dictionary<string, Dataset>();
        /// <summary>
        /// Messages gathered while an entry is parsed, kept per entry key so LoadEntry can replay
        /// them to the Logger on every request.
        /// </summary>
        private static Dictionary<string, List<Tuple<MessageKind, string>>> PendingMessages = new Dictionary<string, List<Tuple<MessageKind, string>>>();
        /// <summary>
        /// Raw lines of each entry file, keyed by the relative directory joined with the file name
        /// without its extension.
        /// </summary>
        private static Dictionary<string, string[]> SourceLines = new Dictionary<string, string[]>();
        /// <summary>
        /// Maps each lookup name to the set of entry keys it reaches: short file names, full
        /// relative keys, every parent directory prefix and any related names.
        /// </summary>
        private static Dictionary<string, HashSet<string>> NameIndex = new Dictionary<string, HashSet<string>>();
        private static TreeNode<string> SegmentTree = new TreeNode<string>();
        /// <summary>
        /// Guards all the static caches; C# locks are reentrant, so the lazy getters can call
        /// Import while already holding it.
        /// </summary>
        private static object SyncRoot = new object();
        public static readonly string SettingsPath = Path.Combine(Cloner.GetDataDirectory(), StringTable.SettingsFileName());

        public static List<string> GetIndexedNames()
        {
            // The keys include directory prefixes and related names as well as entry keys, so this
            // list is longer than GetFileNames.
            var cDict = GetCommandTypeDictionaryLazy();
            var l = cDict.Keys.ToList();
            return l;
        }

        /// <summary>
        /// Returns Resolution.Open for a blank name, for no candidates, or when any candidate is
        /// null; otherwise sorts the candidates' resolutions ascending and returns the first, so
        /// the lowest-ordered value wins.
        /// </summary>
        public static Resolution ResolveBest(this string name)
        {
            if (string.IsNullOrWhiteSpace(name))
            {
                return Resolution.Open;
            }

            var candidates = GetCandidates(name);
            if ((candidates == null) || (candidates.Count == 0) || candidates.Any(i => i == null))
            {
                return Resolution.Open;
            }

            var resolutions = candidates.Select(i => i.Resolution)
                                        .OrderBy(i => i)
                                        .ToList();
            var finalResolution = resolutions.First();
            return finalResolution;
        }

        public static List<Dataset> LoadEntries(string name)
        {
            // An unknown name logs a warning and yields an empty list rather than throwing.
            if (!GetCommandTypeDictionaryLazy().TryGetValue(name, out var paths))
            {
                Logger.LogWarning(string.Format(StringTable.UnknownNameFormat(), name));
                return new List<Dataset>();
            }

            // A name can map to several entry keys (a directory prefix maps to every entry beneath
            // it), so one Dataset is returned per key, in HashSet enumeration order.
            var l = paths
                   .Select(LoadEntry)
                   .ToList();

            return l;
        }

        public static string GetReportFooter()
            => StringTable.ReportFooter();

        /// <summary>
        /// True only when the known-names list has at least one entry and lacks this name; with a
        /// missing or empty list nothing counts as unlisted.
        /// </summary>
        public static bool IsUnlisted(this string name)
        {
            if (KnownNames == null)
                LoadKnownNames();

            if (KnownNames.Count > 0)
                return !KnownNames.Contains(name);

            return false;
        }

        private static void LoadKnownNames()
        {
            // Each line of the file becomes one name, matched exactly and case-sensitively by the
            // default HashSet comparer.
            var l = Path.Combine(Cloner.GetDataDirectory(), StringTable.KnownNamesFileName());

            if (File.Exists(l))
                KnownNames = new HashSet<string>(File.ReadAllLines(l));
            else
                KnownNames = new HashSet<string>();
        }

        /// <summary>
        /// Returns false for a blank path, for a path whose full form is contained in the install
        /// directory, and for a path that contains it; both tests lowercase the strings and use
        /// substring containment, so the install directory itself is caught by the first test.
        /// </summary>
        public static bool IsNotNestedInRoot(this string path)
        {
            if (string.IsNullOrWhiteSpace(path))
            {
                Logger.LogWarning(StringTable.EmptyPathWarning());
                return false;
            }

            // Resolves a relative path against the current working directory before comparing.
            var fullPath = Path.GetFullPath(path);

            if (ApplicationDirectory.ToLower()
                                    .Contains(fullPath.ToLower()))
            {
                Logger.LogWarning(StringTable.AncestorOfRootPrefix() + ApplicationDirectory + StringTable.RootWarningSuffix());
                return false;
            }

            if (fullPath.ToLower()
                        .Contains(ApplicationDirectory.ToLower()))
            {
                Logger.LogWarning(StringTable.InsideRootPrefix() + ApplicationDirectory + StringTable.RootWarningSuffix());
                return false;
            }

            return true;
        }

        public static List<IResettable> GetItemsFor(this string name)
        {
            // Flattens the tasks of every Dataset the name reaches into one list.
            var l = LoadEntries(name)
                   .SelectMany(i => i.Tasks)
                   .ToList();

            return l;
        }

        /// <summary>
        /// Parses an entry the first time it is asked for and caches the result; failed parses
        /// return a fresh empty Dataset without caching, so the next call parses again.
        /// </summary>
        private static Dataset LoadEntry(string name)
        {
            lock (SyncRoot)
            {
                if (!LoadedEntries.TryGetValue(name, out var entry))
                {
                    // Resetting the list here keeps messages from an earlier failed attempt from
                    // piling up for this key.
                    PendingMessages[name] = new List<Tuple<MessageKind, string>>();

                    var sourceLines = GetSource(name);

                    // A missing key and an empty file are treated alike, since GetSource returns
                    // null for unknown keys.
                    if ((sourceLines == null) || (sourceLines.Length == 0))
                    {
                        AddMessage(name, MessageKind.Fail, StringTable.MissingSourcePrefix() + name + StringTable.MissingSourceSuffix());
                        return new Dataset();
                    }

                    // A one-line file is parsed as a single tagged value; a Dataset is used
                    // directly, and any other IResettable is wrapped as a one-task Dataset with a
                    // Fail message queued.
                    if (sourceLines.Length == 1)
                    {
                        IResettable parsed;
                        try
                        {
                            parsed = BsonExtensions.ParseTaggedText(sourceLines[0]) as IResettable;
                        }
                        catch
                        {
                            AddMessage(name, MessageKind.DebugFailure, StringTable.ParseFailurePrefix() + name);
                            return new Dataset();
                        }

                        if (parsed == null)
                        {
                            AddMessage(name, MessageKind.DebugFailure, StringTable.ParseFailurePrefix() + name);
                            return new Dataset();
                        }

                        entry = parsed as Dataset;
                        if (entry == null)
                        {
                            entry = new Dataset { Tasks = new List<IResettable> { parsed } };
                            AddMessage(name, MessageKind.Fail, StringTable.WrappedEntryPrefix() + name);
                        }
                    }
                    else
                    {
                        // A multi-line file is parsed one line per task; blank lines are skipped,
                        // and a line that fails to parse or does not cast to IResettable is logged
                        // and dropped while the rest are kept.
                        var parts = new List<IResettable>();
                        foreach (var line in sourceLines)
                        {
                            if (string.IsNullOrWhiteSpace(line))
                                continue;

                            IResettable part;

                            try
                            {
                                // The cast sits inside the try, so a parsed value of the wrong
                                // type lands in the catch like a parse error.
                                part = (IResettable)BsonExtensions.ParseTaggedText(line);
                            }
                            catch
                            {
                                AddMessage(name,
                                           MessageKind.Fail,
                                           StringTable.PartParseFailurePrefix() + name);
                                part = null;
                            }

                            if (part != null)
                                parts.Add(part);
                        }

                        // Multi-line files always get this Fail message, even when every line
                        // parsed.
                        AddMessage(name, MessageKind.Fail, StringTable.WrappedEntryPrefix() + name);

                        entry = new Dataset
                        {
                            Tasks = parts
                        };
                    }

                    // Cached even when no part parsed, so an all-bad multi-line file stays an
                    // empty Dataset until Import clears the cache.
                    LoadedEntries[name] = entry;
                }

                // Queued messages are logged on the first load and again on every cache hit, so
                // repeated lookups repeat the same log lines.
                foreach (var logItem in PendingMessages[name])
                    Logger.Log(logItem.Item2, logItem.Item1);

                return entry;
            }
        }

        /// <summary>
        /// Requires that LoadEntry has already created this key's list; otherwise the indexer
        /// throws KeyNotFoundException.
        /// </summary>
        private static void AddMessage(string name, MessageKind kind, string message)
            => PendingMessages[name].Add(new Tuple<MessageKind, string>(kind, message));

        /// <summary>
        /// An empty SourceLines triggers a full Import, which also rebuilds NameIndex and drops
        /// every cached Dataset; if no entry files exist, each call re-imports.
        /// </summary>
        private static Dictionary<string, string[]> GetSourcesLazy()
        {
            lock (SyncRoot)
            {
                if (SourceLines.Count < 1)
                    Import();

                return SourceLines;
            }
        }

        /// <summary>
        /// Same lazy rule as GetSourcesLazy, keyed on NameIndex being empty.
        /// </summary>
        private static Dictionary<string, HashSet<string>> GetCommandTypeDictionaryLazy()
        {
            lock (SyncRoot)
            {
                if (NameIndex.Count < 1)
                    Import();

                return NameIndex;
            }
        }

        /// <summary>
        /// Returns null for an unknown entry key instead of throwing.
        /// </summary>
        private static string[] GetSource(string name)
        {
            if (!GetSourcesLazy().TryGetValue(name, out var sourceLines))
            {
                sourceLines = null;
            }

            return sourceLines;
        }

        /// <summary>
        /// Replaces all five caches with new instances before scanning, so loaded Datasets, queued
        /// messages and the segment tree are discarded; references handed out earlier still point
        /// to the old dictionaries.
        /// </summary>
        private static void Import()
        {
            lock (SyncRoot)
            {
                NameIndex = new Dictionary<string, HashSet<string>>();
                SourceLines = new Dictionary<string, string[]>();
                LoadedEntries = new Dictionary<string, Dataset>();
                PendingMessages = new Dictionary<string, List<Tuple<MessageKind, string>>>();
                SegmentTree = new TreeNode<string>();

                ImportAll();
            }
        }

        /// <summary>
        /// The install directory is scanned first and is the only root given the related-names
        /// table; extra roots from settings follow, so on a duplicate key the install directory's
        /// file is kept.
        /// </summary>
        private static void ImportAll()
        {
            var related = BundleLoader.GetListTable();

            ImportDirectory(ApplicationDirectory, StringTable.GetString1(), StringTable.GetString1(), related);

            foreach (var path in GetExtraRoots())
                ImportDirectory(path, StringTable.GetString1(), StringTable.GetString1(), null);
        }

        /// <summary>
        /// Recurses depth-first, extending relativeDirectory by one folder per level; keys are
        /// relative to the root, so the same layout under two roots produces the same key.
        /// </summary>
        private static void ImportDirectory(string root, string folder, string parent, Dictionary<string, List<string>> related)
        {
            var relativeDirectory = Path.Combine(parent, folder);
            var fullDirectory = Path.Combine(root, relativeDirectory);

            if (!Directory.Exists(fullDirectory))
                return;

            foreach (var item in Directory.GetFiles(fullDirectory))
            {
                if (!Path.HasExtension(item))
                    continue;

                var itemExt = Path.GetExtension(item);

                // Only the file's extension is lowercased, so matching needs the table's extension
                // in lowercase.
                if (itemExt.ToLower() != StringTable.EntryFileExtension())
                    continue;

                var n1 = Path.Combine(relativeDirectory, Path.GetFileNameWithoutExtension(item));
                // The entry key is its own target, so every name added in AddToIndex resolves back
                // to this key.
                AddToIndex(n1, n1);

                // Related names are indexed only for files under the install directory.
                if (related != null
                    && root == ApplicationDirectory)
                {
                    AddRelated(n1, n1, related);
                }

                // The first root to supply a key wins; a later file with the same key is indexed
                // again (a no-op in the HashSets) but its lines are not read, and an error is
                // logged.
                if (!SourceLines.ContainsKey(n1))
                    SourceLines[n1] = File.ReadAllLines(item);
                else
                    Logger.LogError(StringTable.DuplicateEntryPrefix() + n1 + StringTable.DuplicateEntryInfix() + root + StringTable.GetString96());
            }

            foreach (var subDirectory in Directory.GetDirectories(fullDirectory))
            {
                ImportDirectory(root, Path.GetFileName(subDirectory), relativeDirectory, related);
            }
        }

        /// <summary>
        /// Indexes the last segment and the whole key, then recurses on the parent directory until
        /// none remains; for a key with segments x, y, z the names z, x\y\z, y, x\y and x all map
        /// to the target, and a single-segment key is added only once.
        /// </summary>
        private static void AddToIndex(string key, string target)
        {
            var fName = Path.GetFileName(key);

            if (NameIndex.ContainsKey(fName))
                NameIndex[fName].Add(target);
            else
            {
                NameIndex[fName] = new HashSet<string>();
                NameIndex[fName].Add(target);
            }

            if (fName != key)
            {
                if (NameIndex.ContainsKey(key))
                    NameIndex[key].Add(target);
                else
                {
                    NameIndex[key] = new HashSet<string>();
                    NameIndex[key].Add(target);
                }
            }

            var fDirName = Path.GetDirectoryName(key);
            if (!string.IsNullOrWhiteSpace(fDirName))
                AddToIndex(fDirName, target);
        }

        /// <summary>
        /// Indexes every name listed as related to the key, and recursively the names related to
        /// those, all pointing at the same target.
        /// </summary>
        private static void AddRelated(string key, string target, Dictionary<string, List<string>> related)
        {
            if (related != null && related.TryGetValue(key, out var relatedKeys))
            {
                foreach (var relatedKey in relatedKeys)
                {
                    AddToIndex(relatedKey, target);
                    AddRelated(relatedKey, target, related);
                }
            }
        }

        /// <summary>
        /// Unlike GetIndexedNames, returns only real entry keys.
        /// </summary>
        public static List<string> GetFileNames()
            => GetSourcesLazy().Keys.ToList();

        /// <summary>
        /// Returns null when the settings file is missing, blank, or parses to something other than
        /// AppSettings.
        /// </summary>
        public static AppSettings LoadSettings()
        {
            if (File.Exists(SettingsPath))
            {
                var getDeserialized = File.ReadAllText(SettingsPath);
                if (!string.IsNullOrWhiteSpace(getDeserialized))
                {
                    return BsonExtensions.ParseTaggedText(getDeserialized) as AppSettings;
                }
            }

            return null;
        }

        public static TreeNode<string> GetSegmentTree()
        {
            // Rebuilt when the tree is missing, has no nodes, or its root has no children; each
            // entry key is split on backslashes into its path segments.
            if (SegmentTree == null || FloatCompare.CountNodes(SegmentTree) == 0 || SegmentTree.Children.Count == 0)
            {
                var lKeys = GetSourcesLazy().Keys
                                            .ToList();

                SegmentTree = GraphExtensions.Collapse(Builders2.CreateTreeNode(lKeys,
                                                                                lKeys
                                                                                    .Select(i => i.Split('\\')
                                                                                                  .ToList())
                                                                                    .ToList(),
                                                                                StringTable.SegmentPattern()));
            }

            return SegmentTree;
        }

        public static IResettable FindEntry(string name, string relativePath, bool replaceSeparators = true, bool ignoreCase = true)
        {
            // The same separator replacement and lowercasing is applied to the query and to each
            // task's RelativePath, so they are compared in one form; returns the first match or
            // null.
            relativePath = replaceSeparators ? relativePath.Replace(StringTable.GetString12(), StringTable.GetString1()) : relativePath;
            relativePath = ignoreCase ? relativePath.ToLower() : relativePath;
            bool predicate(IResettable i)
            {
                var txt = i.RelativePath;
                txt = replaceSeparators ? txt.Replace(StringTable.GetString12(), StringTable.GetString1()) : txt;
                txt = ignoreCase ? txt.ToLower() : txt;
                return txt == relativePath;
            }

            return GetItemsFor(name).Where(predicate).FirstOrDefault();
        }

        /// <summary>
        /// Overload that keeps tasks whose named field, as a string, equals the expected value
        /// exactly.
        /// </summary>
        public static List<IResettable> FindEntry(string name, string fieldName, string expectedValue)
            => FilterByField(GetItemsFor(name), fieldName, expectedValue);

        public static List<string> GetEntryPaths(string name)
            => GetItemsFor(name).Select(i => i.RelativePath).ToList();

        /// <summary>
        /// Same normalisation as FindEntry, but returns every task whose path contains the
        /// fragment.
        /// </summary>
        public static List<IResettable> FindEntriesContaining(string name, string fragment, bool replaceSeparators = true, bool ignoreCase = true)
        {
            fragment = replaceSeparators ? fragment.Replace(StringTable.GetString12(), StringTable.GetString1()) : fragment;
            fragment = ignoreCase ? fragment.ToLower() : fragment;
            bool predicate(IResettable i)
            {
                var txt = i.RelativePath;
                txt = replaceSeparators ? txt.Replace(StringTable.GetString12(), StringTable.GetString1()) : txt;
                txt = ignoreCase ? txt.ToLower() : txt;
                return txt.Contains(fragment);
            }

            return GetItemsFor(name).Where(predicate).ToList();
        }

        /// <summary>
        /// Forces a rescan even when the caches are full, so later lookups parse every entry again.
        /// </summary>
        public static void ReloadIndex()
        {
            Import();
            Logger.LogWarning(StringTable.ReloadedMessage());
        }

        /// <summary>
        /// One candidate per Dataset; entries without a candidate contribute nulls, which
        /// BuildReport filters out.
        /// </summary>
        public static List<Candidate> GetCandidates(string name)
            => LoadEntries(name).Select(i => i.Candidate).ToList();

        /// <summary>
        /// Null candidates are dropped; none gives the no-report text, one gives the single
        /// heading, and several are numbered from 1, e.g. three candidates yield labels 1, 2, 3;
        /// the footer is always appended.
        /// </summary>
        public static string BuildReport(string name)
        {
            var candidates = GetCandidates(name).Where(i => i != null).ToList();
            string output;
            if (candidates.Count == 1)
            {
                output = StringTable.SingleReportHeading() + Environment.NewLine;
                output += ReportExtensions.BuildReport(candidates[0]);
            }
            else if (candidates.Count > 1)
            {
                output = StringTable.MultipleReportHeading() + Environment.NewLine;

                for (var i = 0; i < candidates.Count; ++i)
                {
                    output += Environment.NewLine;
                    var n = i + 1;
                    output += StringTable.ImplementationLabel() + n.ToString() + StringTable.GetString243() + Environment.NewLine;
                    output += ReportExtensions.BuildReport(candidates[i]);
                }
            }
            else
                output = StringTable.NoReportText() + Environment.NewLine;

            output += Environment.NewLine;
            output += GetReportFooter();

            return output;
        }

        /// <summary>
        /// Uses string equality on the field value's ToString, so numbers must be given in that
        /// exact text form.
        /// </summary>
        public static List<IResettable> FilterByField(this List<IResettable> items, string fieldName, string expectedValue)
        {
            bool predicate(IResettable item)
                => Cloner.GetFieldValue(item, fieldName).ToString() == expectedValue;

            var result = items.Where(predicate).ToList();
            return result;
        }

        /// <summary>
        /// Reads the settings file on every call; returns an empty list when there are no settings
        /// or no extra roots.
        /// </summary>
        public static List<string> GetExtraRoots()
        {
            var settings = LoadSettings();
            var roots = settings?.AdditionalRoots?.ToList();
            return roots ?? new List<string>();
        }

        /// <summary>
        /// Returns the name unchanged when it is already an entry key; otherwise follows the rename
        /// table step by step, e.g. A→B and B→C with C an entry key returns C and logs a Record of
        /// the rename.
        /// </summary>
        public static string ResolveName(this string name, string source = "")
        {
            var fileNames = GetFileNames();
            if (fileNames.Contains(name))
                return name;

            var resolved = name;
            var renames = BundleLoader.GetPrimaryTable();
            while (renames.TryGetValue(resolved, out var next))
                resolved = next;

            // When the chain ends blank or at a name that is not an entry key, a note for the
            // original or final name is logged if one exists, else an unresolved error, and the
            // original name is returned.
            if (string.IsNullOrWhiteSpace(resolved) || !fileNames.Contains(resolved))
            {
                var notes = BundleLoader.GetStringTable();
                if (notes.TryGetValue(name, out var note) || !string.IsNullOrWhiteSpace(resolved) && notes.TryGetValue(resolved, out note))
                {
                    Logger.Log(new Record
                    {
                        Heading = name,
                        Subtitle = StringTable.RenamedPrefix() + note,
                        Summary2 = string.IsNullOrWhiteSpace(source) ? StringTable.DefaultSource() : source,
                        Footer = Cloner.GetContext(),
                        Summary = StringTable.RenamedPrefix() + note
                    });
                    Logger.LogError(note);
                }
                else
                    Logger.LogError(StringTable.UnresolvedPrefix() + name + StringTable.UnresolvedSuffix());

                return name;
            }

            var context = Cloner.GetContext();
            var origin = string.IsNullOrWhiteSpace(source) ? StringTable.DefaultSource() : source;
            var summary = name + StringTable.ResolvedFromSeparator() + origin + StringTable.ResolvedToSeparator() + resolved + StringTable.ResolvedAtSeparator() + context + StringTable.GetString169();
            Logger.Log(new Record
            {
                Heading = name,
                Subtitle = resolved,
                Summary2 = origin,
                Footer = context,
                Summary = summary
            });
            return resolved;
        }
    }
}
