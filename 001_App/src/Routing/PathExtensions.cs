using System.Collections.Generic;
using System.Linq;
using App.Geometry;
using Geometry;

namespace Routing
{
    /// <summary>
    /// Path helpers the routing and view-export code calls: point lists cleaned of repeated and
    /// in-line corners, boxes laid onto a view plane, a band around a view curve, list helpers.
    /// </summary>
    public static partial class PathExtensions
    {
        /// <summary>The points without repeated points and without corners that lie on the line of their neighbours.</summary>
        public static List<Vector3D> SimplifyPolyline(List<Vector3D> points, double tolerance) => SimplifyPolylineWithRemovals(points, out _, tolerance);

        /// <summary>As SimplifyPolyline; the indices (into the given list) of the points dropped are handed back in ascending order.</summary>
        public static List<Vector3D> SimplifyPolylineWithRemovals(List<Vector3D> points, out List<int> removedIndices, double tolerance)
        {
            removedIndices = new List<int>();
            var kept = new List<int>();
            for (int i = 0; i < points.Count; i++)
            {
                if (kept.Count > 0 && (points[i] - points[kept[kept.Count - 1]]).Magnitude() <= tolerance) { removedIndices.Add(i); continue; }
                if (kept.Count >= 2)
                {
                    Vector3D a = points[kept[kept.Count - 2]], b = points[kept[kept.Count - 1]];
                    Vector3 along = b - a, next = points[i] - b;
                    if (along.Cross(next).Magnitude() <= tolerance * next.Magnitude() && along.Dot(next) > 0)
                    {
                        removedIndices.Add(kept[kept.Count - 1]);
                        kept.RemoveAt(kept.Count - 1);
                    }
                }
                kept.Add(i);
            }
            removedIndices.Sort();
            return kept.Select(i => points[i]).ToList();
        }

        /// <summary>Removes the items at the given indices (each once), keeping the rest in order.</summary>
        public static void RemoveAtIndices<T>(List<T> items, List<int> indices)
        {
            foreach (int index in indices.Distinct().OrderByDescending(i => i)) items.RemoveAt(index);
        }

        /// <summary>The box of the eight corners of the box laid onto the plane.</summary>
        public static BoundingBox TransformSegment(BoundingBox box, Pose plane)
        {
            if (box == null) return null;
            var corners = new List<Vector3D>();
            foreach (double x in new[] { box.Min.X, box.Max.X })
                foreach (double y in new[] { box.Min.Y, box.Max.Y })
                    foreach (double z in new[] { box.Min.Z, box.Max.Z })
                        corners.Add(new Vector3D { X = x, Y = y, Z = z }.ProjectPointOntoPlane(plane));
            return corners.BoundsOfBoxes();
        }

        /// <summary>
        /// The closed band of the given half-width around a line or polyline, in the plane: the
        /// corners moved to one side, then back along the other side. Other curves give null.
        /// </summary>
        public static Polyline BuildBufferFromShape(Curve2 shape, double halfWidth, Pose plane)
        {
            List<Vector3D> points = shape is Polyline polyline ? SimplifyPolyline(polyline.Corners, 1e-06)
                : shape is LineSegment line ? new List<Vector3D> { line.First, line.Second } : null;
            if (points == null || points.Count < 2) return null;
            var left = new List<Vector3D>();
            var right = new List<Vector3D>();
            for (int i = 0; i < points.Count; i++)
            {
                Vector3D from = points[System.Math.Max(i - 1, 0)], to = points[System.Math.Min(i + 1, points.Count - 1)];
                Vector3 side = plane.Normal.Cross((to - from).Normalize()).Normalize() * halfWidth;
                left.Add(points[i] + side);
                right.Add(points[i] - side);
            }
            right.Reverse();
            var corners = left.Concat(right).ToList();
            corners.Add(corners[0]);
            return new Polyline { Corners = corners };
        }

        /// <summary>Runs of one repeated character that is no letter or digit (left by a replace of unwanted characters) become one.</summary>
        public static string RemoveDuplicateChars(string text)
        {
            if (string.IsNullOrEmpty(text)) return text;
            var result = new System.Text.StringBuilder();
            foreach (char c in text)
                if (result.Length == 0 || c != result[result.Length - 1] || char.IsLetterOrDigit(c)) result.Append(c);
            return result.ToString();
        }

        /// <summary>Adds the value to the key's list, making the list when the key is new.</summary>
        public static void AddToListDictionary<K, V>(this Dictionary<K, List<V>> dictionary, K key, V value)
        {
            if (!dictionary.TryGetValue(key, out List<V> list)) dictionary[key] = list = new List<V>();
            list.Add(value);
        }

        /// <summary>Adds each item to the collection.</summary>
        public static void AddRange<T>(ICollection<T> collection, IEnumerable<T> items)
        {
            foreach (T item in items) collection.Add(item);
        }
    }
}
