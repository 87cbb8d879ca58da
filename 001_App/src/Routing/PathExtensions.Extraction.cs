using System.Collections.Generic;
using System.Linq;
using App.Geometry;
using Geometry;

namespace Routing
{
    public static partial class PathExtensions
    {
        /// <summary>
        /// The closed ring with each edge moved outward by its own distance (edge i by
        /// distances[i], the list repeating), its corners where the moved edges meet. The ring is
        /// first laid onto the plane when one is given (for ApplyAnnotationCrop).
        /// </summary>
        public static Polyline OffsetRing(Polyline ring, List<double> distances, Pose plane, double tolerance)
        {
            List<Vector3D> corners = ring.Corners.Select(c => plane == null ? c : GeometryExtensions2.ProjectPointOntoPlane(c, plane)).ToList();
            if (corners.Count > 2 && GeometryExtensions3.DistanceSquared(corners[0], corners[corners.Count - 1]) <= tolerance * tolerance) corners.RemoveAt(corners.Count - 1);
            int n = corners.Count;
            // The ring runs counter-clockwise about its Newell normal, so outward is edge x normal.
            var normal = new Vector3();
            for (int i = 0; i < n; i++)
            {
                Vector3D a = corners[i], b = corners[(i + 1) % n];
                normal = normal + new Vector3 { X = (a.Y - b.Y) * (a.Z + b.Z), Y = (a.Z - b.Z) * (a.X + b.X), Z = (a.X - b.X) * (a.Y + b.Y) };
            }
            normal = GeometryExtensions2.Normalize(normal);
            var edges = new List<LineSegment>();
            for (int i = 0; i < n; i++)
            {
                Vector3D a = corners[i], b = corners[(i + 1) % n];
                Vector3 outward = GeometryExtensions2.Normalize(GeometryExtensions3.Cross(b - a, normal)) * distances[i % distances.Count];
                edges.Add(new LineSegment { First = a + outward, Second = b + outward, IsClosed = true });
            }
            var moved = new List<Vector3D>();
            for (int i = 0; i < n; i++)
            {
                // Parallel neighbours (a straight corner) keep the moved corner of this edge.
                moved.Add(GeometryExtensions3.IntersectionPoint(edges[(i + n - 1) % n], edges[i], true, tolerance, tolerance) ?? edges[i].First);
            }
            return new Polyline { Corners = moved }.CloseLoop(tolerance);
        }
    }
}
