// Missing members written from their callers (the space commands) and from their twin in part
// 005 (FireProtection/Placement/ElementQueries*.cs, which writes the same steps as lambdas): the
// lambda cache's selectors, and the small closure classes the decompiled lambdas became.
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using ElementSchema;
using RoomExport;

namespace App.ReferenceLevels
{
    public static partial class ElementHelpers
    {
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
