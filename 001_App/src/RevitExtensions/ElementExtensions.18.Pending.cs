// Members of ElementExtensions.18.cs moved out unchanged: they do not compile yet (see the README,
// Part 001); the rest of the file builds. This file stays out of the build.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Architecture;
using Autodesk.Revit.DB.Electrical;
using Autodesk.Revit.DB.Mechanical;
using Autodesk.Revit.DB.Plumbing;
using Autodesk.Revit.DB.Structure;
using Autodesk.Revit.DB.Structure.StructuralSections;
using Resources;

namespace RevitExtensions
{
    public static partial class ElementExtensions
    {
        /// <summary>
        /// Builds a series of material volume per reassigned division for one element. The loop
        /// uses GetMaterialIds(false), so paint materials are not included. The settings object is
        /// replaced by the result of EnsureRoot before use.
        /// </summary>
        public static App.Graph2.Series GetMaterialBreakdown(this Element inst, Options.ConfigRoot settings, Dictionary<string, List<App.Contracts3.IEntity>> lookup = null) {
            settings = Mapping.ModelExtensions.EnsureRoot(settings);
            var materialQuantities = new Dictionary<App.Graph2.Node, double>();
            var total = 0.0;

            var wallType = GetSanitizedParameterText(inst, settings);
            foreach (var materialId in inst.GetMaterialIds(false))
            {
                var materialVol = ElementConverters.ConvertToInternal(inst.GetMaterialVolume(materialId), SpecTypeId.Volume);
                // Volumes at or below settings.Ratio are skipped, so a zero volume never creates
                // an entry. The comparison uses the converted value, so Ratio is in the same units
                // as materialVol.
                if (materialVol <= settings.Ratio)
                    continue;

                // get original material
                var material = (Material)inst.Document.GetElement(materialId);

                // get reassigned division
                var newDiv = ElementConverters.GetRegionDivision(material, wallType, settings, lookup);

                // Several materials can map to the same division. Their volumes are summed under
                // one key. For example, volumes 0.4 and 0.6 on one division give 1.0.
                if (materialQuantities.ContainsKey(newDiv))
                    materialQuantities[newDiv] += materialVol;
                else
                    materialQuantities[newDiv] = materialVol;

                // total accumulates the kept volumes but is not used in the returned series.
                total += materialVol;
            }

            // Returns null rather than an empty series when no material passed the threshold or
            // the element has no materials.
            if (materialQuantities.Count == 0) return null;
            // Keys and Values of the same unchanged Dictionary enumerate in matching order, so
            // each value stays paired with its node.
            return new App.Graph2.Series(materialQuantities.Keys.ToList(), materialQuantities.Values.ToList());
        }

    }
}
