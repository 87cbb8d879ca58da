// The level and unit queries of ElementExtensions2 that the reference-level commands call.
using Autodesk.Revit.DB;

namespace RevitExtensions
{
    public static partial class ElementExtensions2
    {
        private static BuiltInParameter[] LevelBuiltInParameters;
        private static BuiltInParameter[] HostLevelParameters;
        private static BuiltInParameter[] FamilyLevelParameters;

        public static string GetUnitLabel(this global::Autodesk.Revit.DB.ForgeTypeId unitTypeId, bool useSymbol)
        {
            if (unitTypeId == null || !global::Autodesk.Revit.DB.UnitUtils.IsUnit(unitTypeId))
                return null;

            if (useSymbol)
            {
                if (unitTypeId == global::Autodesk.Revit.DB.UnitTypeId.FeetFractionalInches)
                    return global::App.Strings.StringTable.FeetFractionalInchesSymbol();
                else if (unitTypeId == global::Autodesk.Revit.DB.UnitTypeId.FractionalInches)
                    return global::App.Strings.StringTable.Text144();
                else
                {
                    global::System.Collections.Generic.List<global::Autodesk.Revit.DB.ForgeTypeId> symbols = global::System.Linq.Enumerable.ToList(global::System.Linq.Enumerable.Where(global::Autodesk.Revit.DB.FormatOptions.GetValidSymbols(unitTypeId), DelegateCache.ValidSymbolFilter ?? (DelegateCache.ValidSymbolFilter = DelegateCache.DelegateSource.IsValidSymbol)));
                    return symbols.Count == 0 ? null : global::Autodesk.Revit.DB.LabelUtils.GetLabelForSymbol(global::System.Linq.Enumerable.First(symbols));
                }
            }
            else
                return global::Autodesk.Revit.DB.LabelUtils.GetLabelForUnit(unitTypeId);
        }
        public static global::Autodesk.Revit.DB.Level GetElementLevel(this global::Autodesk.Revit.DB.Element element)
        {
            if (element == null)
                return null;

            global::Autodesk.Revit.DB.Document document = element.Document;
            global::Autodesk.Revit.DB.ElementId levelId = element.LevelId;

            // An id of -1 means the element carries no direct level, so the search falls through
            // to level parameters and then a level host.
            if (!(ToLongId(levelId) == -1L))
                return document.GetElement(levelId) as global::Autodesk.Revit.DB.Level;

            // Element-level parameters are tried before host-level ones, so a host level is only
            // used when the element has no usable level parameter of its own.
            global::Autodesk.Revit.DB.Parameter levelParameter = FindLevelParameter(element) ?? FindHostLevelParameter(element);

            if (levelParameter != null)
                return document.GetElement(levelParameter.AsElementId()) as global::Autodesk.Revit.DB.Level;
            else if (IsLevelHosted(element))
                return (element as global::Autodesk.Revit.DB.FamilyInstance).Host as global::Autodesk.Revit.DB.Level;

            return null;
        }
        private static bool IsLevelHosted(this global::Autodesk.Revit.DB.Element element)
        {
            global::Autodesk.Revit.DB.FamilyInstance instance = element as global::Autodesk.Revit.DB.FamilyInstance;

            // Only work-plane-based families can have a level as their host; any other placement
            // type, or a non-instance, is treated as not level-hosted.
            if (instance == null || !(instance.Symbol.Family.FamilyPlacementType == global::Autodesk.Revit.DB.FamilyPlacementType.WorkPlaneBased))
                return false;

            return instance.Host is global::Autodesk.Revit.DB.Level;
        }
        public static global::Autodesk.Revit.DB.Parameter FindLevelParameter(this global::Autodesk.Revit.DB.Element element)
        {
            LevelParameterSearch search = new();
            search.Element = element;

            if (search.Element == null)
                return null;

            // Candidates are the built-in level parameters present on the element, with those
            // holding a value ordered first, and the first valid one wins. OrderByDescending is
            // stable, so the list order is kept within each group.
            return global::System.Linq.Enumerable.FirstOrDefault(global::System.Linq.Enumerable.OrderByDescending(global::System.Linq.Enumerable.Where(global::System.Linq.Enumerable.Select(LevelBuiltInParameters, search.GetParameter), DelegateCache.LevelParameterFilter ?? (DelegateCache.LevelParameterFilter = DelegateCache.DelegateSource.IsLevelParameterPresent)), DelegateCache.LevelParameterOrder ?? (DelegateCache.LevelParameterOrder = DelegateCache.DelegateSource.LevelParameterHasValue)), DelegateCache.LevelParameterPredicate ?? (DelegateCache.LevelParameterPredicate = DelegateCache.DelegateSource.IsLevelParameterValid));
        }
        public static global::Autodesk.Revit.DB.Parameter FindHostLevelParameter(this global::Autodesk.Revit.DB.Element element)
        {
            HostLevelParameterSearch search = new();
            search.Element = element;

            if (search.Element == null)
                return null;

            return global::System.Linq.Enumerable.FirstOrDefault(global::System.Linq.Enumerable.OrderByDescending(global::System.Linq.Enumerable.Where(global::System.Linq.Enumerable.Select(HostLevelParameters, search.GetParameter), DelegateCache.HostLevelParameterFilter ?? (DelegateCache.HostLevelParameterFilter = DelegateCache.DelegateSource.IsLevelParameterPresent)), DelegateCache.HostLevelParameterOrder ?? (DelegateCache.HostLevelParameterOrder = DelegateCache.DelegateSource.LevelParameterHasValue)), DelegateCache.HostLevelParameterPredicate ?? (DelegateCache.HostLevelParameterPredicate = DelegateCache.DelegateSource.IsLevelParameterValid));
        }
        public static global::Autodesk.Revit.DB.Parameter FindFamilyLevelParameter(this global::Autodesk.Revit.DB.Element element)
        {
            FamilyLevelParameterSearch search = new();
            search.Element = element;

            if (search.Element == null)
                return null;

            return global::System.Linq.Enumerable.FirstOrDefault(global::System.Linq.Enumerable.OrderByDescending(global::System.Linq.Enumerable.Where(global::System.Linq.Enumerable.Select(FamilyLevelParameters, search.GetParameter), DelegateCache.FamilyLevelParameterFilter ?? (DelegateCache.FamilyLevelParameterFilter = DelegateCache.DelegateSource.IsLevelParameterPresent)), DelegateCache.FamilyLevelParameterOrder ?? (DelegateCache.FamilyLevelParameterOrder = DelegateCache.DelegateSource.LevelParameterHasValue)), DelegateCache.FamilyLevelParameterPredicate ?? (DelegateCache.FamilyLevelParameterPredicate = DelegateCache.DelegateSource.IsLevelParameterValid));
        }
        /// <summary>Zwraca typ ForgeTypeId jednostki dla przekazanego typu SoecTypeId</summary>
        public static ForgeTypeId GetUnitTypeForSpec(
            this ForgeTypeId s,
            Document doc
            )
        {
            // Only measurable specs have format options in the document units; any other spec, or
            // null, gives null.
            if (s != null && UnitUtils.IsMeasurableSpec(s))
                return doc.GetUnits().GetFormatOptions(s).GetUnitTypeId();

            return null;
        }
    }
}
