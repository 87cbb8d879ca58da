/*
 * Compares an original collection with a replacement collection and packs the outcome into a
 * TraceSnapshot. It uses several strategies: pairing by position, matching by key, matching by
 * report text and subtitle, and plain equality matching. CompareAll picks among them, and every
 * path first runs TryHandleEmpty so that an empty or null side returns early. The key-based entry
 * points all end in CompareKeyed. Many entry points deep-clone the caller's settings before using
 * them, while CompareObjects and CompareByKey pass them on as given.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Analytics;
using App.Contracts3;
using App.Metrics2;
using Comparers;
using DataBuilders;
using Diagnostics;
using Reflection.Documentation;
using Resources;

namespace Diffing
{
    /// <summary>
    /// Snapshots are built with six arguments. Going by how CompareContents reads them back, these
    /// are Events, Attributes, Links, the settings, Nodes and Tags, in that order. Each input check
    /// below that rejects input logs a message before returning null.
    /// </summary>
    public static class Differ
    {
        /// <summary>
        /// Pairs the original and replacement items by position, so both sequences must have the
        /// same count and the same order.
        /// </summary>
        public static TraceSnapshot CompareSequences(IEnumerable<object> d, IEnumerable<object> e, TraceSettings f = null)
        {
            TraceSnapshot g = null;
            // If either side is null or empty, the snapshot from TryHandleEmpty is returned
            // without any pairing.
            var h = TryHandleEmpty(d, e, out g, f);
            if (h) { return g; }
            // Unequal counts are rejected with null, because index q must exist in both lists.
            if (d.Count() != e.Count())
            {
                Logger.Warning("Error (x) Unable to integrate. The number of original and replacement objects are not equal.");
                return (null);
            }
            Logger.Info("Note (!) Start integration of genericobject lists.");
            TraceSettings i = f == null ? new TraceSettings() : Cloner.DeepClone(f);
            // The snapshot carries these settings with Enabled set to true, whatever the caller
            // passed.
            i.Enabled = true;
            // Both sides go through Cloner.DeepClone, and the items stored in the snapshot come
            // from these lists, not from the inputs.
            var j = Cloner.DeepClone(d).ToList();
            var k = Cloner.DeepClone(e).ToList();
            var l = new List<object>();
            var m = new List<object>();
            var n = false;
            var o = new List<TraceNode>();
            // Each index is compared once. For example, original[2] is compared only with
            // replacement[2] and never with any other replacement.
            for (int q = 0; q < j.Count(); q++)
            {
                var r = ComparisonExtensions.BuildComparisonEntry(j[q], k[q], i.Sampler); //Give original then replacement in that order.
                var s = r.Children;
                // A comparison entry with children means the pair differs, so the replacement goes
                // to the changed list.
                if (s != null && s.Any())
                {
                    m.Add(k[q]);
                    n = true;
                }
                else if (i.Sampled)
                {
                    l.Add(k[q]);
                }
                o.Add(r);
            }
            // Nodes are kept only when at least one pair differed, even though one node was
            // collected per pair.
            if (n != true) { o = null; }
            // Pairing by position leaves nothing unmatched, so the first two slots are always
            // empty lists here.
            var t = new TraceSnapshot(
                new List<object>(),
                new List<object>(),
                m,
                i,
                o,
                l
            ); 
            return t;
        }

        /// <summary>
        /// Rejects a null event on either side and then compares the two Details collections.
        /// </summary>
        public static TraceSnapshot CompareRoots(TraceEvent d, TraceEvent e, TraceSettings f = null)
        {
            if (d == null)
            { 
                Logger.Error("Error (x) Null original TraceEvent package [NULL_X_00000001].");
                return null;
            }
            if (e == null) 
            { 
                Logger.Error("Error (x) Null original TraceEvent package [NULL_X_00000001]."); 
                return null;
            }
            // The settings are passed on as given; CompareContents clones them itself.
            return CompareContents(d.Details, e.Details, f);
        }

        /// <summary>
        /// Compares entities by report text through CompareEntities and compares everything else by
        /// equality, then merges the two results into one snapshot.
        /// </summary>
        private static TraceSnapshot CompareContents(IEnumerable<object> d, IEnumerable<object> e, TraceSettings f = null)
        {
            TraceSnapshot g = null;
            if (TryHandleEmpty(d, e, out g, f)) { return g; }
            TraceSettings h = f == null ? new TraceSettings() : Cloner.DeepClone(f);
            // Entities and non-entities are split on each side, so the two groups are never
            // matched against each other.
            var i = d.OfType<IEntity>();
            var j = e.OfType<IEntity>();
            var k = d.Where(t => !(t is IEntity));
            var l = e.Where(t => !(t is IEntity));
            var m = CompareEntities(i, j, h);
            // With no non-entity items on either side, the entity result is returned unchanged.
            if (!k.Any() && !l.Any()) { return m; }
            // Non-entity items are matched through MatchBy, using an equality comparer driven by
            // the settings' Sampler.
            var n = Builders.MatchBy<object>(k, l, new ConfigurableEqualityComparer<object>(h.Sampler));
            var o = new List<object>();
            var p = new List<object>();
            // Each entity slot is joined with its MatchBy counterpart: Events with Removed and
            // Attributes with Added. Links, Nodes and Tags come only from the entity comparison.
            p.AddRange(m.Events);
            p.AddRange(n.Removed);
            o.AddRange(m.Attributes);
            o.AddRange(n.Added);
            var r = new TraceSnapshot(p, o, m.Links, h, m.Nodes, m.Tags);
            return r;
        }

        /// <summary>
        /// Matches replacements to originals through ToReport: a replacement's Subtitle names the
        /// original whose Text equals it.
        /// </summary>
        private static TraceSnapshot CompareEntities(IEnumerable<IEntity> d, IEnumerable<IEntity> e, TraceSettings f = null)
        {
            TraceSnapshot h = null;
            if (TryHandleEmpty(d, e, out h, f)) { return h; }
            TraceSettings i = f == null ? new TraceSettings() : Cloner.DeepClone(f);
            var j = e.ToList();
            var k = d.ToList();
            // Originals are indexed by report Text. Items without a Text are left out, and two
            // originals with the same Text make ToDictionary throw.
            var g = k.Where(t => ComparisonExtensions.ToReport(t)?.Text != null).ToDictionary(t => ComparisonExtensions.ToReport(t).Text, t => t);
            var l = new List<IEntity>();
            var m = new List<IEntity>();
            var o = new List<IEntity>();
            var p = new List<TraceNode>();
            foreach (var u in j)
            {
                var v = ComparisonExtensions.ToReport(u);
                // A replacement without a report or without a Subtitle has no original to refer to
                // and goes to the first slot.
                if (v?.Subtitle == null)
                {
                    l.Add(u);
                }
                else if (v.Subtitle == v.Text)
                {
                    // A Subtitle equal to its own Text counts as unchanged, and it is kept only
                    // when Sampled is set.
                    if (i.Sampled) { o.Add(u); }
                }
                else
                {
                    // Any other replacement counts as changed, whether or not its original is
                    // found below.
                    m.Add(u);
                    if (i.Enabled)
                    {
                        // For example, a replacement with Subtitle "A" and Text "B" is compared
                        // with the original whose Text is "A".
                        g.TryGetValue(v.Subtitle, out IEntity ac);
                        if (ac == null) { continue; }
                        // Both sides are compared with their TraceLabel component removed, so that
                        // component takes no part in the differences.
                        var ad = ComparisonExtensions.BuildComparisonEntry(ObjectExtensions.RemoveComponent(ac, typeof(TraceLabel)), ObjectExtensions.RemoveComponent(u, typeof(TraceLabel)), i.Sampler);
                        if (ad.Children.Any()) { p.Add(ad); }
                    }
                }
            }
            // Null, rather than an empty list, marks that no differing entry was found.
            p = p.Count == 0 ? null : p;
            // Replacements are indexed by Subtitle, and a duplicate Subtitle makes ToDictionary
            // throw.
            var q = j.Where(t => ComparisonExtensions.ToReport(t)?.Subtitle != null).ToDictionary(t => ComparisonExtensions.ToReport(t).Subtitle, t => t);
            // Originals whose Text no replacement names as its Subtitle go to the second slot.
            var n = g.Keys.Except(q.Keys).Where(t => g.ContainsKey(t)).Select(t => g[t]).ToList();
            // The settings argument f is passed here as received, which may be null, not the clone
            // i.
            return new TraceSnapshot(l, n, m, f, p, o);
        }

        /// <summary>
        /// Uses the value stored under key name f in each entity's Extras as its key, then compares
        /// by key through CompareKeyed.
        /// </summary>
        public static TraceSnapshot CompareByKey(IEnumerable<IEntity> d, IEnumerable<IEntity> e, string f, TraceSettings g = null)
        {
            TraceSnapshot h = null;
            var i = TryHandleEmpty(d, e, out h, g);
            if (i) { return h; }
            var j = new List<string>();
            var k = new List<string>();
            // The out arguments cross over: k receives the replacement keys and j the original
            // keys, which matches the order CompareKeyed expects.
            var l = TryCollectKeys(d, e, f, out k, out j);
            if (l) { return CompareKeyed(d.OfType<object>(), j, e.OfType<object>(), k, g, true); }
            return null;
        }
        /// <summary>
        /// Collects one key per entity from Extras. It fails when the key name is blank, when any
        /// entity lacks the key or has a null or empty value, or when keys repeat on a side.
        /// </summary>
        private static bool TryCollectKeys(IEnumerable<IEntity> d, IEnumerable<IEntity> e, string f, out List<string> g, out List<string> h)
        {
            var i = true;
            g = new List<string>();
            h = new List<string>();
            List<string> j = new List<string>();
            List<string> k = new List<string>();
            if (string.IsNullOrWhiteSpace(f)) { Logger.Error("Error (x) Argument null [PROPERTTY KEY] object [IN_YP_000000040]."); return false; }
            var l = true;
            // Replacements are scanned first, and each usable key is added in input order so that
            // it stays aligned with its entity.
            e.ToList().ForEach(m => { if (!m.Extras.TryGetValue(f, out object n)) { l = false; } else { if (!string.IsNullOrEmpty(n == null ? null : n.ToString())) { j.Add(n.ToString()); } else { l = false; } } });
            if (!l) { Logger.Warning("Error (x) Replacement objects with null keys [IN_YP_00000244]."); }
            // For example, replacement keys ["a","a"] give a count of 2 against 1 distinct key,
            // which rejects the whole set.
            if (j.Count != j.Distinct().Count()) { Logger.Warning("Error (x) Non unique property keys in replacement objects [IN_YP_00000521]."); i = false; }
            // The flag l is shared with the replacement scan, so a missing key on either side
            // makes the method fail.
            d.ToList().ForEach(m => { if (!m.Extras.TryGetValue(f, out object n)) { l = false; } else { if (!string.IsNullOrEmpty(n == null ? null : n.ToString())) { k.Add(n.ToString()); } else { l = false; } } });
            if (!l) { Logger.Warning("Error (x) Original objects with null keys [IN_YP_00000242]."); }
            if (k.Count != k.Distinct().Count()) { Logger.Warning("Error (x) Non unique property keys in original objects [IN_YP_00000521]."); i = false; }
            // Outputs are assigned only on success; on failure the caller gets the empty lists
            // created at the top.
            if (!l || !i) { return false; }
            g = j;
            h = k;
            return true;
        }
        /// <summary>
        /// Lets the caller supply key lists that are aligned by index with the original and
        /// replacement objects.
        /// </summary>
        public static TraceSnapshot CompareWithKeys(List<object> d, List<string> e, List<object> f, List<string> g, TraceSettings h = null)
        {
            TraceSnapshot i = null;
            var j = TryHandleEmpty(d, f, out i, h);
            if (j) { return i; }
            TraceSettings k = h == null ? new TraceSettings() : Cloner.DeepClone(h);
            i = CompareKeyed(d, e, f, g, k);
            return i;
        }
        /// <summary>
        /// Pairs objects with their keys, then compares the replacement and original items that
        /// share a key. The flag i only controls whether messages are logged.
        /// </summary>
        private static TraceSnapshot CompareKeyed(IEnumerable<object> d, IEnumerable<string> e, IEnumerable<object> f, IEnumerable<string> g, TraceSettings h = null, bool i = true)
        {
            if (d == null) d = new List<object>();
            if (e == null) e = new List<string>();
            if (f == null) f = new List<object>();
            if (g == null) g = new List<string>();
            if (h == null) h = new TraceSettings();
            // Null collections inside the Sampler are initialised, and the result is assigned back
            // onto the settings object passed in.
            h.Sampler = ReflectionExtensions.InitializeNullCollections<QueryConfig>(h.Sampler, true);

            // Duplicate keys are screened only when Verbose is off. With Verbose on, a duplicate
            // reaches ToDictionary below and throws.
            if (!h.Verbose)
            {
                var j = false;
                var k = new HashSet<string>(e);
                var l = new HashSet<string>(g);
                if (k.Count() != e.Count()) { if (i) Logger.Warning("Error (x) Non unqiue original object keys [IN_YP_00000523]."); j = true; }
                if (l.Count() != g.Count()) { if (i) Logger.Warning("Error (x) Non unqiue replacement object keys. [IN_YP_00000524]."); j = true; }
                if (j) { return (null); }
            }
            // Object and key lists must be the same length; otherwise Zip would silently cut them
            // to the shorter one.
            if (d.Count() != e.Count()) { if (i) Logger.Error("Error (x) Original property key list and objects are of unequal length. [IN_YP_00001220]."); return (null); }
            if (f.Count() != g.Count()) { if (i) Logger.Error("Error (x) Replacement property key list and objects are of unequal length. [IN_YP_00001223]."); return (null); }
            // Each key maps to its object. For example, objects [x,y] with keys ["a","b"] give
            // {a:x, b:y}.
            var m = d.Zip(e, (t, v) => new KeyValueEntry<string, object>(v, t)).ToDictionary(t => t.Key, t => t.Value);
            var n = f.Zip(g, (t, v) => new KeyValueEntry<string, object>(v, t)).ToDictionary(t => t.Key, t => t.Value);

            var o = new List<object>();
            var p = new List<object>();
            var q = new List<object>();
            var s = new List<TraceNode>();
            // Only replacements drive the loop; originals left without a partner are collected
            // afterwards.
            foreach (var u in n)
            {
                var v = u.Value;
                m.TryGetValue(u.Key, out object x);
                // A key missing on the original side, or mapped to a null original, sends the
                // replacement to the first slot.
                if (x == null)
                {
                    q.Add(u.Value);
                    continue;
                }
                // With Enabled set, the decision rests on a structural comparison entry plus the
                // output of any processors.
                if (h.Enabled)
                {
                    var ad = ComparisonExtensions.BuildComparisonEntry(x, v, h.Sampler);
                    // Each processor receives the original, the replacement and the Sampler, and
                    // its results are added as extra children of the same entry.
                    if (h.Processors != null && h.Processors.Any())
                    {
                        foreach (var ac in h.Processors)
                        {
                            var ab = ac(x, v, h.Sampler);
                            ad.Children.AddRange(ab);
                        }
                    }
                    var ae = ad.Children;
                    // Any child marks the pair as changed and keeps its entry for Nodes; otherwise
                    // the replacement is unchanged and kept only when Sampled is set.
                    if (ae != null && ae.Any())
                    {
                        o.Add(v);
                        s.Add(ad);
                    }
                    else
                    {
                        if (h.Sampled) { p.Add(v); }
                    }
                    continue;
                }
                // Without Enabled, two entities are compared by their Cloner.ComputeHash values
                // under the same Sampler.
                if (x is IEntity cO1 && v is IEntity cO2)
                {
                    var bb = Cloner.ComputeHash(cO2, h.Sampler, false);
                    var bc = Cloner.ComputeHash(cO1, h.Sampler, false);
                    if (bb != bc)
                    {
                        o.Add(v);
                    }
                    else
                    {
                        if (h.Sampled) { p.Add(v); }
                    }
                }
                else
                {
                    // Non-entity values fall back to the replacement's Equals method.
                    if (!v.Equals(x))
                    {
                        o.Add(v);
                    }
                    else
                    {
                        if (h.Sampled) { p.Add(v); }
                    }
                }
            }
            // As elsewhere, null stands for no differing entries.
            s = s.Count > 0 ? s : null;
            // Originals whose key no replacement uses go to the second slot. For example, original
            // keys [a,b] against replacement keys [b,c] put a here and c in the first slot.
            var af = m.Keys.Except(n.Keys).Select(t => m[t]).ToList();
            // With no shared key, the result is null only when both sides are empty; otherwise
            // only a warning is logged.
            if (!g.Intersect(e).Any())
            {
                if (!q.Any() && !af.Any())
                {
                    if (i) Logger.Error(StringTable.NoCommonKeysError());
                    return null;
                }
                if (i) Logger.Warning(StringTable.NoCommonKeysWarning());
            }
            // When keys are shared, tags are excluded and nothing changed, a note is logged.
            if (g.Intersect(e).Any() && h.Sampler.ExcludedTags.Any() && !o.Any())
            {
                if (i) Logger.Info(StringTable.NoChangesWithExclusionsNote());
            }
            return (new TraceSnapshot(q, af, o, h, s, p));
        }

        /// <summary>
        /// Reads each entity's key from a named property of one attribute type, then compares by
        /// key through CompareKeyed.
        /// </summary>
        public static TraceSnapshot CompareByProperties(
            IEnumerable<IEntity> d,
            IEnumerable<IEntity> e,
            System.Type f = null,
            string g = null,
            TraceSettings h = null)
        {
            TraceSnapshot i = null;
            var k = TryHandleEmpty(d, e, out i, h);
            if (k) { return i; }
            TraceSettings l = h == null ? new TraceSettings() : Cloner.DeepClone(h);
            // If either the type or the name key is missing, both are replaced by the defaults.
            if (f == null || string.IsNullOrWhiteSpace(g))
            {

                f = typeof(IPayload);
                g = StringTable.DefaultNameKey();
                Logger.Info("Note (!) Using default ye_Type and name_key arguments for comparison. [IN_YP_000000513]." + typeof(IPayload).FullName + StringTable.DefaultTypeNoteSuffix());
            }

            // The type must declare a public property with exactly this name, or the comparison
            // stops.
            var m = f.GetProperties().Where(t => t.Name == g);
            if (!m.Any())
            {
                Logger.Error("Error (x) We cannot compare the object lists if the containing classes does not have a reference to the provided name key property [IN_YP_000000514]. Breaking from integration operations." + g + StringTable.NameKeyTypeSeparator() + f.FullName + StringTable.Text164());
                return null;
            }

            // Blank keys are dropped here, so the count check below shows whether any entity
            // produced no key.
            var n = d.Select(t => t.GetKeyValue(f, g)).Where(t => !string.IsNullOrWhiteSpace(t)).ToList();
            var o = e.Select(t => t.GetKeyValue(f, g)).Where(t => !string.IsNullOrWhiteSpace(t)).ToList();
            var p = false;
            // Both sides are checked before returning, so that a single call logs the failures for
            // both.
            if (n.Count() != d.Count()) { p = true; Logger.Error("Error (x) Not all original objects have a corresponding containing class reference to the provided name key property [IN_YP_000000515]" + f.Name + StringTable.Text166() + g + StringTable.Text164()); }
            if (o.Count() != e.Count()) { p = true; Logger.Error("Error (x) Not all replacment objects have a corresponding containing class reference to the provided name key property [IN_YP_000000515]" + f.Name + StringTable.Text166() + g + StringTable.Text164()); }
            if (p) { return (null); }
            // Duplicate keys from the property are caught only inside CompareKeyed, and only when
            // Verbose is off.
            return CompareKeyed(d, n, e, o, l, true);
        }

        #region Integration Support Methods

        /// <summary>
        /// Get the first property value of the provided class and provided property_key.
        /// </summary>
        private static string GetKeyValue(this IEntity d, Type e, string f)
        {
            // The key type must derive from Attribute2, since the key is read from an attribute of
            // that type.
            if (!typeof(Attribute2).IsAssignableFrom(e))
            {
                Logger.Error("Error (x) The expected containing class does not inherit from App.Contracts3.Attribute2.");
                return (null);
            }
            if (string.IsNullOrWhiteSpace(f))
            {
                Logger.Error("Error (x) Name key provided is null or whitespace. ");
                return (null);
            }
            Attribute2 g = null;
            var h = Cloner.FindAttributes(d, e);
            // More than one matching attribute makes the key ambiguous, so the entity gets no key.
            if (h != null && h.Count() > 1)
            {
                Logger.Warning($"Error (x) Multiple candidate containing classes found for genericobject of type.\n This indicates inheritted class assignemnts\n=>genericobject: {d.GetType()}\n=>ID: {d.Id}\n===>containing_type_full_name: {e}");
                return (null);
            }
            g = h == null ? null : h.FirstOrDefault();
            if (g == null)
            {
                Logger.Warning($"Error (x) No candidate containing classes found for genericobject of type.\n This indicates inheritted class assignemnts\n=>genericobject: {d.GetType()}\n=>ID: {d.Id}\n===>containing_type_full_name: {e}");
                return (null);
            }
            // The property value is read by name and turned into text with ToString; a null value
            // gives no key.
            var i = Cloner.GetPropertyValue(g, f);
            if (i == null)
            {
                Logger.Warning($"Error (x) No candidate_value object found with name_key {f}");
                return (null);
            }
            return (i.ToString());
        }

        #endregion

        #region Integrate objects of type

        /// <summary>
        /// Shared start message logged by both Compare overloads.
        /// </summary>
        private static string CompareStartMessage = "Start : Integration of collection using only original and replacement list";

        /// <summary>
        /// Compares the two collections by equality with default settings and no deep copy.
        /// </summary>
        public static TraceSnapshot Compare(IEnumerable<object> d, IEnumerable<object> e)
        {
            Logger.Info(CompareStartMessage);
            return CompareObjects(d, e, null, false, false);
        }
        public static TraceSnapshot Compare(IEnumerable<object> d, IEnumerable<object> e, TraceSettings f = null, bool g = false, bool h = false)
        {
            Logger.Info(CompareStartMessage);
            return CompareObjects(d, e, f, g, h);
        }

        /// <summary>
        /// Matches the items by equality through MatchBy. The flags g and h are passed to the
        /// comparer, and g also deep-clones both sides first.
        /// </summary>
        private static TraceSnapshot CompareObjects(IEnumerable<object> d, IEnumerable<object> e, TraceSettings f = null, bool g = false, bool h = false)
        {
            // Unlike the other entry points, the caller's settings are used without cloning.
            TraceSettings i = f == null ? new TraceSettings() : f;
            TraceSnapshot j = null;
            var k = TryHandleEmpty(d, e, out j, f);
            if (k) { return j; }
            if (g)
            {
                d = Cloner.DeepClone(d).ToList(); e = Cloner.DeepClone(e).ToList();
            }
            var l = new ConfigurableEqualityComparer<object>(i.Sampler, g, h);
            var m = Builders.MatchBy<object>(d, e, l);
            // Matched pairs put their replacement item into the last slot. The settings slot
            // receives f, which may be null.
            return (new TraceSnapshot(m.Removed, m.Added, null, f, null, m.Pairs.Select(t => t.Item2)));
        }
        #endregion

        #region Integrate Generic Object Orientated (GenObjO) s.

        /// <summary>
        /// Chooses a strategy: a single event pair, report-labelled entities, a comparison method
        /// for a shared payload type, or finally positional or equality matching for the leftovers.
        /// </summary>
        public static TraceSnapshot CompareAll(IEnumerable<object> d, IEnumerable<object> e, TraceSettings f = null)
        {
            TraceSnapshot g = null;
            var h = TryHandleEmpty(d, e, out g, f);
            if (h) { return g; }

            TraceSettings i = f == null ? new TraceSettings() : Cloner.DeepClone(f);
            if (!d.Any() && !e.Any()) { return (g); }

            // One TraceEvent on each side is compared through its Details.
            if (d.Count() == 1 && e.Count() == 1) { var tf = d.First() as TraceEvent; var te = e.First() as TraceEvent; if (tf != null && te != null) { Logger.Info("Single TraceEvent objects in original and replacement arrays. Redirecting to single TraceEvent integration utility function."); return CompareRoots(tf, te, i); } }
            var j = d.OfType<IEntity>(); var k = e.OfType<IEntity>();
            // When every entity on both sides yields a report, matching goes by report text.
            // Non-entity items on this path are matched by equality.
            if (j.AllHaveLabels() && k.AllHaveLabels()) { Logger.Info("Both arrays contain all containing object types. Redirecting to simplified GenericObject integration utility function."); return CompareContents(d, e, i); }

            var l = new List<object>();
            var m = new List<object>();
            // Entities are grouped by a shared IPayload attribute type. The items that do not fit
            // go to l and m.
            var n = d.SplitByAttributeType(out l, out var t_a);
            var o = e.SplitByAttributeType(out m, out var t_b);

            // The typed path is taken only when both sides report the same payload type and each
            // has entities of it.
            if (t_a != null && t_a == t_b && n.Count != 0 && o.Count != 0)
            {
                var u = GetComparisonMethodMap();
                // Method keys are namespaces with the literal "IntgarLq" removed, and they are
                // matched as prefixes of the payload type's namespace.
                var v = u.ToDictionary(t => t.Key.Replace("IntgarLq", ""), t => t.Value);
                var x = v.Where(y => t_a.Namespace.StartsWith(y.Key)).Select(w => w.Value);
                var z = x.FirstOrDefault();
                TraceSnapshot ad = null;
                // If more than one namespace prefix matches, no method is chosen and the generic
                // property comparison is used instead.
                if (x.Count() == 1 && z != null)
                {
                    Logger.Info("IEntity integration will occur using precompiled function for array of as determined bt the TraceEvent definition contained in arrays. Another utility convenince function may be preferred." + z.DeclaringType.FullName + StringTable.Text166() + z.Name + StringTable.MethodTypeSeparator() + t_a.FullName + StringTable.Text164());
                    ad = InvokeComparison(z, n, o, i);
                }
                else
                {
                    Logger.Info("The expected TraceEvent definition was not detected or TraceEvent definitions are uneqal between objects of arrays. TraceEvent definitions detected may not be included in bulk integration and instead may be integrated using the more general GenObject integarion strategy");
                    ad = CompareByProperties(n, o, typeof(IPayload), StringTable.DefaultNameKey(), i);
                }
                // The typed result is merged into g, which is still null at this point.
                g = ComparisonExtensions.MergeComparisonSets(g, ad);
            }
            else { l.AddRange(n); m.AddRange(o); }
            if (l.Any() || m.Any())
            {
                if (g != null) { Logger.Info(StringTable.MergingRemainingNote()); } else { Logger.Info(StringTable.ComparingRemainingNote()); }
                // With equal counts, leftovers are paired by position; otherwise they are matched
                // by equality, because CompareSequences rejects unequal counts.
                if (l.Count == m.Count)
                {
                    Logger.Info(StringTable.EqualCountRemainingNote());
                    var aj = CompareSequences(l, m, i);
                    g = ComparisonExtensions.MergeComparisonSets(g, aj);
                }
                else
                {
                    Logger.Info(StringTable.UnequalCountRemainingNote());
                    var ak = CompareObjects(l, m, i, false, false);
                    g = ComparisonExtensions.MergeComparisonSets(g, ak);
                }
            }
            return g;
        }

        /// <summary>
        /// A non-empty tag list becomes an exclusion list on new settings; a null or empty list
        /// passes null settings.
        /// </summary>
        public static TraceSnapshot CompareAll(IEnumerable<object> d, IEnumerable<object> e, List<string> f = null)
        {
            TraceSettings g = null;
            if (f != null && f.Any()) { g = new TraceSettings { Sampler = new DefaultQuery { ExcludedTags = f } }; }
            return CompareAll(d, e, g);
        }

        /// <summary>
        /// Returns true when either side is null or empty. It then builds a snapshot with the
        /// replacement items in the first slot and the original items in the second.
        /// </summary>
        private static bool TryHandleEmpty(IEnumerable<object> d, IEnumerable<object> e, out TraceSnapshot f, TraceSettings g = null)
        {
            f = null;
            bool h = d == null || !d.Any();
            bool i = e == null || !e.Any();
            if (h) { d = new List<object>(); }
            if (i) { e = new List<object>(); }
            // For example, an empty original against [a,b] gives [a,b] in the first slot and an
            // empty list in the second; two empty sides give two empty lists.
            if (h | i) { f = new TraceSnapshot(e, d, new List<object>(), g ?? new TraceSettings(), null, null); }
            return h | i;
        }

        /// <summary>
        /// Groups the discovered comparison methods by the namespace of their declaring type and
        /// keeps the first method per namespace; duplicates are only logged.
        /// </summary>
        private static Dictionary<string, MethodBase> GetComparisonMethodMap()
        {
            var d = ComparisonExtensions.GetComparisonMethods();
            var e = d.GroupBy(t => t.DeclaringType.Namespace);
            foreach (var g in e)
            {
                if (g.Count() > 1)
                {
                    Logger.Info(string.Format(StringTable.DuplicateMethodsFormat(), g.Count(), g.Key));
                }
            }
            return e.ToDictionary(t => t.Key, t => t.FirstOrDefault());
        }

        /// <summary>
        /// Calls a static comparison method through reflection and returns its result only when it
        /// is a TraceSnapshot.
        /// </summary>
        private static TraceSnapshot InvokeComparison(MethodBase aa, IEnumerable<object> ab, IEnumerable<object> ba, TraceSettings ca)
        {
            if (aa == null || ab == null || !ab.Any() || ba == null || !ba.Any()) { return null; }
            TraceSnapshot r = null;
            try
            {
                var ac = aa.GetParameters().ToList();
                // First throws when the method has no TraceSettings parameter; the catch below
                // logs this and the method returns null.
                var af = ac.Count(tg => tg.IsOptional); var aeg = ac.IndexOf(ac.First(ah => ah.ParameterType == typeof(TraceSettings)));
                var ag = new List<object> { ab, ba };
                // For example, for (a, b, TraceSettings s = null, bool x = false) there are 2
                // optional parameters, which gives [a, b, Missing].
                ag.AddRange(Enumerable.Repeat(Type.Missing, af - 1)); //to deal with any new optional parameters
                // Inserting at the settings parameter's index gives [a, b, ca, Missing]. This
                // assumes the settings parameter is one of the optional ones.
                ag.Insert(aeg, ca);  //to deal with the replacement of the integrator object
                r = aa.Invoke(null, ag.ToArray()) as TraceSnapshot;
            }
            catch (Exception ex) { Logger.Error("Error (x) Compiled integration operations failed to run [IN_YP_00002450]." + ex.ToString()); }
            return r;
        }

        /// <summary>
        /// Returns the entities that share one IPayload attribute type, sets that type in f, and
        /// puts every other item in e.
        /// </summary>
        private static List<IEntity> SplitByAttributeType(this IEnumerable<object> d, out List<object> e, out Type f)
        {
            var g = d.OfType<IEntity>();
            e = new List<object>();
            f = null;
            var h = new Dictionary<Type, List<IEntity>>();
            foreach (var i in g)
            {
                // An entity carrying several payload types is listed under each of them.
                var j = Cloner.FindAttributes(i, typeof(IPayload));
                if (j.Any())
                {
                    foreach (var k in j)
                    {
                        var l = k.GetType();
                        if (!h.ContainsKey(l)) { h[l] = new List<IEntity>(); }
                        h[l].Add(i);
                    }
                }
            }
            // With zero or one group, that group's type is used as it is, and everything outside
            // the group goes to e.
            if (h.Count <= 1)
            {
                f = h.Keys.FirstOrDefault();
                e = d.Where(t => !(h.Values.FirstOrDefault() ?? new List<IEntity>()).Contains(t as IEntity)).ToList();
                return h.Values.FirstOrDefault() ?? new List<IEntity>();
            }
            foreach (var l in h)
            {
                var k = l.Key;
                var m = l.Value;
                // With several groups, a type qualifies only if every entity carries it. If two
                // types qualify, the split is given up.
                if (m.Count == g.Count())
                {
                    if (f == null) { f = k; }
                    else
                    {
                        Logger.Warning("Error (x) Different containing classes found for supplied list. \n Non corresponding containing classes could not be set up for integration." + string.Join(StringTable.Text395(), h.Keys.Select(t => t.FullName)) + StringTable.DifferentClassesSuffix());
                        e = d.ToList();
                        return new List<IEntity>();
                    }
                }
            }
            // If no type covers every entity, all items go to e and no typed comparison happens.
            if (f == null)
            {
                e = d.ToList();
                return new List<IEntity>();
            }
            var matched = h[f];
            e = d.Where(t => !matched.Contains(t as IEntity)).ToList();
            return matched;
        }

        /// <summary>
        /// True only for a non-empty set in which every entity yields a report; a null or empty set
        /// gives false.
        /// </summary>
        private static bool AllHaveLabels(this IEnumerable<IEntity> d)
        {
            if (d == null || d.Count() == 0 || d.Select(t => ComparisonExtensions.ToReport(t)).Where(t => t != null).Count() < d.Count())
            { return false; }
            return true;
        }
        #endregion
    }
}
