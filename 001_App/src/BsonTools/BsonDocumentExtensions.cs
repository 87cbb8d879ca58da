/*
 * Rewrites BSON documents that describe quantities, formulas and references by mapping their
 * identifiers through lookup tables in a RecordStore, and adds or removes a type-marker field.
 * ResolveDocument is the entry point. It reads a discriminator field and passes a new document to
 * the formula, reference, unit or embedded handler. These handlers call back into ResolveDocument
 * for nested documents, arrays and JSON held in strings, so resolution is recursive. Throughout, a
 * null result means nothing changed, and callers keep their input. The store's tables are only
 * looked up: Documents by a key built from value and tag tokens, Headers for identifier
 * replacements, Entries for callable conversions, and Notes, Labels and Comments for removal,
 * renaming and errors.
 */
using MongoDB.Bson;
using MongoDB.Bson.IO;
using System;
using System.Collections.Generic;
using System.Linq;
using Resources;
using Diagnostics;
using Model.Transforms;
using Annotations;

namespace BsonTools
{
    public static class BsonDocumentExtensions
    {
        /// <summary>
        /// Sets the marker field to Cloner's marker, overwriting any value already there; a null
        /// document is ignored.
        /// </summary>
        public static void WriteTypeMarker(this BsonDocument doc)
        {
            if (doc != null)
            {
                doc[StringTable.Text2815()] = Cloner.GetTypeMarker();
            }
        }
        /// <summary>
        /// Writes the marker as a name/value pair, so the writer must be inside a document at a
        /// point where a field name is expected; a null writer is ignored.
        /// </summary>
        public static void WriteTypeMarker(this IBsonWriter writer)
        {
            if (writer != null)
            {
                writer.WriteName(StringTable.Text2815());
                writer.WriteString(Cloner.GetTypeMarker());
            }
        }
        public static void RemoveTypeMarker(this BsonDocument doc)
        {
            if (doc != null)
            {
                doc.Remove(StringTable.Text2815());
            }
        }
        /// <summary>
        /// Returns null both for a null input and when no handler applies or none changed anything.
        /// Documents with neither the discriminator field nor both embedded-marker fields pass
        /// through as null.
        /// </summary>
        public static BsonDocument ResolveDocument(this BsonDocument doc, RecordStore p_cache)
        {
            if (doc == null)
            {
                return null;
            }
            // Handlers work on this new document, so their top-level field assignments leave the
            // caller's document as it was.
            BsonDocument docNew = new BsonDocument(doc);
            BsonDocument docOut = null;
            // The discriminator picks the handler: one value means formula, another means
            // reference, and any other value goes to the unit handler.
            if (docNew.Contains(StringTable.Text2800()))
            {
                if (doc[StringTable.Text2800()] == StringTable.GetCachedText425())
                {
                    docOut = FentetorOp_Formula(docNew, p_cache);
                }
                else if (doc[StringTable.Text2800()] == StringTable.Text2802())
                {
                    docOut = FentetorOp_Ref(docNew, p_cache);
                }
                else
                {
                    docOut = FentetorOp_Unit(docNew, p_cache);
                }
            }
            else if (docNew.Contains(StringTable.Text1438()) && docNew.Contains(StringTable.Text2816()))
            {
                docOut = FentetorOp_Embedded(docNew, p_cache);
            }
            return docOut;
        }
        /// <summary>
        /// A formula needs a value, a unit and an array of tags; if any is missing, it returns
        /// null. The value and each tag are strings holding JSON documents that are resolved
        /// recursively. When at least one changes, a fresh formula document is built. If its new
        /// key is already in p_cache.Documents, the stored document is returned instead.
        /// </summary>
        private static BsonDocument FentetorOp_Formula(BsonDocument doc, RecordStore p_cache)
        {
            BsonValue bvValue = doc.GetValue(StringTable.Text2803(), null);
            BsonValue bvUnit = doc.GetValue(StringTable.Text2804(), null);
            BsonArray bvaTags = doc.GetValue(StringTable.Text2805(), null) as BsonArray;
            if (bvValue != null && bvUnit != null && bvaTags != null)
            {
                // The key is looked up before any resolving, so a formula already in Documents
                // returns at once without its tags being touched.
                string key = GetFentetorOpCacheKey(doc);
                if (string.IsNullOrEmpty(key))
                {
                    return null;
                }
                else if (p_cache.Documents.ContainsKey(key))
                {
                    return p_cache.Documents[key];
                }
                else
                {
                    // Throws StorageException when the key is listed in Notes or Comments, which
                    // stops the whole resolution.
                    CheckConvParameterUnit(p_cache, key, StringTable.Text2817());

                    bool foundUnitToTransfer = false;
                    List<BsonValue> newTags = new List<BsonValue>();
                    // Each tag must be a BSON string, because AsString throws for other types;
                    // tags that don't resolve are kept unchanged.
                    foreach (var tagItem in bvaTags)
                    {
                        string transferuri = TransferEmbeddedOrRefOrFormula(tagItem.AsString, p_cache);
                        if (transferuri != null)
                        {
                            foundUnitToTransfer = true;
                            newTags.Add(transferuri);
                        }
                        else
                        {
                            newTags.Add(tagItem.AsString);
                        }
                    }
                    // Convert value
                    {
                        string transferuri = TransferEmbeddedOrRefOrFormula(bvValue.AsString, p_cache);
                        if (transferuri != null)
                        {
                            bvValue = transferuri;
                            foundUnitToTransfer = true;
                        }
                    }
                    // When nothing resolved, null is returned, and the caller keeps the input, not
                    // the cache-free copy.
                    if (foundUnitToTransfer)
                    {
                        doc = new BsonDocument(new Dictionary<string, object>()
                        {
                            {StringTable.Text2800(),StringTable.GetCachedText425() },
                            {StringTable.Text2803(),bvValue },
                            {StringTable.Text2804(),bvUnit.AsString },
                            {StringTable.Text2805(),newTags}

                        });
                        // The key is rebuilt from the resolved tokens, so two formulas that differ
                        // only in identifiers that map to the same target find the same cached
                        // document.
                        key = GetFentetorOpCacheKey(doc);
                        if (p_cache.Documents.ContainsKey(key))
                        {
                            return p_cache.Documents[key];
                        }
                        return doc;
                    }
                    else
                    {
                        return null;
                    }
                }
            }
            return null;
        }
        /// <summary>
        /// Maps the reference string through p_cache.Headers and resolves each document in the
        /// optional embedded array. The document is edited in place and returned only if something
        /// changed.
        /// </summary>
        private static BsonDocument FentetorOp_Ref(BsonDocument doc, RecordStore p_cache)
        {
            if (doc == null || !doc.Contains(StringTable.Text117()))
            {
                return null;
            }
            // The unit check uses only the part before the first comma of the reference text.
            string refkey = doc[StringTable.Text117()].AsString.Split(',').First();
            CheckConvParameterUnit(p_cache, refkey, StringTable.Text2818());
            bool changed = false;
            // Full reconstruction of bracketed references is requested only when the document has
            // no embedded array to resolve separately.
            string quantity = TransferRefStr(p_cache.Headers, doc[StringTable.Text117()].AsString, true, !doc.Contains(StringTable.Text2806()));
            if (quantity != null)
            {
                doc[StringTable.Text117()] = quantity;
                changed = true;
            }
            // The array is rebuilt and reassigned even when no element changed; the changed flag
            // alone decides whether the caller sees the document.
            if (doc.Contains(StringTable.Text2806()))
            {
                BsonArray energies = new BsonArray();
                BsonArray oldEnergies = doc[StringTable.Text2806()].AsBsonArray;
                if (oldEnergies != null)
                {
                    // Every element must be a document, because the foreach cast throws on any
                    // other BSON type.
                    foreach (BsonDocument bv in oldEnergies)
                    {
                        BsonDocument t = ResolveDocument(bv, p_cache);
                        if (t != null)
                        {
                            changed = true;
                            energies.Add(t);
                        }
                        else
                        {
                            energies.Add(bv);
                        }
                    }
                }

                doc[StringTable.Text2806()] = energies;
            }
            if (changed)
            {
                return doc;
            }
            return null;
        }
        /// <summary>
        /// Looks up a replacement for quantity in dict and returns null when none applies. It tries
        /// four ways in order: an exact match after optional normalizing, a bracketed form rebuilt
        /// from mapped parts, a replacement of the text left of a separator, and the longest dotted
        /// prefix.
        /// </summary>
        private static string TransferRefStr(Dictionary<string, string> dict, string quantity, bool parseastoken = true, bool outputfullwhennotfound = false)
        {
            // Text containing this marker is first normalized by TransferQuantityToken, so lookups
            // use the same trimmed form the keys were built from.
            if (quantity.Contains(StringTable.Text289()))
            {
                quantity = TransferQuantityToken(quantity);
            }
            if (dict.ContainsKey(quantity))
            {
                return dict[quantity];
            }
            else
            {
                // In full mode, a bracketed value is split into a head and a parameter list. The
                // code skips two characters after the opening marker and stops at the last closing
                // marker. Each part is mapped on its own, and the result is rebuilt only if at
                // least one part mapped.
                if (outputfullwhennotfound && quantity.Contains(StringTable.Text294()))
                {
                    int firstidx = quantity.IndexOf(StringTable.Text294());
                    int lastbracket = quantity.LastIndexOf(StringTable.Text2820());
                    string newuri = quantity.Substring(0, firstidx);
                    List<string> actualparams = quantity.Substring(firstidx + 2, lastbracket - firstidx - 2).Split(new string[] { StringTable.Text2821() }, StringSplitOptions.RemoveEmptyEntries).ToList();
                    bool paramchanged = false;
                    // Parts are looked up with full mode off, so nested brackets inside a
                    // parameter are not rebuilt again.
                    string newtoken = TransferRefStr(dict, newuri, parseastoken, false);
                    if (newtoken != null)
                    {
                        newuri = newtoken;
                        paramchanged = true;
                    }
                    for (int i = 0; i < actualparams.Count; i++)
                    {
                        string newtoken_2 = TransferRefStr(dict, actualparams[i], parseastoken, false);
                        if (newtoken_2 != null)
                        {
                            actualparams[i] = newtoken_2;
                            paramchanged = true;
                        }
                    }
                    if (paramchanged)
                    {
                        return newuri + StringTable.Text294() + actualparams.Aggregate((old, newer) => old + StringTable.Text2821() + newer) + StringTable.Text2820();
                    }
                }
                else
                {
                    // Only the text before the first separator is looked up, and the separator and
                    // everything after it are kept as they were.
                    if (quantity.Contains(StringTable.Text297()))
                    {
                        int idx = quantity.IndexOf(StringTable.Text297());
                        string unitleft = quantity.Substring(0, idx);
                        if (dict.ContainsKey(unitleft))
                        {
                            unitleft = dict[unitleft];
                            return unitleft + quantity.Substring(idx);
                        }
                    }
                    // Dotted prefixes are tried from longest to shortest. For example, "a.b.c"
                    // with dict holding "a.b" → "x" returns "x.c". A prefix starting at index 0 is
                    // never tried, because the loop stops when idx reaches 0.
                    if (parseastoken)
                    {
                        int idx = quantity.LastIndexOf('.');
                        while (idx > 0)
                        {
                            string left = quantity.Substring(0, idx);
                            if (dict.ContainsKey(left))
                            {
                                return dict[left] + quantity.Substring(idx);
                            }
                            idx = left.LastIndexOf('.');
                        }
                    }
                }
                return null;
            }
        }
        /// <summary>
        /// Rebuilds an array by resolving each document and recursing into nested arrays; scalar
        /// elements are copied as they are. p_modified reports whether any element actually
        /// changed.
        /// </summary>
        private static BsonArray FentetorOp_Arr(BsonArray a, RecordStore p_cache, out bool p_modified)
        {
            p_modified = false;
            if (a == null)
            {
                return null;
            }
            else
            {
                BsonArray quantities = new BsonArray();
                foreach (BsonValue bv in a)
                {
                    if (bv is BsonDocument)
                    {
                        BsonDocument doc = bv as BsonDocument;
                        BsonDocument docNew = ResolveDocument(doc, p_cache);
                        if (docNew == null)
                        {
                            docNew = doc;
                        }
                        else if (docNew != doc)
                        {
                            p_modified = true;
                        }
                        quantities.Add(docNew);
                    }
                    else if (bv is BsonArray)
                    {
                        bool modified = false;
                        // Nested arrays are always rebuilt, and their modified flag is carried up
                        // to the caller.
                        quantities.Add(FentetorOp_Arr(bv as BsonArray, p_cache, out modified));
                        if (modified) p_modified = true;
                    }
                    else
                    {
                        quantities.Add(bv);
                    }
                }
                return quantities;
            }
        }
        /// <summary>
        /// Resolves every field that holds a document or an array. Replacements are gathered first
        /// and written after the loop, so doc isn't changed while it is being enumerated. Scalar
        /// fields are left alone.
        /// </summary>
        private static BsonDocument FentetorOp_Embedded(BsonDocument doc, RecordStore p_cache)
        {
            Dictionary<string, BsonValue> embed_replacements = new Dictionary<string, BsonValue>();
            foreach (var el in doc)
            {
                string elname = el.Name;
                if (el.Value is BsonDocument)
                {
                    BsonDocument elvalue = el.Value as BsonDocument;
                    BsonDocument doc_converted = ResolveDocument(elvalue, p_cache);
                    if (doc_converted != null && elvalue != doc_converted)
                        embed_replacements.Add(elname, doc_converted);
                }
                else if (el.Value is BsonArray)
                {
                    bool modified = false;
                    BsonArray ba = FentetorOp_Arr(el.Value as BsonArray, p_cache, out modified);
                    if (modified)
                        embed_replacements.Add(elname, ba);
                }
            }
            foreach (KeyValuePair<string, BsonValue> rpl in embed_replacements)
                doc[rpl.Key] = rpl.Value;
            if (embed_replacements.Count > 0)
                return doc;
            return null;
        }

