/*
 * Loads JSON configuration files from the data directory into cached per-package bundles and into
 * three shared lookup tables, and adds version and reflection string helpers. LoadBundle finds the
 * files for a package, parses each with BsonDocument.TryParse and passes each known top-level
 * section to a reader that merges its map into the bundle. Registry group entries are layered on
 * last, and the finished bundle is cached in ModelRegistry.DataBundles. The three tables are
 * static state filled together by LoadTables the first time any table getter runs.
 * BuildVersionList expands a start version up to the current one and memoizes the result.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using MongoDB.Bson;

namespace BsonTypeResolution
{
    public static class BundleLoader
    {
        public static DataStores.DataBundle LoadBundle(string package)
        {
            // A cache hit returns the same bundle instance, so files changed after the first load
            // are not seen.
            if (DataStores.ModelRegistry.DataBundles.ContainsKey(package)) return DataStores.ModelRegistry.DataBundles[package];

            var cdoc = new DataStores.DataBundle();

            // Dots are stripped from the package name, so package "a.b" searches for "*-ab.json"
            // in every subdirectory. Files are merged in the order GetFiles returns them, and on
            // duplicate keys the later file wins.
            string[] r = System.IO.Directory.GetFiles(Diagnostics2.Cloner.GetDataDirectory(), "*-" + package.Replace(".", "") + ".json", System.IO.SearchOption.AllDirectories);
            foreach (string e in r)
            {
                LoadFile(cdoc, e);
            }
            // Registry entries are merged after all files, so they overwrite any file value with
            // the same key.
            if (DataStores.ModelRegistry.GroupEntries.ContainsKey(package)) cdoc.Entries.Merge<DataStores.StringMap>(DataStores.ModelRegistry.GroupEntries[package]);
            if (DataStores.ModelRegistry.GroupIndex.ContainsKey(package)) cdoc.Cache.Merge<DataStores.StringMap>(DataStores.ModelRegistry.GroupIndex[package]);

            DataStores.ModelRegistry.DataBundles[package] = cdoc;
            return cdoc;
        }

        /// <summary>
        /// A missing file or text that fails to parse is reported on the console and skipped,
        /// leaving the bundle unchanged. Every section is optional, and a section that is present
        /// but not a document becomes null through the "as" cast, which each reader ignores.
        /// </summary>
        private static void LoadFile(DataStores.DataBundle doc, string e)
        {
            if(!System.IO.File.Exists( e))
            {
                Console.WriteLine("Not Exi: " + e);
                return;
            }
            string j = System.IO.File.ReadAllText(e);
            MongoDB.Bson.BsonDocument result1 = null;
            bool isresult1 = MongoDB.Bson.BsonDocument.TryParse(j, out result1);
            if (!isresult1)
            {
                Console.WriteLine("cannot parse config file");
                return;
            }

            // Each key is one literal top-level element name that contains a dot, not a nested
            // path lookup.
            if (result1.Contains("metadata.grammar")) ReadGrammar(doc, result1["metadata.grammar"] as MongoDB.Bson.BsonDocument);
            if(result1.Contains("metadata.glos")) ReadGlossary(doc, result1["metadata.glos"] as MongoDB.Bson.BsonDocument);
            if (result1.Contains("metadata.param")) ReadParameters(doc, result1["metadata.param"] as MongoDB.Bson.BsonDocument);
            if (result1.Contains("metadata.pro")) ReadProperties(doc, result1["metadata.pro"] as MongoDB.Bson.BsonDocument);
            if (result1.Contains("metadata.sto")) ReadStorage(doc, result1["metadata.sto"] as MongoDB.Bson.BsonDocument);
            if (result1.Contains("metadata.unit")) ReadUnits(doc, result1["metadata.unit"] as MongoDB.Bson.BsonDocument);
        }

        /// <summary>
        /// Values under "sm" must be BSON strings, because AsString throws for any other type and
        /// nothing here catches it. Values under "dm" go through ToString, so any value type is
        /// accepted.
        /// </summary>
        private static void ReadGrammar(DataStores.DataBundle doc, BsonDocument jdoc)
        {
            if (jdoc == null) return;
            if (jdoc.Contains("sm"))
            {
                BsonDocument sm = jdoc["sm"] as BsonDocument;
                if (sm != null)
                    doc.Aliases.Merge(sm.ToDictionary(a => a.Name, a => a.Value.AsString));
            }

            if (jdoc.Contains("dm"))
            {
                BsonDocument dm = jdoc["dm"] as BsonDocument;
                if (dm != null)
                    doc.Tags.Merge(dm.ToDictionary(a => a.Name, a => a.Value.ToString()));
            }
        }
        /// <summary>
        /// This fills the same two maps as ReadGrammar. Here "dm" also uses AsString, so a
        /// non-string value throws instead of being converted.
        /// </summary>
        private static void ReadGlossary(DataStores.DataBundle doc, BsonDocument jdoc)
        {
            if (jdoc == null) return;
            if (jdoc.Contains("sm"))
            {
                BsonDocument sm = jdoc["sm"] as BsonDocument;
                if (sm != null)
                    doc.Aliases.Merge(sm.ToDictionary(a => a.Name, a => a.Value.AsString));

            }

            if (jdoc.Contains("dm"))
            {
                BsonDocument dm = jdoc["dm"] as BsonDocument;
                if (dm != null)
                    doc.Tags.Merge(dm.ToDictionary(a => a.Name, a => a.Value.AsString));

            }
        }
        /// <summary>
        /// Both halves keep whole BSON documents rather than strings: "sm" goes into Documents and
        /// "dm" into Metadata.
        /// </summary>
        private static void ReadParameters(DataStores.DataBundle doc, BsonDocument jdoc)
        {
            if (jdoc == null) return;
            if (jdoc.Contains("sm"))
            {
                BsonDocument sm = jdoc["sm"] as BsonDocument;
                if (sm!=null)
                    doc.Documents.Merge(sm.ToDictionary(a => a.Name, a => a.Value.ToBsonDocument()));
            }

            if (jdoc.Contains("dm"))
            {
                BsonDocument dm = jdoc["dm"] as BsonDocument;
                if(dm!=null)
                    doc.Metadata.Merge(dm.ToDictionary(a => a.Name, a => a.Value.ToBsonDocument()));
            }
        }
        private static void ReadProperties(DataStores.DataBundle doc, BsonDocument jdoc)
        {
            if (jdoc == null) return;
            if (jdoc.Contains("sm"))
            {
                BsonDocument sm = jdoc["sm"] as BsonDocument;
                if (sm != null)
                    doc.Labels.Merge(sm.ToDictionary(a => a.Name, a => a.Value.AsString));
            }

            if (jdoc.Contains("dm"))
            {
                BsonDocument dm = jdoc["dm"] as BsonDocument;
                if (dm != null)
                    doc.Notes.Merge(dm.ToDictionary(a => a.Name, a => a.Value.ToString()));
            }
        }
        /// <summary>
        /// The whole section is the map here, with no "sm"/"dm" split, and every value must be a
        /// string.
        /// </summary>
        private static void ReadStorage(DataStores.DataBundle doc, BsonDocument jdoc)
        {
            if (jdoc != null)
                doc.Options.Merge(jdoc.ToDictionary(a => a.Name, a => a.Value.AsString));
        }
        private static void ReadUnits(DataStores.DataBundle doc, BsonDocument jdoc)
        {
            if (jdoc != null)
                doc.Defaults.Merge(jdoc.ToDictionary(a => a.Name, a => a.Value.AsString));
        }

        /// <summary>
        /// Copies b into a entry by entry, and on a shared key the value from b overwrites the one
        /// in a.
        /// </summary>
        private static void Merge<A>(this Dictionary<string, A> a, Dictionary<string, A> b)
        {
            foreach (var kv in b) a[kv.Key] = kv.Value;
        }

        /// <summary>
        /// Null means "not loaded yet". All three tables are assigned together in LoadTables, so a
        /// non-null check on one stands for all three.
        /// </summary>
        private static Dictionary<string, string> primaryTable = null;
        private static Dictionary<string, List<string>> listTable = null;
        private static Dictionary<string, string> stringTable = null;

        public static Dictionary<string, string> GetStringTable()
        {
            if (stringTable == null) LoadTables();
            return stringTable;
        }

        public static Dictionary<string, string> GetPrimaryTable()
        {
            if (primaryTable == null) LoadTables();
            return primaryTable;
        }

        /// <summary>
        /// Every "*-unit.json" file is read. An exception in one file is caught and logged so the
        /// remaining files still load. Entries added from that file before the failure stay in the
        /// tables.
        /// </summary>
        private static void LoadTables()
        {
            primaryTable = new Dictionary<string, string>();
            listTable = new Dictionary<string, List<string>>();
            stringTable = new Dictionary<string, string>();
            string[] r = Directory.GetFiles(Diagnostics2.Cloner.GetDataDirectory(), "*-unit.json", SearchOption.AllDirectories);
            foreach (var e in r)
            {
                try
                {
                    if (File.Exists(e))
                    {
                        string j = File.ReadAllText(e);
                        MongoDB.Bson.BsonDocument result1 = null;
                        bool isresult1 = MongoDB.Bson.BsonDocument.TryParse(j, out result1);
                        if (!isresult1) continue;


                        if (result1.Contains("content"))
                        {
                            BsonDocument jdoc = result1["content"] as BsonDocument;
                            if (jdoc.Contains("sm"))
                            {
                                BsonDocument unit = jdoc["sm"] as BsonDocument;
                                if (unit != null)
                                {
                                    // This is a plain overwrite, so when several files share a key
                                    // the last file read wins.
                                    foreach (var kv in unit.ToDictionary(a => a.Name, a => a.Value.AsString)) primaryTable[kv.Key] = kv.Value;
                                }
                            }
                            if (jdoc.Contains("dm"))
                            {
                                BsonDocument sto = jdoc["dm"] as BsonDocument;
                                if (sto != null)
                                {
                                    // The list table accumulates rather than overwrites, and it
                                    // keeps duplicates. For example, two files that both map "x"
                                    // to "1" give "x" the list ["1", "1"].
                                    foreach (var kv in sto.ToDictionary(a => a.Name, a => a.Value.AsString))
                                        if (!listTable.ContainsKey(kv.Key)) listTable[kv.Key] = new List<string> { kv.Value }; else listTable[kv.Key].Add(kv.Value);
                                }
                            }
                            // Here "metadata.sto" is looked up inside "content", whereas LoadFile
                            // looks for it at the top level of the file.
                            if (jdoc.Contains("metadata.sto"))
                            {
                                BsonDocument unit = jdoc["metadata.sto"] as BsonDocument;
                                if (unit != null)
                                {
                                    foreach (var kv in unit.ToDictionary(a => a.Name, a => a.Value.AsString)) stringTable[kv.Key] = kv.Value;
                                }
                            }
                        }
                    }
                }
                catch (Exception)
                {
                    Diagnostics.Logger.LogError("Item file is not a proper JSON");
                }
            }
        }

        public static Dictionary<string, List<string>> GetListTable()
        {
            if (listTable == null) LoadTables();
            return listTable;
        }

        /// <summary>
        /// Keyed by the exact input string and never cleared, so the current version is read only
        /// on the first call for each key.
        /// </summary>
        private static Dictionary<string, List<string>> versionCache = new Dictionary<string, List<string>>();

        public static List<string> BuildVersionList(string a)
        {
            if (versionCache.ContainsKey(a)) return versionCache[a];
            TryParseVersion(a, out int b, out int c);
            TryParseVersion(Diagnostics2.Cloner.GetCurrentVersion(), out int d, out int e);
            var f = new List<string>();
            // Every major version from the start to the current one is listed. The start major
            // begins at its own minor and every later major at 0. The current major ends at its
            // own minor and every earlier major at 3. For example, start "1.2" with current "2.1"
            // gives 1.2, 1.3, 2.0, 2.1. A start later than the current version gives an empty
            // list.
            for (int g = b; g <= d; g++)
            {
                int j = g == b ? c : 0;
                int h = g == d ? e : 3;
                for (int i = j; i <= h; i++)
                    f.Add(g + "." + i);
            }
            versionCache[a] = f;
            return f;
        }

        /// <summary>
        /// The non-short-circuit "&amp;" makes both TryParse calls run, so both outputs are always
        /// assigned. Input in any other shape is logged and yields 0.0. Callers ignore the return
        /// value, so such input behaves as version 0.0.
        /// </summary>
        private static bool TryParseVersion(string a, out int b, out int c)
        {
            string[] d = a.Split('.');
            if (d.Length == 2) return int.TryParse(d[0], out b) & int.TryParse(d[1], out c);
            Diagnostics.Logger.LogError("ver must be m.n format");
            b = 0;
            c = 0;
            return false;
        }

        /// <summary>
        /// Returns the ToString form of "specTypeId", or "" when the document is null or has no
        /// such element.
        /// </summary>
        public static string ReadNameOrEmpty(this MongoDB.Bson.BsonDocument a)
        {
            if (a != null)
                if (a.Contains("specTypeId"))
                    return a["specTypeId"].ToString();
            return "";
        }

        /// <summary>
        /// OfType keeps only records of the Annotations.Record type and silently drops every other
        /// item.
        /// </summary>
        public static List<Annotations.Record> ListRegisteredEntries()
        {
            var da = Diagnostics2.Cloner.GetRecords();
            return da.OfType<Annotations.Record>().ToList();
        }

        /// <summary>
        /// Builds "DeclaringFullName.Method(P1__P2)" from the parameter type names, formatted after
        /// ToConcreteType. For a constructor the ".ctor" name is dropped, giving
        /// "DeclaringFullName(P1__P2)". With no parameters the parentheses are empty.
        /// </summary>
        public static string GetMethodSignature(this MethodBase a)
        {
            if (a == null) return "";
            string c = a.Name;
            if (c == ".ctor") c = "";
            else c = "." + c;
            string cdi = a.DeclaringType.FullName;

            string ps = "";

            List<string> tn = a.GetParameters().Select(a0 => Diagnostics2.EnumFormatter.FormatTypeName(App.Reflection.TypeExtensions.ToConcreteType(a0.ParameterType), true, false, "<", ">", "`")).ToList();
            if (tn.Count > 0) ps = tn.Aggregate((a0, b) => a0 + "__" + b);
            return cdi + c + "(" + ps + ")";
        }
    }
}
