/*
 * Adds to an id list the wall and level-category elements of a document that have a member among
 * those ids. It also holds static settings and caches shared across the whole partial class.
 */
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using ElementTagExport;
using Geometry;
using Routing;
using UnitConversions;
using RevitExtensions;

namespace App.RebarGeometry
{
    public static partial class ElementExtensions
    {

        public static void AddIntersectingElementIds(this List<ElementId> elems, Document doc, IExportSettings settings)
        {
            // Builds one category filter for each level category, then adds walls, so the OR
            // filter passes an element in any of these categories.
            var categoryFilters = CategoryPresets.LevelCategories.Select(c => new ElementCategoryFilter(c)).Cast<ElementFilter>().ToList();
            categoryFilters.Add(new ElementCategoryFilter(BuiltInCategory.OST_Walls));
            var categoryFilter = new LogicalOrFilter((IList<ElementFilter>)categoryFilters);
            // Keeps only element instances, not element types.
            var collector = new FilteredElementCollector(doc).WhereElementIsNotElementType().WherePasses(categoryFilter);
            foreach (var elem in collector)
            {
                // An element with no member ids is never added.
                var memberIds = GetMemberIds(elem);
                if (memberIds.Any())
                {
                    // For example, if elems holds {A} and a wall's member ids are {A, B}, the
                    // wall's id is appended. Later elements are then matched against the longer
                    // list.
                    var intersect = memberIds.Intersect(elems);
                    if (intersect.Any())
                        elems.Add(elem.Id);
                }
            }
        }

        private static List<BuiltInParameter> builtInParameters = new List<BuiltInParameter>
        {
            BuiltInParameter.CURVE_ELEM_LENGTH,
            BuiltInParameter.INSTANCE_LENGTH_PARAM,
            (BuiltInParameter)(-1017016)
        };

        private static ElementId cachedCategoryId = null;

        private static readonly ElementKey UnassignedKey = new ElementKey();

        private static Dictionary<Element, Vector3D> elementInfoCache = new Dictionary<Element, Vector3D>();

        private static int batchSize = 20;

        /// <summary>
        /// Curve intersections with solids return only the curve segments lying inside the solid.
        /// </summary>
        private static SolidCurveIntersectionOptions intersectionOptions = new SolidCurveIntersectionOptions { ResultType = SolidCurveIntersectionMode.CurveSegmentsInside };

        private static double defaultTolerance = 1d;

        /// <summary>
        /// The SegmentComparer makes Vector3 keys within its tolerance share one entry.
        /// </summary>
        private static Dictionary<Vector3, Dictionary<ElementKey2, Transform>> transformCache = new Dictionary<Vector3, Dictionary<ElementKey2, Transform>>(new SegmentComparer(DoubleUnitExtensions.ConvertAngle5To14(1d)));

        /// <summary>
        /// Converted from internal units once, when the type initializes.
        /// </summary>
        private static double levelOffset = ElementConverters.ConvertFromInternal(2d, SpecTypeId.Length);

        private static double pointOffset = ElementConverters.ConvertFromInternal(0.05, SpecTypeId.Length);

        private static Dictionary<ElementId, double> elementValues = new Dictionary<ElementId, double>();

        private static Dictionary<ElementId, bool> elementFlags = new Dictionary<ElementId, bool>();

    }
}
