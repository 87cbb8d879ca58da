/*
 * Deep-clones sequences of `IResettable` entities and tags each clone with a `NamedValue`. That
 * value pairs a key built by `Cloner.BuildKey` with the `Key` from
 * `ComparisonExtensions.DeepCopy`. `CloneSequence` clones every item, keeps the first clone per
 * key, and logs a warning when duplicates were dropped. Null or empty input gives null rather than
 * an empty sequence.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using App.Core;
using Diagnostics2;
using Tokens.Model;
using System.Collections;
using System.Linq.Expressions;
using Mono.Reflection;
using Contouring.Text;

namespace ObjectComparison
{
    public static class ListExtensions
    {
        public static IEnumerable<A> CloneSequence<A>(this IEnumerable<A> ents, ComparisonSettings O = null) where A : IResettable
        {
            // The `?? true` turns a null sequence into the empty case, so both return null.
            if (!ents?.Any() ?? true) return null;
            var ents2 = ents.CloneItem(O).SelectFirstPerKey();
            // A shorter result means at least two clones produced the same key and all but the
            // first were dropped.
            if (ents2.Count() != ents.Count()) Logger.LogWarning(StringTable.DuplicateIdsMessage());
            return ents2;
        }
        /// <summary>
        /// Groups by the key that `BuildKey` computes here with the given `QueryConfig` and flag,
        /// which default to null and true. It keeps the first item of each group in source order.
        /// Each item is cast to `IValued`, so an item that is not an `IValued` throws.
        /// </summary>
        public static IEnumerable<A> SelectFirstPerKey<A>(this IEnumerable<A> ents, QueryConfig qo = null, bool p = true) where A : IResettable => ents?.GroupBy(c => Cloner.BuildKey((IValued)c, qo, p)).Select(c => c.First());
        public static List<A> CloneItem<A>(this IEnumerable<A> ents, ComparisonSettings O = null) where A : IResettable
        {
            if (!ents?.Any() ?? true) return null;
            var ents2 = new List<A>();
            // A null settings object is replaced with defaults, so every item is keyed by the same
            // default `QO`.
            O = O ?? new ComparisonSettings();

            foreach (var p in ents)
                ents2.Add(p.CloneItem(O));
            return ents2;
        }
        /// <summary>
        /// The tag is added to the clone's `Data` and the key is built from the clone, with the
        /// settings' `QO` and the flag set to false. If `DeepCopy` returns null, the second part of
        /// the `NamedValue` is null.
        /// </summary>
        public static A CloneItem<A>(this A ent, ComparisonSettings O = null) where A : IResettable
        {
            if (ent == null) return default(A);
            var copy = Cloner.DeepClone(ent);
            O = O ?? new ComparisonSettings();
            var key = Cloner.BuildKey((IValued)copy, O.QO, false);
            var named = ComparisonExtensions.DeepCopy(copy);
            copy.Data.AddNamedValue(new NamedValue(key, named?.Key));
            return copy;
        }
        /// <summary>
        /// Same as the overload above, but the caller supplies the key instead of having `BuildKey`
        /// compute one.
        /// </summary>
        public static A CloneItem<A>(this A ent, string key) where A : IResettable
        {
            if (ent == null) return default(A);
            var copy = Cloner.DeepClone(ent);
            var named = ComparisonExtensions.DeepCopy(copy);
            copy.Data.AddNamedValue(new NamedValue(key, named?.Key));
            return copy;
        }
    }
}
