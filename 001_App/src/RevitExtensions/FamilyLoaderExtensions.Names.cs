// The names part 001's library calls the family loader's members by (part 007's file, compiled in 001 as
// RevitExtensions.FamilyLoaderExtensions, names them Report*, NormalizeStableReference,
// FindElementForReference, LoadFamilyByName). Each forwards to the member it stands for, matched by
// the arguments the callers pass and the place of the call among its twins in 005 and 007.
using Autodesk.Revit.DB;
using Loading;
using Materials;
using Models;
using Reports;
using Specs;
using System;
using x3b29060fd736696f;
using ElementFilterItem = x6a2cd1f8a574f009.ElementFilterItem;

namespace RevitExtensions
{
    public static partial class FamilyLoaderExtensions
    {
        public static Reference ParseStableReference(this Reference reference, Document document) => NormalizeStableReference(reference, document);
        // 001's records are entities (EntityBase is the loader's ElementFilterItem); 001 hands its settings root, not a tolerance.
        public static Element FindElementForItem(this App.Contracts3.IEntity item, Document document, Options.ConfigRoot config = null) => FindElementForReference(item as ElementFilterItem, document);
        // 001 passes its settings' DeviceState (a FamilyLibrary when a family folder is set) and the category before the name.
        public static Family LoadFamilyFromSource(this Options.DeviceState source, Document document, string category, string familyName) => LoadFamilyByName(source as FamilyLibrary, document, familyName, category);
        public static FamilySymbol LoadFamilySymbolFromSource(this Options.DeviceState source, Document document, string category, string familyName, string symbolName) => LoadFamilySymbolByName(source as FamilyLibrary, document, familyName, category, symbolName);

        internal static void LogItemTypeName(this ElementFilterItem item) => ReportTypeFullName(item);
        internal static void LogItemTypeMismatch(this ElementFilterItem item, Type expected) => ReportTypeMismatch(item, expected);
        internal static void LogTypeMismatch(this ElementFilterItem item, ElementType type) => ReportTypeIdMismatch(item, type);
        internal static void LogMissingElement(this Element element, ElementFilterItem item) => ReportMissingElement(element, item);
        internal static void LogItemError(this App.Contracts3.IEntity item) => ReportNamedFailure(item as ElementFilterItem); // 001 hands any record (EntityBase is an ElementFilterItem)
        internal static void LogItemMessageB(this ElementFilterItem item) => ReportNamedGuard(item);
        internal static void LogItemMessageC(this ElementFilterItem item) => ReportNamedNotice(item);
        internal static void LogNamedItem(this App.Contracts3.IEntity entity) => ReportUnexpectedType(entity);
        internal static void LogItemNameMessage(this ContentModel model) => ReportLookupName(model);
        internal static void LogDetailedItem(this HeaderBlock block) => ReportIdAndName(block);
        // 001's ExtendedLabel is the twin of 007's HeaderBlock (a caption and three texts; Footer = Footnote);
        // both classes have their own bases, so the label is handed on as a header block.
        internal static void LogDetailedItem(this Model.Ports.ExtendedLabel label) => ReportIdAndName(label == null ? null : new HeaderBlock { DisplayName = label.Name, Footnote = label.Footer });
        internal static void LogFamilyItemMessage(this FamilyElementSpec spec) => ReportSourceFailure(spec);
        // 001's analytical-curve check hands its record (an entity: EntityBase is an ElementFilterItem); the log reads only the identifier.
        internal static void LogFamilyItemMessage(this Model.IPivotBinding binding) => ReportSourceFailure(binding == null ? null : new FamilyElementSpec { Identifier = (binding as ElementFilterItem)?.Identifier });
        internal static void LogJpItemMessage(this Junction junction) => ReportJhFailure(junction);
        // 001's records (entities are the loader's ElementFilterItem) are handed to the junction and
        // lookup-name logs as the twin records those logs read (identifier; display name).
        internal static void LogJpItemMessage(this ElementFilterItem item) => ReportJhFailure(item == null ? null : new Junction { Identifier = item.Identifier });
        internal static void LogItemNameMessage(this App.Contracts3.IEntity entity) => ReportLookupName(new ContentModel { DisplayName = entity?.Name });
        internal static void LogEmptyMessage() => ReportNoneSelected();

        internal static void LogFamilyPlacementA(this FamilySymbol symbol) => ReportPlacementType(symbol);
        internal static void LogFamilyPlacementB(this FamilySymbol symbol) => ReportPlacementTypeAlt(symbol);
        internal static void LogFamilyPlacementC(this FamilySymbol symbol) => ReportPlacementTypeOther(symbol);
        internal static void LogFamilySymbolId(this FamilySymbol symbol) => ReportSymbolId(symbol);
        internal static void LogFamilySymbolIdA(this FamilySymbol symbol) => ReportSymbolIdOnly(symbol);
        internal static void LogFamilySymbolName(this FamilySymbol symbol) => ReportInvalidTarget(symbol);

        internal static void LogPlacementTypeId(this FamilyInstance instance) => ReportPlacementOfInstance(instance);
        internal static void LogPlacementTypeIdB(this FamilyInstance instance) => ReportPlacementOfInstanceAlt(instance);
        internal static void LogFamilyInstanceMessageB(this FamilyInstance instance) => ReportInstanceGuard(instance);
        internal static void LogFamilyInstanceMessageD(this FamilyInstance instance) => ReportInstanceCount(instance);
        internal static void LogFamilyInstanceMessageE(this FamilyInstance instance) => ReportInstanceTotal(instance);
        internal static void LogFamilyInstanceIdB(this FamilyInstance instance) => ReportInstanceIdNotice(instance);
        internal static void LogFamilyInstanceIdC(this FamilyInstance instance) => ReportInstanceIdAlert(instance);
        internal static void LogFamilyInstanceIdD(this FamilyInstance instance) => ReportInstanceRef(instance);
        internal static void LogFamilyInstanceIdE(this FamilyInstance instance) => ReportInstanceRefAlt(instance);
        internal static void LogFamilyInstanceIdF(this FamilyInstance instance) => ReportInstanceSymbol(instance);
        internal static void LogFamilyInstanceIdG(this FamilyInstance instance) => ReportInstanceKind(instance);

        internal static void LogElementTypeError(this Element element) => ReportElementType(element);
        internal static void LogElementIdOnly(this Element element) => ReportElementIdOnly(element);
        internal static void LogElementIdMessage(Element element) => ReportElementFailure(element);
        internal static void LogElementMessageB(this Element element) => ReportElementGuard(element);
        internal static void LogElementMessageC(this Element element) => ReportElementNotice(element);
        internal static void LogHostObjectMessageB(this HostObject host) => ReportHostGuard(host);
        internal static void LogHostAttributesId(this HostObjAttributes attributes) => ReportHostAttributes(attributes);
        internal static void LogMaterialError(this Material material) => ReportMaterialFailure(material);
    }
}
