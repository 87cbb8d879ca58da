/*
 * Builds readable names for BSON documents that describe types and methods, and registers labelled
 * static methods from loaded assemblies into two shared registries. RegisterAttributedMethods
 * scans every type in each loaded assembly. Types with GridAttribute fill
 * ModelRegistry.GroupEntries, types with DimensionsAttribute fill ModelRegistry.GroupIndex, and a
 * type with both attributes is registered in both. ResolveDocumentName branches on the document's
 * kind entry. For the method kind it uses FormatMethod, which calls ResolveTypeName, recursively,
 * for the declaring type, the parameter types and the generic arguments.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using MongoDB.Bson;
using Annotations;
using DataStores;
using Contouring.Text;

namespace BsonTypeResolution
{
    public static class TraceNaming
    {
        public static void RegisterAttributedMethods(String dllPath = "")
        {
            // A null or empty path falls back to the default assembly path.
            if (string.IsNullOrEmpty(dllPath))
                dllPath = Diagnostics2.Cloner.GetDefaultDllPath();

            foreach (Assembly dll in Diagnostics2.Logger.LoadAssemblies(dllPath, StringTable.GetString0(), true, false))
            {
                foreach (Type fc in dll.GetTypes())  //fcはdll内の1つ1つのクラス
                {
                    GridAttribute gc = fc.GetCustomAttribute<GridAttribute>();
                    if (gc != null)
                    {
                        // Rows 2 and Columns 3 give "2", then the separator, then "3", so every
                        // type declaring that same pair shares one inner dictionary.
                        String key = gc.Rows.ToString() + StringTable.GetString96() + gc.Columns.ToString();
                        if (!ModelRegistry.GroupEntries.ContainsKey(key))
                            ModelRegistry.GroupEntries[key] = new Dictionary<string, StringMap>();//ワードを格納するdic
                        Dictionary<String, StringMap> d = ModelRegistry.GroupEntries[key];
                        foreach (MethodInfo m in fc.GetMethods(BindingFlags.Static | BindingFlags.Public))
                        {
                            foreach (LabelAttribute at in m.GetCustomAttributes<LabelAttribute>())
                            {
                                // Each labelled method must match the StringMap signature, because
                                // CreateDelegate throws otherwise and the scan stops. When two
                                // methods share a label in one group, the one seen last replaces
                                // the earlier one.
                                d[at.Label] = Delegate.CreateDelegate(typeof(StringMap), m) as StringMap;
                            }
                        }
                    }

                    DimensionsAttribute gp = fc.GetCustomAttribute<DimensionsAttribute>();
                    if (gp != null)
                    {
                        String key = gp.Width.ToString() + StringTable.GetString96() + gp.Height.ToString();
                        // The existence check, creation and the map fetched below all use
                        // GroupIndex.
                        if (!ModelRegistry.GroupIndex.ContainsKey(key))
                            ModelRegistry.GroupIndex[key] = new Dictionary<string, StringMap>();
                        Dictionary<String, StringMap> d = ModelRegistry.GroupIndex[key];
                        foreach (MethodInfo m in fc.GetMethods(BindingFlags.Static | BindingFlags.Public))
                        {
                            foreach (LabelAttribute at in m.GetCustomAttributes<LabelAttribute>())
                            {
                                d[at.Label] = Delegate.CreateDelegate(typeof(StringMap), m) as StringMap;
                            }
                        }
                    }
                }
            }
        }

        public static List<string> FindMatchingMethods(string searchString, string namePart = "")
        {
            // The default argument is swapped for the same member-name value that FormatMethod
            // leaves out of its output.
            if (namePart == StringTable.GetString0()) namePart = StringTable.StringAt983();
            // The suffix match on the full name means a short type name also matches namespaced
            // types that end with it. Each hit is returned as the signature built by
            // BundleLoader.GetMethodSignature.
            return Diagnostics2.Cloner.GetTracedMethods().Where(b => b.Name == namePart && b.DeclaringType.FullName.EndsWith(searchString)).Select(b => BundleLoader.GetMethodSignature(b)).ToList();
        }

        public static string ResolveDocumentName(BsonDocument d)
        {
            // A document without a kind entry gets the fallback unknown-kind name.
            if (!d.Contains(StringTable.KindKey())) return StringTable.UnknownKindName();//!は否定
            string c = d[StringTable.KindKey()].AsString;
            if (c == StringTable.GetString362()) return FormatMethod(d);
            // The name is cut at its first comma, so "Ns.Foo, Lib" gives "Ns.Foo".
            if (c == StringTable.TypeKindName()) return d[StringTable.GetString294()].AsString.Split(new char[] { ',' }).First();
            return c;
        }

        static string FormatMethod(BsonDocument d)
        {
            BsonValue c1 = d[StringTable.DeclaringTypeKey()], c2 = d[StringTable.MemberNameKey()];
            BsonArray c3 = d[StringTable.ParametersKey()] as BsonArray; //JsonArrayみたいなもの
            // If any of the three values is null, the whole name is null, and RewriteDocument then
            // passes that null on into its trace record.
            if (c1 == null || c2 == null || c3 == null) return null;
            string member = c2.ToString();
            // A member equal to the special name is dropped, so the result is just the type
            // followed by its parameter list. Any other member is appended after the separator.
            if (member == StringTable.StringAt983()) member = StringTable.GetString0();
            else member = StringTable.GetString96() + member;
            string typeName = ResolveTypeName(c1.AsString);
            string parameterList = StringTable.GetString0();
            List<string> vSet = c3.Select(ss => ResolveTypeName(ss.AsString)).ToList();
            // The guard is needed because Aggregate throws on an empty list. ["A", "B", "C"] gives
            // A, separator, B, separator, C.
            if (vSet.Count > 0) parameterList = vSet.Aggregate((s, t) => s + StringTable.GetString168() + t);
            return typeName + member + StringTable.GetString167() + parameterList + StringTable.GetString169();
        }

        /// <summary>
        /// The input must be BSON document text, and anything that fails to parse yields the
        /// GetString0 value.
        /// </summary>
        static string ResolveTypeName(string input) //中括弧以降と大括弧内を解析
        {
            string item = StringTable.GetString0();
            BsonDocument x;
            bool n = BsonDocument.TryParse(input, out x);
            if (n) //文章が中括弧内の辞書のように解析できた
            {
                BsonValue b = x[StringTable.GetString294()];
                if (b == null) return StringTable.GetString0();
                item = b.ToString();
                int index = item.IndexOf(',');
                // The check for an index above zero keeps a name that starts with a comma whole
                // instead of cutting it to nothing.
                if (index > 0) item = item.Substring(0, index);
            }
            else return StringTable.GetString0();
            int iBackquote = item.IndexOf('`');
            if (iBackquote < 0) return item;
            // A generic name such as "List`1" loses its backquote suffix and becomes "List". Its
            // generic arguments, if present, are then added between the two bracket strings.
            item = item.Substring(0, iBackquote);
            if (!x.Contains(StringTable.GenericArgumentsKey())) return item;
            BsonArray b1 = x[StringTable.GenericArgumentsKey()] as BsonArray;
            if (b1 == null) return item;
            // Each argument is itself resolved through this method, so nested generics such as a
            // list of dictionaries are expanded at every level.
            string strs = b1.Select(s => ResolveTypeName(s.ToString())).Aggregate((s, t) => s + StringTable.GetString168() + t);
            return item + StringTable.GetString172() + strs + StringTable.GetString173();
        }
    }
}
