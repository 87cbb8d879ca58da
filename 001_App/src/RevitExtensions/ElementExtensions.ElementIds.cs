/*
 * Resolves configuration nodes into collections of Revit element ids. ResolveElementIds is the
 * entry point: for a null document or node it returns null, otherwise it uses dynamic dispatch to
 * run the GetElementIds overload that matches the node's runtime type. Most overloads pass one or
 * two node fields and the optional scope to a lookup helper. The composite nodes (ChildGroup,
 * ItemGroup, NodeReference) call ResolveElementIds again on their children and treat a null child
 * result as failure, returning null at once. An empty collection is still a valid result.
 */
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
        /// <summary>
        /// Every node overload has the same parameter list, so the dynamic call in
        /// ResolveElementIds can bind to any of them. This is why mode and config are present even
        /// where they are unused.
        /// </summary>
        public static IEnumerable<ElementId> GetElementIds(this IdList node, Document document, CodeB mode = CodeB.Code0,
            ConfigRoot config = null, IEnumerable<ElementId> scope = null) =>
            GetElementIdsByLongIds(document, node.Ids, scope);
        public static IEnumerable<ElementId> GetElementIds(this TagList node, Document document, CodeB mode = CodeB.Code0,
            ConfigRoot config = null, IEnumerable<ElementId> scope = null) =>
            GetElementIdsByUniqueIds(document, node.Tags, scope);
        public static IEnumerable<ElementId> GetElementIds(this TertiaryHandler node, Document document, CodeB mode = CodeB.Code0,
            ConfigRoot config = null, IEnumerable<ElementId> scope = null)
        {
            // Worksets cannot be read from a linked document here, so the error is logged and null
            // is returned. A ChildGroup or ItemGroup that holds this node then returns null as
            // well.
            if (document.IsLinked)
            {
                Logger.LogError(StringTable.LinkedWorksetText());
                return null;
            }

            // The active workset is wrapped in a one-item list so that it can reuse the same
            // workset lookup as the name-based overload below.
            return GetElementIdsByWorksets(document, new List<WorksetId>() { GetActiveWorksetId(document) }, scope);
        }
        /// <summary>
        /// The workset named by Title is looked up first, and its id goes into the same one-item
        /// list form.
        /// </summary>
        public static IEnumerable<ElementId> GetElementIds(this TitleSetting node, Document document, CodeB mode = CodeB.Code0,
            ConfigRoot config = null, IEnumerable<ElementId> scope = null) =>
            GetElementIdsByWorksets(document, new List<WorksetId>() { FindWorksetIdByName(document, node.Title) }, scope);
        public static IEnumerable<ElementId> GetElementIds(this EmptyNode node, Document document, CodeB mode = CodeB.Code0,
            ConfigRoot config = null, IEnumerable<ElementId> scope = null)
        {
            // A linked document has no selection of its own to read, so this case fails with null,
            // just as the workset case above does.
            if (document.IsLinked)
            {
                Logger.LogError(StringTable.LinkedSelectionText());
                return null;
            }

            // The selection is read through a new UIDocument that wraps the given document.
            return GetSelectedIdsExpandingGroups(new UIDocument(document), scope);
        }
        public static IEnumerable<ElementId> GetElementIds(this CodeProfile node, Document document, CodeB mode = CodeB.Code0,
            ConfigRoot config = null, IEnumerable<ElementId> scope = null) =>
            GetSelectionFilterIds(document, node.Code, true, scope);
        public static IEnumerable<ElementId> GetElementIds(this NamedFlags node, Document document, CodeB mode = CodeB.Code0,
            ConfigRoot config = null, IEnumerable<ElementId> scope = null) =>
            GetTypeElementIds(document, node.Caption, node.Description, node.Enabled, scope);
        public static IEnumerable<ElementId> GetElementIds(this FlagSetting node, Document document, CodeB mode = CodeB.Code0,
            ConfigRoot config = null, IEnumerable<ElementId> scope = null) =>
            GetFamilyIdsByName(document, node.Label, node.Visible, scope);
        /// <summary>
        /// The node's Offset value is passed as the family id whose symbol ids are returned.
        /// </summary>
        public static IEnumerable<ElementId> GetElementIds(this OffsetSetting node, Document document, CodeB mode = CodeB.Code0,
            ConfigRoot config = null, IEnumerable<ElementId> scope = null) => GetFamilySymbolIdsByFamilyId(document, node.Offset, scope);
        public static IEnumerable<ElementId> GetElementIds(this SecondaryHandler node, Document document, CodeB mode = CodeB.Code0,
            ConfigRoot config = null, IEnumerable<ElementId> scope = null) => GetActiveViewId(document, scope);
        public static IEnumerable<ElementId> GetElementIds(this CountHolder node, Document document, CodeB mode = CodeB.Code0,
            ConfigRoot config = null, IEnumerable<ElementId> scope = null) => GetViewElementIds(document, node.Count, scope);
        public static IEnumerable<ElementId> GetElementIds(this IdHolder node, Document document, CodeB mode = CodeB.Code0,
            ConfigRoot config = null, IEnumerable<ElementId> scope = null) => GetElementIdsInView(document, node.Id, scope);
        public static IEnumerable<ElementId> GetElementIds(this EmptyProfile node, Document document, CodeB mode = CodeB.Code0,
            ConfigRoot config = null, IEnumerable<ElementId> scope = null) => GetExportedElementIds(document, scope);
        public static IEnumerable<ElementId> GetElementIds(this LabelSetting node, Document document, CodeB mode = CodeB.Code0,
            ConfigRoot config = null, IEnumerable<ElementId> scope = null) =>
            GetViewIdsByName(document, node.Hint, node.Selected, scope);
        public static IEnumerable<ElementId> GetElementIds(this CountSetting node, Document document, CodeB mode = CodeB.Code0,
            ConfigRoot config = null, IEnumerable<ElementId> scope = null) =>
            GetTemplateDependentViewIds(document, node.Capacity, scope);
        public static IEnumerable<ElementId> GetElementIds(this ValueSetting node, Document document, CodeB mode = CodeB.Code0,
            ConfigRoot config = null, IEnumerable<ElementId> scope = null) =>
            GetViewIds(document, node.Code, node.Locked, scope);
        public static IEnumerable<ElementId> GetElementIds(this ToggleSetting node, Document document, CodeB mode = CodeB.Code0,
            ConfigRoot config = null, IEnumerable<ElementId> scope = null) =>
            GetLinkInstanceIds(document, node.Tooltip, node.Active, scope);
        public static IEnumerable<ElementId> GetElementIds(this PrimaryHandler node, Document document, CodeB mode = CodeB.Code0,
            ConfigRoot config = null, IEnumerable<ElementId> scope = null) => GetEnergyAnalysisModelIds(document, scope);
        public static IEnumerable<ElementId> GetElementIds(this IdSetting node, Document document, CodeB mode = CodeB.Code0,
            ConfigRoot config = null, IEnumerable<ElementId> scope = null) => GetDependentIdsForElementId(document, node.Timeout, scope);
        public static IEnumerable<ElementId> GetElementIds(this PlainOptions node, Document document, CodeB mode = CodeB.Code0,
            ConfigRoot config = null, IEnumerable<ElementId> scope = null) => GetElementsWithGeometry(document, scope);
        public static IEnumerable<ElementId> GetElementIds(this FlagHolder node, Document document, CodeB mode = CodeB.Code0,
            ConfigRoot config = null, IEnumerable<ElementId> scope = null) =>
            GetElementIdsByKind(document, node.IsFlagged, scope);
        public static IEnumerable<ElementId> GetElementIds(this NicknameProfile node, Document document, CodeB mode = CodeB.Code0,
            ConfigRoot config = null, IEnumerable<ElementId> scope = null) =>
            GetElementIdsIntersectingNamed(document, node.Nickname, scope);
        public static IEnumerable<ElementId> GetElementIds(this BaseOptions node, Document document, CodeB mode = CodeB.Code0,
            ConfigRoot config = null, IEnumerable<ElementId> scope = null) => GetAllElementIds(document, scope);
        /// <summary>
        /// Each entry is resolved against the same incoming scope, so the entries are independent
        /// and their results are united. For example, entries that give {1,2} and {2,3} produce
        /// {1,2,3}.
        /// </summary>
        public static IEnumerable<ElementId> GetElementIds(this ChildGroup node, Document document, CodeB mode = CodeB.Code0,
            ConfigRoot config = null, IEnumerable<ElementId> scope = null)
        {
            HashSet<ElementId> result = new HashSet<ElementId>();
            foreach (ConfigBase entry in node.Entries)
            {
                IEnumerable<ElementId> entryIds = entry.ResolveElementIds(document, mode, config, scope);
                // A single failing entry discards every id gathered so far and makes the whole
                // group fail.
                if (entryIds == null) return null;
                result.UnionWith(entryIds);
            }

            return result;
        }
        public static IEnumerable<ElementId> GetElementIds(this NodeReference node, Document document, CodeB mode = CodeB.Code0,
            ConfigRoot config = null, IEnumerable<ElementId> scope = null)
        {
            // The parent is resolved with the document only. Mode, config and scope are not passed
            // on, so it uses the defaults. The result is the set of elements to exclude.
            IEnumerable<ElementId> excluded = node.Parent.ResolveElementIds(document);
            if (excluded == null) return null;
            return GetElementIdsExcluding(document, excluded, scope);
        }
        public static IEnumerable<ElementId> ResolveElementIds(this ConfigBase node, Document document, CodeB mode = CodeB.Code0,
            ConfigRoot config = null, IEnumerable<ElementId> scope = null) =>
            (object)document == null || node == null ? null : GetElementIds((dynamic)node, document, mode, config, scope);

        /// <summary>
        /// Converts each raw long id to an ElementId through the shared delegate instance, keeping
        /// input order.
        /// </summary>
        private static List<ElementId> GetElementIds(this List<long> longIds) => longIds.Select(DelegateCache.SharedInstance.ToElementId).ToList();

        public static IEnumerable<ElementId> GetElementIds(this HolderSetting node, Document document, CodeB mode = CodeB.Code0,
            ConfigRoot config = null, IEnumerable<ElementId> scope = null) =>
            GetViewIdsByType(document, ToViewType(node.Style), scope);

        public static IEnumerable<ElementId> GetElementIds(this AccountProfile node, Document document, CodeB mode = CodeB.Code0,
            ConfigRoot config = null, IEnumerable<ElementId> scope = null) =>
            GetElementIdsByFamilyName(document, node.Email, node.Phone, node.IsVerified, scope);

        public static IEnumerable<ElementId> GetElementIds(this TimestampHolder node, Document document, CodeB mode = CodeB.Code0,
            ConfigRoot config = null, IEnumerable<ElementId> scope = null) => GetElementIdsByTypeId(document, node.Timestamp, scope);

        public static IEnumerable<ElementId> GetElementIds(this ItemGroup node, Document document, CodeB mode = CodeB.Code0,
            ConfigRoot config = null, IEnumerable<ElementId> scope = null)
        {
            // The scope is copied into a new set, so later items never touch the caller's
            // sequence. A null scope stays null and goes to the first item as it is.
            IEnumerable<ElementId> result = scope == null ? null : new HashSet<ElementId>(scope);
            // Items run in priority order, and each item's result becomes the scope for the next.
            // Every step can therefore only narrow what the earlier ones kept: scope {1,2,3}, then
            // {2,3}, then {3}.
            foreach (ConfigBase item in ItemMappingExtensions.OrderByPriority(node.Items))
            {
                result = item.ResolveElementIds(document, mode, config, result);
                // Any failing item stops the chain and returns null, even if earlier items
                // succeeded. With no items at all, the copied scope (or null) is returned.
                if (result == null) return null;
            }

            return result;
        }

        /// <summary>
        /// Maps each entity to its host element id and drops any id that fails the shared validity
        /// check, so the output can be shorter than the input.
        /// </summary>
        private static List<ElementId> GetElementIds(this List<IEntity> entities) => entities.Select(DelegateCache.SharedInstance.GetHostElementId).Where(DelegateCache.SharedInstance.IsValidId).ToList();

        public static IEnumerable<ElementId> GetElementIds(this PasswordProfile node, Document document, CodeB mode = CodeB.Code0,
            ConfigRoot config = null, IEnumerable<ElementId> scope = null) =>
            GetElementIdsByAssemblyType(document, StringTable.AssemblyTypeText(), node.Password, scope);

        /// <summary>
        /// Accepts a mixed list in which only long ids and IEntity items count; items of any other
        /// type are skipped.
        /// </summary>
        public static List<ElementId> GetElementIds(this List<object> items)
        {
            List<ElementId> result = new List<ElementId>();
            List<long> longIds =
                items?.OfType<long>().ToList() ?? new List<long>();
            List<IEntity> entities =
                items?.OfType<IEntity>()
                    .ToList() ?? new List<IEntity>();
            // Entity ids are added before long ids, so the result order follows item kind, not the
            // input order.
            result.AddRange(entities.GetElementIds());
            result.AddRange(longIds.GetElementIds());
            // The warning fires whenever items were lost: items {5L, "x", an entity with an
            // invalid host} give one id against three items. A null list gives an empty result and
            // no warning.
            if (result.Count != (items?.Count ?? 0)) Logger.LogWarning(StringTable.CountMismatchText());
            return result;
        }

        public static IEnumerable<ElementId> GetElementIds(this UserProfile node, Document document, CodeB mode = CodeB.Code0,
            ConfigRoot config = null, IEnumerable<ElementId> scope = null) =>
            GetElementIdsByCategoryName(document, node.UserName, node.IsActive, scope);

        public static IEnumerable<ElementId> GetElementIds(this TypedValueNode node, Document document, CodeB mode = CodeB.Code0,
            ConfigRoot config = null, IEnumerable<ElementId> scope = null)
        {
            // Each step below narrows the previous result. If neither step applies, the incoming
            // scope is returned unchanged, including when it is null.
            IEnumerable<ElementId> result = scope;
            // The id-or-name filter is used only when the property under the cached key exists and
            // holds an IList; a value of any other type is ignored.
            if (node.Properties.TryGetValue(StringTable.GetCachedText504(), out object value) && value is System.Collections.IList list)
                result = GetElementIdsByIdsOrNames(document, list, result);
            // The type filter is the only step here that receives config.
            if (node.ValueType != null) result = GetElementIdsOfType(document, node.ValueType, config, result);
            // A non-blank Name is not used for filtering; it only logs an error, and the ids found
            // so far are still returned.
            if (!string.IsNullOrWhiteSpace(node.Name)) Logger.LogError(StringTable.NameIgnoredText());
            return result;
        }
        public static IEnumerable<ElementId> GetElementIds(this NoteProfile node, Document document, CodeB mode = CodeB.Code0,
            ConfigRoot config = null, IEnumerable<ElementId> scope = null) =>
            GetFilteredElementIds(document, node, mode, config, scope);


        /// <summary>
        /// Like the NoteProfile overload, the whole node and the mode and config go to the rule
        /// helper.
        /// </summary>
        public static IEnumerable<ElementId> GetElementIds(this ResourceHolder node, Document document, CodeB mode = CodeB.Code0,
            ConfigRoot config = null, IEnumerable<ElementId> scope = null) => GetElementIdsByRule(document, node, mode, config, scope);
    }
}
