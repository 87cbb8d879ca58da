using System;
using System.Collections.Generic;
using System.Linq;
using App.Calibration;
using App.Portfolio;
using App.Ranking;
using Charting.Filters;
using Contouring.Model;
using Contouring.Text;
using Diagnostics2;
using Geometry;
using Geometry.Model;
using GeometryExtensions;
using x3d03648e77019a9a;

namespace Analysis.Filters
{
    public static partial class GeometryExtensions2
    {
        /// <summary>
        /// Gets the line segments of a wall.
        /// </summary>
        /// <param name="entity">The wall to get the line segments of.</param>
        /// <returns>A list of line segments of the wall.</returns>
        public static List<Segment> GetSegments(this Entity entity)
        {
            if (entity == null)
            {
                Logger.LogError("Wall is null. Cannot create tags for null wall.");
                return null;
            }
            // The overload is chosen at run time from the actual type of entity. Only Order and
            // Batch are dispatched; any other type would bind back to this method, so it gives null.
            if (!(entity is Order || entity is Batch)) return null;
            return GetSegments((dynamic)entity);
        }

        public static Curve3 FindNearestEdge(this Entity entity, double firstTolerance = 0.000001, double secondTolerance = 0.000001, double angleTolerance = 0.000001)
        {
            if (entity == null) return null;
            // If wall is mostly vertical, return null 
            double tilt = GetTiltAngle(entity, firstTolerance, secondTolerance);
            // A tilt within angleTolerance of 0 or of 180 counts as vertical. With the default angleTolerance of 0.000001,
            // a tilt of 179.9999995 is rejected but 179.99 is not.
            if ((tilt >= 0 - angleTolerance && tilt <= 0 + angleTolerance) || (tilt >= 180 - angleTolerance && tilt <= 180 + angleTolerance))
            {
                Logger.LogWarning("Wall is vertical! Cannot grab interior face of vertically oriented walls.");
                return null;
            }

            // Get the outline of the wall
            Polyline outline = GetPolyline(entity);
            if (outline == null) return null;

            // This starts below any real height, so the first piece always qualifies, and best stays
            // null only when the split yields no pieces.
            double bestHeight = double.MinValue;
            Curve3 best = null;
            foreach (Curve3 piece in CurveExtensions2.SplitPolyline(outline, GeometryExtensions3.GetVertices(outline, 0.000001, 0.000001), 0.000001))
            {
                Point2 first = GeometryExtensions3.GetFirstPoint(piece);
                Point2 last = GeometryExtensions3.GetLastPoint(piece);
                // The loop keeps the piece whose two endpoints both reach at least the lower
                // endpoint of the current best, so the result is the highest-lying edge. Because
                // the test uses >=, a later piece at the same height replaces an earlier one.
                if (last.Z >= bestHeight && first.Z >= bestHeight)
                {
                    // The lower endpoint becomes the new bar. For example, endpoints at Z 3 and 5
                    // set bestHeight to 3.
                    bestHeight = Math.Min(last.Z, first.Z);
                    best = piece;
                }
            }
            return best;
        }

        public static Point2 SelectBestPoint(this Order wall, List<Order> walls)
        {
            if (wall == null)
            {
                Logger.LogError("Wall tag is null. Cannot calculate normal.");
                return null;
            }
            if (walls == null)
            {
                Logger.LogError("Wall list is null. Cannot calculate normal.");
                return null;
            }
            return GetPolyline(wall).SelectBestPoint(walls);
        }

