/*
 * Builds `TraceSource` comparison records from one or two trace events, from a list of entities,
 * or from an existing comparison result. Each record is stamped with `DateTime.UtcNow.Ticks` and
 * the cached `CurrentUser` string. The entity-list path goes through `CreateSource`, which
 * deep-clones the entities into a `TraceEvent` and then feeds it to the single-event overload.
 * Partition keys are turned into a `Guid` by `ToGuid`, which relies on `TryParseGuid`. A null
 * event, entity list or key is logged and yields null, except in `ToGuid`, where a null key
 * throws.
 */
using System;
using System.Collections.Generic;
using App.Core;
using Diagnostics2;
using Tokens.Model;
using System.Collections;
using System.Linq.Expressions;
using Mono.Reflection;
using UnitsNet.Units;
using Contouring.Text;

namespace ObjectComparison
{
    public static class ComparisonFactory
    {
        /// <summary>
        /// Compares a parent and a child event through `RecordKeyFactory.CreateResult`. The record
        /// takes the parent's `TraceId` as its id and carries both span ids.
        /// </summary>
        public static TraceSource CreateRecord(TraceEvent p, TraceEvent c,
            ComparisonSettings options = null, string executingUser = null)
        {
            if (p == null)
            {
                Logger.LogError(StringTable.NullParentEventMessage());
                return null;
            }
            if (c == null)
            {
                Logger.LogError(StringTable.NullChildEventMessage());
                return null;
            }

            ComparisonResult2 t = RecordKeyFactory.CreateResult(p, c, options);
            return new TraceSource(p.TraceId, t, p.SpanId, c.SpanId, DateTime.UtcNow.Ticks,
                CurrentUser, executingUser);
        }
        /// <summary>
        /// Single-event form: null is passed as the parent to `CreateResult`, and `Guid.Empty`
        /// takes the place of the second span id.
        /// </summary>
        public static TraceSource CreateRecord(TraceEvent p,
            ComparisonSettings options = null, string executingUser = null)
        {
            if (p == null)
            {
                Logger.LogError(StringTable.NullEventMessage());
                return null;
            }
            ComparisonResult2 t = RecordKeyFactory.CreateResult(null, p, options);
            return new TraceSource(p.TraceId, t, p.SpanId, Guid.Empty,
                DateTime.UtcNow.Ticks, CurrentUser, executingUser);
        }
        /// <summary>
        /// If `CreateSource` returns null, the single-event overload logs its own null-event error
        /// and also returns null. Here `p` and `executingUser` are handed to `CreateSource` as its
        /// `cl` and `pl` arguments.
        /// </summary>
        public static TraceSource CreateRecord(List<IResettable> ents,
            object parentId, string p = null, string executingUser = null,
            ComparisonSettings options = null)
            => CreateRecord(CreateSource(ents, parentId, p, executingUser, options),
                options, executingUser);
        /// <summary>
        /// `ToGuid` throws on a null `partitionKey`. A key that does not parse is logged and the
        /// record is keyed by the Guid that `TryParseGuid` left behind.
        /// </summary>
        public static TraceSource CreateRecord(ComparisonResult2 ed,
             object partitionKey, Guid pid,
            string executingUser = null,
            ComparisonSettings options = null
            )
            => new TraceSource(ToGuid(partitionKey), ed, pid, Guid.Empty, DateTime.UtcNow.Ticks,
                CurrentUser, executingUser);
        /// <summary>
        /// Set once when the type is first used, so it keeps the domain and user name of that
        /// moment for all later records.
        /// </summary>
        private static string CurrentUser = Environment.UserDomainName + StringTable.GetString284() + Environment.UserName;
        /// <summary>
        /// The explicit null list binds the call to the three-argument overload. Without it, a
        /// two-bool call would bind back to this method.
        /// </summary>
        public static ComparisonSettings CreateOptions(bool QueryInnerEntities, bool tag) => CreateOptions(QueryInnerEntities, tag, (List<string>)null);
        /// <summary>
        /// With no arguments the defaults are: inner-only querying off, parent tagging on, and a
        /// null include list.
        /// </summary>
        public static ComparisonSettings CreateOptions(bool QueryInnerEntities = false, bool tag = true, List<string> includes = null) => new ComparisonSettings()
        {
            OnlyQueryInnerEntities = QueryInnerEntities,
            TagParent = tag,
            QO = new QueryConfig()
            {
                Includes = includes
            }
        };
        /// <summary>
        /// `CloneSequence` returns null for an empty sequence, so an empty list gives a
        /// `TraceEvent` whose entities are null rather than a logged error.
        /// </summary>
        public static TraceEvent CreateSource(IEnumerable<IResettable> ents, object p, string cl = null, string pl = null, ComparisonSettings options = null)
        {
            if (ents == null)
            {
                Logger.LogError(StringTable.NullEntitiesMessage());
                return null;
            }
            if (p == null)
            {
                Logger.LogError(StringTable.NullPartitionKeyMessage());
                return null;
            }
            return new TraceEvent(ents.CloneSequence(options),
                ToGuid(p),
                options, cl, pl, Guid.Empty, 0, null);
        }
        /// <summary>
        /// Example: a key whose `ToString()` is not a Guid, and which is neither a
        /// `CorrelationInfo` nor a `TraceEvent`, is logged and gives `Guid.Empty`.
        /// </summary>
        private static Guid ToGuid(object key)
        {
            if (key == null) throw new ArgumentNullException(StringTable.PartitionKeyParameterName());
            Guid guid;
            if (!key.TryParseGuid(out guid)) Logger.LogError(StringTable.InvalidPartitionKeyMessage());
            return guid;
        }
        /// <summary>
        /// Each call draws a fresh random id, so two link records are never keyed alike even when
        /// their other arguments match.
        /// </summary>
        public static CorrelationInfo CreateLinkRecord(string i = null, string n = null)
            => new CorrelationInfo(Guid.NewGuid(), i, n, DateTime.UtcNow.Ticks);
    }
}
