// Members of ElementExtensions.5.cs moved out unchanged: they do not compile yet (see the README,
// Part 001); the rest of the file builds. This file stays out of the build.
using System;
using System.Collections.Generic;
using System.Linq;
using App.Contracts3;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Diagnostics;
using Mapping;
using Models5;
using Options;
using Preferences;
using Resources;
using Shared.Codes;
using Document = Autodesk.Revit.DB.Document;

namespace RevitExtensions
{
    public static partial class ElementExtensions
    {
        public static IEnumerable<ElementId> GetElementIds(this NoteProfile node, Document document, CodeB mode = CodeB.Code0,
            ConfigRoot config = null, IEnumerable<ElementId> scope = null) =>
            GetFilteredElementIds(document, node, mode, config, scope);

        public static IEnumerable<ElementId> GetElementIds(this ItemGroup node, Document document, CodeB mode = CodeB.Code0,
            ConfigRoot config = null, IEnumerable<ElementId> scope = null)
        {
            // Items are chained: each one narrows the result of the previous one. A null scope
            // stays null so the first item searches the whole document; a non-null scope is copied
            // into a set before it is passed on.
            IEnumerable<ElementId> result = scope == null ? null : new HashSet<ElementId>(scope);
            // Order matters here because each item only sees what earlier items kept, so items are
            // taken by priority rather than as stored.
            foreach (ConfigBase item in ItemMappingExtensions.OrderByPriority(node.Items))
            {
                result = item.ResolveElementIds(document, mode, config, result);
                // One failing item fails the whole chain; later items never run on a null scope
                // they would treat as "everything".
                if (result == null) return null;
            }

            return result;
        }

        /// <summary>
        /// Entities whose host id fails the validity check are skipped, unlike raw long ids, which
        /// are all converted without any check.
        /// </summary>
        private static List<ElementId> GetElementIds(this List<IEntity> entities) => entities.Select(DelegateCache.SharedInstance.GetHostElementId).Where(DelegateCache.SharedInstance.IsValidId).ToList();

        public static IEnumerable<ElementId> GetElementIds(this TypedValueNode node, Document document, CodeB mode = CodeB.Code0,
            ConfigRoot config = null, IEnumerable<ElementId> scope = null)
        {
            // Both filters below are optional and applied in sequence, each narrowing the previous
            // result; with neither present the scope is returned unchanged, and that can be null.
            IEnumerable<ElementId> result = scope;
            // The ids-or-names filter applies only when the property holds a list; any other value
            // is ignored.
            if (node.Properties.TryGetValue(StringTable.GetCachedText504(), out object value) && value is System.Collections.IList list)
                result = GetElementIdsByIdsOrNames(document, list, result);
            if (node.ValueType != null) result = GetElementIdsOfType(document, node.ValueType, config, result);
            // A name on this node does not take part in matching, so it is only reported as an
            // error and the ids are still returned.
            if (!string.IsNullOrWhiteSpace(node.Name)) Logger.LogError(StringTable.NameIgnoredText());
            return result;
        }

        public static IEnumerable<ElementId> GetElementIds(this PasswordProfile node, Document document, CodeB mode = CodeB.Code0,
            ConfigRoot config = null, IEnumerable<ElementId> scope = null) =>
            GetElementIdsByAssemblyType(document, StringTable.AssemblyTypeText(), node.Password, scope);

        public static IEnumerable<ElementId> GetElementIds(this ResourceHolder node, Document document, CodeB mode = CodeB.Code0,
            ConfigRoot config = null, IEnumerable<ElementId> scope = null) => GetElementIdsByRule(document, node, mode, config, scope);

        /// <summary>
        /// Mixed input list: only long values and IEntity items are converted, and anything else is
        /// dropped.
        /// </summary>
        public static List<ElementId> GetElementIds(this List<object> items)
        {
            List<ElementId> result = new List<ElementId>();
            // A null list is treated as empty, so the result is an empty list and no warning is
            // logged.
            List<long> longIds =
                items?.OfType<long>().ToList() ?? new List<long>();
            List<IEntity> entities =
                items?.OfType<IEntity>()
                    .ToList() ?? new List<IEntity>();
            // Entity ids come first, then raw ids, so the output order does not follow the input
            // order.
            result.AddRange(entities.GetElementIds());
            result.AddRange(longIds.GetElementIds());
            // The count drops when items are of another type or when an entity's host id is
            // rejected as invalid; either case logs a warning but still returns the ids that
            // converted. For example, 5 items holding 3 longs and 2 strings give 3 ids and a
            // warning.
            if (result.Count != (items?.Count ?? 0)) Logger.LogWarning(StringTable.CountMismatchText());
            return result;
        }

        public static IEnumerable<ElementId> GetElementIds(this UserProfile node, Document document, CodeB mode = CodeB.Code0,
            ConfigRoot config = null, IEnumerable<ElementId> scope = null) =>
            GetElementIdsByCategoryName(document, node.UserName, node.IsActive, scope);
    }
}