        public static Point2 SelectBestPoint(this Polyline outline, List<Order> walls)
        {
            if (outline == null)
            {
                Logger.LogError("Wall is null. Cannot calculate normal.");
                return null;
            }
            if (walls == null)
            {
                Logger.LogError("Wall list is null. Cannot calculate normal.");
                return null;
            }
            Vector normal = GeometryExtensions3.PolygonNormal(outline, 0.000001);
            // The normal is taken from the reversed outline when the outline is not a hollow
            // region among walls, which flips its direction.
            if (!outline.IsHollowRegion(walls, 0.000001))
                normal = GeometryExtensions3.PolygonNormal(CurveExtensions2.Reverse(outline), 0.000001);
            if (normal == null)
                return null;
            Point2 origin = GeometryExtensions3.GetCentroid(outline, 0.000001);
            // If the outline has no centroid, the mean of its de-duplicated points is used as the
            // origin of the normal ray.
            if (origin == null)
                origin = GeometryExtensions3.Mean(global::Geometry.GeometryExtensions2.RemoveDuplicates(outline.Points, 0.000001));
            Segment ray = new Segment { Start = origin, End = CurveExtensions2.Translate(origin, normal) };
            List<Point2> vertices = GeometryExtensions3.GetVertices(outline, 0.000001, 0.000001);
            bool rotated = false;
            Transform2 rotation = null;
            // When all vertices share one Z, the height comparison below cannot tell them apart.
            // The outline is turned 1.5708 rad (about a quarter turn) around the X axis through
            // its centroid so that Z varies, and the ray end is rebuilt from the turned outline.
            if (vertices.Min(p => p.Z) == vertices.Max(p => p.Z))
            {
                rotation = CurveFactory.CreateRotation(GeometryExtensions3.GetCentroid(outline, 0.000001), new Vector() { X = 1, Y = 0, Z = 0 }, 1.5708);
                outline = CurveExtensions2.ApplyTransform(outline, rotation);
                vertices = outline.Points;
                ray.End = CurveExtensions2.Translate(ray.Start, GeometryExtensions3.PolygonNormal(outline, 0.000001));
                rotated = true;
            }
            Point2 best = null;
            // This keeps the highest-Z vertex that is not left of the normal ray. If every vertex
            // lies to the left, the result stays null.
            foreach (Point2 vertex in vertices)
            {
                if (!IsLeftOfSegment(ray, vertex))
                    if (best == null || best.Z < vertex.Z)
                        best = vertex;
            }
            // The chosen vertex is mapped back through the inverse turn, so callers get a point in
            // the original frame.
            if (rotated && best != null)
                best = CurveExtensions2.ApplyTransform(best, CurveExtensions2.Inverse(rotation));
            return best;
        }

        /// <summary>
        /// Finds all walls in the specified list that have the specified name.
        /// </summary>
        /// <param name="walls">A list of walls to search for walls with the given name.</param>
        /// <param name="name">The name of the walls to search for.</param>
        /// <returns>A list of walls that have the specified name.</returns>
        public static List<Order> FilterByName2(this List<Order> walls, string name)
        {
            List<Order> matches = walls.Where(item => item.Name == name).ToList();
            if (matches.Count == 0)
                Logger.LogWarning("No walls found with the given name: " + name);
            // A warning is logged for one to four matches. An empty result gets the other warning
            // above and is still returned.
            if (matches.Count > 0 && matches.Count < 5)
                Logger.LogWarning("There are only " + matches.Count.ToString() + " walls with the given name: " + name);
            return matches;
        }

        /// <summary>
        /// Splits a list of walls into several lists, each containing only walls with the same name.
        /// </summary>
        /// <param name="walls">The list of walls to split.</param>
        /// <returns>A list of lists of walls, each containing only walls with the same name.</returns>
        public static List<List<Order>> GroupByName(this List<Order> walls)
        {
            // Initialize the result list
            List<List<Order>> groups = new List<List<Order>>();

            // Iterate over the distinct names in the original list of walls
            foreach (string name in walls.GetDistinctNames())
            {
                // Add the walls with the current name to the result list
                groups.Add(walls.FilterByName2(name));
            }

            // Return the result
            return groups;
        }

        /// <summary>
        /// Returns the items of a wall whose segments are shared with fewer than two segments of the given walls.
        /// </summary>
        /// <param name="wall">The wall to get the items from.</param>
        /// <param name="walls">The walls whose segments are compared.</param>
        /// <returns>The matching items, or null if the arguments are null.</returns>
        public static List<Shelf> GetIsolatedRegions(this Order wall, List<Order> walls)
        {
            // If the wall is null, log an error and return null
            if (wall == null)
            {
                Logger.LogError("Wall is null. Cannot get ceilings for null wall.");
                return null;
            }

            // If the list of ceilings is null, log an error and return null
            if (walls == null)
            {
                Logger.LogError("Ceilings list is null. Cannot get ceilings as output from null ceiling.");
                return null;
            }

            // Get the list of ceilings for the given wall
            List<Shelf> shelves = wall.Items;

            // Collect the segments of all given walls
            List<Segment> segments = new List<Segment>();
            foreach (Order other in walls)
                segments.AddRange(other.GetSegments());

            // Declare a list of output ceilings that will be returned
            List<Shelf> result = new List<Shelf>();

            // Loop over the ceilings of the wall
            foreach (Shelf shelf in shelves)
            {
                // Loop over the line segments of the ceiling
                foreach (Segment segment in shelf.GetSegments())
                {
                    // Add the ceiling to the output list if the segment is shared fewer than two times
                    if (segments.Where(other => other.Overlaps(segment)).ToList().Count < 2)
                        result.Add(shelf);
                }
            }
            return result;
        }

