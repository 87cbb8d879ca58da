// The shared fields of ElementQueries and their starting values (cachedLock is the length unit the
// elevation report converts to, typed as the unit id it is used as).
using System.Collections.Generic;
using Autodesk.Revit.DB;
using ScheduleModels;
using View = Autodesk.Revit.DB.View;

namespace FireProtection.Placement
{
    public static partial class ElementQueries
    {
        private static ForgeTypeId cachedLock;
        private static BuiltInCategory[] spaceCategories;
        private static BuiltInCategory[] spaceCategoryFilter;
        private static ElementId NoElementId;
        private static BuiltInParameter[] spaceParameters;
        private static BuiltInParameter[] SecondaryLookupParameters;
        private static BuiltInParameter[] TertiaryLookupParameters;
        private static View cachedView;

        /// <summary>The rows of the last fire damper or collar run, and the ids it placed.</summary>
        private static List<ElementRecord> Results = new List<ElementRecord>();
        private static HashSet<long> PlacedIds = new HashSet<long>();

        /// <summary>Connector sizes (width, height, diameter) of the fitting types, by type id.</summary>
        private static Dictionary<ElementId, (double, double, double)> ConnectorSizes = new Dictionary<ElementId, (double, double, double)>();

        /// <summary>The index-aligned results of one PlaceFamilyInstances call.</summary>
        private static List<FamilyInstance> PlacedFamilies = new List<FamilyInstance>();
        private static List<Element> PlacedHostedElements = new List<Element>();
        private static List<MEPCurve> TransformedPlaceholders = new List<MEPCurve>();
        private static List<string> Messages = new List<string>();

        /// <summary>Bounding boxes by element id, in host coordinates.</summary>
        private static Dictionary<ElementId, BoundingBoxXYZ> _bBoxCache = new Dictionary<ElementId, BoundingBoxXYZ>();

        /// <summary>Level parameters, the API reference-level parameters and the height parameters of elements.</summary>
        private static BuiltInParameter[] Fb;
        private static BuiltInParameter[] FC;
        private static BuiltInParameter[] Fc;

        static ElementQueries()
        {
            cachedLock = UnitTypeId.Millimeters;
            spaceCategories = new[] { BuiltInCategory.OST_MEPSpaces };
            spaceCategoryFilter = new[] { BuiltInCategory.OST_MEPSpaces, BuiltInCategory.OST_Rooms };
            // The offset paired with an element's single level, with its base level, with its top level.
            spaceParameters = new[] { BuiltInParameter.INSTANCE_ELEVATION_PARAM, BuiltInParameter.RBS_OFFSET_PARAM, BuiltInParameter.INSTANCE_FREE_HOST_OFFSET_PARAM, BuiltInParameter.FLOOR_HEIGHTABOVELEVEL_PARAM, BuiltInParameter.CEILING_HEIGHTABOVELEVEL_PARAM, BuiltInParameter.ROOF_LEVEL_OFFSET_PARAM };
            SecondaryLookupParameters = new[] { BuiltInParameter.WALL_BASE_OFFSET, BuiltInParameter.FAMILY_BASE_LEVEL_OFFSET_PARAM, BuiltInParameter.RBS_START_LEVEL_OFFSET_PARAM };
            TertiaryLookupParameters = new[] { BuiltInParameter.WALL_TOP_OFFSET, BuiltInParameter.FAMILY_TOP_LEVEL_OFFSET_PARAM, BuiltInParameter.RBS_END_LEVEL_OFFSET_PARAM };
            Fb = new[] { BuiltInParameter.FAMILY_LEVEL_PARAM, BuiltInParameter.INSTANCE_REFERENCE_LEVEL_PARAM, BuiltInParameter.RBS_START_LEVEL_PARAM, BuiltInParameter.LEVEL_PARAM, BuiltInParameter.ROOF_LEVEL_PARAM, BuiltInParameter.GROUP_LEVEL, BuiltInParameter.INSTANCE_SCHEDULE_ONLY_LEVEL_PARAM };
            FC = new[] { BuiltInParameter.INSTANCE_REFERENCE_LEVEL_PARAM, BuiltInParameter.RBS_START_LEVEL_PARAM };
            Fc = spaceParameters;
        }

        // The offset parameters TryAssignLevel pairs with the level parameters it changes: the first
        // the element has, in list order.
        private static Parameter FindPrimaryParameter(this Element element) => FindFirstParameter(element, spaceParameters);

        private static Parameter FindSecondaryParameter(this Element element) => FindFirstParameter(element, SecondaryLookupParameters);

        private static Parameter FindTertiaryParameter(this Element element) => FindFirstParameter(element, TertiaryLookupParameters);

        private static Parameter FindFirstParameter(Element element, IEnumerable<BuiltInParameter> parameters)
        {
            foreach (BuiltInParameter parameter in parameters)
            {
                Parameter found = element.get_Parameter(parameter);
                if (found != null) return found;
            }
            return null;
        }

        /// <summary>Whether the element takes part in a reference-level change: insulation and lining follow their host.</summary>
        private static bool ValidateIfItsInsulation(this Element element) => !(element is InsulationLiningBase);
    }
}
