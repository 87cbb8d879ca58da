// Missing members written from their callers (the space commands) and from their twin in part
// 005 (FireProtection/Placement/ElementQueries*.cs, which writes the same steps as lambdas): the
// lambda cache's selectors, and the small closure classes the decompiled lambdas became.
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Mechanical;
using Autodesk.Revit.DB.Plumbing;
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

        /// <summary>
        /// Gives a pipe or duct (fitting, accessory, flexible curve) the insulation type and
        /// thickness (internal units): created when it has none, changed when it has one, removed
        /// when the type is null. A host with several insulations is left as it is.
        /// </summary>
        private static void SetInsulation(this Element element, ElementType insulationType, double thickness)
        {
            Document doc = element.Document;
            List<ElementId> insulationIds = InsulationLiningBase.GetInsulationIds(doc, element.Id).ToList();
            if (insulationIds.Count == 0 && insulationType != null)
            {
                var category = (BuiltInCategory)element.Category.Id.IntegerValue;
                if (element is Pipe || category == BuiltInCategory.OST_PipeFitting || category == BuiltInCategory.OST_PipeAccessory || category == BuiltInCategory.OST_FlexPipeCurves)
                    PipeInsulation.Create(doc, element.Id, insulationType.Id, thickness);
                else if (element is Duct || category == BuiltInCategory.OST_DuctFitting || category == BuiltInCategory.OST_DuctAccessory || category == BuiltInCategory.OST_FlexDuctCurves)
                    DuctInsulation.Create(doc, element.Id, insulationType.Id, thickness);
            }
            else if (insulationIds.Count == 1 && insulationType == null)
                doc.Delete(insulationIds[0]);
            else if (insulationIds.Count == 1 && doc.GetElement(insulationIds[0]) is InsulationLiningBase insulation)
            {
                if (insulation.GetTypeId() != insulationType.Id) insulation.ChangeTypeId(insulationType.Id);
                insulation.Thickness = thickness;
            }
        }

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