        /// <summary>
        /// Builds a tag string from the points of a label, optionally prefixed by the label's own text.
        /// </summary>
        public static string BuildPathString(this Label2 label, bool withPrefix = false)
        {
            if (label == null)
                return "";
            // When withPrefix is false the string starts empty and the label's prefix is left out.
            string text = withPrefix ? label.Prefix : "";

            // Append the name of each point of the label
            foreach (WeightedPoint entry in ((object)label as EntryList).Entries)
                text += entry.Point.Name + StringTable.GetString144();

            return text;
        }

        public static List<EntryList> ToPathItems(this List<Order> walls, bool firstKeyOnly = false) => FlowCalculations.NormalizeSchedules(
            walls
                .Where(item => item != null)
                .Where(item => item.Name != null)
                .Select(item =>
                    new EntryList(item))
                .ToList(),
            firstKeyOnly);

        public static List<EntryList> ToPathItems(this List<Batch> batches, bool firstKeyOnly = false)
        {
            List<EntryList> entries = batches.Where(item => item != null).Where(item => item.Name != null).Select(item => new EntryList(item)).ToList();
            // A batch with both Name and Text set yields two entry lists, one from each pass, and
            // the Text entries follow all Name entries.
            entries.AddRange(batches.Where(item => item != null).Where(item => item.Text != null).Select(item => new EntryList(item)).ToList());
            return FlowCalculations.NormalizeSchedules(entries, firstKeyOnly);
        }

        public static List<EntryList> ToPathItems(this List<List<Order>> groups, bool firstKeyOnly = false)
        {
            var walls = new List<Order>();
            foreach (var group in groups)
            {
                walls.AddRange(group);
            }
            return ToPathItems(walls, firstKeyOnly);
        }

        public static List<Holding> CollectDistinctNodes(this List<EntryList> lists)
        {
            var nodes = new List<Holding>();
            // Iterate through each entry list
            foreach (EntryList l in lists)
            {
                if (l != null)
                {
                    // Iterate through each entry
                    foreach (WeightedPoint i in l.Entries)
                    {
                        // Points are matched to existing entries by Name only.
                        Holding b = nodes.Where(j => j != null && j.Name == i.Point.Name).FirstOrDefault();
                        if (b == null)
                            nodes.Add(i.Point);
                    }
                }
            }
            return nodes;
        }

        public static List<Holding> CollectDistinctNodes(this List<Order> walls) => CollectDistinctNodes(ToPathItems(walls));
        public static List<Holding> CollectDistinctNodes(this List<List<Order>> groups) => CollectDistinctNodes(ToPathItems(FlattenDistinct(groups)));
        public static List<IComparable> DistinctKeys(this List<RankedGroup> groups) => groups.Select<RankedGroup, IComparable>(group => group.Key).Distinct().ToList();

        /// <summary>
        /// Performs a distinct operation on a list of walls based on its id.
        /// </summary>
        /// <param name="batches">The list of walls to be filtered.</param>
        /// <returns>A filtered list of walls.</returns>
        public static List<Batch> DistinctByTag(this List<Batch> batches)
        {
            // Create a new list for the distinct walls
            var distinct = new List<Batch>();
            // Iterate through the elements
            foreach (Batch item in batches)
            {
                // Get the tags of the element
                Tags tags = Cloner.Convert<Tags>(item, typeof(Tags));
                // If the tags are not null, check if the wall is distinct.
                if (tags != null && distinct.Where(other => Cloner.Convert<Tags>(other, typeof(Tags)).Id == tags.Id).FirstOrDefault() == null)
                    distinct.Add(item);
            }
            // Return the filtered list of walls
            return distinct;
        }

        public static List<Order> DistinctTaggedItems(this List<Order> walls)
        {
            // Create a new list of walls to return.
            var distinct = new List<Order>();
            // Iterate through the received list of walls.
            foreach (Order item in walls)
            {
                // Get the tags of the current wall.
                Tags tags = Cloner.Convert<Tags>(item, typeof(Tags));
                // Check if the current wall is already in the list of walls to return.
                if (tags != null && distinct.Where(other => Cloner.Convert<Tags>(other, typeof(Tags)).Id == tags.Id).FirstOrDefault() == null)
                    // Add the wall to the list of walls to return.
                    distinct.Add(item);
            }
            // Return the list of walls.
            return distinct;
        }

