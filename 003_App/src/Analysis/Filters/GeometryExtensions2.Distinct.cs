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
        /// <param name="aa">The wall to get the line segments of.</param>
        /// <returns>A list of line segments of the wall.</returns>
        public static List<Segment> GetSegments(this Entity aa)
        {
            if (aa == null)
            {
                Logger.LogError("Wall is null. Cannot create tags for null wall.");
                return null;
            }
            // The overload is chosen at run time from the actual type of aa. If no overload fits
            // that type, the runtime binder throws instead of returning null.
            return GetSegments((dynamic)aa);
        }

        public static Curve3 FindNearestEdge(this Entity aa, double ab = 0.000001, double ac = 0.000001, double af = 0.000001)
        {
            if (aa == null) return null;
            // If wall is mostly vertical, return null 
            double ag = GetTiltAngle(aa, ab, ac);
            // A tilt within af of 0 or of 180 counts as vertical. With the default af of 0.000001,
            // a tilt of 179.9999995 is rejected but 179.99 is not.
            if ((ag >= 0 - af && ag <= 0 + af) || (ag >= 180 - af && ag <= 180 + af))
            {
                Logger.LogWarning("Wall is vertical! Cannot grab interior face of vertically oriented walls.");
                return null;
            }

            // Get the outline of the wall
            Polyline ah = GetPolyline(aa);
            if (ah == null) return null;

            // This starts below any real height, so the first piece always qualifies, and aj stays
            // null only when the split yields no pieces.
            double ai = double.MinValue;
            Curve3 aj = null;
            foreach (Curve3 al in CurveExtensions2.SplitPolyline(ah, GeometryExtensions3.GetVertices(ah, 0.000001, 0.000001), 0.000001))
            {
                Point2 am = GeometryExtensions3.GetFirstPoint(al);
                Point2 an = GeometryExtensions3.GetLastPoint(al);
                // The loop keeps the piece whose two endpoints both reach at least the lower
                // endpoint of the current best, so the result is the highest-lying edge. Because
                // the test uses >=, a later piece at the same height replaces an earlier one.
                if (an.Z >= ai && am.Z >= ai)
                {
                    // The lower endpoint becomes the new bar. For example, endpoints at Z 3 and 5
                    // set ai to 3.
                    ai = Math.Min(an.Z, am.Z);
                    aj = al;
                }
            }
            return aj;
        }

        public static Point2 SelectBestPoint(this Order aa, List<Order> ab)
        {
            if (aa == null)
            {
                Logger.LogError("Wall tag is null. Cannot calculate normal.");
                return null;
            }
            if (ab == null)
            {
                Logger.LogError("Wall list is null. Cannot calculate normal.");
                return null;
            }
            return GetPolyline(aa).SelectBestPoint(ab);
        }

        public static Point2 SelectBestPoint(this Polyline aa, List<Order> ab)
        {
            if (aa == null)
            {
                Logger.LogError("Wall is null. Cannot calculate normal.");
                return null;
            }
            if (ab == null)
            {
                Logger.LogError("Wall list is null. Cannot calculate normal.");
                return null;
            }
            Vector ac = GeometryExtensions3.PolygonNormal(aa, 0.000001);
            // The normal is taken from the reversed outline when the outline is not a hollow
            // region among ab, which flips its direction.
            if (!aa.IsHollowRegion(ab, 0.000001))
                ac = GeometryExtensions3.PolygonNormal(CurveExtensions2.Reverse(aa), 0.000001);
            if (ac == null)
                return null;
            Point2 af = GeometryExtensions3.GetCentroid(aa, 0.000001);
            // If the outline has no centroid, the mean of its de-duplicated points is used as the
            // origin of the normal ray.
            if (af == null)
                af = GeometryExtensions3.Mean(global::Geometry.GeometryExtensions2.RemoveDuplicates(aa.Points, 0.000001));
            Segment ag = new Segment { Start = af, End = CurveExtensions2.Translate(af, ac) };
            List<Point2> ah = GeometryExtensions3.GetVertices(aa, 0.000001, 0.000001);
            bool ai = false;
            Transform2 aj = null;
            // When all vertices share one Z, the height comparison below cannot tell them apart.
            // The outline is turned 1.5708 rad (about a quarter turn) around the X axis through
            // its centroid so that Z varies, and the ray end is rebuilt from the turned outline.
            if (ah.Min(p => p.Z) == ah.Max(p => p.Z))
            {
                aj = CurveFactory.CreateRotation(GeometryExtensions3.GetCentroid(aa, 0.000001), new Vector() { X = 1, Y = 0, Z = 0 }, 1.5708);
                aa = CurveExtensions2.ApplyTransform(aa, aj);
                ah = aa.Points;
                ag.End = CurveExtensions2.Translate(ag.Start, GeometryExtensions3.PolygonNormal(aa, 0.000001));
                ai = true;
            }
            Point2 ak = null;
            // This keeps the highest-Z vertex that is not left of the normal ray. If every vertex
            // lies to the left, the result stays null.
            foreach (Point2 am in ah)
            {
                if (!IsLeftOfSegment(ag, am))
                    if (ak == null || ak.Z < am.Z)
                        ak = am;
            }
            // The chosen vertex is mapped back through the inverse turn, so callers get a point in
            // the original frame.
            if (ai && ak != null)
                ak = CurveExtensions2.ApplyTransform(ak, CurveExtensions2.Inverse(aj));
            return ak;
        }

        /// <summary>
        /// Finds all walls in the specified list that have the specified name.
        /// </summary>
        /// <param name="aa">A list of walls to search for walls with the given name.</param>
        /// <param name="ab">The name of the walls to search for.</param>
        /// <returns>A list of walls that have the specified name.</returns>
        public static List<Order> FilterByName2(this List<Order> aa, string ab)
        {
            List<Order> ac = aa.Where(item => item.Name == ab).ToList();
            if (ac.Count == 0)
                Logger.LogWarning("No walls found with the given name: " + ab);
            // A warning is logged for one to four matches. An empty result gets the other warning
            // above and is still returned.
            if (ac.Count > 0 && ac.Count < 5)
                Logger.LogWarning("There are only " + ac.Count.ToString() + " walls with the given name: " + ab);
            return ac;
        }

        /// <summary>
        /// Splits a list of walls into several lists, each containing only walls with the same name.
        /// </summary>
        /// <param name="aa">The list of walls to split.</param>
        /// <returns>A list of lists of walls, each containing only walls with the same name.</returns>
        public static List<List<Order>> GroupByName(this List<Order> aa)
        {
            // Initialize the result list
            List<List<Order>> ab = new List<List<Order>>();

            // Iterate over the distinct names in the original list of walls
            foreach (string af in aa.GetDistinctNames())
            {
                // Add the walls with the current name to the result list
                ab.Add(aa.FilterByName2(af));
            }

            // Return the result
            return ab;
        }

        /// <summary>
        /// Returns the items of a wall whose segments are shared with fewer than two segments of the given walls.
        /// </summary>
        /// <param name="aa">The wall to get the items from.</param>
        /// <param name="ab">The walls whose segments are compared.</param>
        /// <returns>The matching items, or null if the arguments are null.</returns>
        public static List<Shelf> GetIsolatedRegions(this Order aa, List<Order> ab)
        {
            // If the wall is null, log an error and return null
            if (aa == null)
            {
                Logger.LogError("Wall is null. Cannot get ceilings for null wall.");
                return null;
            }

            // If the list of ceilings is null, log an error and return null
            if (ab == null)
            {
                Logger.LogError("Ceilings list is null. Cannot get ceilings as output from null ceiling.");
                return null;
            }

            // Get the list of ceilings for the given wall
            List<Shelf> ac = aa.Items;

            // Collect the segments of all given walls
            List<Segment> af = new List<Segment>();
            foreach (Order other in ab)
                af.AddRange(other.GetSegments());

            // Declare a list of output ceilings that will be returned
            List<Shelf> ag = new List<Shelf>();

            // Loop over the ceilings of the wall
            foreach (Shelf shelf in ac)
            {
                // Loop over the line segments of the ceiling
                foreach (Segment segment in shelf.GetSegments())
                {
                    // Add the ceiling to the output list if the segment is shared fewer than two times
                    if (af.Where(other => other.Overlaps(segment)).ToList().Count < 2)
                        ag.Add(shelf);
                }
            }
            return ag;
        }

        /// <summary>
        /// Builds a tag string from the points of a label, optionally prefixed by the label's own text.
        /// </summary>
        public static string BuildPathString(this Label2 aa, bool ab = false)
        {
            if (aa == null)
                return "";
            // When ab is false the string starts empty and the label's prefix is left out.
            string ac = ab ? aa.Prefix : "";

            // Append the name of each point of the label
            foreach (WeightedPoint af in ((object)aa as EntryList).Entries)
                ac += af.Point.Name + StringTable.GetString144();

            return ac;
        }

        public static List<EntryList> ToPathItems(this List<Order> aa, bool ab = false) => FlowCalculations.NormalizeSchedules(
            aa
                .Where(item => item != null)
                .Where(item => item.Name != null)
                .Select(item =>
                    new EntryList(item))
                .ToList(),
            ab);

        public static List<EntryList> ToPathItems(this List<Batch> aa, bool ab = false)
        {
            List<EntryList> ak = aa.Where(item => item != null).Where(item => item.Name != null).Select(item => new EntryList(item)).ToList();
            // A batch with both Name and Text set yields two entry lists, one from each pass, and
            // the Text entries follow all Name entries.
            ak.AddRange(aa.Where(item => item != null).Where(item => item.Text != null).Select(item => new EntryList(item)).ToList());
            return FlowCalculations.NormalizeSchedules(ak, ab);
        }

        public static List<EntryList> ToPathItems(this List<List<Order>> aa, bool ab = false)
        {
            var ac = new List<Order>();
            foreach (var group in aa)
            {
                ac.AddRange(group);
            }
            return ToPathItems(ac, ab);
        }

        public static List<Holding> CollectDistinctNodes(this List<EntryList> aa)
        {
            var ab = new List<Holding>();
            // Iterate through each entry list
            foreach (EntryList l in aa)
            {
                if (l != null)
                {
                    // Iterate through each entry
                    foreach (WeightedPoint i in l.Entries)
                    {
                        // Points are matched to existing entries by Name only.
                        Holding b = ab.Where(j => j != null && j.Name == i.Point.Name).FirstOrDefault();
                        if (b == null)
                            ab.Add(i.Point);
                    }
                }
            }
            return ab;
        }

        public static List<Holding> CollectDistinctNodes(this List<Order> aa) => CollectDistinctNodes(ToPathItems(aa));
        public static List<Holding> CollectDistinctNodes(this List<List<Order>> aa) => CollectDistinctNodes(ToPathItems(FlattenDistinct(aa)));
        public static List<IComparable> DistinctKeys(this List<RankedGroup> aa) => aa.Select<RankedGroup, IComparable>(group => group.Key).Distinct().ToList();

        /// <summary>
        /// Performs a distinct operation on a list of walls based on its id.
        /// </summary>
        /// <param name="aa">The list of walls to be filtered.</param>
        /// <returns>A filtered list of walls.</returns>
        public static List<Batch> DistinctByTag(this List<Batch> aa)
        {
            // Create a new list for the distinct walls
            var ab = new List<Batch>();
            // Iterate through the elements
            foreach (Batch item in aa)
            {
                // Get the tags of the element
                Tags tags = Cloner.Convert<Tags>(item, typeof(Tags));
                // If the tags are not null, check if the wall is distinct.
                if (tags != null && ab.Where(other => Cloner.Convert<Tags>(other, typeof(Tags)).Id == tags.Id).FirstOrDefault() == null)
                    ab.Add(item);
            }
            // Return the filtered list of walls
            return ab;
        }

        public static List<Order> DistinctTaggedItems(this List<Order> aa)
        {
            // Create a new list of walls to return.
            var ab = new List<Order>();
            // Iterate through the received list of walls.
            foreach (Order item in aa)
            {
                // Get the tags of the current wall.
                Tags tags = Cloner.Convert<Tags>(item, typeof(Tags));
                // Check if the current wall is already in the list of walls to return.
                if (tags != null && ab.Where(other => Cloner.Convert<Tags>(other, typeof(Tags)).Id == tags.Id).FirstOrDefault() == null)
                    // Add the wall to the list of walls to return.
                    ab.Add(item);
            }
            // Return the list of walls.
            return ab;
        }

        public static List<Order> FlattenDistinct(this List<List<Order>> aa)
        {
            var ab = new List<Order>();
            foreach (List<Order> group in aa)
            {
                foreach (Order item in group)
                {
                    // Add the wall if no wall with the same tag id was added yet
                    if (ab.Where(other => Cloner.Convert<Tags>(other, typeof(Tags)).Id == Cloner.Convert<Tags>(item, typeof(Tags)).Id).FirstOrDefault() == null)
                        ab.Add(item);
                }
            }
            return ab;
        }

        public static List<IComparable> DistinctLabels(this List<RankedGroup> aa) => aa.Select<RankedGroup, IComparable>(group => group.Key).Distinct().ToList();

        public static List<string> GetDistinctNames(this List<Order> aa)
        {
            var ab = new List<string>();
            aa.ForEach(item => ab.Add(item.Name));
            // Distinct keeps the first occurrence, so names stay in the order of first appearance.
            return ab.Where(name => name != null).Distinct().ToList(); // Wall name
        }

        /// <summary>
        /// Calculates the inverse of the summed weights of a tag.
        /// </summary>
        /// <param name="aa">The tag to calculate the inverse weight for.</param>
        /// <returns>The inverse of the summed weights of the tag.</returns>
        public static double ComputeInverseWeight(this EntryList aa)
        {
            // If the tag is null, log an error and return 0
            if (aa == null)
            {
                Logger.LogError("Cannot calculate CV of a null tag.");
                return 0;
            }

            // Set the initial sum to 0
            double ab = 0;

            // Iterate through the tag elements
            foreach (WeightedPoint af in aa.Entries)
            {
                // Add the weight of the tag element to the sum
                ab += GetWeight(af);
            }

            // Return the inverse of the sum
            return 1 / ab;
        }

        public static List<Point2> GetPoints(this Order aa)
        {
            if (aa == null)
            {
                Logger.LogError("Wall is null. Cannot find line segment candidates.");
                return null;
            }
            return GeometryExtensions3.SamplePoints(GetPolyline(aa));
        }

        public static List<Point2> GetPoints(this List<Order> aa)
        {
            if (aa == null)
            {
                Logger.LogError("Wall list is null. Cannot find line segment candidates.");
                return null;
            }
            var ab = new List<Point2>();
            foreach (Order item in aa)
                ab.AddRange(GetPoints(item));
            return ab;
        }

        public static double ComputeMaxSpread(this List<Order> aa)
        {
            double ab = 0;
            foreach (Order item in aa)
                ab = Math.Max(ab, GetMaxHeight(item, 3) - GetMinHeight(item, 3));
            // For example, a spread of 2 with a dihedral angle value of 1.5 gives 3.
            return GetDihedralAngle(aa) * ab;
        }

        public static double GetLength(this Entity aa)
        {
            if (aa == null)
            {
                Logger.LogError("Line is null. Cannot determine the length to determine the length of a line.");
                // -1 marks a null input. Real lengths are never negative, so callers can test for
                // it.
                return -1;
            }
            // Only Order, Batch and Curve3 have their own overload; any other type would bind
            // back to this method, so it gives -1.
            if (!(aa is Order || aa is Batch || aa is Curve3)) return -1;
            return GetLength((dynamic)aa);
        }

        public static double GetLength(this Order aa)
        {
            if (aa == null)
            {
                Logger.LogError("Wall is null. Cannot determine the length to determine the length of a wall.");
                return -1;
            }
            // The wall outline is measured by the Curve3 overload, so it gets the same
            // bounding-box diagonal.
            return GetLength((Curve3)GetPolyline(aa));
        }

        public static double GetLength(this Batch aa)
        {
            if (aa == null)
            {
                Logger.LogError("Wall tag is null. Cannot determine the length to determine the length of a wall tag.");
                return -1;
            }
            return GetLength((Curve3)GetPolyline(aa));
        }

        public static double GetLength(this Curve3 aa)
        {
            if (aa == null)
            {
                Logger.LogError("Wall is null. Cannot determine the length to determine the length of a wall.");
                return -1;
            }
            BoundingBox box = GeometryExtensions3.GetBoundingBox(aa);
            double dx = Math.Abs(box.Min.X - box.Max.X);
            double dy = Math.Abs(box.Min.Y - box.Max.Y);
            // The length is the XY diagonal of the bounding box, not the path length, and Z is
            // ignored. A box 3 wide and 4 deep gives 5, and a closed square outline of side 1
            // gives about 1.414.
            return Math.Sqrt(dx * dx + dy * dy);
        }
    }
}
