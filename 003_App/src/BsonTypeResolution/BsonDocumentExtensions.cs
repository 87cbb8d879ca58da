/*
 * Extension methods that tag BSON documents with a type name and rewrite stored BSON documents by
 * renaming actor, class and property names through the lookup tables of a DataBundle. Remap is the
 * entry point: it picks a path from the document's Actor field (plugin, filter or any other actor)
 * or from the presence of both OldType and NewType. The helpers call Remap again for nested
 * documents, array elements and JSON strings held in plugin parameters, so a whole tree is
 * rewritten. RemapPlugin, RemapFilter and RemapChildren return null when nothing changed, and
 * callers then keep the value they already had. EnsureNotMapped throws a ValidationException when
 * a name is found in Options or Defaults, which ends the whole remap.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MongoDB.Bson;
using MongoDB.Bson.IO;
using DataStores;
using Annotations;
using Contouring.Text;

namespace BsonTypeResolution
{
    public static class BsonDocumentExtensions
    {
        /// <summary>
        /// Sets or overwrites the "Type" field with the name from Diagnostics2.Cloner.GetTypeName;
        /// a null document is ignored.
        /// </summary>
        public static void AddTypeTag(this BsonDocument a)
        {
            if (a != null)
            {
                a["Type"] = Diagnostics2.Cloner.GetTypeName();
            }
        }

        /// <summary>
        /// Writes a name and a string value as one element, so the writer must be positioned where
        /// an element name is expected, inside a document being written.
        /// </summary>
        public static void AddTypeTag(this IBsonWriter a)
        {
            if (a != null)
            {
                a.WriteName("Type");
                a.WriteString(Diagnostics2.Cloner.GetTypeName());
            }
        }

        public static void RemoveTypeTag(this BsonDocument a)
        {
            if (a != null)
            {
                a.Remove("Type");
            }
        }

        /// <summary>
        /// Documents with no Actor field and without both OldType and NewType get null, so their
        /// children are not visited from here.
        /// </summary>
        public static BsonDocument Remap(this BsonDocument a, DataBundle b)
        {
            if (a == null)
            {
                return null;
            }

            // The branch tests read a while the helpers receive c, a new document built from a's
            // elements, so replacing a top-level field does not touch a.
            var c = new BsonDocument(a);
            BsonDocument d = null;

            if (c.Contains("Actor"))
            {
                if (a["Actor"] == "Plugin")
                {
                    d = RemapPlugin(c, b);
                }
                else if (a["Actor"] == "Filter")
                {
                    d = RemapFilter(c, b);
                }
                else
                {
                    d = RemapActor(c, b);
                }
            }
            else if (c.Contains("OldType") && c.Contains("NewType"))
            {
                d = RemapChildren(c, b);
            }

            return d;
        }

        /// <summary>
        /// Each Parameters entry and ClassName must be a string holding JSON, since AsString throws
        /// for other BSON types.
        /// </summary>
        private static BsonDocument RemapPlugin(BsonDocument a, DataBundle b)
        {
            var c = a["ClassName"];
            var d = a["Transaction"];
            var e = a["Parameters"] as BsonArray;

            if (c == null || d == null || e == null)
            {
                return null;
            }

            // The key joins simple names, for example "Foo.Save(A, B)", and identifies a document
            // already remapped in b.Documents.
            var f = GetPluginKey(a);

            if (string.IsNullOrEmpty(f))
            {
                return null;
            }

            // A plugin whose key is already stored returns the stored document before
            // EnsureNotMapped runs.
            if (b.Documents.ContainsKey(f))
            {
                return b.Documents[f];
            }

            EnsureNotMapped(b, f, "PluginCommand");

            var g = false;
            var h = new List<BsonValue>();

            // Parameters that do not parse or do not change are kept as their original strings, so
            // the list keeps the same order and count.
            foreach (var j in e)
            {
                var k = RemapJson(j.AsString, b);
                if (k != null)
                {
                    g = true;
                    h.Add(k);
                }
                else
                {
                    h.Add(j.AsString);
                }
            }

            var i = RemapJson(c.AsString, b);
            if (i != null)
            {
                c = i;
                g = true;
            }

            if (g)
            {
                // The rebuilt document keeps only these four fields; any other field of the plugin
                // document is dropped.
                a = new BsonDocument(new Dictionary<string, object>
                {
                    {"Actor", "Plugin"},
                    {"ClassName", c},
                    {"Transaction", d.AsString},
                    {"Parameters", h}
                });

                // The key is recomputed because the names changed, and a document already stored
                // under the new key wins over the rebuilt one.
                f = GetPluginKey(a);
                if (b.Documents.ContainsKey(f))
                {
                    return b.Documents[f];
                }
                return a;
            }

            return null;
        }

        private static BsonDocument RemapFilter(BsonDocument a, DataBundle b)
        {
            if (a == null || !a.Contains("ClassName"))
            {
                return null;
            }

            var c = a["ClassName"].AsString;
            // Only the part of ClassName before the first comma is checked, for example
            // "Ns.Filter" from "Ns.Filter, Asm".
            EnsureNotMapped(b, c.Split(',')[0], "FilterCategoryName");

            var d = false;
            string e;
            // Brace-style family names are resolved only when there are no Categories, because
            // categories are remapped one by one below.
            e = ResolveAlias(b.Aliases, c, true, !a.Contains("Categories"));
            if (e != null)
            {
                a["ClassName"] = e;
                d = true;
            }

            if (a.Contains("Categories"))
            {
                var f = new BsonArray();
                var g = a["Categories"].AsBsonArray;
                if (g != null)
                {
                    // Each category must be a BSON document; the new array replaces Categories
                    // even when no category changed.
                    foreach (BsonDocument h in g)
                    {
                        var i = Remap(h, b);
                        if (i != null)
                        {
                            d = true;
                            f.Add(i);
                        }
                        else
                        {
                            f.Add(h);
                        }
                    }
                }

                a["Categories"] = f;
            }

            if (d)
            {
                return a;
            }
            return null;
        }

        /// <summary>
        /// If the string is not valid JSON, parsed stays null and Remap returns null, so the caller
        /// keeps the original string.
        /// </summary>
        private static string RemapJson(string a, DataBundle b)
        {
            BsonDocument parsed;
            BsonDocument.TryParse(a, out parsed);
            var c = Remap(parsed, b);
            if (c == null)
            {
                return null;
            }

            var d = c.ToString();
            if (d.Length == 0)
            {
                return null;
            }

            return d;
        }

        private static BsonDocument RemapActor(BsonDocument a, DataBundle b)
        {
            if (!a.Contains("Actor"))
            {
                return RemapChildren(a, b);
            }

            // The actor name is normalized first, so the converter lookup, validation and property
            // keys all use the form without assembly text.
            var c = NormalizeName(a["Actor"].AsString);
            EnsureNotMapped(b, c, "ActorClassName");
            var d = a;
            var e = false;

            // The converter flag is set even when the converter fails or returns null, so property
            // renaming is skipped for any actor that has an entry.
            if (b.Entries.ContainsKey(c))
            {
                d = ApplyConverter(d, b, c) ?? d;
                e = true;
            }

            d = RemapChildren(d, b) ?? d;

            if (!e)
            {
                d = RenameProperties(d, b, c) ?? d;
            }

            return d;
        }

        /// <summary>
        /// The out flag reports whether any nested document or array changed; the returned array is
        /// always a new one with the same number of elements.
        /// </summary>
        private static BsonArray RemapArray(BsonArray a, DataBundle b, out bool c)
        {
            c = false;

            if (a == null)
            {
                return null;
            }

            var d = new BsonArray();

            foreach (var f in a)
            {
                // Elements that are neither documents nor arrays are copied as they are; the
                // returned array is used only when something changed.
                if (f is BsonDocument)
                {
                    var h = f as BsonDocument;
                    var i = Remap(h, b);

                    // A document that Remap leaves alone is kept, and only a different instance
                    // counts as a change.
                    if (i == null)
                    {
                        i = h;
                    }
                    else if (i != h)
                    {
                        c = true;
                    }

                    d.Add(i);
                }
                else if (f is BsonArray)
                {
                    var g = false;

                    d.Add(RemapArray(f as BsonArray, b, out g));

                    if (g)
                    {
                        c = true;
                    }
                }
                else
                {
                    d.Add(f);
                }
            }

            return d;
        }

        private static BsonDocument RemapChildren(BsonDocument a, DataBundle b)
        {
            // Changes are gathered first and applied after the loop, so a is not modified while it
            // is being enumerated.
            var c = new Dictionary<string, BsonValue>();

            foreach (var e in a)
            {
                var f = e.Name;

                // Only document and array values are visited; scalar fields are left as they are.
                if (e.Value is BsonDocument)
                {
                    var g = e.Value as BsonDocument;
                    var i = Remap(g, b);

                    if (i != null && g != i)
                    {
                        c.Add(f, i);
                    }
                }
                else if (e.Value is BsonArray)
                {
                    var g = false;
                    var h = RemapArray(e.Value as BsonArray, b, out g);

                    if (g)
                    {
                        c.Add(f, h);
                    }
                }
            }

            foreach (var i in c)
            {
                a[i.Key] = i.Value;
            }

            if (c.Count > 0)
            {
                return a;
            }

            return null;
        }

        /// <summary>
        /// The converter receives the document as a dictionary and builds a new one; any exception
        /// yields null, so RemapActor keeps the unconverted document.
        /// </summary>
        private static BsonDocument ApplyConverter(BsonDocument a, DataBundle b, string c)
        {
            try
            {
                var d = b.Entries[c].Invoke(a.ToDictionary());

                if (d == null)
                {
                    return null;
                }

                var e = new BsonDocument(d);


                // When the source has a Category, the listed fields that the converter dropped are
                // copied back. For example, a source with Category and ClassName and a result of
                // {X: 1} ends with X, Category and ClassName.
                if (a.Contains("Category"))
                {
                    foreach (var x in new[]
                    {
                        "Category",
                        "ClassName",
                        "OldType",
                        "NewType",
                        "NewValue"
                    })
                    {
                        if (!e.Contains(x) && a.Contains(x))
                        {
                            e[x] = a[x];
                        }
                    }
                }

                return e;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Properties are looked up under "Actor.Property". An Options hit removes the property,
        /// and a Labels hit renames it to the last dotted segment of the label, so the label
        /// "Ns.Actor.NewProp" gives "NewProp".
        /// </summary>
        private static BsonDocument RenameProperties(BsonDocument a, DataBundle b, string c)
        {
            var d = new Dictionary<string, BsonElement>();
            var e = new List<string>();

            foreach (var f in a)
            {
                var g = f.Name;
                var h = c + "." + g;
                if (b.Options.ContainsKey(h))
                {
                    e.Add(g);
                }
                else if (b.Labels.ContainsKey(h))
                {
                    g = b.Labels[h].Split('.').Last();
                    d.Add(f.Name, new BsonElement(g, f.Value));
                }
            }

            // Removals change a in place but do not make the method return a; it returns null when
            // only removals happened.
            foreach (var i in e)
            {
                a.Remove(i);
            }

            // Each old name is removed before its renamed element is appended, so renamed
            // properties move to the end of the document.
            foreach (var i in d)
            {
                a.Remove(i.Key);
                a.Add(i.Value);
            }

            // An alias for the actor name replaces the Actor field and counts as a change even
            // with no renamed properties.
            var j = ResolveAlias(b.Aliases, c, true, true);
            if (j != null)
            {
                a["Actor"] = j;
                return a;
            }

            if (d.Count > 0)
            {
                return a;
            }

            return null;
        } 

        /// <summary>
        /// Looks up an alias for b and returns the rewritten name, or null when nothing matches.
        /// The flag c enables the dotted-prefix fallback, and d enables brace-style family names.
        /// </summary>
        private static string ResolveAlias(Dictionary<string, string> a, string b, bool c = true, bool d = false)
        {
            if (b.Contains("+"))
            {
                b = NormalizeName(b);
            }

            if (a.ContainsKey(b))
            {
                return a[b];
            }

            // Family Type with Substitute Categories
            if (d && b.Contains("{"))
            {
                // The base name before the first "{" and each "}{"-separated part inside the
                // braces are resolved separately, and the braces are rebuilt only if at least one
                // part changed.
                var e = b.IndexOf("{");
                var f = b.LastIndexOf("}");
                var g = b.Substring(0, e);
                var h = b.Substring(
                    e + 2,
                    f - e - 2
                ).Split(
                    new string[] { "}{" },
                    StringSplitOptions.RemoveEmptyEntries
                ).ToList();

                var i = false;

                var j = ResolveAlias(a, g, c, false);
                if (j != null)
                {
                    g = j;
                    i = true;
                }

                for (int k = 0; k < h.Count; ++k)
                {
                    var l = ResolveAlias(a, h[k], c, false);
                    if (l != null)
                    {
                        h[k] = l;
                        i = true;
                    }
                }

                if (i == true)
                {
                    return g + "{" + h.Aggregate((x, y) => x + "}{" + y) + "}";
                }

                return null;
            }

            // When the name holds the separator from StringTable.GetString228, only the text
            // before it is looked up, and the rest, separator included, is appended unchanged.
            if (b.Contains(StringTable.GetString228()))
            {
                var e = b.IndexOf(StringTable.GetString228());
                var n = b.Substring(0, e);
                if (a.ContainsKey(n))
                {
                    n = a[n];
                    return n + b.Substring(e);
                }
            }

            if (c)
            {
                // Shorter dotted prefixes are tried from the right. With the alias "Old.Ns" to
                // "New.Ns", the name "Old.Ns.Type.Member" misses on "Old.Ns.Type" and then gives
                // "New.Ns.Type.Member".
                var o = b.LastIndexOf('.');
                while (o > 0)
                {
                    var p = b.Substring(0, o);
                    if (a.ContainsKey(p))
                    {
                        return a[p] + b.Substring(o);
                    }

                    o = p.LastIndexOf('.');
                }
            }

            return null;
        }

        /// <summary>
        /// Options is checked before Defaults, so a name found in both reports Options; the message
        /// gives the name, the kind passed in c and the mapped value.
        /// </summary>
        private static void EnsureNotMapped(DataBundle a, string b, string c)
        {
            var d = "";
            if (a.Options.ContainsKey(b))
            {
                d = "Already mapped in Step_00Class! - " + b + "(" + c + "): " + a.Options[b];
            }
            else if (a.Defaults.ContainsKey(b))
            {
                d = "Already mapped in Step_01Class! - " + b + "(" + c + "): " + a.Defaults[b];
            }

            if (!string.IsNullOrWhiteSpace(d))
            {
                throw new ValidationException(d);
            }
        }

        private static string GetPluginKey(BsonDocument a)
        {
            var b = a["ClassName"];
            var c = a["Transaction"];
            var d = a["Parameters"] as BsonArray;

            if (b == null || c == null || d == null)
            {
                return null;
            }

            // One specific transaction name leaves out the transaction part, so the key becomes
            // "Foo(A, B)" rather than "Foo.Save(A, B)".
            var e = c.ToString();
            if (e == "Rebar's ShapeDrivenAccessor")
            {
                e = "";
            }
            else
            {
                e = "." + e;
            }

            var f = GetSimpleName(b.AsString);
            var g = "";
            var h = d.Select(x => GetSimpleName(x.AsString)).ToList();
            if (h.Count > 0)
            {
                g = h.Aggregate((x, y) => x + ", " + y);
            }

            return f + e + "(" + g + ")";
        }

        /// <summary>
        /// Parses a JSON string and returns its ClassName up to the first comma, or "" when the
        /// string does not parse.
        /// </summary>
        private static string GetSimpleName(string a)
        {
            var b = "";

            BsonDocument c;
            if (BsonDocument.TryParse(a, out c))
            {
                var g = c["ClassName"];
                if (g == null)
                {
                    return "";
                }

                b = g.ToString();
                var h = b.IndexOf(',');
                if (h > 0)
                {
                    b = b.Substring(0, h);
                }
            }
            else
            {
                return "";
            }

            // Generic names lose everything from the backtick and get their category names in
            // angle brackets. For example, "Foo`1, Asm" with one category "Bar, Asm" gives
            // "Foo<Bar>".
            var d = b.IndexOf('`');

            if (d < 0)
            {
                return b;
            }

            b = b.Substring(0, d);

            if (!c.Contains("Categories"))
            {
                return b;
            }

            var e = c["Categories"] as BsonArray;
            if (e == null)
            {
                return b;
            }

            var f = e.Select(x => BsonTypeResolution.BsonDocumentExtensions.GetSimpleName(x.ToString())).Aggregate((x, y) => x + ", " + y);

            return b + "<" + f + ">";
        }

        /// <summary>
        /// Removes assembly text after the first comma. For brace names, the text from the second
        /// character after the first "{" up to the last "}" is split on "}{", each part is
        /// normalized, and the result is rejoined with single braces.
        /// </summary>
        private static string NormalizeName(string a)
        {
            if (a.Contains("{"))
            {
                var b = a.IndexOf("{");
                var c = a.LastIndexOf('}');

                var d = a.Substring(0, b);
                var e = a.Substring(
                    b + 2,
                    c - b - 2
                ).Split(
                    new string[] { "}{" },
                    StringSplitOptions.RemoveEmptyEntries
                ).Select(
                    x => BsonTypeResolution.BsonDocumentExtensions.NormalizeName(x)
                ).ToList();

                return d + "{" + e.Aggregate((x, y) => x + "}{" + y) + "}";
            }

            return a.Split(',')[0];
        }
    }
}