        public static List<Order> FlattenDistinct(this List<List<Order>> groups)
        {
            var distinct = new List<Order>();
            foreach (List<Order> group in groups)
            {
                foreach (Order item in group)
                {
                    // Add the wall if no wall with the same tag id was added yet
                    if (distinct.Where(other => Cloner.Convert<Tags>(other, typeof(Tags)).Id == Cloner.Convert<Tags>(item, typeof(Tags)).Id).FirstOrDefault() == null)
                        distinct.Add(item);
                }
            }
            return distinct;
        }

        public static List<IComparable> DistinctLabels(this List<RankedGroup> groups) => groups.Select<RankedGroup, IComparable>(group => group.Key).Distinct().ToList();

        public static List<string> GetDistinctNames(this List<Order> walls)
        {
            var names = new List<string>();
            walls.ForEach(item => names.Add(item.Name));
            // Distinct keeps the first occurrence, so names stay in the order of first appearance.
            return names.Where(name => name != null).Distinct().ToList(); // Wall name
        }

        /// <summary>
        /// Calculates the inverse of the summed weights of a tag.
        /// </summary>
        /// <param name="tag">The tag to calculate the inverse weight for.</param>
        /// <returns>The inverse of the summed weights of the tag.</returns>
        public static double ComputeInverseWeight(this EntryList tag)
        {
            // If the tag is null, log an error and return 0
            if (tag == null)
            {
                Logger.LogError("Cannot calculate CV of a null tag.");
                return 0;
            }

            // Set the initial sum to 0
            double sum = 0;

            // Iterate through the tag elements
            foreach (WeightedPoint entry in tag.Entries)
            {
                // Add the weight of the tag element to the sum
                sum += GetWeight(entry);
            }

            // Return the inverse of the sum
            return 1 / sum;
        }

        public static List<Point2> GetPoints(this Order wall)
        {
            if (wall == null)
            {
                Logger.LogError("Wall is null. Cannot find line segment candidates.");
                return null;
            }
            return GeometryExtensions3.SamplePoints(GetPolyline(wall));
        }

        public static List<Point2> GetPoints(this List<Order> walls)
        {
            if (walls == null)
            {
                Logger.LogError("Wall list is null. Cannot find line segment candidates.");
                return null;
            }
            var points = new List<Point2>();
            foreach (Order item in walls)
                points.AddRange(GetPoints(item));
            return points;
        }

        public static double ComputeMaxSpread(this List<Order> walls)
        {
            double spread = 0;
            foreach (Order item in walls)
                spread = Math.Max(spread, GetMaxHeight(item, 3) - GetMinHeight(item, 3));
            // For example, a spread of 2 with a dihedral angle value of 1.5 gives 3.
            return GetDihedralAngle(walls) * spread;
        }

        public static double GetLength(this Entity entity)
        {
            if (entity == null)
            {
                Logger.LogError("Line is null. Cannot determine the length to determine the length of a line.");
                // -1 marks a null input. Real lengths are never negative, so callers can test for
                // it.
                return -1;
            }
            // Only Order, Batch and Curve3 have their own overload; any other type would bind
            // back to this method, so it gives -1.
            if (!(entity is Order || entity is Batch || entity is Curve3)) return -1;
            return GetLength((dynamic)entity);
        }

        public static double GetLength(this Order wall)
        {
            if (wall == null)
            {
                Logger.LogError("Wall is null. Cannot determine the length to determine the length of a wall.");
                return -1;
            }
            // The wall outline is measured by the Curve3 overload, so it gets the same
            // bounding-box diagonal.
            return GetLength((Curve3)GetPolyline(wall));
        }

        public static double GetLength(this Batch tag)
        {
            if (tag == null)
            {
                Logger.LogError("Wall tag is null. Cannot determine the length to determine the length of a wall tag.");
                return -1;
            }
            return GetLength((Curve3)GetPolyline(tag));
        }

        public static double GetLength(this Curve3 curve)
        {
            if (curve == null)
            {
                Logger.LogError("Wall is null. Cannot determine the length to determine the length of a wall.");
                return -1;
            }
            BoundingBox box = GeometryExtensions3.GetBoundingBox(curve);
            double dx = Math.Abs(box.Min.X - box.Max.X);
            double dy = Math.Abs(box.Min.Y - box.Max.Y);
            // The length is the XY diagonal of the bounding box, not the path length, and Z is
            // ignored. A box 3 wide and 4 deep gives 5, and a closed square outline of side 1
            // gives about 1.414.
            return Math.Sqrt(dx * dx + dy * dy);
        }
    }
}
