using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Diagram.Model;
using ElementTagExport;
using Geometry;
using Geometry5;
using Resources;
using RevitExtensions;
using Routing;

namespace App.RebarGeometry
{
    public static partial class ElementExtensions
    {
        private static List<BuiltInCategory> categoryCache;

        private static MEPSystem currentSystem;

        private static Document currentDocument;

        private static List<Element> elements;

        private static bool elementsLoaded;

        private static List<int> allowedParameterValues;

        private static bool parameterIdsLoaded;

        private static ElementFilter elementFilter;

        private static Dictionary<ElementId, ConnectorNode> elementCache;



        public static void AddPairedCategoryId(this List<long> ids)
        {
            var source = -2000190;
            var paired = -2002000;
            {
                // This appends the paired id once per call, even if it is already present, so the
                // list may hold duplicates.
                if (ids.Contains(source)) ids.Add(paired);
            }
        }

        public static HashSet<long> GetEnabledElementIds(this ChangeSets changes)
        {
            var lampElements = changes.Inputs
                .Concat(changes.Notes)
                .Concat(changes.Tags)
                .ToArray();

            var lampIds = new HashSet<long>();

            foreach (var lampElement in lampElements)
            {
                var lampParams = lampElement.Settings.Detail;
                if (lampParams.IsEnabled)
                {
                    // The value added is MaxAgeTicks from the detail settings, not an element id,
                    // and only for enabled entries. Duplicates collapse in the set.
                    lampIds.Add(lampParams.MaxAgeTicks);
                }
            }

            return lampIds;
        }
        public static double GetElementLength(this Element element, IExportSettings settings, bool converted = true)
        {
            ElementKey2 key = ToIdPair(element, settings);
            double length;
            // Lengths are memoised per element key in settings.Scales. A missing parameter caches
            // 0 as well, so later calls return 0 without querying the element again.
            if (settings.Scales.TryGetValue(key, out length))
            {
                // On a cache hit the stored value is treated as internal units and converted back
                // when converted is false. This mirrors the fresh path, which returns the raw
                // parameter value.
                return converted ? length : ElementConverters.ConvertFromInternal(length, SpecTypeId.Length);
            }

            Parameter parameter = null;
            // The first built-in parameter present on the element wins, so the order of
            // builtInParameters decides which length is used.
            foreach (BuiltInParameter builtInParameter in builtInParameters)
            {
                parameter = element.get_Parameter(builtInParameter);
                if (parameter != null)
                {
                    break;
                }
            }

            if (parameter == null)
            {
                settings.Scales[key] = 0d;
                return 0d;
            }

            double internalValue = parameter.AsDouble();
            length = ElementConverters.ConvertToInternal(internalValue, SpecTypeId.Length);
            settings.Scales[key] = length;
            return converted ? length : internalValue;
        }







    }
}
