/*
 * Extension methods that tag IEntity objects with trace labels and remove duplicates. Deduplicate
 * first annotates every object, working on clones, then groups the clones by a computed hash and
 * keeps the first of each group, logging a warning when anything was dropped.
 */
using System.Collections.Generic;
using System.Linq;
using App.Contracts3;
using App.Metrics2;

namespace Diffing
{
    public static class EntityCollections
    {
        public static IEnumerable<A> Deduplicate<A>(this IEnumerable<A> objs, TraceSettings config = null) where A : IEntity
        {
            // Null or empty input yields null rather than an empty sequence, and that null is what
            // callers receive.
            if (objs == null || !objs.Any()) return null;

            IEnumerable<A> newObjs = objs.AnnotateAll(config);

            // Grouping uses a null query and checkMembersBy set to true. These differ from the
            // settings Annotate uses for the hash it stores, so the stored label and the grouping
            // key are computed separately.
            newObjs = newObjs.SelectFirstPerKey(null, true);

            // The grouped sequence is lazy, so Count runs the grouping here and every later
            // enumeration by the caller runs it again.
            if (newObjs.Count() != objs.Count()) Diagnostics.Logger.LogWarning(Resources.StringTable.DuplicatesRemoved());

            return newObjs;
        }
        
        public static IEnumerable<A> SelectFirstPerKey<A>(this IEnumerable<A> objs, DefaultQuery config = null, bool checkMembersBy = true) where A : IEntity
        {
            // Keeps the first object in input order for each distinct hash. Null input gives null
            // through the ?. operator.
            return objs?.GroupBy(x => Diagnostics.Cloner.ComputeHash((IRecord)x, config, checkMembersBy)).Select(x => x.First());
        }

        public static List<A> AnnotateAll<A>(this IEnumerable<A> objs, TraceSettings config = null) where A : IEntity
        {
            if (objs == null || !objs.Any()) return null;
            var pObjs = new List<A>();
            // One settings object is created here and shared by every Annotate call in the loop.
            config = config == null ? new TraceSettings() : config;
            foreach (var o in objs) {
                pObjs.Add(Annotate(o, config));
            }
            return pObjs;
        }
        
        public static A Annotate<A>(this A obj, TraceSettings config = null) where A : IEntity
        {
            if (obj == null) return default;
            // All later steps work on the object returned by DeepClone, so the label is added to
            // that object rather than to obj.
            var pObj = Diagnostics.Cloner.DeepClone(obj);
            config = config == null ? new TraceSettings() : config;
            var hashV = Diagnostics.Cloner.ComputeHash((IRecord)pObj, config.Sampler, false);
            var revit = ComparisonExtensions.ToReport(pObj);
            // revit?.Text is null when ToReport returns null, so the label can carry a hash with
            // no text.
            pObj.Origin.Add(new TraceLabel(hashV, revit?.Text));
            return pObj;
        }

        /// <summary>
        /// Same as the overload above, but it stores the given hash instead of computing one.
        /// </summary>
        public static A Annotate<A>(this A obj, string hashValue) where A : IEntity
        {
            if (obj == null) return default;
            var pObj = Diagnostics.Cloner.DeepClone(obj);
            var revit = ComparisonExtensions.ToReport(pObj);
            pObj.Origin.Add(new TraceLabel(hashValue, revit?.Text));
            return pObj;
        }
    }
}
