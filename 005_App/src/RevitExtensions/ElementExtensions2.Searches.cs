// The lambda cache of ElementExtensions2 (the cached delegates and the instance that holds their
// methods), the parameter searches the level queries select with, and the starting values of the
// level parameter lists, which pair with the offsets of the reference-level commands
// (ElementQueries.Fields.cs).
using System;
using Autodesk.Revit.DB;

namespace RevitExtensions
{
    public static partial class ElementExtensions2
    {
        static ElementExtensions2()
        {
            // One level of its own; the base (host) level of a two-level element; its top level.
            LevelBuiltInParameters = new[] { BuiltInParameter.INSTANCE_REFERENCE_LEVEL_PARAM, BuiltInParameter.FAMILY_LEVEL_PARAM, BuiltInParameter.LEVEL_PARAM, BuiltInParameter.ROOF_LEVEL_PARAM, BuiltInParameter.INSTANCE_SCHEDULE_ONLY_LEVEL_PARAM };
            HostLevelParameters = new[] { BuiltInParameter.WALL_BASE_CONSTRAINT, BuiltInParameter.FAMILY_BASE_LEVEL_PARAM, BuiltInParameter.RBS_START_LEVEL_PARAM };
            FamilyLevelParameters = new[] { BuiltInParameter.WALL_HEIGHT_TYPE, BuiltInParameter.FAMILY_TOP_LEVEL_PARAM, BuiltInParameter.RBS_END_LEVEL_PARAM };
        }

        private sealed partial class DelegateCache
        {
            public static readonly DelegateCache DelegateSource = new DelegateCache();

            public static Func<ForgeTypeId, bool> ValidSymbolFilter;
            public static Func<Parameter, bool> LevelParameterFilter, LevelParameterOrder, LevelParameterPredicate;
            public static Func<Parameter, bool> HostLevelParameterFilter, HostLevelParameterOrder, HostLevelParameterPredicate;
            public static Func<Parameter, bool> FamilyLevelParameterFilter, FamilyLevelParameterOrder, FamilyLevelParameterPredicate;

            /// <summary>A unit symbol other than the empty (no symbol) one.</summary>
            internal bool IsValidSymbol(ForgeTypeId symbol) => !string.IsNullOrEmpty(symbol?.TypeId);

            internal bool IsLevelParameterPresent(Parameter parameter) => parameter != null;
            internal bool LevelParameterHasValue(Parameter parameter) => parameter.HasValue;
            /// <summary>A parameter that holds a level id.</summary>
            internal bool IsLevelParameterValid(Parameter parameter) => parameter.StorageType == StorageType.ElementId;
        }

        /// <summary>The element whose built-in parameters a level query reads.</summary>
        private class LevelParameterSearch
        {
            public Element Element;

            public Parameter GetParameter(BuiltInParameter parameter) => Element.get_Parameter(parameter);
        }

        private class HostLevelParameterSearch : LevelParameterSearch { }

        private class FamilyLevelParameterSearch : LevelParameterSearch { }
    }
}
