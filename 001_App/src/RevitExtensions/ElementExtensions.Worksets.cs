/*
 * Extension methods on Revit documents and elements for three jobs: finding user worksets by name,
 * holding shared static lookup tables, and turning an element's material volumes into a chart
 * series. The two workset lookups both scan user worksets for an exact name match, but they guard
 * their input differently. Static dictionaries and arrays here are shared by every part of the
 * partial class and live for the life of the process. The material breakdown converts each
 * material volume, drops small ones, and sums volumes into divisions chosen by
 * ElementConverters.GetRegionDivision.
 */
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

namespace RevitExtensions {
    public static partial class ElementExtensions
    {
        /// <summary>
        /// Returns null and logs when the document is not workshared or the name is null, empty or
        /// whitespace. Otherwise it returns the first user workset whose name matches exactly, or
        /// null if none does.
        /// </summary>
        public static Workset FindWorksetByName(this Document document, string wsName)
        {
            if (!document.IsWorkshared || string.IsNullOrWhiteSpace(wsName))
            {
                Diagnostics.Logger.Log(StringTable.WorksetLookupText());
                return null;
            }
            // Only user worksets are searched, so a name that belongs to any other workset kind
            // gives null.
            var col = new FilteredWorksetCollector(document).OfKind(WorksetKind.UserWorkset);
            // The == comparison is ordinal and case-sensitive, so "Levels" does not match
            // "levels".
            return col.Where(ws => ws.Name == wsName).FirstOrDefault();

        }

        /// <summary>
        /// Get a workset ID by its name.
        /// </summary>
        /// <param name="doc">The current doc.</param>
        /// <param name="worksetName">The name of the workset/</param>
        /// <returns>The Workset ID, if found; else null.</returns>
        public static WorksetId FindWorksetIdByName(this Document doc, string worksetName)
        {
            // Unlike FindWorksetByName, this does not check IsWorkshared, logs nothing, and lets a
            // whitespace-only name go on to the search.
            if (doc == null || string.IsNullOrEmpty(worksetName))
                return null;

            var result = new FilteredWorksetCollector(doc)
            .OfKind(WorksetKind.UserWorkset).FirstOrDefault(ws => ws.Name == worksetName);

            if (result == null)
                return null;
            return result.Id;
        }

        /// <summary>
        /// Keyed by a pair of types, and null until something assigns it.
        /// </summary>
        private static Dictionary<Tuple<Type, Type>, MethodInfo> methodCache = null;
        /// <summary>
        /// Maps each Document to a Transform. Because the dictionary is static, entries stay for as
        /// long as the process runs.
        /// </summary>
        private static Dictionary<Document, Transform> DocumentTransforms = new Dictionary<Document, Transform>();

