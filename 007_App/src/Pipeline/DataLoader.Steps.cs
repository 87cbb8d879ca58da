using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using App.Resources;
using Autodesk.Revit.DB;
using Model;
using ShapeModels;

namespace Pipeline
{
    // The sorting steps of the placement pipeline: each step relates graph items of the layer to the
    // point items (their boxes) and records the result per item; the helpers the tagging code reads.
    public static partial class DataLoader
    {
        /// <summary>The results of the sorting steps by graph item.</summary>
        public static ConcurrentDictionary<GraphItem, ResultValue> Taxonomies { get; set; } = new ConcurrentDictionary<GraphItem, ResultValue>();

        /// <summary>The parameter kinds that are not written.</summary>
        public static HashSet<ParamKind> DisabledKinds { get; } = new HashSet<ParamKind>();

        /// <summary>Counts for each item the point items whose box meets its box (within the tolerance);
        /// an item with at least one is resolved.</summary>
        private static void CountOverlaps(double tolerance, IEnumerable<GraphItem> items, IEnumerable<GraphItem> points)
        {
            var pointList = points.ToList();
            foreach (var item in items)
            {
                int count = pointList.Count(p => !ReferenceEquals(p, item) && Geometry.Extensions.GeometryExtensions.Overlaps(item.Parent, p.Parent, tolerance));
                // An item another step has already counted stays resolved and keeps the larger count.
                Taxonomies.AddOrUpdate(item, new ResultValue { IsResolved = count > 0, Value = count },
                    (key, found) => new ResultValue { IsResolved = found.IsResolved || count > 0, Value = System.Math.Max(found.Value, count) });
            }
        }

        public static void TaxonomizeIntersections(Layer layer, double tolerance, List<RangedItem> points, List<GraphItem> intersections) => CountOverlaps(tolerance, intersections, points);

        public static void TaxonomizeFloors(Layer layer, double tolerance, List<RangedItem> points, List<GraphItem> floors) => CountOverlaps(tolerance, floors, points);

        public static void TaxonomizeRoofs(Layer layer, double tolerance, List<RangedItem> points) => CountOverlaps(tolerance, layer.Lights, points);

        /// <summary>A layer of the roof batches and the floor-like items.</summary>
        public static Layer ToRoofLayer(Layer layer) => new Layer { Batches = layer.Batches.Where(b => b.IsRoof).ToList(), Lights = layer.Lights.ToList() };

        public static void ExportPoints(Layer layer, double tolerance, List<RangedItem> points) => CountOverlaps(tolerance, points, points);

        public static void ExportFloors(Layer layer, double tolerance, List<RangedItem> points, List<GraphItem> floors) => CountOverlaps(tolerance, floors, points);

        public static void ExportPointItems(Layer layer, double tolerance, List<GraphItem> pointItems) => CountOverlaps(tolerance, pointItems, layer.Sprites);

        /// <summary>A size in feet as millimetres.</summary>
        public static double ToMillimeters(double size) => UnitUtils.ConvertFromInternalUnits(size, UnitTypeId.Millimeters);

        /// <summary>Whether a placement node belongs to a tag record.</summary>
        public static bool HasOwner(Model.Node node) => node?.Owner != null;

        /// <summary>The box of a graph item.</summary>
        public static Anchor GetBox(GraphItem item) => item?.Parent;

        /// <summary>The name the pipeline's messages start with.</summary>

        public static Caption GetCenter(Anchor box) => box == null ? null : (box.Min + box.Max) / 2.0;

        public static bool HasKey(Dictionary<int, List<int>> indexMap, int id) => indexMap != null && indexMap.Values.Any(ids => ids.Contains(id));

        public static bool IsKindDisabled(ParamKind kind) => DisabledKinds.Contains(kind);

        /// <summary>The entry of a profile whose binding fills the given parameter kind.</summary>
        public static SourceContext FindEntry(Profile profile, ParamKind kind)
            => profile?.Entries.Select(e => e.Context).FirstOrDefault(c => c?.Record != null && c.Record.Kind == kind);
    }
}
