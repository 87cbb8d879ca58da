/*
 * Orders, filters and rebuilds 2D geometry. Point lists are ordered along a segment, a path or
 * each piece of a polyline, and DispatchPointOrdering picks the ordering from the curve's runtime
 * type. ClipShapeByEdges and DecomposeShape split boundary and cutting segments at their
 * intersections before handing them to face or cycle builders. MergeShapes snaps X coordinates,
 * inserts shared break points into every shape and walks all vertices by X through BuildEnvelope.
 * RemapMeshWithIndices compacts a mesh to the vertices its chosen faces use.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using App.Core;
using Contouring.Text;
using Diagnostics2;
using Geometry.Model;

namespace Geometry
{
    public static partial class GeometryExtensions2
    {
        public static List<Point2> SortPointsByGradient(this List<Point2> points, Segment segment, double tolerance = 1e-06, double axisTolerance = 1e-06)
        {
            // A segment no longer than tolerance gives no usable direction, so the same list
            // instance is returned unchanged.
            if (segment.GetLength() <= tolerance) return points;
            var direction = segment.SegmentDirection(1e-06);
            var pairs = points.Select(point => new Tuple<Point2, Point2>(point, point.ProjectOnto(segment))).ToList();
            // The sort axis is the first of X, Y, Z whose direction component exceeds
            // axisTolerance. Sorting ascending and then reversing for a negative component yields
            // start-to-end order. For example, direction (-1,0,0) with projected X values 5, 2, 8
            // sorts to 2, 5, 8 and reverses to 8, 5, 2.
            if (Math.Abs(direction.X) > axisTolerance)
            {
                pairs.Sort((first, second) => first.Item2.X.CompareTo(second.Item2.X));
                if (direction.X < 0) pairs.Reverse();
            }
            else if (Math.Abs(direction.Y) > axisTolerance)
            {
                pairs.Sort((first, second) => first.Item2.Y.CompareTo(second.Item2.Y));
                if (direction.Y < 0) pairs.Reverse();
            }
            else
            {
                pairs.Sort((first, second) => first.Item2.Z.CompareTo(second.Item2.Z));
                if (direction.Z < 0) pairs.Reverse();
            }
            // Projections serve only as sort keys; the caller gets back the original points.
            return pairs.Select(pair => pair.Item1).ToList();
        }

        public static List<Point2> SortPointsByValue(this List<Point2> points, Path2 path, double tolerance = 1e-06, double axisTolerance = 1e-06)
        {
            // Points are ordered by ascending ParameterOn value against the path. Ties keep no
            // guaranteed order because List.Sort is not stable.
            var pairs = points.Select(point => new Tuple<Point2, double>(point, point.ParameterOn(path))).ToList();
            pairs.Sort((first, second) => first.Item2.CompareTo(second.Item2));
            return pairs.Select(pair => pair.Item1).ToList();
        }

        public static List<Point2> FilterPointsByCurves(this List<Point2> points, Polyline polyline, double tolerance = 1e-06, double axisTolerance = 1e-06)
        {
            var result = new List<Point2>();
            var nearPoints = new List<Point2>();
            foreach (var point in points) if (GeometryExtensions3.IsNear(point, polyline, tolerance)) nearPoints.Add(point);
            // No near points gives a new empty list, and a single near point needs no ordering.
            if (!nearPoints.Any()) return result;
            if (nearPoints.Count == 1) return nearPoints;
            // On a closed polyline the duplicate removal uses Point2's equality.
            if (GeometryExtensions3.IsClosed2(polyline, 1e-06)) nearPoints = nearPoints.Distinct().ToList();
            var piecePoints = new List<Point2>();
            // Points are gathered piece by piece in the order Explode returns the pieces. A point
            // on no piece is dropped, and each piece's points are ordered along that piece.
            foreach (var piece in GeometryExtensions3.Explode((Curve3)polyline))
            {
                foreach (var point in nearPoints) if (GeometryExtensions3.IsOnCurve(point, piece, tolerance)) piecePoints.Add(point);
                piecePoints = SortPointsByGradient(piecePoints, (object)piece as Segment, 1e-06, 1e-06);
                // Consecutive pieces share a vertex, so a point sitting there would be gathered
                // twice. The last stored point is removed when it matches the new piece's first
                // point.
                if (result.Any() && piecePoints.Any() && GeometryExtensions3.IsNearlyEqualPoint(result[result.Count - 1], piecePoints[0], 1e-06)) result.RemoveAt(result.Count - 1);
                result.AddRange(piecePoints);
                piecePoints.Clear();
            }
            return result;
        }

        public static List<Point2> DispatchPointOrdering(this List<Point2> points, Curve3 curve, double tolerance = 1e-06, double axisTolerance = 1e-06)
        {
            // Type tests run in this order, so a curve matching several types takes the first
            // matching branch.
            if ((object)curve is Segment segment) return SortPointsByGradient(points, segment, tolerance, axisTolerance);
            if ((object)curve is Polyline polyline) return FilterPointsByCurves(points, polyline, tolerance, axisTolerance);
            if ((object)curve is Path2 path) return SortPointsByValue(points, path, tolerance, axisTolerance);
            return ReportUnsupportedCurve(points, curve, tolerance, axisTolerance);
        }

        private static List<Point2> ReportUnsupportedCurve(this List<Point2> points, Curve3 curve, double tolerance = 1e-06, double axisTolerance = 1e-06)
        {
            // Callers must handle a null result for any curve type not matched above.
            Logger.LogError(StringTable.Text682() + curve.GetType().Name + StringTable.GetString96());
            return null;
        }

        public static List<Point2> SortByVaryingCoordinate(this List<Point2> points, double tolerance = 1e-06)
        {
            // Sorting works on a copy, so the caller's list is not reordered.
            var sorted = points.ToList();
            for (var index = 1; index < sorted.Count; index++)
            {
                // Each point is compared with the first, and the first coordinate found differing
                // beyond tolerance fixes the sort axis. With points (0,0), (0,5), (3,1), point 1
                // differs first in Y, so the sort is by Y even though X varies at point 2. If
                // every point matches the first, the copy comes back in input order.
                if (Math.Abs(sorted[0].X - sorted[index].X) > tolerance)
                {
                    sorted.Sort((first, second) => first.X.CompareTo(second.X));
                    break;
                }
                if (Math.Abs(sorted[0].Y - sorted[index].Y) > tolerance)
                {
                    sorted.Sort((first, second) => first.Y.CompareTo(second.Y));
                    break;
                }
                if (Math.Abs(sorted[0].Z - sorted[index].Z) > tolerance)
                {
                    sorted.Sort((first, second) => first.Z.CompareTo(second.Z));
                    break;
                }
            }
            return sorted;
        }

        public static List<Polyline> ClipShapeByEdges(this Polyline shape, List<Segment> edges, double tolerance = 1e-06)
        {
            // A null shape or edge list is reported and yields null. An invalid or
            // self-intersecting shape is logged and also yields null.
            if (GeometryExtensions3.ReportIfNull(shape, StringTable.GetString1(), StringTable.Text683()) || Cloner.ReportIfNull<Segment>(edges, StringTable.GetString1(), StringTable.Text683())) return null;
            if (!GeometryExtensions3.IsValid(shape, tolerance))
            {
                Logger.LogError(StringTable.Text684());
                return null;
            }
            if (GeometryExtensions3.HasSelfIntersections(shape, tolerance))
            {
                Logger.LogError(StringTable.Text685());
                return null;
            }
            var axis = ToAxis(shape, tolerance);
            var count = edges.Count;
            // Null edges are removed before merging, and a warning is logged only when some were
            // present.
            edges = edges.Where(edge => edge != null).ToList();
            if (count != edges.Count) Logger.LogWarning(StringTable.Text686());
            edges = MergeSegments(edges, tolerance, true);
            edges = edges.SelectMany(edge => edge.ClipTo(axis, tolerance)).ToList();
            edges = edges.Where(edge => edge.IsNear(shape, tolerance)).ToList();
            // When no edge survives clipping and the nearness filter, the uncut shape is returned
            // as the single result.
            if (edges.Count == 0) return new List<Polyline> { shape };
            // Split points come only from intersections among the edges. Both the cutting edges
            // and the shape's own boundary segments are split at them, so both sets meet at shared
            // endpoints.
            var splitPoints = RemoveDuplicatePoints(GeometryExtensions3.GetIntersectionPoints(edges, false, tolerance), tolerance);
            var innerEdges = edges.SelectMany(edge => edge.SplitAt(splitPoints, tolerance)).Cast<Segment>().ToList();
            var outerEdges = GeometryExtensions3.ToSegments(shape).SelectMany(edge => edge.SplitAt(splitPoints, tolerance)).ToList();
            var allEdges = innerEdges.Union(outerEdges).ToList();
            // Deduplicated endpoints of every split edge become the node set passed to
            // SnapEndpoints.
            var nodes = RemoveDuplicatePoints(allEdges.Select(edge => edge.StartPoint).Union(allEdges.Select(edge => edge.EndPoint)).ToList(), 1e-06);
            SnapEndpoints(allEdges, nodes, tolerance);
            var outline = MergeOverlaps(outerEdges, tolerance).First();
            var network = innerEdges.Union(outerEdges).ToList();
            // Pruning works on a separate combined list. Inner edges not left in that list are
            // then dropped before cycle building.
            PruneDanglingEdges(network, tolerance);
            innerEdges = innerEdges.Where(edge => network.Contains(edge)).ToList();
            return DecomposeIntoCycles(outline, innerEdges, tolerance);
        }

        public static List<Polyline> DecomposeShape(this Polyline shape, double tolerance = 1e-06)
        {
            if (GeometryExtensions3.ReportIfNull(shape, StringTable.GetString1(), StringTable.Text687())) return null;
            // Closure is checked before validity, and each failure logs its own message before
            // returning null.
            if (!GeometryExtensions3.IsClosed2(shape, tolerance))
            {
                Logger.LogError(StringTable.Text688());
                return null;
            }
            if (!GeometryExtensions3.IsValid(shape, tolerance))
            {
                Logger.LogError(StringTable.Text689());
                return null;
            }
            var segments = GeometryExtensions3.ToSegments(shape);
            // The shape's segments are split at their mutual intersection points, so crossings
            // become segment endpoints before faces are built.
            var splitPoints = RemoveDuplicatePoints(GeometryExtensions3.GetIntersectionPoints(segments, false, tolerance), 1e-06);
            segments = segments.SelectMany(segment => segment.SplitAt(splitPoints, tolerance)).ToList();
            return BuildFaces(segments, tolerance);
        }

        /// <summary>
        /// A null values list is passed, so only the remapped mesh is kept.
        /// </summary>
        public static Mesh2 RemapMesh(this Mesh2 mesh, List<Face2> faces) => RemapMeshWithIndices<int>(mesh, faces, null).First;

        public static Pair<Mesh2, List<T>> RemapMeshWithIndices<T>(this Mesh2 mesh, List<Face2> faces, List<T> values)
        {
            var vertices = new List<Point2>();
            var newFaces = new List<Face2>();
            // Vertex indices are numbered in order of first appearance across the faces. For
            // example, faces using 4,7,2 and 7,2,9 give the order 4,7,2,9, mapped to 0,1,2,3.
            var indices = faces.SelectMany(face => face.GetVertexIndices()).Distinct();
            var indexMap = indices.Select((index, position) => new Tuple<int, int>(index, position)).ToDictionary(pair => pair.Item1, pair => pair.Item2);
            foreach (var index in indices) vertices.Add(mesh.Vertices[index]);
            // Per-vertex values are reordered only when there is one per original vertex.
            // Otherwise the list is returned as passed, which may be null.
            if (values != null && values.Count == mesh.Vertices.Count) values = indices.Select(index => values[index]).ToList();
            foreach (var face in faces)
            {
                var newFace = new Face2 { V0 = indexMap[face.V0], V1 = indexMap[face.V1], V2 = indexMap[face.V2] };
                // The fourth index is remapped only for quads, so triangles keep V3 at its
                // default.
                if (GeometryExtensions3.IsQuad(face)) newFace.V3 = indexMap[face.V3];
                newFaces.Add(newFace);
            }
            return new Pair<Mesh2, List<T>> { First = new Mesh2 { Vertices = vertices, Faces = newFaces }, Second = values };
        }

        public static Polyline MergeShapes(List<Polyline> polylines, double tolerance = 1e-06)
        {
            var shapes = polylines.Select(polyline => polyline.Clone()).ToList();
            // The number of decimal places comes from the tolerance; 1e-06 gives floor(6) = 6. X
            // values are rounded through decimal, so nearly equal coordinates from different
            // shapes become exactly equal.
            var digits = (int)Math.Floor(-Math.Log10(tolerance));
            var coordinates = new List<decimal>();
            foreach (var shape in shapes)
            {
                foreach (var point in shape.Points) point.X = Convert.ToDouble(Math.Round(Convert.ToDecimal(point.X), digits));
                coordinates.AddRange(shape.Points.Select(point => Convert.ToDecimal(point.X)));
            }
            // Every distinct rounded X, sorted ascending, becomes a candidate break position for
            // all shapes.
            var sortedCoordinates = coordinates.Distinct().Select(value => Convert.ToDouble(value)).ToList();
            sortedCoordinates.Sort();
            var entries = new List<Tuple<Point2, int, int>>();
            var refined = new List<Polyline>();
            // Break points are inserted at half the tolerance, so coordinates at a segment's own
            // ends are not inserted again.
            for (var index = 0; index < shapes.Count; index++) refined.Add(InsertBreakPoints(shapes[index], ref entries, sortedCoordinates, index, tolerance * 0.5));
            // Entries from all shapes are ordered by X so BuildEnvelope can detect entries sharing
            // an X by comparing neighbours.
            entries.Sort((first, second) => first.Item1.X.CompareTo(second.Item1.X));
            return BuildEnvelope(entries, refined, tolerance);
        }

        private static Polyline BuildEnvelope(List<Tuple<Point2, int, int>> entries, List<Polyline> shapes, double tolerance = 1e-06)
        {
            var envelope = new Polyline();
            var halfTolerance = tolerance * 0.5;
            var lower = 0d;
            var upper = 0d;
            // An entry whose X stands alone adds a point with only X set. Entries sharing an X
            // within half tolerance accumulate lower and upper via AccumulateCrossing until the
            // last entry of the group. That step then adds one point when the two values agree
            // within tolerance, or two points otherwise, and resets them.
            for (var index = 0; index < entries.Count; index++)
            {
                if (index == entries.Count - 1 || Math.Abs(entries[index + 1].Item1.X - entries[index].Item1.X) > halfTolerance)
                {
                    envelope.Points.Add(new Point2 { X = entries[index].Item1.X });
                }
                else
                {
                    GetNeighbours(entries, shapes, index, out var previous, out var next, out var height);
                    AccumulateCrossing(entries[index].Item1, previous, next, height, halfTolerance, ref lower, ref upper);
                    if (index + 2 == entries.Count || Math.Abs(entries[index + 2].Item1.X - entries[index].Item1.X) > halfTolerance)
                    {
                        if (Math.Abs(lower - upper) < tolerance)
                        {
                            envelope.Points.Add(new Point2 { X = entries[index].Item1.X, Y = -lower });
                        }
                        else
                        {
                            envelope.Points.Add(new Point2 { X = entries[index].Item1.X, Y = -lower });
                            envelope.Points.Add(new Point2 { X = entries[index].Item1.X, Y = -upper });
                        }
                        lower = 0d;
                        upper = 0d;
                        // Skips the partner entry already covered by the look-ahead at index + 1.
                        index++;
                    }
                }
            }
            // Closes the envelope at the smallest X. At least one entry is needed because
            // entries[0] is read here.
            envelope.Points.Add(new Point2 { X = entries[0].Item1.X });
            return envelope;
        }

        private static void GetNeighbours(List<Tuple<Point2, int, int>> entries, List<Polyline> shapes, int entryIndex, out Point2 previous, out Point2 next, out double height)
        {
            var shapeIndex = entries[entryIndex].Item2;
            var pointIndex = entries[entryIndex].Item3;
            // Wrap-around indices assume a closed point list whose last point repeats the first.
            // The neighbour before point 0 is therefore Count - 2, and the one after the last
            // point is 1.
            var previousIndex = pointIndex - 1 < 0 ? shapes[shapeIndex].Points.Count - 2 : pointIndex - 1;
            var nextIndex = pointIndex + 1 > shapes[shapeIndex].Points.Count - 1 ? 1 : pointIndex + 1;
            previous = shapes[shapeIndex].Points[previousIndex];
            next = shapes[shapeIndex].Points[nextIndex];
            // Height is measured to the following entry, so entryIndex + 1 must exist.
            // BuildEnvelope only calls this when it does.
            height = Math.Abs(entries[entryIndex + 1].Item1.Y - entries[entryIndex].Item1.Y);
        }

        private static Polyline InsertBreakPoints(Polyline shape, ref List<Tuple<Point2, int, int>> entries, List<double> coordinates, int shapeIndex, double margin)
        {
            var refined = new Polyline();
            refined.Points.Add(shape.Points[0]);
            entries.Add(new Tuple<Point2, int, int>(shape.Points[0], shapeIndex, refined.Points.Count - 1));
            // Each segment's original endpoints are kept. Candidate X values strictly inside the
            // segment's X span, shrunk by margin at both ends, are added between them in travel
            // direction. For example, a segment from X=0 to X=3 with candidates 0,1,2,3 gains
            // points at 1 and 2.
            for (var index = 0; index < shape.Points.Count - 1; index++)
            {
                var start = shape.Points[index];
                var end = shape.Points[index + 1];
                if (start.X < end.X)
                {
                    var minimum = start.X + margin;
                    var maximum = end.X - margin;
                    for (var coordinateIndex = 0; coordinateIndex < coordinates.Count; coordinateIndex++)
                    {
                        if (coordinates[coordinateIndex] < minimum) continue;
                        if (coordinates[coordinateIndex] > maximum) break;
                        var point = GeometryExtensions3.InterpolateAtX(shape.Points[index], shape.Points[index + 1], coordinates[coordinateIndex], 1e-09);
                        refined.Points.Add(point);
                        entries.Add(new Tuple<Point2, int, int>(point, shapeIndex, refined.Points.Count - 1));
                    }
                }
                else
                {
                    var minimum = end.X + margin;
                    var maximum = start.X - margin;
                    for (var coordinateIndex = coordinates.Count - 1; coordinateIndex >= 0; coordinateIndex--)
                    {
                        if (coordinates[coordinateIndex] > maximum) continue;
                        if (coordinates[coordinateIndex] < minimum) break;
                        var point = GeometryExtensions3.InterpolateAtX(shape.Points[index], shape.Points[index + 1], coordinates[coordinateIndex], 1e-09);
                        refined.Points.Add(point);
                        entries.Add(new Tuple<Point2, int, int>(point, shapeIndex, refined.Points.Count - 1));
                    }
                }
                refined.Points.Add(shape.Points[index + 1]);
                // Each entry records its shape and its index in the refined point list, which
                // GetNeighbours uses to find adjacent points.
                entries.Add(new Tuple<Point2, int, int>(shape.Points[index + 1], shapeIndex, refined.Points.Count - 1));
            }
            return refined;
        }
    }
}