        /// <summary>
        /// Thirteen names read once from StringTable when the class is initialized.
        /// </summary>
        private static readonly string[] LookupNames = {
            StringTable.LookupName01(),
            StringTable.LookupName02(),
            StringTable.LookupName03(),
            StringTable.LookupName04(),
            StringTable.LookupName05(),
            StringTable.LookupName06(),
            StringTable.LookupName07(),
            StringTable.LookupName08(),
            StringTable.LookupName09(),
            StringTable.LookupName10(),
            StringTable.LookupName11(),
            StringTable.LookupName12(),
            StringTable.LookupName13()
        };
        private static Dictionary<Type, HashSet<Type>> TypeRelations = new Dictionary<Type, HashSet<Type>>();
        /// <summary>
        /// Maps each structural section shape, written as a cast integer, to a list of field names
        /// from StringTable. Three shapes map to empty arrays, so a hit can still yield no names.
        /// </summary>
        private static readonly Dictionary<StructuralSectionShape, string[]> SectionShapeNames = new Dictionary<StructuralSectionShape, string[]>()
        {
            { (StructuralSectionShape)31, new string[]{ StringTable.SectionField01(), StringTable.SectionField02(), StringTable.SectionField03(), StringTable.SectionField04(), StringTable.SectionField05(), StringTable.SectionField06(), StringTable.SectionField07(), StringTable.SectionField08(), StringTable.SectionField09(), StringTable.SectionField10(), StringTable.SectionField11(), StringTable.SectionField12() } },
            { (StructuralSectionShape)2, new string[]{ StringTable.SectionField13(), StringTable.SectionField14(), StringTable.SectionField15(), StringTable.SectionField16(), StringTable.SectionField17(), StringTable.SectionField18(), StringTable.SectionField19(), StringTable.SectionField20(), StringTable.SectionField21(), StringTable.SectionField22(), StringTable.SectionField23(), StringTable.SectionField24() } },
            { (StructuralSectionShape)12, new string[]{ StringTable.SectionField25() } },
            { (StructuralSectionShape)8, new string[]{ StringTable.SectionField26(), StringTable.SectionField27(), StringTable.SectionField28(), StringTable.SectionField29(), StringTable.SectionField30(), StringTable.SectionField31(), StringTable.SectionField32(), StringTable.SectionField33() } },
            { (StructuralSectionShape)6, new string[]{ StringTable.SectionField34(), StringTable.SectionField35(), StringTable.SectionField36(), StringTable.SectionField37(), StringTable.SectionField38(), StringTable.SectionField39(), StringTable.SectionField40(), StringTable.SectionField41(), StringTable.SectionField42(), StringTable.SectionField43(), StringTable.SectionField44() } },
            { (StructuralSectionShape)13, new string[]{ StringTable.SectionField45() } },
            { (StructuralSectionShape)35, new string[]{ StringTable.SectionField46(), StringTable.SectionField47() } },
            { (StructuralSectionShape)16, new string[]{ StringTable.SectionField48(), StringTable.SectionField49(), StringTable.SectionField50(), StringTable.SectionField51(), StringTable.SectionField52(), StringTable.SectionField53() } },
            { (StructuralSectionShape)11, new string[]{ StringTable.SectionField54(), StringTable.SectionField55(), StringTable.SectionField56(), StringTable.SectionField57(), StringTable.SectionField58(), StringTable.SectionField59(), StringTable.SectionField60() } },
            { (StructuralSectionShape)20, new string[0] },
            { (StructuralSectionShape)9, new string[]{ StringTable.SectionField61(), StringTable.SectionField62(), StringTable.SectionField63(), StringTable.SectionField64(), StringTable.SectionField65() } },
            { (StructuralSectionShape)33, new string[0] },
            { (StructuralSectionShape)19, new string[0] },
            { (StructuralSectionShape)17, new string[]{ StringTable.SectionField66(), StringTable.SectionField67(), StringTable.SectionField68(), StringTable.SectionField69(), StringTable.SectionField70(), StringTable.SectionField71(), StringTable.SectionField72(), StringTable.SectionField73(), StringTable.SectionField74(), StringTable.SectionField75() } },
            { (StructuralSectionShape)14, new string[]{ StringTable.SectionField76(), StringTable.SectionField77(), StringTable.SectionField78(), StringTable.SectionField79(), StringTable.SectionField80(), StringTable.SectionField81(), StringTable.SectionField82(), StringTable.SectionField83(), StringTable.SectionField84(), StringTable.SectionField85(), StringTable.SectionField86(), StringTable.SectionField87(), StringTable.SectionField88(), StringTable.SectionField89() } },
            { (StructuralSectionShape)15, new string[]{ StringTable.SectionField90(), StringTable.SectionField91(), StringTable.SectionField92(), StringTable.SectionField93(), StringTable.SectionField94(), StringTable.SectionField95(), StringTable.SectionField90(), StringTable.SectionField96() } }
        };

        /// <summary>
        /// Casts by underlying integer value with no range check, so a code that matches no
        /// ViewType member passes through unchanged.
        /// </summary>
        public static Autodesk.Revit.DB.ViewType ToViewType(this Shared.Codes.StatusCode code) => (Autodesk.Revit.DB.ViewType)code;

        /// <summary>
        /// Returns one series point per division, holding the summed converted volume of the
        /// materials assigned to it. Returns null when no material passes the volume threshold.
        /// </summary>
        public static App.Graph2.Series GetMaterialBreakdown(this Element inst, Options.ConfigRoot settings, Dictionary<string, List<App.Contracts3.IEntity>> lookup = null) {
            // The normalized settings replace the argument, so later reads of Ratio use the result
            // of EnsureRoot.
            settings = Mapping.ModelExtensions.EnsureRoot(settings);
            var materialQuantities = new Dictionary<App.Graph2.Node, double>();
            var total = 0.0;

            // This text is read once and passed to every GetRegionDivision call, so the same text
            // applies to all of the element's materials.
            var wallType = GetSanitizedParameterText(inst, settings);
            // Passing false asks Revit for non-paint material ids only.
            foreach (var materialId in inst.GetMaterialIds(false))
            {
                var materialVol = ElementConverters.ConvertToInternal(inst.GetMaterialVolume(materialId), SpecTypeId.Volume);
                // Volumes at or below the threshold are skipped. With Ratio 0.01, a volume of
                // exactly 0.01 is dropped and 0.02 is kept.
                if (materialVol <= settings.Ratio)
                    continue;

                // get original material
                var material = (Material)inst.Document.GetElement(materialId);

                // get reassigned division
                var newDiv = ElementConverters.GetRegionDivision(material, wallType, settings, lookup);

                // Materials that map to the same division node are summed. For example, 2.0 and
                // 1.5 assigned to one node give 3.5.
                if (materialQuantities.ContainsKey(newDiv))
                    materialQuantities[newDiv] += materialVol;
                else
                    materialQuantities[newDiv] = materialVol;

                total += materialVol;
            }

            // Covers an element with no materials as well as one whose every volume fell at or
            // below Ratio.
            if (materialQuantities.Count == 0) return null;
            // Keys and Values of an unmodified Dictionary enumerate in the same order, so index i
            // of both lists refers to the same division.
            return new App.Graph2.Series(materialQuantities.Keys.ToList(), materialQuantities.Values.ToList());
        }

    
    }
}