        /// <summary>
        /// Runs the conversion stored under strop in p_cache.Entries on the document as a
        /// dictionary. A missing entry, a thrown exception or a null result all give null, so the
        /// caller keeps its input.
        /// </summary>
        private static BsonDocument FentetorOp_Ref(BsonDocument doc, RecordStore p_cache, string strop)
        {
            try
            {
                var result = p_cache.Entries[strop].Invoke(doc.ToDictionary());
                if (result == null)
                {
                    return null;
                }
                BsonDocument newdoc = new BsonDocument(result);
                // When the input has this field, the five listed fields are copied from the input
                // into the result wherever the conversion left them out; fields the conversion
                // produced are not overwritten.
                if (doc.Contains(StringTable.Text255()))
                {
                    string[] elementnames = new string[] { StringTable.Text255(), StringTable.GetCachedText432(), StringTable.Text117(), StringTable.Text260(), StringTable.Text258() };
                    foreach (var elementname in elementnames)
                    {
                        if (!newdoc.Contains(elementname) && doc.Contains(elementname))
                            newdoc[elementname] = doc[elementname];
                    }
                }
                return newdoc;
            }
            catch
            {
                return null;
            }
        }
        /// <summary>
        /// Once past the first check, it always returns a document, either converted or the input
        /// itself, so ResolveDocument reports this branch as a result even when nothing was
        /// converted.
        /// </summary>
        private static BsonDocument FentetorOp_Unit(BsonDocument doc, RecordStore p_cache)
        {
            if (!doc.Contains(StringTable.Text2800()))
            {
                return FentetorOp_Embedded(doc, p_cache);
            }
            // The key is the discriminator value normalized, so a value with trailing
            // comma-separated parts matches the bare identifier.
            string strKey = TransferQuantityToken(doc[StringTable.Text2800()].AsString);
            CheckConvParameterUnit(p_cache, strKey, StringTable.Text2819());
            bool foundToTransfer = false;

            BsonDocument newDoc = doc;
            // Field renaming and removal through ApplyMatchingGlobalConv run only when no Entries
            // conversion exists for the key, even if that conversion fails and returns null.
            if (p_cache.Entries.ContainsKey(strKey))
            {// Global conversion has higher priority
                newDoc = FentetorOp_Ref(newDoc, p_cache, strKey) ?? newDoc;
                foundToTransfer = true;
            }
            // Nested fields are resolved after any conversion, so documents produced by the
            // conversion are resolved too.
            newDoc = FentetorOp_Embedded(newDoc, p_cache) ?? newDoc;

            if (!foundToTransfer)
            {
                newDoc = ApplyMatchingGlobalConv(newDoc, p_cache, strKey) ?? newDoc;
            }
            return newDoc;
        }
        /// <summary>
        /// Each field name is combined with strKey into a lookup key. Fields whose key is in Notes
        /// are removed, and fields whose key is in Labels are renamed to the last dotted segment of
        /// the label. The discriminator is then remapped through Headers in full mode.
        /// </summary>
        private static BsonDocument ApplyMatchingGlobalConv(BsonDocument doc, RecordStore p_cache, string strKey)
        {
            Dictionary<string, BsonElement> renamed = new Dictionary<string, BsonElement>();
            List<string> removed = new List<string>();
            // The changes are gathered first, because removing or adding elements during this
            // foreach would disturb the enumeration.
            foreach (BsonElement el in doc)
            {
                string elname = el.Name;
                string key = string.Concat(strKey, StringTable.Text166(), elname);
                if (p_cache.Notes.ContainsKey(key))
                {
                    removed.Add(elname);
                }
                else if (p_cache.Labels.ContainsKey(key))
                {
                    elname = p_cache.Labels[key].Split('.').Last();
                    renamed.Add(el.Name, new BsonElement(elname, el.Value));
                }
            }
            // Removals alone make the method return null, but doc is already changed in place;
            // FentetorOp_Unit falls back to this same object, so the removals still take effect.
            foreach (string name in removed)
            {
                doc.Remove(name);
            }
            foreach (KeyValuePair<string, BsonElement> rpl in renamed)
            {
                // The old name is removed before the renamed element is added, so a field may be
                // renamed to its own name; if the new name belongs to another field, Add throws
                // rather than overwriting.
                doc.Remove(rpl.Key);
                doc.Add(rpl.Value);
            }
            string newuri = TransferRefStr(p_cache.Headers, strKey, true, true);
            if (newuri != null)
            {
                doc[StringTable.Text2800()] = newuri;
                return doc;
            }
            else if (renamed.Count > 0)
                return doc;
            else
                return null;
        }
        /// <summary>
        /// Builds the cache key as the value token, then a separator and the unit (or nothing for
        /// one particular unit value), then the tag tokens joined and wrapped in closing markers.
        /// For example, value V, unit U and tags T1, T2 give V + sep + U + open + T1 + join + T2 +
        /// close.
        /// </summary>
        private static string GetFentetorOpCacheKey(BsonDocument doc)
        {
            BsonValue bvValue = doc[StringTable.Text2803()];
            BsonValue bvUnit = doc[StringTable.Text2804()];
            BsonArray bvaTags = doc[StringTable.Text2805()] as BsonArray;
            if (bvValue == null || bvUnit == null || bvaTags == null)
                return null;
            string strKey = bvUnit.ToString();
            if (strKey == StringTable.CachedString1026())
                strKey = StringTable.Text010();
            else
                strKey = StringTable.Text166() + strKey;
            string valueToken = GetValueToken(bvValue.AsString);
            string tagsTokens = StringTable.Text010();
            List<string> eachTagToken = bvaTags.Select(i => GetValueToken(i.AsString)).ToList();
            if (eachTagToken.Count > 0)
                tagsTokens = eachTagToken.Aggregate((a, b) => a + StringTable.Text238() + b);
            strKey = valueToken + strKey + StringTable.Text237() + tagsTokens + StringTable.Text239();
            return strKey;
        }
        /// <summary>
        /// err starts as StringTable.Text010() and becomes a message when p_uri is in Notes, which
        /// is checked first, or else in Comments; a non-blank err is thrown as StorageException.
        /// </summary>
        private static void CheckConvParameterUnit(RecordStore p_cache, string p_uri, string p_key)
        {
            string err = StringTable.Text010();
            if (p_cache.Notes.ContainsKey(p_uri))
            {
                err = StringTable.Text2822() + p_uri + StringTable.Text2823() + p_key + StringTable.Text2824() + p_cache.Notes[p_uri];
            }
            else if (p_cache.Comments.ContainsKey(p_uri))
            {
                err = StringTable.Text2822() + p_uri + StringTable.Text2823() + p_key + StringTable.Text2825() + p_cache.Comments[p_uri];
            }
            if (!string.IsNullOrWhiteSpace(err))
                throw new StorageException(err);
        }
        /// <summary>
        /// Reduces a JSON document string to an identifier token. It parses the string, takes its
        /// reference field up to the first comma, and cuts at a backtick. It returns
        /// StringTable.Text010() when parsing fails or the field is absent.
        /// </summary>
        private static string GetValueToken(string a)
        {
            string unit = StringTable.Text010();
            BsonDocument bsonDoc;
            if (BsonDocument.TryParse(a, out bsonDoc))
            {
                BsonValue bsonValue = bsonDoc.GetValue(StringTable.Text117(), null);
                if (bsonValue == null)
                    return StringTable.Text010();

                // The comma cut applies only when the comma sits after position 0, so text that
                // begins with a comma is kept whole.
                unit = bsonValue.ToString();
                int indexOfBracket1 = unit.IndexOf(',');
                if (indexOfBracket1 > 0)
                    unit = unit.Substring(0, indexOfBracket1);
            }
            else
                return StringTable.Text010();
            // Text without a backtick is returned as is. With one, only the part before it is
            // kept, and any embedded array adds bracketed parameter tokens.
            int indexOfOpen = unit.IndexOf('`');
            if (indexOfOpen < 0)
                return unit;
            unit = unit.Substring(0, indexOfOpen);
            if (!bsonDoc.Contains(StringTable.Text2806()))
                return unit;
            BsonArray embeddedJson = bsonDoc[StringTable.Text2806()] as BsonArray;
            if (embeddedJson == null)
                return unit;
            // Each embedded element is turned back into JSON text and tokenized recursively. For
            // example, base "x" with elements giving A and B yields "x" + open + A + join + B +
            // close.
            string actualParamStr = embeddedJson.Select(q => GetValueToken(q.ToString())).Aggregate((old, newer) => old + StringTable.Text238() + newer);
            return unit + StringTable.Text242() + actualParamStr + StringTable.Text243();
        }
        /// <summary>
        /// Bridges string-held JSON into ResolveDocument and returns the resolved document as JSON
        /// text, or null when the string isn't a document or nothing changed.
        /// </summary>
        private static string TransferEmbeddedOrRefOrFormula(string a, RecordStore p_cache)
        {
            BsonDocument doc = null;
            // The parse result isn't checked, because a failed parse leaves doc null and
            // ResolveDocument returns null for it.
            BsonDocument.TryParse(a, out doc);
            BsonValue t = ResolveDocument(doc, p_cache);
            if (t == null)
                return null;
            string output = t.ToString();
            if (output.Length == 0)
                return null;
            else
                return output;
        }

        /// <summary>
        /// Normalizes a quantity reference. Plain text keeps only the part before its first comma,
        /// for example "a,b" becomes "a". Bracketed text keeps its head and normalizes each
        /// parameter recursively.
        /// </summary>
        private static string TransferQuantityToken(string a)
        {
            if (a.Contains(StringTable.Text294()))
            {
                int indexOfOpen = a.IndexOf(StringTable.Text294());
                int lastBracket = a.LastIndexOf(StringTable.Text2820());
                string newuri = a.Substring(0, indexOfOpen);
                // As in TransferRefStr, the parameter list starts two characters after the opening
                // marker and ends at the last closing marker; empty entries are dropped before the
                // list is joined again.
                List<string> actualparams = a.Substring(indexOfOpen + 2, lastBracket - indexOfOpen - 2).Split(new string[] { StringTable.Text2821() }, StringSplitOptions.RemoveEmptyEntries).Select(x => TransferQuantityToken(x)).ToList();
                return newuri + StringTable.Text294() + actualparams.Aggregate((old, newer) => old + StringTable.Text2821() + newer) + StringTable.Text2820();
            }
            else
            {
                return a.Split(new char[] { ',' }).First();
            }
        }
    }
}
