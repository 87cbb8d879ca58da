/*
 * Builds trace objects from entity lists and events. Create(row, map) and Create(row) run
 * Differ.CompareRoots and wrap the result in a TraceSpan stamped with the current UTC ticks and
 * the machine's domain and user name. The list overload first turns the instances into a
 * deduplicated TraceEvent through BuildRequest. Identifier objects are converted to Guids by
 * ToGuid, which relies on TryGetGuid.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using App.Contracts3;
using App.Metrics2;

namespace Diffing
{
    public static class EntityFactory
    {
        public static TraceSpan Create(TraceEvent row, TraceEvent map, TraceSettings config = null, string rootJsonNodeName = null)
        {
            // Null inputs are logged and yield null instead of throwing.
            if (row == null) {
                Diagnostics.Logger.LogError(Resources.StringTable.NullRow());
                return null;
            }

            if (map == null) {
                Diagnostics.Logger.LogError(Resources.StringTable.NullMap());
                return null;
            }

            var obj = Differ.CompareRoots(row, map, config);

            // The span takes its id from row and carries both correlation ids, one from each
            // event.
            return new TraceSpan(row.EventId, obj, row.CorrelationId, map.CorrelationId,
                DateTime.UtcNow.Ticks, CurrentUser, rootJsonNodeName);
        }

        public static TraceSpan Create(TraceEvent row, TraceSettings config = null, string rootJsonNodeName = null)
        {
            if (row == null) {
                Diagnostics.Logger.LogError(Resources.StringTable.NullSingleRow());
                return null;
            }

            // The single-event form compares against null, with row in the second position.
            var obj = Differ.CompareRoots(null, row, config);

            // The second correlation id is left at its default value because there is no map.
            return new TraceSpan(row.EventId, obj, row.CorrelationId, default,
                DateTime.UtcNow.Ticks, CurrentUser, rootJsonNodeName);
        }

        public static TraceSpan Create(List<IEntity> instances, object famOhUnq, string rootJsonNodeName = null, string famNm = null,
            TraceSettings config = null)
        {
            // BuildRequest returns null on null instances or a null id, and the Create call below
            // then logs and returns null.
            var row = BuildRequest(instances, famOhUnq, rootJsonNodeName, famNm, config);
            // famNm becomes the span's rootJsonNodeName, while rootJsonNodeName went into the
            // event's name.
            return Create(row, config, famNm);
        }

        public static TraceSpan Create(TraceSnapshot ix, object earlierFamilyOhUniqueId, Guid rootJsonNodeId, string famNm = null,
            TraceSettings config = null)
        {
            // Unlike the other overloads, no comparison runs here. ToGuid throws
            // ArgumentNullException when the id is null.
            var obj = new TraceSpan(ToGuid(earlierFamilyOhUniqueId), ix, rootJsonNodeId,
                default, DateTime.UtcNow.Ticks, CurrentUser, famNm);

            return obj;
        }

        /// <summary>
        /// Computed once when the type is initialized, so every span in the process carries the
        /// same user string.
        /// </summary>
        private static string CurrentUser = string.Concat(Environment.UserDomainName, Resources.StringTable.Text350(), Environment.UserName);
        
        public static TraceSettings CreateOptions(bool includeNullProperties, bool includeCollectionTypes)
            => CreateOptions(includeNullProperties, includeCollectionTypes, default(List<string>));

        /// <summary>
        /// includeNullProperties sets Enabled and includeCollectionTypes sets Sampled. Type names
        /// that cannot be resolved are dropped because Type.GetType returns null for them, and a
        /// null list gives an empty type list.
        /// </summary>
        public static TraceSettings CreateOptions(bool includeNullProperties = false, bool includeCollectionTypes = true,
            List<string> assemblyQualifiedClassNames = default)
            => new TraceSettings {
                Enabled = includeNullProperties,
                Sampled = includeCollectionTypes,
                Sampler = new DefaultQuery {
                    EntityTypes = assemblyQualifiedClassNames?.Select(name => Type.GetType(name)).Where(type => type != null).ToList() ?? new List<Type>()
                }
            };

        public static TraceEvent BuildRequest(IEnumerable<IEntity> instances, object famOhUnq, string name = null,
            string famNm = null,
            TraceSettings config = null)
        {
            if (instances == null) {
                Diagnostics.Logger.LogError(Resources.StringTable.NullInstances());
                return null;
            }

            if (famOhUnq == null) {
                Diagnostics.Logger.LogError(Resources.StringTable.NullFamilyId());
                return null;
            }

            // Deduplicate returns null for an empty list, so an empty instance list produces an
            // event that holds null rather than an empty collection.
            return new TraceEvent(instances.Deduplicate(config), ToGuid(famOhUnq), config, name, famNm, default,
                0, null);
        }

        private static Guid ToGuid(object obj)
        {
            if (obj == null) throw new ArgumentNullException(Resources.StringTable.FamilyIdParameter());
            // A value that cannot be converted is only logged, and Guid.Empty is returned in its
            // place.
            if (!obj.TryGetGuid(out var guidObj)) Diagnostics.Logger.LogError(Resources.StringTable.InvalidFamilyId());
            return guidObj;
        }
        
        /// <summary>
        /// Each call gets a new random Guid and the current UTC ticks.
        /// </summary>
        public static TraceMarker CreateIdentity(string name = null, string description = null) 
            => new TraceMarker(Guid.NewGuid(), name, description, DateTime.UtcNow.Ticks);
    }
}
