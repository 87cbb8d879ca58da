/*
 * Reads BSON/JSON text files found under a base directory into per-key RecordStore instances and
 * into process-wide lookup maps. GetBundle finds the files for a key and passes each to LoadFile,
 * which sends each known top-level section to a Read method. Each Read method copies name/value
 * pairs into the store's dictionaries through MergeFrom, so a later file overwrites an earlier
 * value with the same name. Finished stores are kept in StoreRegistry.DocumentStores, and the
 * name, list and alias maps are filled together on first request. Version ranges are expanded and
 * cached per input, and method signatures are formatted as text.
 */
using MongoDB.Bson;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace BsonTools
{
    public static class ResourceLoader
    {
        /// <summary>
        /// Returns the registered store for the key if one exists. Otherwise it loads every
        /// matching file in all subdirectories, in the order Directory.GetFiles returns them, then
        /// overlays registry-held nested entries and lookups. An exception from a Read method, such
        /// as a non-string value read with AsString, is not caught here and leaves no store
        /// registered for the key.
        /// </summary>
        public static Model.Transforms.RecordStore GetBundle(string key)
        {
            if (Model.Transforms.StoreRegistry.DocumentStores.ContainsKey(key))
                return Model.Transforms.StoreRegistry.DocumentStores[key];

            Model.Transforms.RecordStore store = new Model.Transforms.RecordStore();
            // The key has one table substring replaced by another before being placed between a
            // prefix and a suffix to form the search pattern.
            foreach (string file in Directory.GetFiles(Diagnostics.Cloner.GetBaseDirectory(), Resources.StringTable.Text313() + key.Replace(
                Resources.StringTable.Text166(), Resources.StringTable.Text010()) + Resources.StringTable.FileSuffix(), SearchOption.AllDirectories))
                LoadFile(store, file);

            // Nested data is merged after all files, so a registry value replaces a file value
            // that has the same name.
            if (Model.Transforms.StoreRegistry.NestedEntries.ContainsKey(key))
                MergeFrom(store.Entries, Model.Transforms.StoreRegistry.NestedEntries[key]);

            if (Model.Transforms.StoreRegistry.NestedLookups.ContainsKey(key))
                MergeFrom(store.Lookups, Model.Transforms.StoreRegistry.NestedLookups[key]);

            // The store is registered even when no file matched, so later calls return it without
            // scanning the directories again.
            Model.Transforms.StoreRegistry.DocumentStores[key] = store;
            return store;
        }

        /// <summary>
        /// A missing file or unparsable text writes a message to the console and leaves the store
        /// unchanged. Sections are read in a fixed order, and both header sections write Headers
        /// and Tags, so the strict section wins on names the two share.
        /// </summary>
        private static void LoadFile(Model.Transforms.RecordStore store, string path)
        {
            if (!File.Exists(path))
            {
                Console.WriteLine(Resources.StringTable.MissingFileText()+path);
                return;
            }
            string text = File.ReadAllText(path);
            BsonDocument document = null;

            if (!BsonDocument.TryParse(text, out document))
            {
                Console.WriteLine(Resources.StringTable.ParseErrorText());
                return;
            }
            // The as cast yields null when the section value is not a document, and every Read
            // method returns early on null.
            if (document.Contains(Resources.StringTable.Text280()))
                ReadHeaderSection(store, document[Resources.StringTable.Text280()] as BsonDocument);
            if (document.Contains(Resources.StringTable.SectionKey2()))
                ReadStrictHeaderSection(store, document[Resources.StringTable.SectionKey2()] as BsonDocument);
            if (document.Contains(Resources.StringTable.Text382()))
                ReadDocumentSection(store, document[Resources.StringTable.Text382()] as BsonDocument);
            if (document.Contains(Resources.StringTable.LabelSectionKey()))
                ReadLabelSection(store, document[Resources.StringTable.LabelSectionKey()] as BsonDocument);
            if (document.Contains(Resources.StringTable.AliasKey()))
                ReadNotes(store, document[Resources.StringTable.AliasKey()] as BsonDocument);
            if (document.Contains(Resources.StringTable.CommentSectionKey()))
                ReadComments(store, document[Resources.StringTable.CommentSectionKey()] as BsonDocument);
        }

        /// <summary>
        /// Map values must be BSON strings because AsString throws InvalidCastException otherwise.
        /// List values go through ToString, so a value of any type is accepted into Tags.
        /// </summary>
        private static void ReadHeaderSection(Model.Transforms.RecordStore store, BsonDocument section)
        {
            if (section == null)
                return;

            if (section.Contains(Resources.StringTable.MapKey()))
            {
                BsonDocument map = section[Resources.StringTable.MapKey()] as BsonDocument;
                if (map != null)
                    MergeFrom(store.Headers,
                        map.ToDictionary(element => element.Name, element => element.Value.AsString));
            }

            if (section.Contains(Resources.StringTable.ListKey()))
            {
                BsonDocument list = section[Resources.StringTable.ListKey()] as BsonDocument;
                if (list != null)
                    MergeFrom(store.Tags,
                        list.ToDictionary(element => element.Name, element => element.Value.ToString()));
            }
        }
        /// <summary>
        /// Differs from ReadHeaderSection only in the list branch, where AsString makes a
        /// non-string value throw instead of being converted to text.
        /// </summary>
        private static void ReadStrictHeaderSection(Model.Transforms.RecordStore store, BsonDocument section)
        {
            if (section == null)
                return;

            if (section.Contains(Resources.StringTable.MapKey()))
            {
                BsonDocument map = section[Resources.StringTable.MapKey()] as BsonDocument;
                if (map != null)
                    MergeFrom(store.Headers,
                        map.ToDictionary(element => element.Name, element => element.Value.AsString));
            }

            if (section.Contains(Resources.StringTable.ListKey()))
            {
                BsonDocument list = section[Resources.StringTable.ListKey()] as BsonDocument;
                if (list != null)
                    MergeFrom(store.Tags,
                        list.ToDictionary(element => element.Name, element => element.Value.AsString));
            }
        }
        /// <summary>
        /// The map subsection fills Documents and the list subsection fills Snapshots, with each
        /// element value passed through ToBsonDocument.
        /// </summary>
        private static void ReadDocumentSection(Model.Transforms.RecordStore store, BsonDocument section)
        {
            if (section == null)
                return;

            if (section.Contains(Resources.StringTable.MapKey()))
            {
                BsonDocument map = section[Resources.StringTable.MapKey()] as BsonDocument;
                if (map != null)
                    MergeFrom(store.Documents,
                        map.ToDictionary(element => element.Name, element => element.Value.ToBsonDocument()));
            }
            if (section.Contains(Resources.StringTable.ListKey()))
            {
                BsonDocument list = section[Resources.StringTable.ListKey()] as BsonDocument;
                if (list != null)
                    MergeFrom(store.Snapshots,
                        list.ToDictionary(element => element.Name, element => element.Value.ToBsonDocument()));
            }
        }
        /// <summary>
        /// Map values must be strings and go to Labels. List values of any type are turned to text
        /// with ToString and go to Aliases.
        /// </summary>
        private static void ReadLabelSection(Model.Transforms.RecordStore store, BsonDocument section)
        {
            if (section == null)
                return;

            if (section.Contains(Resources.StringTable.MapKey()))
            {
                BsonDocument map = section[Resources.StringTable.MapKey()] as BsonDocument;
                if (map != null)
                    MergeFrom(store.Labels,
                        map.ToDictionary(element => element.Name, element => element.Value.AsString));
            }

            if (section.Contains(Resources.StringTable.ListKey()))
            {
                BsonDocument list = section[Resources.StringTable.ListKey()] as BsonDocument;
                if (list != null)
                    MergeFrom(store.Aliases,
                        list.ToDictionary(element => element.Name, element => element.Value.ToString()));
            }
        }
        /// <summary>
        /// The whole section is one flat name-to-string map with no map or list subsections, and
        /// any non-string value throws.
        /// </summary>
        private static void ReadNotes(Model.Transforms.RecordStore store, BsonDocument section)
        {
            if (section != null)
                MergeFrom(store.Notes,
                    section.ToDictionary(element => element.Name, element => element.Value.AsString));
        }
        /// <summary>
        /// Same flat layout as ReadNotes, but the pairs go into Comments.
        /// </summary>
        private static void ReadComments(Model.Transforms.RecordStore store, BsonDocument section)
        {
            if (section != null)
                MergeFrom(store.Comments,
                    section.ToDictionary(element => element.Name, element => element.Value.AsString));
        }
        /// <summary>
        /// Overwrites rather than adds, so duplicate keys never throw. For example, target {a:1}
        /// merged with source {a:2, b:3} becomes {a:2, b:3}.
        /// </summary>
        private static void MergeFrom<A>(this Dictionary<string, A> target, Dictionary<string, A> source)
        {
            foreach (KeyValuePair<string, A> pair in source)
                target[pair.Key] = pair.Value;
        }

        /// <summary>
        /// Null means not yet loaded. All three maps are built together by LoadMaps.
        /// </summary>
        private static Dictionary<string, string> nameMap = null;
        private static Dictionary<string, string> aliasMap = null;
        /// <summary>
        /// Any of the three getters runs LoadMaps, which fills all three maps, so after the first
        /// call none of them reloads.
        /// </summary>
        public static Dictionary<string, string> GetAliasMap()
        {
            if (aliasMap == null)
                LoadMaps();
            return aliasMap;
        }

        public static Dictionary<string, string> GetNameMap()
        {
            if (nameMap == null)
                LoadMaps();
            return nameMap;
        }

        /// <summary>
        /// Every file is handled in its own try block. A failure is logged and the loop moves on,
        /// keeping entries already added, including those from the failing file. Unparsable text is
        /// skipped without a log entry. Names and aliases keep the last file's value for each name,
        /// while list entries build up across files.
        /// </summary>
        private static void LoadMaps()
        {
            // All three maps are assigned before any file is read, so if no files match, the
            // getters return empty maps and never scan again.
            nameMap = new Dictionary<string, string>();
            listMap = new Dictionary<string, List<string>>();
            aliasMap = new Dictionary<string, string>();
            string[] files = Directory.GetFiles(Diagnostics.Cloner.GetBaseDirectory(), Resources.StringTable.GetCachedText463(), SearchOption.AllDirectories);
            foreach (string file in files)
            {
                try
                {
                    if (File.Exists(file))
                    {
                        string text = File.ReadAllText(file);
                        BsonDocument document = null;
                        if (!BsonDocument.TryParse(text, out document))
                        {
                            continue;
                        }
                        if (document.Contains(Resources.StringTable.RootKey()))
                        {
                            BsonDocument root = document[Resources.StringTable.RootKey()] as BsonDocument;
                            if (root.Contains(Resources.StringTable.MapKey()))
                            {
                                BsonDocument map = root[Resources.StringTable.MapKey()] as BsonDocument;
                                if (map != null)
                                {
                                    Dictionary<string, string> names = map.ToDictionary(element => element.Name, element => element.Value.AsString);
                                    foreach (KeyValuePair<string, string> pair in names)
                                    {
                                        nameMap[pair.Key] = pair.Value;
                                    }
                                }
                            }
                            if (root.Contains(Resources.StringTable.ListKey()))
                            {
                                BsonDocument list = root[Resources.StringTable.ListKey()] as BsonDocument;
                                if (list != null)
                                {
                                    Dictionary<string, string> items = list.ToDictionary(element => element.Name, element => element.Value.AsString);
                                    foreach (KeyValuePair<string, string> pair in items)
                                    {
                                        // Values for the same name are appended in file order. For
                                        // example, file one with {x:"a"} and file two with {x:"b"}
                                        // give listMap["x"] = ["a", "b"].
                                        if (!listMap.ContainsKey(pair.Key))
                                            listMap[pair.Key] = new List<string> { pair.Value };
                                        else
                                            listMap[pair.Key].Add(pair.Value);
                                    }
                                }
                            }
                            if (root.Contains(Resources.StringTable.AliasKey()))
                            {
                                BsonDocument aliases = root[Resources.StringTable.AliasKey()] as BsonDocument;
                                if (aliases != null)
                                {
                                    Dictionary<string, string> entries = aliases.ToDictionary(element => element.Name, element => element.Value.AsString);
                                    foreach (KeyValuePair<string, string> pair in entries)
                                    {
                                        aliasMap[pair.Key] = pair.Value;
                                    }
                                }
                            }
                        }
                    }
                }
                catch (Exception)
                {
                    Diagnostics.Logger.Log(Resources.StringTable.LoadErrorText());
                }
            }
        }

        /// <summary>
        /// Assigned in LoadMaps alongside nameMap and aliasMap. Null marks it as not loaded.
        /// </summary>
        private static Dictionary<string, List<string>> listMap = null;
        public static Dictionary<string, List<string>> GetListMap()
        {
            if (listMap == null)
                LoadMaps();
            return listMap;
        }

        /// <summary>
        /// Keyed by the exact input string. A result is computed once per process, so a later
        /// change in the current version does not alter cached lists.
        /// </summary>
        private static Dictionary<string, List<string>> rangeCache = new Dictionary<string, List<string>>();
        /// <summary>
        /// Lists every major/minor pair from the given version up to the current version,
        /// inclusive, with a table separator between the numbers. For example, a start of 1.2 and a
        /// current version of 3.1 give 1.2, 1.3, 2.0 to 2.3, 3.0 and 3.1. A start after the current
        /// version gives an empty list.
        /// </summary>
        public static List<string> ExpandRange(string version)
        {
            if (rangeCache.ContainsKey(version))
                return rangeCache[version];

            // The bool result is not checked, so an unparsable start counts as 0 for each failing
            // part and the range then begins at major 0.
            TryParseVersion(version, out int startMajor, out int startMinor);
            TryParseVersion(Diagnostics.Cloner.GetVersion(), out int endMajor, out int endMinor);
            List<string> versions = new List<string>();

            for (int major = startMajor; major <= endMajor; major++)
            {
                int firstMinor = major == startMajor ? startMinor : 0;
                // Majors before the current one run only up to minor 3. The current major stops at
                // its own minor.
                for (int lastMinor = major == endMajor ? endMinor : 3, minor = firstMinor; minor <= lastMinor; minor++)
                    versions.Add(major.ToString()+Resources.StringTable.Text166()+minor.ToString());
            }

            rangeCache[version] = versions;
            return versions;
        }
        /// <summary>
        /// Splits on '.' and requires exactly two parts. Anything else is logged and gives 0.0 and
        /// false, so "1.2.3" becomes 0.0. Otherwise it returns true only if both parts parse, and
        /// int.TryParse leaves a failing part at 0, so "2.x" gives major 2, minor 0 and false.
        /// </summary>
        private static bool TryParseVersion(string version, out int major, out int minor)
        {
            string[] parts = version.Split(new char[] { '.' });

            if (parts.Length != 2)
            {
                Diagnostics.Logger.Log(Resources.StringTable.VersionErrorText());
                major = 0; minor = 0;
                return false;
            }

            bool parsed = int.TryParse(parts[0], out major);
            parsed &= int.TryParse(parts[1], out minor);
            return parsed;
        }

        /// <summary>
        /// Returns the id element's ToString text. A null document, or one without the id key, gets
        /// the table fallback string instead.
        /// </summary>
        public static string GetIdentifier(this BsonDocument document)
            => document != null && document.Contains(Resources.StringTable.IdKey()) ? document[Resources.StringTable.IdKey()].ToString() : Resources.StringTable.Text010();

        /// <summary>
        /// Keeps only the ExportSettings instances among Cloner's items and builds a new list on
        /// every call.
        /// </summary>
        public static List<Annotations.ExportSettings> GetExportSettings()
            => Diagnostics.Cloner.GetItems().OfType<Annotations.ExportSettings>().ToList();
        /// <summary>
        /// Builds the declaring type's full name, then the separator and the method name, then the
        /// parameter list inside opening and closing table strings. A null method returns the
        /// fallback string. A name equal to one special table string is dropped together with its
        /// separator.
        /// </summary>
        public static string GetSignatureName(this MethodBase method)
        {
            if (method == null)
                return Resources.StringTable.Text010();

            string name = method.Name;

            if (name == Resources.StringTable.CachedString1026())
                name = Resources.StringTable.Text010();
            else
                name = Resources.StringTable.Text166()+ name;

            string typeName = method.DeclaringType.FullName;

            string parameters = Resources.StringTable.Text010();

            // Each parameter type is first reduced with ToConcreteType and then formatted by
            // ToDisplayString with fixed flags and three table strings.
            List<string> parameterTypes = method.GetParameters().Select(
                    parameter => Diagnostics.MemberExtensions.ToDisplayString(Reflection.Documentation.ReflectionExtensions.ToConcreteType(parameter.ParameterType), true, false,
                        Resources.StringTable.Text242(), Resources.StringTable.Text238(), Resources.StringTable.Text243()))
                .ToList();

            // Aggregate without a seed throws on an empty sequence, so this count check keeps the
            // fallback text for methods with no parameters.
            if (parameterTypes.Count > 0)
                parameters = parameterTypes.Aggregate((left, right) => left + Resources.StringTable.Text238() + right);

            return typeName + name + Resources.StringTable.Text237() + parameters + Resources.StringTable.Text239();
        }
    }
}
