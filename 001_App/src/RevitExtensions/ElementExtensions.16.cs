using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Mechanical;
using Autodesk.Revit.DB.Electrical;
using Autodesk.Revit.DB.Plumbing;

using Geometry;
using Preferences;
using Resources;
using Diagnostics;
using App.Curves;
using App.Contracts3;
using Models5;
using Geometry.Sections;
using Mapping;
using Shared.Codes;
using App.Graph2;
using App.Geometry;
using App.Records;
using App.Conditions;
using Options;
using Model.Offsets;
using BaseOptions = Preferences.BaseOptions;
using Geometry.Spline;

namespace RevitExtensions
{
    public static partial class ElementExtensions
    {
        /// <summary>
        /// Returns all parameters associated to the types of a list of elements.
        /// Observations:
        ///     - Elements from different documents are not supported.
        /// </summary>
        /// <param name="elements"></param>
        /// <param name="distinctVaules">Optional. When true, the element's Parameters set is used; otherwise its ParametersMap. Default is true.</param>
        /// <returns></returns>
        public static List<Parameter> GetParametersOfSingleDocument(this List<Element> elements, bool distinctVaules = true)
        {
            if (elements == null) return null;
            if (elements.Count == 0) return new List<Parameter>();

            // Elements grouped by more than one Document are rejected with a warning and null,
            // because type ids are resolved only in the first element's document.
            if (elements.GroupBy(e => e.Document).Count() > 1)
            {
                Logger.Warn(StringTable.Text1740());
                return null;
            }
            else
            {
                HashSet<long> typeIds = new HashSet<long>();
                foreach (Element element in elements)
                {
                    ElementId typeId = element.GetTypeId();
                    // A type id of -1 means the element has no type and is skipped.
                    if (typeId.GetIntegerId() != -1)
                    {
                        typeIds.Add(typeId.GetIntegerId());
                    }
                }

                var document = elements[0].Document;
                // The HashSet keeps each type once, so shared types are not queried twice.
                List<Element> typeElements = typeIds.Select(tid => document.GetElement(tid.ToElementId())).ToList();
                return CollectParameters(typeElements, distinctVaules);
            }
        }

        /// <summary>
        /// Returns all parameters associated to a list of elements.
        /// </summary>
        /// <param name="elements"></param>
        /// <param name="distinctVaules">Optional. When true, the element's Parameters set is used; otherwise its ParametersMap. Default is true.</param>
        /// <returns></returns>
        public static List<Parameter> CollectParameters(this List<Element> elements, bool distinctVaules = true)
        {
            if (elements == null) return null;

            HashSet<long> hash = new HashSet<long>();
            var parameters = new List<Parameter>();
            foreach (Element element in elements)
            {
                foreach (Parameter p in CollectParameters(element, distinctVaules))
                {
                    // Parameters are deduplicated by parameter id across elements, so the first
                    // element's instance of a shared parameter wins.
                    if (hash.Add(p.Id.GetIntegerId())) parameters.Add(p);
                }
            }
            return parameters;
        }

        /// <summary>
        /// Returns all parameters associated to an element.
        /// </summary>
        /// <param name="element"></param>
        /// <param name="distinctVaules">Optional. When true, the element's Parameters set is used; otherwise its ParametersMap. Default is true.</param>
        /// <returns></returns>
        public static List<Parameter> CollectParameters(this Element element, bool distinctVaules = true)
        {
            if (element == null) return null;

            var paramsList = new List<Parameter>();

            // The Parameters set can hold several parameters with the same name, while
            // ParametersMap keeps one per name.
            if (distinctVaules)
            {
                foreach (Parameter p in element.Parameters)
                    paramsList.Add(p);
            }
            else
            {
                foreach (Parameter p in element.ParametersMap)
                    paramsList.Add(p);
            }
            return paramsList;
        }


        public static bool EvaluateFilter(this Element element, ConfigBase filter, CodeB mode = CodeB.Code0, ConfigRoot root = null)
        {
            if (!ValidateElementAndFilter(element, filter)) return false;

            // The dynamic cast dispatches to the Evaluate overload matching the filter's runtime
            // type. A type with no overload throws at runtime.
            return Evaluate(element, (dynamic)filter, mode, root);
        }

        public static bool Evaluate(this Element element, UserProfile filter, CodeB mode = CodeB.Code0, ConfigRoot root = null)
        {
            if (!ValidateElementAndFilter(element, filter)) return false;

            string categoryName = element.Category.Name;
            string name = filter.UserName;
            // When IsActive is false the comparison ignores case. When it is true the category
            // name must match exactly.
            if (!filter.IsActive)
            {
                categoryName = categoryName.ToLower();
                name = name.ToLower();
            }
            return categoryName == name;
        }

        public static bool Evaluate(this Element element, BaseOptions filter, CodeB mode = CodeB.Code0, ConfigRoot root = null)
        {
            return true;
        }

        private static bool ValidateElementAndFilter(Element element, ConfigBase filter)
        {
            if (element == null)
            {
                Logger.Error(StringTable.Text1742());
                return false;
            }
            else if (filter == null)
            {
                Logger.Error(StringTable.Text1743());
                return false;
            }
            return true;
        }

        public static PipeSegment FindPipeSegment(this Document doc, string materialName, string schedule)
        {
            // A missing material and a missing schedule both end in null before any collector is
            // run.
            var id = doc.FindMaterialByName(materialName)?.Id ?? ElementId.InvalidElementId;
            if (id == ElementId.InvalidElementId) return null;

            var scheduleId = PipeScheduleType.GetPipeScheduleId(doc, schedule);
            if (scheduleId == ElementId.InvalidElementId) return null;

            // Returns the first segment whose material and schedule both match, or null.
            // Comparison is by integer id.
            return new FilteredElementCollector(doc).OfClass(typeof(PipeSegment)).Cast<PipeSegment>().FirstOrDefault(x => x.MaterialId.GetIntegerId() == id.GetIntegerId() && x.ScheduleTypeId.GetIntegerId() == scheduleId.GetIntegerId());
        }
        /// <summary>
        /// Retorna as faces planas de um solido que estao sobre um plano especifico.
        /// </summary>
        /// <param name="solid"></param>
        /// <param name="plane"></param>
        /// <returns></returns>
        public static IEnumerable<PlanarFace> EnumerateFacesOnPlane(this Solid solid, Plane plane)
        {
            if (solid == null) yield break;
            if (plane == null) yield break;

            foreach (Face face in solid.Faces)
            {
                if (!(face is PlanarFace planarFace)) continue;

                // A face counts as lying on the plane when projecting the plane origin onto it
                // gives back the origin itself. This tests containment of the origin only, not the
                // face normal.
                var ptOut = planarFace.Project(plane.Origin);

                if (ptOut != null)
                {
                    if (ptOut.XYZPoint.IsAlmostEqualTo(plane.Origin))
                    {
                        yield return planarFace;
                    }
                }
            }
        }
    }
}
