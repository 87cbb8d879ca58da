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
using Tolerances;
using ElementFilterItem = ModelBases.ElementFilterItem;

namespace RevitExtensions
{
    public static partial class FamilyLoaderExtensions
    {
        // 001's records are entities (EntityBase is the loader's ElementFilterItem); 001 hands its settings root, not a tolerance.
        public static Element FindElementForItem(this App.Contracts3.IEntity item, Document document, Options.ConfigRoot config = null) => FindElementForReference(item as ElementFilterItem, document);
        // 001 passes its settings' DeviceState (a FamilyLibrary when a family folder is set) and the category before the name.
        public static Family LoadFamilyFromSource(this Options.DeviceState source, Document document, string category, string familyName) => LoadFamilyByName(source as FamilyLibrary, document, familyName, category);
        public static FamilySymbol LoadFamilySymbolFromSource(this Options.DeviceState source, Document document, string category, string familyName, string symbolName) => LoadFamilySymbolByName(source as FamilyLibrary, document, familyName, category, symbolName);

        internal static void LogItemError(this App.Contracts3.IEntity item) => ReportNamedFailure(item as ElementFilterItem); // 001 hands any record (EntityBase is an ElementFilterItem)
        internal static void LogItemNameMessage(this ContentModel model) => ReportLookupName(model);
        internal static void LogDetailedItem(this HeaderBlock block) => ReportIdAndName(block);
        // 001's ExtendedLabel is the twin of 007's HeaderBlock (a caption and three texts; Footer = Footnote);
        // both classes have their own bases, so the label is handed on as a header block.
        internal static void LogDetailedItem(this Model.Ports.ExtendedLabel label) => ReportIdAndName(label == null ? null : new HeaderBlock { DisplayName = label.Name, Footnote = label.Footer });
        internal static void LogFamilyItemMessage(this FamilyElementSpec spec) => ReportSourceFailure(spec);
        // 001's analytical-curve check hands its record (an entity: EntityBase is an ElementFilterItem); the log reads only the identifier.
        internal static void LogFamilyItemMessage(this Model.IPivotBinding binding) => ReportSourceFailure(binding == null ? null : new FamilyElementSpec { Identifier = (binding as ElementFilterItem)?.Identifier });
        internal static void LogJunctionMessage(this Junction junction) => ReportJhFailure(junction);
        // 001's records (entities are the loader's ElementFilterItem) are handed to the junction and
        // lookup-name logs as the twin records those logs read (identifier; display name).
        internal static void LogJunctionMessage(this ElementFilterItem item) => ReportJhFailure(item == null ? null : new Junction { Identifier = item.Identifier });
        internal static void LogItemNameMessage(this App.Contracts3.IEntity entity) => ReportLookupName(new ContentModel { DisplayName = entity?.Name });

    }
}
