// Members of the space commands, as their twin in part 005 (FireProtection/Placement/
// ElementQueries*.cs) writes the same steps as lambdas: the lambda cache's selectors, the small
// closure classes of the lambdas, and the starting values of the shared fields (those of the
// twin's ElementQueries.Fields.cs, the level lists split as their callers read them).
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using ElementSchema;
using RoomExport;

namespace App.ReferenceLevels
{
    public static partial class ElementHelpers
    {
        static ElementHelpers()
        {
            // The unit the space comparison converts metres into.
            CallSiteContext = UnitTypeId.Millimeters;
            boundingBoxCache = new Dictionary<ElementId, BoundingBoxXYZ>();
            // An element's single level, and the offset paired with it.
            PrimaryLevelParameters = new[] { BuiltInParameter.FAMILY_LEVEL_PARAM, BuiltInParameter.INSTANCE_REFERENCE_LEVEL_PARAM, BuiltInParameter.RBS_START_LEVEL_PARAM, BuiltInParameter.LEVEL_PARAM, BuiltInParameter.ROOF_LEVEL_PARAM, BuiltInParameter.GROUP_LEVEL, BuiltInParameter.INSTANCE_SCHEDULE_ONLY_LEVEL_PARAM };
            GroupLevelParameters = new[] { BuiltInParameter.INSTANCE_ELEVATION_PARAM, BuiltInParameter.RBS_OFFSET_PARAM, BuiltInParameter.INSTANCE_FREE_HOST_OFFSET_PARAM, BuiltInParameter.FLOOR_HEIGHTABOVELEVEL_PARAM, BuiltInParameter.CEILING_HEIGHTABOVELEVEL_PARAM, BuiltInParameter.ROOF_LEVEL_OFFSET_PARAM };
            // Elements with two levels: base level and its offset, top level and its offset.
            SecondaryLevelParameters = new[] { BuiltInParameter.WALL_BASE_CONSTRAINT, BuiltInParameter.FAMILY_BASE_LEVEL_PARAM };
            TopLevelParameters = new[] { BuiltInParameter.WALL_BASE_OFFSET, BuiltInParameter.FAMILY_BASE_LEVEL_OFFSET_PARAM, BuiltInParameter.RBS_START_LEVEL_OFFSET_PARAM };
            BaseLevelParameters = new[] { BuiltInParameter.WALL_HEIGHT_TYPE, BuiltInParameter.FAMILY_TOP_LEVEL_PARAM };
            OffsetParameters = new[] { BuiltInParameter.WALL_TOP_OFFSET, BuiltInParameter.FAMILY_TOP_LEVEL_OFFSET_PARAM, BuiltInParameter.RBS_END_LEVEL_OFFSET_PARAM };
        }

        private sealed partial class DelegateCache
        {
            /// <summary>Records with a creation phase: the spaces that are placed or moved.</summary>
            internal bool IsRoomType(RoomRecord record) => record.CreationPhase != null;
            internal ElementId GetDuctId(RoomRecord record) => record.CreationPhase.Id;
            internal ElementId GetSpaceElementId(RoomRecord record) => record.BaseLevel.Id;
            /// <summary>The phase of a plan view (null for a view without one).</summary>
            internal ElementId GetParameterElementId(Element view) => view.get_Parameter(BuiltInParameter.VIEW_PHASE)?.AsElementId();
            internal ElementId GetViewPlanLevelId(Element view) => ((ViewPlan)view).GenLevel.Id;
        }

        /// <summary>Elements with a point or curve location (the ones a level change can move).</summary>
        private static bool HasLocation(this Element element) => element.Location is LocationPoint || element.Location is LocationCurve;

        /// <summary>Whether a record's phase is the active view's phase.</summary>
        private sealed class ActiveViewMatcher
        {
            public Document ActiveDocument;
            public bool IsInActiveView(RoomRecord record) => record.CreationPhase.Id == ActiveDocument.ActiveView.get_Parameter(BuiltInParameter.VIEW_PHASE).AsElementId();
        }

        /// <summary>Leaves out one id (the active view's).</summary>
        private sealed class NotIdFilter
        {
            public ElementId ExcludedId;
            public bool IsNotSame(ElementId id) => id != ExcludedId;
        }

        /// <summary>Turns a record's parameter entries into result rows of its space.</summary>
        private sealed class SpaceHvacMapper
        {
            public RoomRecord Space;
            public ColorGroup MapVentilation(ParameterEntry entry) => entry.BuildParameterRow(Space.MechanicalSpace);
        }

        /// <summary>Keeps the rows of the listed parameter names.</summary>
        private sealed class UniqueNameFilter
        {
            public List<string> Names;
            public bool HasUniqueName(ColorGroup row) => Names.Contains(row.GroupHeader);
        }
    }
}
