// Members the MEP commands call (App/ReferenceLevels/ElementHelpers.FireProtection.cs/.Insulation.cs, fire dampers and
// collars, insulation): after a fitting is placed on a duct or pipe, the pieces
// joined to it; a pipe's or duct's insulation set, changed or removed.
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Mechanical;
using Autodesk.Revit.DB.Plumbing;

namespace RevitExtensions
{
    public static partial class ElementExtensions
    {
        /// <summary>
        /// The elements joined to a family instance's connectors (for a fitting placed on a curve:
        /// the curve pieces on both sides), each once; empty for an instance without connectors.
        /// </summary>
        public static List<Element> CollectNewlyAddedElements(FamilyInstance instance)
        {
            IEnumerable<Connector> connectors = instance?.MEPModel?.ConnectorManager?.Connectors ?? Enumerable.Empty<Connector>();
            return connectors.SelectMany(c => c.AllRefs).Select(r => r.Owner)
                .Where(o => o != null && o.Id != instance.Id).GroupBy(o => o.Id).Select(g => g.First()).ToList();
        }

        /// <summary>
        /// Gives a pipe or duct (fitting, accessory, flexible curve) the insulation type and
        /// thickness (internal units): created when it has none, changed when it has one, removed
        /// when the type is null. A host with several insulations is left as it is.
        /// </summary>
        public static void SetInsulation(this Element element, ElementType insulationType, double thickness)
        {
            Document doc = element.Document;
            List<ElementId> insulationIds = InsulationLiningBase.GetInsulationIds(doc, element.Id).ToList();
            if (insulationIds.Count == 0 && insulationType != null)
            {
                var category = (BuiltInCategory)(element.Category?.Id.IntegerValue ?? 0);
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
    }
}
