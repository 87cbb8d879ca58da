/*
 * Extension methods that rework path geometry in three forms: shapes (element lists with nested
 * child shapes), coordinate elements (one curve each) and point elements. They orient, split,
 * tessellate, simplify, project, scale, subdivide and trim geometry, and they snap endpoints to
 * crossings, instrument legs, other items or listed Z levels. Most shape-level methods follow the
 * same flow: transform the shape's own elements, build a new shape with WithTerms, then recurse
 * into GetChildren and attach the results with RebuildChildren. Many snapping methods take one
 * distance for the top level and a childDistance for every nested level. With allowNonPlanar
 * false, they return the input shape when the result is not planar. Segment-only operations report
 * other curve types through PathExtensions2 and mostly leave that input as it was. The ...Dynamic
 * methods choose the Curve2, Coordinate or Shape overload at run time.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using App.Core;
using App.Instruments;
using Chains;
using Contouring.Text;
using Diagnostics2;
using Factories;
using Geometry;
using Indexing;
using Model = Geometry.Model;

namespace PathGeometry
{
    public static class CurveExtensions
    {
        /// <summary>
        /// Sets the orientation of a shape and of every nested shape against one direction. When no
        /// direction is given, it uses the normal of the axis that ChainClustering fits to the
        /// outer shape. The shape is kept when ClipBy accepts it for that direction and is reversed
        /// otherwise. Children are then refined one at a time, so each nested shape gets its own
        /// keep-or-reverse decision against the same outer direction.
        /// </summary>
        public static Elements.Shape RefineToTolerance(this Elements.Shape shape, Model.Vector direction = null, double tolerance = 1e-6)
        {
            // The direction is computed once, at the top level only; recursive calls pass it on,
            // so children never fit an axis of their own.
            if (direction == null)
                direction = ChainClustering.ToAxis(shape, false, 1e-6).Normal;

            // Reverse flips the element order, each element and all children. The loop below still
            // tests each child again, so a child reversed here can be flipped back if ClipBy
            // rejects it.
            Elements.Shape newIElement = PathExtensions.ClipBy(shape, direction, tolerance) ? shape : Reverse(shape);

            List<Elements.Shape> children = new List<Elements.Shape>();
            foreach (Elements.Shape iElement in newIElement.GetChildren())
            {
                children.Add(RefineToTolerance(iElement, direction, tolerance));
            }
            // The children come from the shape that may have been reversed, so each recursive call
            // starts from the orientation chosen one level up.
            newIElement = newIElement.RebuildChildren(children);

            return newIElement;
        }


        /// <summary>
        /// Leaves a connected shape untouched. Otherwise it logs an informational message and
        /// breaks every polyline or Path2 element into single segments throughout the shape tree.
        /// </summary>
        public static Elements.Shape SplitIfNeeded(this Elements.Shape shape)
        {
            if (PathExtensions.IsConnected(shape, false))
                return shape;

            Logger.LogInfo(StringTable.StringAt971());

            return shape.SplitAll();
        }

        /// <summary>
        /// Replaces this shape's elements with their split form, then recurses so nested shapes are
        /// split the same way.
        /// </summary>
        public static Elements.Shape SplitAll(this Elements.Shape shape)
        {
            Elements.Shape result = shape.WithTerms(SplitAll(shape.GetElements())
                .ToList()
            );

            List<Elements.Shape> nestedIElements = new List<Elements.Shape>();
            foreach (Elements.Shape iElement in result.GetChildren())
            {
                nestedIElements.Add(SplitAll(iElement));
            }
            result = result.RebuildChildren(nestedIElements);

            return result;
        }

        /// <summary>
        /// Expands each Polyline or Path2 element in place into one element per segment. Each piece
        /// is built through Rebuild on the element it came from. Other curve types are left where
        /// they are.
        /// </summary>
        public static IEnumerable<Elements.Coordinate> SplitAll(this IEnumerable<Elements.Coordinate> coordinates)
        {
            List<Elements.Coordinate> items = new List<Elements.Coordinate>(coordinates);

            // Walking backwards means the pieces inserted after the current index are never
            // visited again, and the earlier entries still to be checked keep their positions.
            for (int index = items.Count - 1; index >= 0; index--)
            {
                Model.Curve3 curve = items[index].GetGeometry();

                if (curve is Model.Polyline || curve is Model.Path2)
                {
                    // The pieces go in right after the original, which is then removed. For
                    // example, [A, P(3 segments), B] becomes [A, P, s1, s2, s3, B] and then [A,
                    // s1, s2, s3, B]. Because the inserts land after index, items[index] still
                    // refers to P while the pieces are built.
                    items.InsertRange(index + 1, curve.GetSegments()
                        .Select(segment => items[index].Rebuild(segment))
                    );
                    items.RemoveAt(index);
                }
            }
            return items;
        }

        /// <summary>
        /// Tessellates one element's curve into a polyline, using the angle step and segment cap,
        /// and rebuilds the element with that polyline. Only the rebuild sits inside the try. If it
        /// throws, the method logs an error and returns null, so callers have to handle null.
        /// Exceptions from the tessellation itself still propagate.
        /// </summary>
        public static Elements.Coordinate FitArc(this Elements.Coordinate coordinate, double angle = Math.PI / 8, int maxSegments = 100)
        {
            Model.Polyline polyline = CurveExtensions2.TessellateDynamic(coordinate.GetGeometry(), angle, maxSegments);
            try
            {
                return coordinate.Rebuild(polyline);
            }
            catch
            {
                Logger.LogError(StringTable.StringAt972());

                return null;
            }
        }

        /// <summary>
        /// Tessellates every element of the shape and turns each resulting line segment into its
        /// own element, built from the element it came from. An arc tessellated into four pieces
        /// becomes four elements in the same place in the list. Nested shapes are tessellated with
        /// the same angle and cap.
        /// </summary>
        public static Elements.Shape FitArc(this Elements.Shape shape, double angle = Math.PI / 8, int maxSegments = 100)
        {
            List<Elements.Coordinate> elements = new List<Elements.Coordinate>();

            foreach (Elements.Coordinate element in shape.GetElements())
            {
                foreach (Model.Segment segment in CurveExtensions2.TessellateDynamic(element.GetGeometry(), angle, maxSegments)
                    .GetLineSegments())
                {
                    elements.Add(element.Rebuild(segment));
                }
            }
            Elements.Shape result = shape.WithTerms(elements);

            List<Elements.Shape> children = new List<Elements.Shape>();
            foreach (Elements.Shape iElement in result.GetChildren())
            {
                children.Add(FitArc(iElement, angle, maxSegments));
            }
            result = result.RebuildChildren(children);

            return result;
        }

        /// <summary>
        /// Snaps the endpoints of segment elements to the points where they cross other segments.
        /// Each segment is first extended by distance at both ends, so near misses up to that
        /// length also produce crossings. Pairs closer to parallel than angle are skipped.
        /// Non-segment elements are reported and passed through. The result has the same count and
        /// order as the input.
        /// </summary>
        public static List<Elements.Coordinate> TrimIntersecting(this List<Elements.Coordinate> coordinates, double distance, double angle, double tolerance = 1e-6)
        {
            List<Elements.Coordinate> result = new List<Elements.Coordinate>();

            // A pair is skipped when the absolute cosine between their directions exceeds this
            // value. For example, an angle of pi/6 gives about 0.866, so segments within 30
            // degrees of parallel are not intersected.
            double maxCos = Math.Cos(angle);

            // Indexed by input position. An entry stays null for non-segment elements, and the
            // final loop uses that null to pass those elements through unchanged.
            List<Model.Point2>[] crossings = new List<Model.Point2>[coordinates.Count];
            List<Elements.Coordinate> kept = new List<Elements.Coordinate>();
            List<Model.Segment> segments = new List<Model.Segment>();
            List<Model.Vector> directions = new List<Model.Vector>();
            // Maps each compact index in segments and directions back to the element's input
            // index, so crossings land in the right list.
            List<int> positions = new List<int>();

            for (int index = 0; index < coordinates.Count; index++)
            {
                Elements.Coordinate coordinate = coordinates[index];

                Model.Segment segment = coordinate.GetGeometry() as Model.Segment;
                if (segment == null)
                {
                    PathExtensions2.ReportNotSegment();
                    continue;
                }
                else
                {
                    // A segment shorter than the tolerance yields the zero vector. That zero
                    // vector is how degenerate segments are recognised below.
                    Model.Vector direction = segment.SegmentDirection(1e-6);
                    directions.Add(direction);

                    // Zero-length segments are stored unextended because they have no direction.
                    // They still get a tree entry, but the pair loop skips them.
                    if (direction.X == 0d && direction.Y == 0d && direction.Z == 0d)
                        segments.Add(segment);
                    else segments.Add(segment.Extend(distance, distance, false, 1e-6));

                    kept.Add(coordinate);
                    positions.Add(index);
                    crossings[index] = new List<Model.Point2>();
                }
            }

            // Spatial index over the bounding boxes of the extended segments, keyed by compact
            // index. Only segments whose boxes overlap are tested for intersection.
            Cluster<int> tree = Builders2.BuildTree(segments.Select((segment, index) => Builders2.CreateCluster(index, segment.BoundingBox().ToCurvePairSet())), 16, 16, 60);
            // The last segment has no later partner, so the outer loop stops one short. Every pair
            // is reached from its lower index.
            for (int first = 0; first < segments.Count - 1; first++)
            {
                if (directions[first].X == 0d && directions[first].Y == 0d && directions[first].Z == 0d)
                    continue;

                // Indexes into segments and directions count only segment coordinates. Crossings
                // are stored by the input index of each segment.
                foreach (int second in tree.Query(segments[first].BoundingBox().ToCurvePairSet(), tolerance))
                {
                    // The query also returns the segment itself and partners already handled from
                    // the other side. Only higher indexes are kept, so each unordered pair is
                    // tested once.
                    if (second <= first)
                        continue;

                    if (directions[second].X == 0d && directions[second].Y == 0d && directions[second].Z == 0d)
                        continue;

                    double cos = Math.Abs(directions[first].Dot(directions[second]));
                    // The second test also rejects pairs that are parallel within 1e-6 when angle
                    // is 0. In that case maxCos is 1, and the first test can never fire.
                    if (cos > maxCos || 1d - cos <= 1e-6)
                        continue;

                    // The intersection is computed on the extended segments. The same point is
                    // added to the crossing lists of both inputs, so both endpoints can snap to
                    // one shared corner.
                    Model.Point2 point = segments[first].IntersectionPoint(segments[second], false, tolerance, 1e-6);
                    if (point != null)
                    {
                        crossings[positions[first]].Add(point);
                        crossings[positions[second]].Add(point);
                    }
                }
            }

            // Coordinates are snapped to their crossings only within distance. The result has one
            // entry per input coordinate; a non-segment coordinate has no crossing list and is
            // kept as it is.
            for (int index = 0; index < coordinates.Count; index++)
                result.Add(crossings[index] == null ? coordinates[index] : coordinates[index].SnapToPoints(crossings[index], distance));

            return result;
        }

        /// <summary>
        /// Snaps planar shapes to the lines where they cut each other. Non-planar shapes are
        /// reported and left out, so the result can be shorter than the input and its positions may
        /// not line up with it. For each pair of nearby shapes whose planes are far enough from
        /// parallel, each shape's intersection with the other's plane is stored as a cut. Each
        /// shape's cuts are then grouped by proximity and used to move its segments.
        /// </summary>
        public static List<Elements.Shape> TrimIntersecting(this List<Elements.Shape> shapes, double distance, double angle, double tolerance = 1e-6)
        {
            List<Elements.Shape> planar = new List<Elements.Shape>();
            List<Model.Line2> planes = new List<Model.Line2>();

            foreach (Elements.Shape iElement in shapes)
            {
                if (!iElement.IsPlanar(false, 1e-6))
                {
                    PathExtensions2.ReportNoPlane();
                    continue;
                }

                planar.Add(iElement);
                // The fitted axis of each planar shape gives the normal used for the angle test
                // and the plane used for the intersections.
                planes.Add(ChainClustering.ToAxis(iElement, false, 1e-6));
            }

            double maxCos = Math.Cos(angle);
            double squaredDistance = distance * distance;

            // One cut list per planar shape, filled from both sides of every pair.
            List<Model.Segment>[] cuts = new List<Model.Segment>[planar.Count];
            for (int index = 0; index < planar.Count; index++)
                cuts[index] = new List<Model.Segment>();

            // The tree holds the raw bounding boxes, while the query below inflates the first box
            // by distance. Shapes up to that far apart are therefore still paired.
            Cluster<int> tree = Builders2.BuildTree(planar.Select((shape, index) => Builders2.CreateCluster(index, shape.BoundingBox().ToCurvePairSet())), 16, 16, 60);
            for (int first = 0; first < planar.Count - 1; first++)
            {
                foreach (int second in tree.Query(planar[first].BoundingBox().Inflate(distance).ToCurvePairSet(), 1e-6))
                {
                    if (second <= first)
                        continue;

                    // Same angle rule as for segments, applied to plane normals. Shapes whose
                    // planes lie within angle of parallel, or are parallel within 1e-6, produce no
                    // cuts.
                    double cos = Math.Abs(planes[first].Normal.Dot(planes[second].Normal));
                    if (cos > maxCos || 1d - cos <= 1e-6)
                        continue;

                    // The second shape cut by the first shape's plane gives segments on that
                    // plane, which are stored as cuts for the first shape. The next line does the
                    // reverse, so both shapes of a pair receive cuts.
                    cuts[first].AddRange(planar[second].IntersectLine(planes[first], tolerance, false));
                    cuts[second].AddRange(planar[first].IntersectLine(planes[second], tolerance, false));
                }
            }

            for (int index = 0; index < planar.Count; index++)
            {
                // Cuts that lie within tolerance of each other are merged into one group, so a
                // corner met by several shapes gives one target. SnapShapeToGroups then moves each
                // segment whose two ends are both within distance of a group.
                List<List<Model.Segment>> groups = GeometryExtensions2.GroupByProximity(cuts[index], tolerance);
                planar[index] = planar[index].SnapShapeToGroups(groups, maxCos, squaredDistance, tolerance);
            }

            return planar;
        }

        /// <summary>
        /// Snaps the ends of one segment element to points where it meets other items. Shapes add
        /// the points from Trace, and coordinate elements add their CrossingPoints with the
        /// segment. Non-segment elements are reported and returned unchanged. A segment no longer
        /// than tolerance gathers no points.
        /// </summary>
        public static Elements.Coordinate ClipAgainstOthers(this Elements.Coordinate coordinate, IEnumerable<Elements.IGeometryItem> items, double distance, double angle = 0d, double tolerance = 1e-6)
        {
            Model.Segment segment = coordinate.GetGeometry() as Model.Segment;
            if (segment == null)
            {
                PathExtensions2.ReportNotSegment();
                return coordinate;
            }
            List<Model.Point2> points = new List<Model.Point2>();

            double squaredTolerance = tolerance * tolerance;
            if (segment.SquaredLength() > squaredTolerance)
            {
                // This is the cosine of (pi/2 - angle), which equals sin(angle). A shape is
                // skipped when the segment lies within angle of its plane. For example, angle pi/6
                // gives 0.5, so a segment at 20 degrees to a plane (absolute dot about 0.34)
                // ignores that shape. With the default of 0, only segments lying exactly in a
                // plane are skipped.
                double minCos = Math.Cos(Math.PI / 2.0 - angle);

                segment.Flipped = true;

                Model.Vector direction = segment.SegmentDirection(1e-6);

                foreach (Elements.IGeometryItem item in items)
                {
                    // Skips the element itself, so callers can pass the full collection that
                    // contains it.
                    if (ReferenceEquals(item, coordinate))
                        continue;

                    if (item is Elements.Shape)
                    {
                        Elements.Shape other = item as Elements.Shape;
                        Model.Line2 plane = ChainClustering.ToAxis(other, false, 1e-6);

                        if (Math.Abs(direction.Dot(plane.Normal)) < minCos)
                            continue;

                        points.AddRange(other.Trace(segment, true, tolerance));
                    }
                    else if (item is Elements.Coordinate)
                    {
                        Model.Curve3 curve = (item as Elements.Coordinate).GetGeometry();
                        points.AddRange(curve.CrossingPoints(segment, true, tolerance));
                    }
                }
            }

            // Each endpoint moves to the nearest gathered point that is closer than distance.
            // Endpoints with no such point stay where they are.
            return coordinate.SnapToPoints(points, distance);
        }

        /// <summary>
        /// Snaps the segments of a planar, all-segment shape to cut lines taken from other items.
        /// Non-planar shapes and shapes with other curve types are reported and returned unchanged.
        /// A warning and a null result come back when a coplanar shape holds a non-segment curve,
        /// or when a coordinate item is not a segment. Callers must handle that null.
        /// </summary>
        public static Elements.Shape ClipAgainstOthers(this Elements.Shape shape, IEnumerable<Elements.IGeometryItem> items, double distance, double angle = 0d, double tolerance = 1e-6)
        {
            if (!shape.IsPlanar(false, 1e-6))
            {
                PathExtensions2.ReportNotPlanar();
                return shape;
            }

            if (shape.GetElements().Any(x => !(x.GetGeometry() is Model.Segment)))
            {
                PathExtensions2.ReportNonSegmentElements();
                return shape;
            }

            // The shape's own points feed the collinearity test for coordinate items further down.
            List<Model.Point2> points = shape.GetPoints(true);
            Model.Line2 plane = ChainClustering.ToAxis(shape, false, 1e-6);

            // Shapes whose normals are within angle of parallel are skipped, and the others
            // contribute their intersection with this plane. The coplanar branch below is reached
            // only when maxCos is at least 1 - 1e-6, as with the default angle of 0. For larger
            // angles the earlier test skips such shapes first.
            double maxCos = Math.Cos(angle);
            double squaredDistance = distance * distance;

            List<Model.Segment> cuts = new List<Model.Segment>();

            foreach (Elements.IGeometryItem item in items)
            {
                if (ReferenceEquals(item, shape))
                    continue;

                if (item is Elements.Shape)
                {
                    Elements.Shape other = item as Elements.Shape;
                    Model.Line2 otherPlane = ChainClustering.ToAxis(other, false, 1e-6);

                    double cos = Math.Abs(plane.Normal.Dot(otherPlane.Normal));
                    if (cos > maxCos)
                        continue;
                    // Treated as coplanar when the normals agree within 1e-6 and the other shape's
                    // origin lies within tolerance of this plane. Every curve of that shape then
                    // becomes a cut, and all of them must be segments.
                    if (1d - cos <= 1e-6
                        && GeometryExtensions3.Distance(otherPlane.Origin, plane) <= tolerance)
                    {
                        foreach (Model.Curve3 curve in other.GetCurves(true))
                        {
                            if (!(curve is Model.Segment))
                            {
                                Logger.LogWarning(StringTable.StringAt973());
                                return null;
                            }
                            cuts.Add(curve as Model.Segment);
                        }
                        continue;
                    }
                    cuts.AddRange(other.IntersectLine(plane, tolerance, false));
                }
                else if (item is Elements.Coordinate)
                {
                    Model.Segment segment = (item as Elements.Coordinate).GetGeometry() as Model.Segment;
                    if (segment == null)
                    {
                        Logger.LogWarning(StringTable.StringAt973());
                        return null;
                    }

                    // A coordinate segment becomes a cut only when AreCollinearEndpoints accepts
                    // its two endpoints followed by all the points of this shape.
                    List<Model.Point2> endpoints = new List<Model.Point2> { segment.Start, segment.End };

                    endpoints.AddRange(points);
                    if (endpoints.AreCollinearEndpoints(tolerance))
                        cuts.Add(segment);
                }
            }

            // Cuts within tolerance of each other form one group. A segment is moved only when
            // both of its ends lie within distance of the same group.
            List<List<Model.Segment>> groups = GeometryExtensions2.GroupByProximity(cuts, tolerance);

            return shape.SnapShapeToGroups(groups, maxCos, squaredDistance, tolerance);
        }

        /// <summary>
        /// Moves segments onto nearby groups of cut segments. For each segment, it picks the group
        /// whose closest segment lies within squaredDistance of both endpoints and has the smallest
        /// sum of the two squared distances. That group's first segment becomes the target.
        /// ReplaceSegment then rewrites each targeted segment together with its two neighbours. The
        /// output has the same count and order as the input.
        /// </summary>
        private static List<Elements.Coordinate> SnapToGroups(this List<Elements.Coordinate> coordinates, List<List<Model.Segment>> groups, double limit, double squaredDistance, double tolerance = 1e-6)
        {
            List<Elements.Coordinate> result = new List<Elements.Coordinate>(coordinates);

            // The cast relies on the caller having checked that every element is a segment.
            List<Model.Segment> segments = coordinates.Select(x => x.GetGeometry() as Model.Segment).ToList();

            int count = segments.Count;
            Model.Segment[] targets = new Model.Segment[count];

            for (int index = 0; index < count; index++)
            {
                Model.Point2[] ends = new Model.Point2[] { segments[index].Start, segments[index].End };
                // Twice the squared limit is the largest sum a group can have when both ends pass.
                // Any qualifying group can therefore win, and on equal sums the later group wins.
                double best = 2d * squaredDistance;

                foreach (List<Model.Segment> group in groups)
                {
                    double[] nearest = new double[2];

                    for (int end = 0; end < 2; end++)
                    {
                        // Starting above the limit makes a group fail the Max test when none of
                        // its segments is close enough, and also when the group is empty.
                        double min = squaredDistance + 1d;

                        foreach (Model.Segment candidate in group)
                        {
                            min = Math.Min(min, ends[end].SquaredDistance(candidate, false));
                        }
                        nearest[end] = min;
                    }

                    double sum = nearest.Sum();

                    if (nearest.Max() <= squaredDistance && sum <= best)
                    {
                        // The first segment stands in for the whole group. The other members only
                        // decide whether the group is close enough.
                        targets[index] = group[0];
                        best = sum;
                    }
                }
            }

            for (int index = 0; index < count; index++)
            {
                if (targets[index] == null)
                    continue;

                // ReplaceSegment changes the segments list in place at index-1, index and index+1,
                // wrapping around the ends. Replacements run in index order, so a neighbour
                // adjusted by one replacement can be adjusted again by the next.
                segments.ReplaceSegment(index, targets[index], limit, false, tolerance);
            }

            for (int index = 0; index < count; index++)
                result[index] = result[index].Rebuild(segments[index]);

            return result;
        }

        /// <summary>
        /// Applies SnapToGroups to a shape's elements and to every nested shape, using the same
        /// groups and limits at every level. A shape with any non-segment element is reported and
        /// returned unchanged, and its children are then not processed either.
        /// </summary>
        private static Elements.Shape SnapShapeToGroups(this Elements.Shape shape, List<List<Model.Segment>> groups, double limit, double squaredDistance, double tolerance = 1e-6)
        {
            List<Elements.Coordinate> elements = shape.GetElements();

            if (elements.Any(x => !(x.GetGeometry() is Model.Segment)))
            {
                PathExtensions2.ReportNonSegmentElements();
                return shape;
            }

            List<Elements.Coordinate> snapped = elements.SnapToGroups(groups, limit, squaredDistance, tolerance);

            Elements.Shape result = shape.WithTerms(snapped);

            List<Elements.Shape> children = new List<Elements.Shape>();
            foreach (Elements.Shape iElement in shape.GetChildren())
            {
                children.Add(iElement.SnapShapeToGroups(groups, limit, squaredDistance, tolerance));
            }
            result = result.RebuildChildren(children);

            return result;
        }

        /// <summary>
        /// Reverses one element's curve with CurveExtensions2.Reversed.
        /// </summary>
        public static Elements.Coordinate Reverse(this Elements.Coordinate coordinate)
            => coordinate.Rebuild(CurveExtensions2.Reversed(coordinate.GetGeometry()));

        /// <summary>
        /// Reverses a shape's traversal: the last element comes first and every element is itself
        /// reversed. A loop A, B, C becomes C', B', A', which keeps the elements joined end to
        /// start. Nested shapes are reversed the same way.
        /// </summary>
        public static Elements.Shape Reverse(this Elements.Shape shape)
        {
            List<Elements.Coordinate> elements = shape.GetElements();

            List<Elements.Coordinate> reversed = new List<Elements.Coordinate>();
            for (int index = elements.Count - 1; index >= 0; index--)
                reversed.Add(elements[index].Reverse());

            Elements.Shape result = shape.WithTerms(reversed);

            List<Elements.Shape> children = new List<Elements.Shape>();
            foreach (Elements.Shape iElement in shape.GetChildren())
            {
                children.Add(iElement.Reverse());
            }
            result = result.RebuildChildren(children);

            return result;
        }

        /// <summary>
        /// Splits this shape's polyline and Path2 elements into segments, then merges neighbouring
        /// segments that MergeCollinear accepts. The new shape is built from the original shape
        /// with these elements. With topLevelOnly, the method returns there and leaves the children
        /// as WithTerms gives them. Otherwise each child is simplified the same way.
        /// </summary>
        public static Elements.Shape Simplify(this Elements.Shape shape, bool force = false, bool topLevelOnly = false, double tolerance = 1e-6)
        {
            List<Elements.Coordinate> elements = shape.SplitAll()
                .GetElements();

            Elements.Shape result = shape.WithTerms(elements.MergeCollinear(force, tolerance)
                .ToList()
            );
            if (topLevelOnly)
                return result;

            List<Elements.Shape> children = new List<Elements.Shape>();

            foreach (Elements.Shape child in result.GetChildren())
            {
                children.Add(child.Simplify(force, false, tolerance));
            }
            result = result.RebuildChildren(children);

            return result;
        }

        /// <summary>
        /// Merges neighbouring elements that SegmentsEqual accepts, when force is set or the two
        /// share a style. The merged segment runs from the first element's GetLocation to the
        /// second's GetOrigin, and it is rebuilt from the first element. After the pass, the last
        /// and first elements are checked once more, so a closed loop can merge across its seam.
        /// </summary>
        private static IEnumerable<Elements.Coordinate> MergeCollinear(this IEnumerable<Elements.Coordinate> coordinates, bool force = false, double tolerance = 1e-6)
        {
            List<Elements.Coordinate> items = coordinates.ToList();

            for (int current = 0; current < items.Count - 1; current++)
            {
                int next = current + 1;

                if (items[current].SegmentsEqual(items[next], tolerance))
                {
                    if (force || items[current].HasSameStyle(items[next]))
                    {
                        items[current] = items[current].Rebuild(new Model.Segment()
                        {
                            Start = items[current].GetLocation(),
                            End = items[next].GetOrigin()
                        });
                        items.RemoveAt(next);
                        // Stepping back means the loop increment returns to the same index, so the
                        // merged element is compared with the next one. Three matching pieces a,
                        // b, c become ab and then abc in one pass.
                        current--;
                    }
                }
            }
            // With fewer than two elements there is no seam to merge, so a single element is not
            // merged with itself.
            if (items.Count < 2)
                return items;

            if (!items[items.Count - 1].SegmentsEqual(items[0], tolerance))
                return items;

            if (force || items[items.Count - 1].HasSameStyle(items[0]))
            {
                // The seam merge keeps the first position. It starts at the last element's
                // GetLocation, ends at the first element's GetOrigin, and the last element is
                // removed.
                items[0] = items[0].Rebuild(new Model.Segment()
                {
                    Start = items[items.Count - 1].GetLocation(),
                    End = items[0].GetOrigin()
                });
                items.RemoveAt(items.Count - 1);
            }
            return items;
        }

        /// <summary>
        /// Fits an axis to the shape with ChainClustering and passes that plane to
        /// ReflectAcrossPlane, so every element and nested shape is mapped onto the shape's own
        /// fitted plane.
        /// </summary>
        public static Elements.Shape ReflectAcross(this Elements.Shape shape, Model.Vector direction = null)
        {
            Model.Line2 plane = ChainClustering.ToAxis(shape, false, 1e-6);
            return shape.ReflectAcrossPlane(plane, direction);
        }

        public static Elements.Coordinate ReflectAcross(this Elements.Coordinate coordinate, Model.Vector direction = null)
        {
            // Uses the plane that ChainClustering fits to the single element. When no plane can be
            // fitted, the element comes back unchanged instead of the null that ReflectAcrossPlane
            // would return.
            Model.Line2 plane = ChainClustering.ToAxis(coordinate, 1e-6);
            if (plane != null)
                return coordinate.ReflectAcrossPlane(plane, direction);

            return coordinate;
        }


        /// <summary>
        /// A point element defines no plane of its own, so it is returned unchanged.
        /// </summary>
        public static Elements.Curve2 ReflectAcross(this Elements.Curve2 point, Model.Vector direction = null)
            => point;


        /// <summary>
        /// The dynamic cast chooses the Shape, Coordinate or Curve2 overload from the runtime type.
        /// An item of any other type fails with a runtime binder exception.
        /// </summary>
        public static Elements.IGeometryItem ReflectAcrossDynamic(this Elements.IGeometryItem item, Model.Vector direction = null)
        {
            return ReflectAcross((dynamic)item, direction);
        }

        /// <summary>
        /// Returns null for a null plane. Without a direction, the point is projected onto the
        /// plane. With a direction, it moves along that direction until it meets the plane.
        /// </summary>
        public static Elements.Curve2 ReflectAcrossPlane(this Elements.Curve2 point, Model.Line2 plane, Model.Vector direction = null)
        {
            if (plane == null)
                return null;

            Model.Point2 location = point.GetGeometry();

            location = (direction == null) ? CurveExtensions2.ProjectPointOntoLine(location, plane) : CurveExtensions2.Intersect(location, plane, direction);

            return point.Rebuild(location);
        }

        /// <summary>
        /// Same choice for curves. Without a direction the curve goes through DynamicApplyContext
        /// with the plane, and with a direction through ApplyTransform with plane and direction. A
        /// null plane gives null.
        /// </summary>
        public static Elements.Coordinate ReflectAcrossPlane(this Elements.Coordinate coordinate, Model.Line2 plane, Model.Vector direction = null)
        {
            if (plane == null)
                return null;

            Model.Curve3 curve = coordinate.GetGeometry();

            curve = (direction == null) ? CurveExtensions2.DynamicApplyContext(curve, plane) : CurveExtensions2.ApplyTransform(curve, plane, direction);

            return coordinate.Rebuild(curve);
        }

        /// <summary>
        /// Maps every element and every nested shape onto the one plane given here, so children are
        /// not mapped onto planes of their own. A null plane gives null.
        /// </summary>
        public static Elements.Shape ReflectAcrossPlane(this Elements.Shape shape, Model.Line2 plane, Model.Vector direction = null)
        {
            if (plane == null)
                return null;

            List<Elements.Coordinate> reflected = shape.GetElements().Select(element => ReflectAcrossPlane(element, plane, direction)).ToList();

            Elements.Shape result = shape.WithTerms(reflected);

            List<Elements.Shape> children = new List<Elements.Shape>();
            foreach (Elements.Shape iElement in result.GetChildren())
            {
                children.Add(ReflectAcrossPlane(iElement, plane, direction));
            }
            result = result.RebuildChildren(children);

            return result;
        }

        /// <summary>
        /// Removes elements no longer than minLength from a shape. It first splits the shape if it
        /// is not connected, then closes each gap by stretching the preceding kept element. A shape
        /// left with no elements gives null. Nested shapes are cleaned the same way.
        /// </summary>
        public static Elements.Shape RemoveDegenerate(this Elements.Shape shape, double minLength = 1e-6)
        {
            Elements.Shape result = shape.SplitIfNeeded();

            List<Elements.Coordinate> elements = result.GetElements()
                .DropShortElements(minLength)
                .ToList();

            if (!elements.Any())
                return null;

            result = result.WithTerms(elements);

            List<Elements.Shape> children = new List<Elements.Shape>();
            foreach (Elements.Shape iElement in result.GetChildren())
            {
                children.Add(iElement.RemoveDegenerate(minLength));
            }
            result = result.RebuildChildren(children);

            return result;
        }

        /// <summary>
        /// Drops short elements while keeping the loop closed. Every kept element whose next
        /// element was dropped is refitted to run from its own first point to the first point of
        /// the next kept element, wrapping around the end. For example, A long, B short and C long
        /// give flags T, F, T, which rotate to F, T, T. A is refitted to end where C starts, and C
        /// is kept as it is.
        /// </summary>
        private static IEnumerable<Elements.Coordinate> DropShortElements(this IEnumerable<Elements.Coordinate> coordinates, double minLength = 1e-6)
        {
            List<bool> keep = coordinates.Select(element => element.Length() > minLength).ToList();
            // This returns early only when the input is empty. Any() on a non-empty list of flags
            // is true whatever the flag values are.
            if (!keep.Any())
                return new List<Elements.Coordinate>();

            // Short elements are replaced by null here so that they can be filtered out after
            // being paired with their flags.
            List<Elements.Coordinate> kept = coordinates.Zip(keep, (element, isLong) => (isLong) ? element : null).ToList();

            // Rotating the flags left by one means each element is paired with whether the element
            // after it, cyclically, is long.
            keep.Add(keep.First());
            keep.RemoveAt(0);

            List<Tuple<bool, Elements.Coordinate>> flagged = kept.Zip(keep, (element, flag) => Tuple.Create(flag, element))
                .Where(entry => entry.Item2 != null).ToList();

            // Every element was short, so nothing is left to bridge.
            if (!flagged.Any())
                return new List<Elements.Coordinate>();

            List<Elements.Coordinate> result = new List<Elements.Coordinate>();

            for (int index = 0; index < flagged.Count; index++)
            {
                if (flagged[index].Item1)
                    result.Add(flagged[index].Item2);
                else
                {
                    Model.Curve3 curve = flagged[index].Item2.GetGeometry();

                    // The modulo wraps the last kept element around to the first, which closes the
                    // loop.
                    int next = (index + 1) % flagged.Count;
                    Model.Curve3 nextCurve = flagged[next].Item2.GetGeometry();
                    result.Add(flagged[index].Item2.Rebuild(curve
                        .FitBetween(curve.GetFirstPoint(), nextCurve.GetFirstPoint())
                    ));
                }
            }

            return result;
        }

        /// <summary>
        /// Reshapes a curve so it runs from start to end. A segment is simply rebuilt between the
        /// two points. Any other curve is moved so its GetLocation lands on start, rotated about
        /// start so its GetOrigin points at end, and then scaled uniformly about start so that
        /// GetOrigin reaches end.
        /// </summary>
        private static Model.Curve3 FitBetween(this Model.Curve3 curve, Model.Point2 start, Model.Point2 end)
        {
            if (curve is Model.Segment)
                return new Model.Segment() { Start = start, End = end };

            Model.Curve3 moved = curve.TranslateDynamic(start - curve.GetLocation());

            Model.Point2 origin = start;
            Model.Point2 tip = moved.GetOrigin();

            Model.Vector current = tip - origin;
            Model.Vector wanted = end - origin;

            // The rotation axis is perpendicular to both the current and wanted chords, and
            // SignedArcAngle measures the turn around that axis.
            Model.Vector axis = current.Cross(wanted);

            Model.Curve3 rotated = moved.Rotate(origin, axis, current.SignedArcAngle(wanted, axis));

            // The scale factor is the ratio of the two chord lengths. A tip 2 units from start,
            // with end 3 units away, gives sqrt(9/4) = 1.5.
            double factor = Math.Sqrt(origin.SquaredDistance(end) / origin.SquaredDistance(tip));
            Model.Vector scale = new Model.Vector() { X = factor, Y = factor, Z = factor };

            return ApplyTransform((Elements.Coordinate)rotated, origin, scale) as Model.Curve3;
        }

        /// <summary>
        /// Scales a point's location about origin with a separate factor per axis, using
        /// CurveExtensions2.TransformBy.
        /// </summary>
        public static Elements.Curve2 ApplyTransform(this Elements.Curve2 point, Model.Point2 origin, Model.Vector scale)
            => point.Rebuild(CurveExtensions2.TransformBy(point.GetGeometry(), origin, scale));

        /// <summary>
        /// Scales a curve about origin with a factor per axis, using
        /// CurveExtensions2.ConvertToCurve.
        /// </summary>
        public static Elements.Coordinate ApplyTransform(this Elements.Coordinate coordinate, Model.Point2 origin, Model.Vector scale)
            => coordinate.Rebuild(CurveExtensions2.ConvertToCurve(coordinate.GetGeometry(), origin, scale));

        /// <summary>
        /// Applies the same origin and scale to every element and every nested shape, so the whole
        /// tree scales about one fixed point.
        /// </summary>
        public static Elements.Shape ApplyTransform(this Elements.Shape shape, Model.Point2 origin, Model.Vector scale)
        {
            List<Elements.Coordinate> elements = new List<Elements.Coordinate>();
            foreach (Elements.Coordinate iElement in shape.GetElements())
            {
                elements.Add(iElement.ApplyTransform(origin, scale));
            }
            Elements.Shape result = shape.WithTerms(elements);

            List<Elements.Shape> children = new List<Elements.Shape>();
            foreach (Elements.Shape iElement in result.GetChildren())
            {
                children.Add(iElement.ApplyTransform(origin, scale));
            }
            result = result.RebuildChildren(children);

            return result;
        }

        /// <summary>
        /// The dynamic cast picks the ApplyTransform overload that matches the item's runtime type.
        /// </summary>
        public static Elements.IGeometryItem TransformDynamic(this Elements.IGeometryItem item, Model.Point2 origin, Model.Vector scale)
        {
            return ApplyTransform((dynamic)item, origin, scale);
        }

        /// <summary>
        /// Makes items that nearly touch share exact points. The method gathers the points of all
        /// items, merges those within tolerance of each other, and indexes them in a spatial tree.
        /// Each item is then snapped to the points inside its own bounds, using tolerance as the
        /// snap distance. The output has the same count and order as the input. Shapes use the
        /// overload that keeps planarity.
        /// </summary>
        public static List<Elements.IGeometryItem> SnapIntersections(this List<Elements.IGeometryItem> items, double tolerance = 1e-6)
        {
            List<Elements.IGeometryItem> result = new List<Elements.IGeometryItem>();

            Cluster<Model.Point2> tree = CurveFactory.BuildTree(GeometryExtensions2.RemoveRedundantPoints(items.CollectPoints(), tolerance), 16, 16, 60);

            foreach (Elements.IGeometryItem item in items)
                result.Add(item.SnapToPointsDynamic(tree.Query(item.GetBounds().ToCurvePairSet(), tolerance)
                    .ToList(), tolerance)
                );

            return result;
        }

        /// <summary>
        /// Moves the ends of an element's curve to the nearest crossing with the target shapes'
        /// path segments, when one lies within distance of that end. The curve is reduced by the
        /// Shorten call and split near each end. Each end piece is then tested against every target
        /// edge. Finally, the curve is cut at the chosen points and the piece around the middle is
        /// kept. Curves no longer than tolerance are rebuilt unchanged.
        /// </summary>
        public static Elements.Coordinate TrimAgainstTargets(this Elements.Coordinate coordinate, IEnumerable<Elements.Shape> targets, double distance, double tolerance = 1e-6)
        {
            Model.Curve3 curve = coordinate.GetGeometry();

            if (curve.CurveLength() > tolerance)
            {
                // The anchors start as the original endpoints. Each one is replaced only if a
                // closer crossing is found for it.
                Model.Point2[] anchors = new[] { curve.GetFirstPoint(), curve.GetLastPoint() };

                List<Model.Curve3> edges = targets.Select(x => x.ToPath())
                    .SelectMany(x => x.GetSegments())
                    .ToList();

                // The inset is kept below half the length so the two cut points never cross. A
                // curve of length 1 with distance 0.6 has length below 2 × 0.600001, so its inset
                // becomes 0.499999.
                double inset = (curve.CurveLength() < (distance + tolerance) * 2d)
                    ? (curve.CurveLength() / 2d - tolerance)
                    : distance;

                List<Model.Point2> cuts = new List<Model.Point2>();
                cuts.Add(curve.PointAtLength(inset));
                cuts.Add(curve.PointAtLength(curve.CurveLength() - inset));

                curve = curve.Shorten(distance, distance, false, 1e-6);

                // Only pieces within 1e-6 of an original endpoint are kept. The loop below takes
                // the first kept piece for the start anchor and the second for the end anchor,
                // which depends on the order SplitCurve returns them in.
                Model.Curve3[] ends = curve.SplitCurve(cuts, 1e-6)
                    .Where(piece => {
                        return anchors.Any(anchor => PathExtensions.DistanceDynamic(piece, anchor) < 1e-6);
                    })
                    .ToArray();

                for (int index = 0; index < 2; index++)
                {
                    Model.Point2 best = null;
                    // Starting at distance means crossings farther than distance from the anchor
                    // are never chosen.
                    double bestDistance = distance;

                    foreach (Model.Curve3 edge in edges)
                    {
                        // An edge may cross the end piece several times. Only the crossing nearest
                        // the anchor competes with the other edges.
                        Model.Point2 hit = edge.Crossings(ends[index], tolerance)
                            .OrderBy(point => point.SquaredDistance(anchors[index]))
                            .FirstOrDefault();

                        if (hit == null)
                            continue;

                        double hitDistance = hit.Distance(anchors[index]);
                        if (hitDistance < bestDistance)
                        {
                            bestDistance = hitDistance;
                            best = hit;
                        }
                    }

                    if (best != null)
                        anchors[index] = best;
                }

                // The parameter midpoint lies between the new anchors, so ordering the final
                // pieces by distance to it keeps the middle piece and drops the tails beyond the
                // anchors.
                Model.Point2 midpoint = curve.PointAtParameter(0.5);

                curve = curve.SplitCurve(anchors.ToList(), tolerance)
                    .OrderBy(piece => PathExtensions.Distance((Elements.Coordinate)piece, (Elements.Curve2)midpoint))
                    .First();
            }

            return coordinate.Rebuild(curve);
        }

        /// <summary>
        /// Moves each endpoint of a segment element onto the nearest instrument leg within
        /// distance, measured in plan with Z set to 0. Legs within angle of the segment's plan
        /// direction are ignored. Non-segment elements are reported and returned, and segments no
        /// longer than tolerance are rebuilt unchanged.
        /// </summary>
        public static Elements.Coordinate AdjustEndpoints(this Elements.Coordinate coordinate, List<NamedInstrument> instruments, double distance, double angle, double tolerance = 1e-6)
        {
            Model.Segment segment = coordinate.GetGeometry() as Model.Segment;
            if (segment == null)
            {
                PathExtensions2.ReportNotSegment();
                return coordinate;
            }

            if (segment.SquaredLength() > tolerance * tolerance)
            {
                List<Model.Segment> legs = instruments.ToLegSegments();

                double maxCos = Math.Cos(angle);
                // A cosine cap of 1 - 1e-6, about 0.081 degrees. Legs closer to parallel than this
                // are projected onto rather than intersected.
                double parallelLimit = 0.999999;

                Model.Point2[] ends = new[] { segment.Start, segment.End };

                // The plan direction is taken once from the original endpoints. The second
                // endpoint therefore uses it even if the first endpoint has already moved.
                Model.Vector direction = CurveExtensions2.Normalize(new Model.Vector()
                {
                    X = ends[1].X - ends[0].X,
                    Y = ends[1].Y - ends[0].Y,
                    Z = 0d
                });

                for (int index = 0; index < 2; index++)
                {
                    Model.Segment nearest = null;
                    // The search limit is in squared units. Because the test below is strictly
                    // greater-than, a later leg at the same distance replaces an earlier one.
                    double nearestDistance = distance * distance;

                    Model.Point2 point = new Model.Point2()
                    {
                        X = ends[index].X,
                        Y = ends[index].Y,
                        Z = 0d
                    };

                    foreach (Model.Segment leg in legs)
                    {
                        Model.Vector legDirection = leg.SegmentDirection(1e-6);
                        // Legs whose plan cosine with the segment exceeds maxCos are skipped. For
                        // example, angle pi/4 gives 0.707, so only legs meeting the segment at
                        // more than 45 degrees are candidates.
                        if (Math.Abs(direction.X * legDirection.X + direction.Y * legDirection.Y) > maxCos)
                            continue;

                        double legDistance = point.SquaredDistance(leg, false);
                        if (legDistance > nearestDistance)
                            continue;

                        nearestDistance = legDistance;
                        nearest = leg;
                    }

                    if (nearest != null)
                    {
                        // The segment's line is intersected with the leg when the plan direction
                        // has length and the two are not nearly parallel. Otherwise the endpoint
                        // is projected onto the leg, as happens for a segment whose endpoints
                        // share X and Y.
                        if (direction.Length() >= tolerance
                            && Math.Abs(direction.Dot(nearest.SegmentDirection(1e-6))) <= Math.Min(parallelLimit, maxCos))
                            point = CurveExtensions2.Intersect(point, nearest, direction, tolerance);
                        else
                            point = PathExtensions.Project((Elements.Coordinate)nearest, point);
                        // The search ran in plan, so the original height of the endpoint is
                        // restored.
                        point.Z = ends[index].Z;

                        ends[index] = point;
                    }
                }

                // The new ends are written into the segment object from GetGeometry before the
                // element is rebuilt from it.
                segment.Start = ends[0];
                segment.End = ends[1];
            }

            return coordinate.Rebuild(segment);
        }

        /// <summary>
        /// Groups segment elements with GroupSegmentsWithIndices and aligns each group onto fitted
        /// lines. The results are written back by their original indices, so the output keeps the
        /// input order. Any index that no group lists stays null in the result. The input is
        /// enumerated more than once.
        /// </summary>
        public static IEnumerable<Elements.Coordinate> ConnectByDistance(this IEnumerable<Elements.Coordinate> coordinates, double distance, double angle = 0d, bool force = false, double tolerance = 1e-6, double fitTolerance = 1e-6)
        {
            double squaredDistance = distance * distance;
            // The angle limit is passed on squared, along with the squared distance, to the
            // compatibility test and the line fit.
            double squaredAngle = angle * angle;

            Pair<List<List<Elements.Coordinate>>, List<List<int>>> groups = coordinates.GroupSegmentsWithIndices(tolerance);

            for (int group = 0; group < groups.First.Count; group++)
                groups.First[group] = AlignGroup(groups.First[group], squaredDistance, squaredAngle, force, tolerance, fitTolerance).ToList();

            Elements.Coordinate[] result = new Elements.Coordinate[coordinates.Count()];

            for (int group = 0; group < groups.First.Count; group++)
                for (int member = 0; member < groups.First[group].Count; member++)
                    result[groups.Second[group][member]] = groups.First[group][member];

            return result;
        }

        /// <summary>
        /// Splits a group into clusters of elements that AreCompatible links together. One line is
        /// fitted per cluster, and each member is projected onto it. Clusters for which FitLine
        /// returns null are kept unchanged. The original positions travel with each element, so the
        /// output order matches the input.
        /// </summary>
        private static IEnumerable<Elements.Coordinate> AlignGroup(IEnumerable<Elements.Coordinate> coordinates, double squaredDistance, double squaredAngle = 0d, bool force = false, double tolerance = 1e-6, double fitTolerance = 1e-6)
        {
            // A group of zero or one element has nothing to align with.
            if (coordinates.Count() <= 1)
                return coordinates;

            List<Tuple<Elements.Coordinate, int>> aligned = new List<Tuple<Elements.Coordinate, int>>();

            foreach (List<Tuple<Elements.Coordinate, int>> cluster in coordinates.Select((element, index) => Tuple.Create(element, index))
                .ToList()
                .GroupConnected((a, b) => PathExtensions2.AreCompatible(a.Item1, b.Item1, squaredDistance, squaredAngle, tolerance, fitTolerance), 1))
            {
                Model.Segment line = PathExtensions2.FitLine(cluster.Select(pair => pair.Item1)
                    .ToList(), squaredDistance, squaredAngle, force, tolerance, fitTolerance);

                if (line == null)
                    aligned.AddRange(cluster);
                else aligned.AddRange(cluster.Select(pair => Tuple.Create(pair.Item1.Rebuild(new Model.Segment()
                    {
                        Start = CurveExtensions2.ProjectPointOntoCurve(pair.Item1.GetLocation(), line),
                        End = CurveExtensions2.ProjectPointOntoCurve(pair.Item1.GetOrigin(), line)
                    }), pair.Item2))
                    .ToList()
                );
            }

            Elements.Coordinate[] result = new Elements.Coordinate[aligned.Count];
            foreach (Tuple<Elements.Coordinate, int> entry in aligned)
                result[entry.Item2] = entry.Item1;
            return result;
        }

        /// <summary>
        /// Moves a segment element onto the line of a nearby instrument leg. The leg must run
        /// within angle of the segment in plan and have both flattened endpoints within distance.
        /// Among those, the one with the smallest sum of squared endpoint distances wins. The
        /// segment is then projected with ProjectLineOntoLine onto a vertical plane through that
        /// leg. Non-segment elements are reported and returned.
        /// </summary>
        public static Elements.Coordinate ExtendToNearest(this Elements.Coordinate coordinate, List<NamedInstrument> instruments, double distance, double angle, double tolerance = 1e-6)
        {
            Model.Segment segment = coordinate.GetGeometry() as Model.Segment;
            if (segment == null)
            {
                PathExtensions2.ReportNotSegment();
                return coordinate;
            }

            if (segment.SquaredLength() > tolerance * tolerance)
            {
                List<Model.Segment> legs = instruments.ToLegSegments();

                double minCos = Math.Cos(angle);
                double squaredDistance = distance * distance;

                Model.Point2 start = new Model.Point2()
                {
                    X = segment.Start.X,
                    Y = segment.Start.Y,
                    Z = 0d
                };
                Model.Point2 end = new Model.Point2()
                {
                    X = segment.End.X,
                    Y = segment.End.Y,
                    Z = 0d
                };

                Model.Vector direction = CurveExtensions2.Normalize(end - start);

                Model.Segment nearest = null;
                // Twice the squared limit is the largest sum a qualifying leg can have, so the
                // first one that passes always becomes the current choice.
                double best = squaredDistance * 2.0;

                foreach (Model.Segment leg in legs)
                {
                    Model.Vector legDirection = leg.SegmentDirection(1e-6);
                    // Unlike AdjustEndpoints, this keeps only legs close to parallel. For example,
                    // angle pi/18 gives about 0.985, so legs more than 10 degrees off in plan are
                    // skipped.
                    if (Math.Abs(direction.X * legDirection.X + direction.Y * legDirection.Y) < minCos)
                        continue;

                    double startDistance = start.SquaredDistance(leg, false);
                    double endDistance = end.SquaredDistance(leg, false);

                    if (startDistance > squaredDistance || endDistance > squaredDistance)
                        continue;

                    double sum = startDistance + endDistance;
                    if (sum > best)
                        continue;

                    best = sum;
                    nearest = leg;
                }

                if (nearest != null) {
                    Model.Vector nearestDirection = nearest.SegmentDirection(1e-6);
                    // Rotating the leg direction a quarter turn in plan gives a horizontal normal.
                    // For a leg along +X, the normal is (0, 1, 0), so the plane holds the leg and
                    // the vertical.
                    Model.Line2 plane = new Model.Line2() {
                        Normal = new Model.Vector() {
                            X = -nearestDirection.Y,
                            Y = nearestDirection.X,
                            Z = 0d
                        },
                        Origin = nearest.Start
                    };
                    segment = CurveExtensions2.ProjectLineOntoLine(segment, plane);
                }
            }

            return coordinate.Rebuild(segment);
        }

        /// <summary>
        /// Tessellates every path, optionally simplifies it by inset and subdivides it by step,
        /// then snaps each path's segments to the points of every other path within distance.
        /// Finally, it merges collinear pieces and rebuilds the elements. Paths that merge to
        /// nothing are dropped, so the result can be shorter than the input. Degenerate results are
        /// reported but still returned.
        /// </summary>
        public static List<Elements.Coordinate> BufferPaths(List<Elements.Coordinate> coordinates, double distance, double step = 0d, double inset = 0d, double tolerance = 1e-6)
        {
            List<Elements.Coordinate> items = new List<Elements.Coordinate>(coordinates);
            List<Model.Curve3> paths = items.Select(c => c.GetGeometry()).ToList();

            {
                // Every curve is tessellated with a 2 radian angle step and at most 100 segments
                // before any trimming.
                paths = paths.Select(c => (Model.Curve3)CurveExtensions2.TessellateDynamic(c, 2d, 100)).ToList();
                if (inset > tolerance)
                {
                    paths = paths.Select(c => (Model.Curve3)CurveExtensions2.SimplifyPolygon(c as Model.Polyline, inset, 1e-6)).ToList();
                }
                if (step > tolerance)
                {
                    paths = paths.Subdivide(step);
                }
            }

            for (int current = 0; current < paths.Count; current++)
            {
                for (int other = 0; other < paths.Count; other++)
                {
                    // The path currently being trimmed is never snapped to itself.
                    if (ReferenceEquals(paths[other], paths[current]))
                        continue;

                    List<Model.Segment> trimmed = new List<Model.Segment>();
                    List<Model.Curve3> pieces = paths[current].GetSegments().ToList();
                    for (int piece = 0; piece < pieces.Count; piece++)
                        trimmed.Add(TrimTo((Elements.Coordinate)pieces[piece], (paths[other] as Model.Polyline).GetLineSegments(), distance) as Model.Segment);
                    // The current path is rebuilt after each other path, so later snaps act on
                    // geometry already moved. Because paths run in order, later paths are trimmed
                    // against earlier paths that were already updated.
                    paths[current] = CurveFactory.CreatePolyline(trimmed);
                }
            }

            List<Elements.Coordinate> result = new List<Elements.Coordinate>();
            for (int index = 0; index < paths.Count; index++)
            {
                // Merging joins neighbouring pieces that line up, which removes the extra vertices
                // left by subdivision and snapping.
                IEnumerable<Elements.Coordinate> merged = paths[index].GetSegments().MergeCollinear();

                if (merged.Count() == 0)
                    continue;

                paths[index] = CurveFactory.CreatePolyline(merged.Cast<Model.Segment>().ToList());

                items[index] = items[index].Rebuild(paths[index]);

                result.Add(items[index]);

                // A degenerate path is reported, but it has already been added to the result.
                if (items[index].IsDegenerate(1e-6))
                {
                    PathExtensions2.ReportError();
                }
            }

            return result;
        }

        /// <summary>
        /// Optionally subdivides each shape, then snaps each shape to the points of all the others,
        /// using childDistance for nested shapes. Each shape's path is then rebuilt from
        /// collinear-merged segments. Shapes are updated in order, so later shapes are trimmed
        /// against earlier ones that have already moved. Degenerate results are reported but kept.
        /// </summary>
        public static List<Elements.Shape> BufferPaths(this List<Elements.Shape> shapes, double distance, double childDistance, double step = 0d, double inset = 0d, bool allowNonPlanar = false, double tolerance = 1e-6)
        {
            List<Elements.Shape> result = new List<Elements.Shape>(shapes);

            if (step > tolerance)
            {
                for (int index = 0; index < result.Count; index++)
                    result[index] = result[index].Subdivide(step, inset, tolerance);
            }

            for (int index = 0; index < result.Count; index++)
            {
                // The others list is copied from the current results, so it holds the updated
                // forms of shapes already trimmed.
                List<Elements.Shape> others = new List<Elements.Shape>(result);
                others.RemoveAt(index);

                result[index] = result[index].TrimTo(others, distance, childDistance, allowNonPlanar);
            }

            for (int index = 0; index < result.Count; index++)
            {
                IEnumerable<Elements.Coordinate> merged = ((Elements.Coordinate)result[index].ToPath()).GetGeometry()
                    .GetSegments()
                    .MergeCollinear();

                result[index] = result[index].WithTerms(merged.ToList());

                if (result[index].IsDegenerate(1e-6))
                {
                    PathExtensions2.ReportError();
                }
            }

            return result;
        }

        /// <summary>
        /// Uses the same distance for nested shapes as for the top level.
        /// </summary>
        public static List<Elements.Shape> BufferPaths(this List<Elements.Shape> shapes, double distance, double step = 0d, double inset = 0d, bool allowNonPlanar = false, double tolerance = 1e-6)
            => new List<Elements.Shape>(BufferPaths(shapes, distance, distance, step, inset, allowNonPlanar, tolerance));

        /// <summary>
        /// Splits each segment of each curve into ceil(length / step) pieces of equal parameter
        /// span. A segment of length 2.5 with step 1 gives 3 pieces at parameters 0, 1/3, 2/3 and
        /// 1. A zero-length segment gives a count of 0, so it adds no pieces and disappears.
        /// </summary>
        private static List<Model.Curve3> Subdivide(this List<Model.Curve3> curves, double step)
        {
            List<Model.Curve3> result = new List<Model.Curve3>(curves);

            for (int index = 0; index < result.Count; index++)
            {
                List<Model.Segment> pieces = new List<Model.Segment>();

                if (!(result[index] is Model.Polyline))
                {
                    Model.Polyline tessellated = CurveExtensions2.TessellateDynamic(result[index], 0d, 100);
                    CurveExtensions2.PickCurveDynamic(result[index], tessellated);
                }

                List<Model.Curve3> segments = result[index].GetSegments().ToList();
                for (int segment = 0; segment < segments.Count; segment++)
                {
                    int count = (int)Math.Ceiling(segments[segment].CurveLength() / step);
                    double fraction = 1d / count;
                    for (int part = 0; part < count; part++)
                        pieces.Add(CurveFactory.CreateSegment(segments[segment].PointAtParameter(part * fraction), segments[segment].PointAtParameter((part + 1) * fraction)));
                }

                // The original curve and the new polyline go to PickCurveDynamic, and whatever it
                // returns replaces the entry.
                result[index] = CurveExtensions2.PickCurveDynamic(result[index], CurveFactory.CreatePolyline(pieces));
            }

            return result;
        }

        /// <summary>
        /// Splits a shape's elements into pieces no longer than step. When inset is above
        /// tolerance, the elements are first treated as one polyline and simplified. The new
        /// elements are made directly from segments, not rebuilt from the originals. Children are
        /// subdivided from the original shape with the same settings.
        /// </summary>
        private static Elements.Shape Subdivide(this Elements.Shape shape, double step, double inset = 0d, double tolerance = 1e-6)
        {
            List<Model.Curve3> curves = shape.GetElements().Select(element => element.GetGeometry()).ToList();

            if (inset > tolerance)
                curves = CurveExtensions2.SimplifyPolygon(CurveFactory.CreatePolyline(curves.Cast<Model.Segment>().ToList()), inset, 1e-6)
                    .GetSegments()
                    .ToList();

            List<Elements.Coordinate> elements = new List<Elements.Coordinate>();
            foreach (Model.Curve3 curve in curves)
            {
                // Same equal-parameter rule as for plain curves. A curve of length 0 produces no
                // pieces, and its element disappears from the shape.
                int count = (int)Math.Ceiling(curve.CurveLength() / step);
                double fraction = 1d / count;
                for (int part = 0; part < count; part++)
                    elements.Add((Elements.Coordinate)CurveFactory.CreateSegment(curve.PointAtParameter(part * fraction), curve.PointAtParameter((part + 1) * fraction)));
            }
            Elements.Shape result = shape.WithTerms(elements);

            List<Elements.Shape> children = new List<Elements.Shape>();
            foreach (Elements.Shape iElement in shape.GetChildren())
            {
                children.Add(iElement.Subdivide(step, inset, tolerance));
            }
            result = result.RebuildChildren(children);

            return result;
        }

        /// <summary>
        /// Moves a point to its nearest projection onto any of the items, but only if that
        /// projection lies within distance. Items with no projection are skipped. On equal
        /// distances the later item wins, because the test is strictly greater-than. Without any
        /// close projection, the point is rebuilt at a clone of its own location.
        /// </summary>
        public static Elements.Curve2 SnapToNearest(this Elements.Curve2 point, IEnumerable<Elements.IGeometryItem> items, double distance, double tolerance = 1e-6)
        {
            double squaredDistance = distance * distance;

            Model.Point2 location = point.GetGeometry();
            Model.Point2 snapped = Cloner.Clone(location);
            double best = squaredDistance;

            foreach (Elements.IGeometryItem item in items)
            {
                Model.Point2 projected = PathExtensions.ProjectDynamic(item, location);
                if (projected == null)
                    continue;

                double projectedDistance = location.SquaredDistance(projected);
                if (projectedDistance > best)
                    continue;

                best = projectedDistance;
                snapped = projected;
            }

            return point.Rebuild(snapped);
        }

        /// <summary>
        /// Snaps the two ends of a segment element independently, so they can land on different
        /// items. Non-segment elements are reported and returned.
        /// </summary>
        public static Elements.Coordinate SnapToNearest(this Elements.Coordinate coordinate, IEnumerable<Elements.IGeometryItem> items, double distance, double tolerance = 1e-6)
        {
            Model.Segment segment = coordinate.GetGeometry() as Model.Segment;
            if (segment == null)
            {
                PathExtensions2.ReportNotSegment();
                return coordinate;
            }

            Model.Segment snapped = new Model.Segment() {
                Start = segment.Start.SnapToNearest(items, distance, tolerance) as Model.Point2,
                End = segment.End.SnapToNearest(items, distance, tolerance) as Model.Point2
            };

            return coordinate.Rebuild(snapped);
        }

        /// <summary>
        /// Snaps the vertices of an all-segment shape to the nearest items, then rebuilds its
        /// segments as a closed chain. Nested shapes use childDistance at every deeper level.
        /// Children are checked for planarity first, and then the whole result is checked. With
        /// allowNonPlanar false, a non-planar result gives back the original shape.
        /// </summary>
        public static Elements.Shape SnapToNearest(this Elements.Shape shape, IEnumerable<Elements.IGeometryItem> items, double distance, double childDistance, bool allowNonPlanar = false, double tolerance = 1e-6)
        {
            List<Elements.Coordinate> elements = shape.GetElements();

            if (elements.Any(element => !(element.GetGeometry() is Model.Segment)))
            {
                PathExtensions2.ReportNonSegmentElements();
                return shape;
            }

            Elements.Shape result = shape.WithTerms(elements.SnapVertices(items, distance, tolerance));

            List<Elements.Shape> children = new List<Elements.Shape>();
            foreach (Elements.Shape iElement in shape.GetChildren())
            {
                children.Add(iElement.SnapToNearest(items, childDistance, childDistance, allowNonPlanar, tolerance));
            }
            result = result.RebuildChildren(children);

            if (!allowNonPlanar && !result.IsPlanar(false, 1e-6))
                return shape;

            return result;
        }

        /// <summary>
        /// Uses the same distance for nested shapes as for the top level.
        /// </summary>
        public static Elements.Shape SnapToNearest(this Elements.Shape shape, IEnumerable<Elements.IGeometryItem> items, double distance, bool allowNonPlanar = false, double tolerance = 1e-6)
            => SnapToNearest(shape, items, distance, distance, allowNonPlanar, tolerance);

        /// <summary>
        /// Takes the first point of each element as a vertex, snaps the vertices, and rebuilds
        /// element i from vertex i to vertex i+1, wrapping around. Three elements become v0 to v1,
        /// v1 to v2 and v2 to v0, so the original end points are ignored and the chain is always
        /// closed.
        /// </summary>
        private static List<Elements.Coordinate> SnapVertices(this List<Elements.Coordinate> coordinates, IEnumerable<Elements.IGeometryItem> items, double distance, double tolerance = 1e-6)
        {
            List<Model.Point2> vertices = coordinates.Select(c => c.GetGeometry().GetFirstPoint()).ToList();

            for (int index = 0; index < vertices.Count; index++)
                vertices[index] = vertices[index].SnapToNearest(items, distance, tolerance) as Model.Point2;

            List<Elements.Coordinate> result = new List<Elements.Coordinate>();
            for (int index = 0; index < coordinates.Count; index++)
                result.Add(coordinates[index].Rebuild(new Model.Segment() {
                    Start = vertices[index],
                    End = vertices[(index + 1) % vertices.Count]
                }));

            return result;
        }

        /// <summary>
        /// Snaps a point to the nearest point collected from the items, if it is closer than
        /// distance.
        /// </summary>
        public static Elements.Curve2 TrimTo(this Elements.Curve2 point, IEnumerable<Elements.IGeometryItem> items, double distance)
            => SnapToPoints(point, items.CollectPoints(), distance);

        /// <summary>
        /// Snaps a curve element's endpoints to the points collected from the items.
        /// </summary>
        public static Elements.Coordinate TrimTo(this Elements.Coordinate coordinate, IEnumerable<Elements.IGeometryItem> items, double distance)
            => SnapToPoints(coordinate, items.CollectPoints(), distance);

        /// <summary>
        /// Snaps a shape tree to the points collected from the items, using childDistance for
        /// nested shapes and checking planarity.
        /// </summary>
        public static Elements.Shape TrimTo(this Elements.Shape shape, IEnumerable<Elements.IGeometryItem> items, double distance, double childDistance, bool allowNonPlanar = false)
            => SnapToPoints(shape, items.CollectPoints(), distance, childDistance, allowNonPlanar);

        /// <summary>
        /// Uses the same distance for nested shapes as for the top level.
        /// </summary>
        public static Elements.Shape TrimTo(this Elements.Shape shape, IEnumerable<Elements.IGeometryItem> items, double distance, bool allowNonPlanar = false)
            => TrimTo(shape, items, distance, distance, allowNonPlanar);

        /// <summary>
        /// Computes the pairwise intersections of the instruments once, then snaps each point to
        /// them in plan while keeping its height. The Select is lazy, so the snapping runs only
        /// when the result is enumerated.
        /// </summary>
        public static IEnumerable<Elements.Curve2> ApplyWarp(this IEnumerable<Elements.Curve2> points, List<NamedInstrument> instruments, double distance, double tolerance = 1e-6)
        {
            List<Model.Point2> intersections = PathExtensions.PairwiseIntersections(instruments, tolerance);
            return points.Select(q => q.ApplyWarp(intersections, distance));
        }

        /// <summary>
        /// Snaps the ends of each segment element to the instrument intersections. The evaluation
        /// is lazy, in the same way as for points.
        /// </summary>
        public static IEnumerable<Elements.Coordinate> ApplyWarp(this IEnumerable<Elements.Coordinate> coordinates, List<NamedInstrument> instruments, double distance, double tolerance = 1e-6)
        {
            List<Model.Point2> intersections = PathExtensions.PairwiseIntersections(instruments, tolerance);
            return coordinates.Select(q => q.ApplyWarp(intersections, distance));
        }

        /// <summary>
        /// Warps each shape towards the instrument intersections, with childDistance for nested
        /// levels. With allowNonPlanar false, any non-planar result is swapped back for the input
        /// shape at the same position. ElementAt walks the input again for each such item.
        /// </summary>
        public static IEnumerable<Elements.Shape> ApplyWarp(this IEnumerable<Elements.Shape> shapes, List<NamedInstrument> instruments, double distance, double childDistance, bool allowNonPlanar = false,
            double tolerance = 1e-6)
        {
            List<Model.Point2> intersections = PathExtensions.PairwiseIntersections(instruments, tolerance);
            var warped = shapes.Select(q => q.ApplyWarp(intersections, distance, childDistance, allowNonPlanar));

            if (!allowNonPlanar)
                warped = warped.Select<Elements.Shape, Elements.Shape>((q, index) => (q.IsPlanar(false, 1e-6)) ? q : shapes.ElementAt(index));

            return warped;
        }

        /// <summary>
        /// Uses the same distance for nested shapes as for the top level.
        /// </summary>
        public static IEnumerable<Elements.Shape> ApplyWarp(this IEnumerable<Elements.Shape> shapes, List<NamedInstrument> instruments, double distance, bool allowNonPlanar, double tolerance = 1e-6)
            => shapes.ApplyWarp(instruments, distance, distance, allowNonPlanar, tolerance);

        /// <summary>
        /// Snaps using a flattened copy of the point, so only the plan distance counts, and then
        /// restores the original Z. With distance 0.2, the point (1, 1, 5) and the intersection
        /// (1.1, 1, 0) are 0.1 apart in plan, so the result is (1.1, 1, 5).
        /// </summary>
        private static Elements.Curve2 ApplyWarp(this Elements.Curve2 point, List<Model.Point2> points, double distance)
        {
            Model.Point2 location = point.GetGeometry();
            Model.Point2 snapped = new Model.Point2() {
                X = location.X,
                Y = location.Y,
                Z = 0d
            }.SnapToPoints(points, distance) as Model.Point2;
            snapped.Z = location.Z;
            return point.Rebuild(snapped);
        }

        /// <summary>
        /// Warps both ends of a segment element. Non-segment elements are reported and returned
        /// unchanged.
        /// </summary>
        private static Elements.Coordinate ApplyWarp(this Elements.Coordinate coordinate, List<Model.Point2> points, double distance)
        {
            Model.Segment segment = coordinate.GetGeometry() as Model.Segment;
            if (segment == null) {
                PathExtensions2.ReportNotSegment();
                return coordinate;
            }
            return coordinate.Rebuild(new Model.Segment() {
                Start = segment.Start.ApplyWarp(points, distance) as Model.Point2,
                End = segment.End.ApplyWarp(points, distance) as Model.Point2
            });
        }

        /// <summary>
        /// At the first non-segment element, the method reports it and keeps all of this shape's
        /// original elements rather than a partial warp. Children are still warped with
        /// childDistance. The planarity check comes last.
        /// </summary>
        private static Elements.Shape ApplyWarp(this Elements.Shape shape, List<Model.Point2> points, double distance, double childDistance, bool allowNonPlanar = false)
        {
            List<Elements.Coordinate> elements = shape.GetElements();

            List<Elements.Coordinate> warped = new List<Elements.Coordinate>();
            bool failed = false;

            foreach (Elements.Coordinate c in elements)
            {
                if (!(c.GetGeometry() is Model.Segment))
                {
                    failed = true;
                    PathExtensions2.ReportNotSegment();
                    break;
                }
                warped.Add(c.ApplyWarp(points, distance));
            }

            Elements.Shape result = (failed) ? shape : shape.WithTerms(warped);

            List<Elements.Shape> children = new List<Elements.Shape>();
            foreach (Elements.Shape iElement in result.GetChildren())
            {
                children.Add(iElement.ApplyWarp(points, childDistance, childDistance, allowNonPlanar));
            }
            result = result.RebuildChildren(children);

            if (!allowNonPlanar && !result.IsPlanar(false, 1e-6))
                return shape;

            return result;
        }

        /// <summary>
        /// Moves an all-segment shape's segments onto nearby instrument legs that run close to
        /// their direction. Each moved segment's neighbours are stretched to meet it. The shape's
        /// fitted normal guides segments that run close to vertical. Nested shapes use
        /// childDistance and childAngle at every deeper level. A non-planar result gives back the
        /// original shape unless allowNonPlanar is set.
        /// </summary>
        public static Elements.Shape AlignToDirection(this Elements.Shape shape, List<NamedInstrument> instruments, double distance, double angle, double childDistance, double childAngle, bool allowNonPlanar = false,
            double tolerance = 1e-6)
        {
            List<Elements.Coordinate> elements = shape.GetElements();

            if (elements.Any(element => !(element.GetGeometry() is Model.Segment)))
            {
                PathExtensions2.ReportNonSegmentElements();
                return shape;
            }

            List<Model.Segment> legs = instruments.ToLegSegments();

            double minCos = Math.Cos(angle);
            double squaredDistance = distance * distance;

            // The normal comes from an axis fitted to all points of the element path. Steep
            // segments use its plan part in place of their own direction.
            Model.Vector normal = GeometryExtensions2.ToAxis(GeometryExtensions3.GetPoints(elements.ToPath()), 1e-6).Normal;

            List<Elements.Coordinate> aligned = elements.AlignToDirection(legs, minCos, squaredDistance, normal, tolerance);

            Elements.Shape result = shape.WithTerms(aligned);

            List<Elements.Shape> children = new List<Elements.Shape>();
            foreach (Elements.Shape c in shape.GetChildren())
            {
                children.Add(c.AlignToDirection(instruments, childDistance, childAngle, childDistance, childAngle, allowNonPlanar, tolerance));
            }
            result = result.RebuildChildren(children);

            if (!allowNonPlanar && !result.IsPlanar(false, 1e-6))
                return shape;

            return result;
        }

        public static Elements.Shape AlignToDirection(this Elements.Shape shape, List<NamedInstrument> instruments, double distance, double angle, bool allowNonPlanar = false, double tolerance = 1e-6)
            => shape.AlignToDirection(instruments, distance, angle, distance, angle, allowNonPlanar, tolerance);

        /// <summary>
        /// Picks at most one leg per segment, checking that both flattened endpoints are within
        /// distance of it. Among those legs it prefers the smallest sum of squared distances. A
        /// segment counts as steep when the absolute Z of its direction is at least minCos. For
        /// example, angle pi/18 gives about 0.985, so a segment whose direction has Z = 0.99 is
        /// steep.
        /// </summary>
        private static List<Elements.Coordinate> AlignToDirection(this List<Elements.Coordinate> coordinates, List<Model.Segment> legs, double minCos, double squaredDistance, Model.Vector normal,
            double tolerance = 1e-6)
        {
            List<Model.Segment> segments = coordinates.Select(c => c.GetGeometry() as Model.Segment).ToList();

            Model.Segment[] flatTargets = new Model.Segment[segments.Count];
            Model.Segment[] steepTargets = new Model.Segment[segments.Count];

            for (int index = 0; index < segments.Count; index++)
            {
                // Twice the squared limit is the largest sum that passes the per-endpoint test, so
                // the first passing leg is always taken.
                double best = squaredDistance * 2d;

                Model.Vector direction = segments[index].SegmentDirection(1e-6);
                bool steep = Math.Abs(direction.Z) >= minCos;
                Model.Vector planDirection = (steep) ? CurveExtensions2.Normalize(new Model.Vector()
                {
                    X = normal.X,
                    Y = normal.Y,
                    Z = 0d
                }) : CurveExtensions2.Normalize(new Model.Vector()
                {
                    X = direction.X,
                    Y = direction.Y,
                    Z = 0d
                });

                Model.Point2 start = new Model.Point2()
                {
                    X = segments[index].Start.X,
                    Y = segments[index].Start.Y,
                    Z = 0d
                };
                Model.Point2 end = new Model.Point2()
                {
                    X = segments[index].End.X,
                    Y = segments[index].End.Y,
                    Z = 0d
                };

                foreach (Model.Segment leg in legs)
                {
                    Model.Vector legDirection = leg.SegmentDirection(1e-6);
                    // A leg is a candidate only if its plan direction is within angle of the
                    // chosen plan direction: the segment's own direction for flat segments, the
                    // shape normal's for steep ones.
                    if (Math.Abs(planDirection.X * legDirection.X + planDirection.Y * legDirection.Y) < minCos)
                        continue;

                    double startDistance = start.SquaredDistance(leg, false);
                    double endDistance = end.SquaredDistance(leg, false);

                    if (startDistance > squaredDistance || endDistance > squaredDistance)
                        continue;

                    double sum = startDistance + endDistance;
                    if (sum > best)
                        continue;

                    best = sum;
                    if (steep)
                        steepTargets[index] = leg;
                    else flatTargets[index] = leg;
                }
            }

            // All flat replacements run before the steep ones. Since ReplaceSegment also rewrites
            // neighbours, steep segments are joined to corners that the flat replacements have
            // already moved.
            for (int index = 0; index < segments.Count; index++)
            {
                if (flatTargets[index] != null)
                    segments.ReplaceSegment(index, flatTargets[index], minCos, true, tolerance);
            }
            for (int index = 0; index < segments.Count; index++)
            {
                if (steepTargets[index] != null)
                    segments.ReplaceSegment(index, steepTargets[index], minCos, true, tolerance);
            }

            List<Elements.Coordinate> result = new List<Elements.Coordinate>();
            for (int index = 0; index < coordinates.Count; index++)
                result.Add(coordinates[index].Rebuild(segments[index]));

            return result;
        }

        /// <summary>
        /// Treats the list as a closed loop. It puts the target's line in place of the segment at
        /// index and moves the two corners to where the neighbours meet it, while the far ends of
        /// the neighbours stay fixed. Indexes wrap: index 0 of 5 has previous 4 and next 1. With
        /// only two segments, previous and next are the same entry, and the last of the three
        /// writes is the one that remains there.
        /// </summary>
        private static List<Model.Segment> ReplaceSegment(this List<Model.Segment> segments, int index, Model.Segment target, double limit, bool flatten,
            double tolerance = 1e-6)
        {
            int count = segments.Count;

            int previous = (index + count - 1) % count;
            int next = (index + 1) % count;

            Model.Segment[] neighbours = new[] { segments[previous], segments[next] };
            if (flatten) {
                // With flatten set, the join points are found from neighbours projected onto the
                // XY plane, so height does not affect where they meet the target.
                neighbours = neighbours.Select(neighbour => CurveExtensions2.ProjectLineOntoLine(neighbour, Model.Line2.XY)).ToArray();
            }

            Model.Point2[] points = new Model.Point2[4];

            points[0] = segments[previous].Start;
            // The previous neighbour joins at its end corner and the next neighbour at its start
            // corner. JoinPoint uses these flags to choose which end to fall back on.
            points[1] = neighbours[0].JoinPoint(target, limit, false, tolerance);
            points[2] = neighbours[1].JoinPoint(target, limit, true, tolerance);
            points[3] = segments[next].End;
            if (flatten)
            {
                // After a flattened join, each moved corner takes the height of the original
                // corner it replaces.
                points[1].Z = segments[previous].End.Z;
                points[2].Z = segments[next].Start.Z;
            }

            // Rewrites previous, index and next as the three runs between the four points. The
            // previous segment keeps its start, the next segment keeps its end, and the middle
            // segment spans the two new corners.
            for (int offset = -1; offset < 2; offset++)
                segments[(index + offset + count) % count] = new Model.Segment() { Start = points[offset + 1], End = points[offset + 2] };

            return segments;
        }

        /// <summary>
        /// Returns the corner where a neighbour meets the target line. When the neighbour is too
        /// short to have a direction, or its absolute cosine with the target exceeds both limit and
        /// 0.999999, the point of the target closest to the neighbour's corner end is used.
        /// Otherwise the two lines are intersected. For example, with limit 0.5, a neighbour at 80
        /// degrees (cosine 0.17) is intersected, and one at 20 degrees (0.94) is projected.
        /// </summary>
        private static Model.Point2 JoinPoint(this Model.Segment neighbour, Model.Segment target, double limit, bool fromStart, double tolerance = 1e-6)
        {
            Model.Vector direction = neighbour.SegmentDirection(1e-6);
            double parallelLimit = 0.999999;
            if (!(direction.SquaredLength() > tolerance * tolerance) || !(Math.Abs(direction.Dot(target.SegmentDirection(1e-6))) <= Math.Min(parallelLimit, limit)))
            {
                return (fromStart) ? target.ClosestPoint(neighbour.Start, true) : target.ClosestPoint(neighbour.End, true);
            }

            return neighbour.IntersectionPoint(target, true, tolerance, 1e-6);
        }

        /// <summary>
        /// Collects the instrument legs that are segments. Any other leg is logged as a warning and
        /// skipped, so the list can be shorter than the instrument list.
        /// </summary>
        private static List<Model.Segment> ToLegSegments(this List<NamedInstrument> instruments)
        {
            List<Model.Segment> segments = new List<Model.Segment>();
            foreach (NamedInstrument instrument in instruments)
            {
                if (!(instrument.Leg is Model.Segment))
                    Logger.LogWarning(StringTable.StringAt974());
                else segments.Add(instrument.Leg as Model.Segment);
            }

            return segments;
        }

        /// <summary>
        /// Moves a point's Z to the nearest listed level within distance and leaves X and Y as they
        /// are. Z = 3.02 with levels 0, 3 and 6 and distance 0.05 becomes 3. If no level is close
        /// enough, Z stays the same. On equal offsets the later level wins.
        /// </summary>
        public static Elements.Curve2 QuantizeAngles(this Elements.Curve2 point, List<double> levels, double distance)
        {
            Model.Point2 location = point.GetGeometry();

            double level = location.Z;
            double best = distance;

            foreach (double candidate in levels)
            {
                double offset = Math.Abs(location.Z - candidate);

                if (offset > best)
                    continue;

                level = candidate;
                best = offset;
            }

            return point.Rebuild(new Model.Point2() { X = location.X, Y = location.Y, Z = level });
        }

        /// <summary>
        /// Quantizes the height of both ends of a segment element. Non-segment elements are
        /// reported and returned.
        /// </summary>
        public static Elements.Coordinate QuantizeAngles(this Elements.Coordinate coordinate, List<double> levels, double distance)
        {
            Model.Segment segment = coordinate.GetGeometry() as Model.Segment;
            if (segment == null)
            {
                PathExtensions2.ReportNotSegment();
                return coordinate;
            }

            Model.Segment snapped = new Model.Segment() {
                Start = segment.Start.QuantizeAngles(levels, distance) as Model.Point2,
                End = segment.End.QuantizeAngles(levels, distance) as Model.Point2
            };

            return coordinate.Rebuild(snapped);
        }

        /// <summary>
        /// Quantizes the heights of every element, with childDistance at nested levels. A
        /// non-planar result gives back the original shape unless allowNonPlanar is set.
        /// </summary>
        public static Elements.Shape QuantizeAngles(this Elements.Shape shape, List<double> levels, double distance, double childDistance, bool allowNonPlanar = false)
        {
            List<Elements.Coordinate> elements = shape.GetElements();

            List<Elements.Coordinate> snapped = new List<Elements.Coordinate>();
            foreach (Elements.Coordinate element in elements)
            {
                Elements.Coordinate quantized = element.QuantizeAngles(levels, distance);
                if (quantized == null)
                {
                    PathExtensions2.ReportNonSegmentElements();
                    return shape;
                }
                snapped.Add(quantized);
            }

            Elements.Shape result = shape.WithTerms(snapped);

            List<Elements.Shape> children = new List<Elements.Shape>();
            foreach (Elements.Shape iElement in result.GetChildren())
            {
                children.Add(iElement.QuantizeAngles(levels, childDistance, childDistance, allowNonPlanar));
            }
            result = result.RebuildChildren(children);

            if (!allowNonPlanar && !result.IsPlanar(false, 1e-6))
                return shape;

            return result;
        }

        /// <summary>
        /// Uses the same distance for nested shapes as for the top level.
        /// </summary>
        public static Elements.Shape QuantizeAngles(this Elements.Shape shape, List<double> levels, double distance, bool allowNonPlanar = false)
            => shape.QuantizeAngles(levels, distance, distance, allowNonPlanar);

        /// <summary>
        /// Replaces a point with a new point at the nearest listed point, but only if the squared
        /// distance is strictly below distance squared. A point exactly distance away is not moved.
        /// </summary>
        public static Elements.Curve2 SnapToPoints(this Elements.Curve2 point, List<Model.Point2> points, double distance)
        {
            Model.Point2 location = point.GetGeometry();
            Model.Point2 closest = location.ClosestPoint(points);
            if (closest != null && location.SquaredDistance(closest) < distance * distance)
                return point.Rebuild(new Model.Point2() { X = closest.X, Y = closest.Y, Z = closest.Z });

            return point;
        }

        /// <summary>
        /// For Curve2 geometry, every segment is snapped, and the result is rebuilt as one
        /// polyline. The first piece that does not come back as a segment is reported and ends the
        /// loop, keeping only the pieces gathered before it. A plain segment has both ends snapped.
        /// Any other curve is reported and returned unchanged.
        /// </summary>
        public static Elements.Coordinate SnapToPoints(this Elements.Coordinate coordinate, List<Model.Point2> points, double distance)
        {
            Model.Curve3 curve = coordinate.GetGeometry();

            if (curve is Model.Curve2)
            {
                List<Model.Segment> segments = new List<Model.Segment>();
                foreach (Model.Curve3 iElement in curve.GetSegments())
                {
                    Model.Segment iElement2 = iElement.SnapToPoints(points, distance) as Model.Segment;
                    if (iElement2 == null)
                    {
                        PathExtensions2.ReportNotSegment();
                        break;
                    }

                    // A segment whose two ends snapped to the same point has length 0 and is
                    // dropped, which merges the vertices on either side of it.
                    if (GeometryExtensions3.Length(iElement2) != 0)
                        segments.Add(iElement2);
                }
                Model.Polyline polyline = CurveFactory.CreatePolyline(segments);
                return coordinate.Rebuild(polyline);
            }

            Model.Segment segment = curve as Model.Segment;
            if (segment == null)
            {
                PathExtensions2.ReportNotSegment();
                return coordinate;
            }

            Model.Segment snapped = new Model.Segment() {
                Start = segment.Start.SnapToPoints(points, distance) as Model.Point2,
                End = segment.End.SnapToPoints(points, distance) as Model.Point2
            };

            return coordinate.Rebuild(snapped);
        }

        /// <summary>
        /// Snaps every element of a shape, and with childDistance every nested shape. If an element
        /// comes back null, the shape keeps all of its original elements. With allowNonPlanar
        /// false, a non-planar result is replaced by the input shape.
        /// </summary>
        public static Elements.Shape SnapToPoints(this Elements.Shape shape, List<Model.Point2> points, double distance, double childDistance, bool allowNonPlanar = false)
        {
            List<Elements.Coordinate> elements = shape.GetElements();

            List<Elements.Coordinate> snapped = new List<Elements.Coordinate>();
            bool failed = false;
            foreach (Elements.Coordinate element in elements)
            {
                Elements.Coordinate moved = element.SnapToPoints(points, distance);
                if (moved == null)
                {
                    failed = true;
                    PathExtensions2.ReportNotSegment();
                    break;
                }
                snapped.Add(moved);
            }

            Elements.Shape result = shape.WithTerms(failed ? elements : snapped);

            List<Elements.Shape> children = new List<Elements.Shape>();
            foreach (Elements.Shape iElement in result.GetChildren())
            {
                children.Add(iElement.SnapToPoints(points, childDistance, childDistance, allowNonPlanar));
            }
            result = result.RebuildChildren(children);

            if (!allowNonPlanar && !result.IsPlanar(false, 1e-6))
                return shape;

            return result;
        }

        /// <summary>
        /// Uses the same distance for nested shapes as for the top level.
        /// </summary>
        public static Elements.Shape SnapToPoints(this Elements.Shape shape, List<Model.Point2> points, double distance, bool allowNonPlanar = false)
            => shape.SnapToPoints(points, distance, distance, allowNonPlanar);

        /// <summary>
        /// The dynamic cast picks the SnapToPoints overload for the item's runtime type. Shapes use
        /// the overload with default planarity checking.
        /// </summary>
        private static Elements.IGeometryItem SnapToPointsDynamic(this Elements.IGeometryItem item, List<Model.Point2> points, double distance)
        {
            return SnapToPoints((dynamic)item, points, distance);
        }

        /// <summary>
        /// Splits every element at the given points and does the same in every nested shape, using
        /// the same point list.
        /// </summary>
        public static Elements.Shape SplitAtPoints(this Elements.Shape shape, List<Model.Point2> points, double tolerance = 1e-6)
        {
            Elements.Shape result = shape.SplitElementsAtPoints(points, tolerance);

            List<Elements.Shape> children = new List<Elements.Shape>();
            foreach (Elements.Shape iElement in result.GetChildren())
            {
                children.Add(iElement.SplitAtPoints(points, tolerance));
            }

            return result.RebuildChildren(children);
        }

        /// <summary>
        /// Finds where each given segment traces across the shape's path and splits the elements at
        /// those points. The split itself uses 1e-6, not tolerance. Each child finds its own points
        /// from its own path.
        /// </summary>
        public static Elements.Shape SplitAtPoints(this Elements.Shape shape, List<Model.Segment> segments, double tolerance = 1e-6)
        {
            Model.Path2 path = shape.ToPath();
            List<Model.Point2> points = new List<Model.Point2>();
            foreach (Model.Segment iElement in segments)
                points.AddRange(PathExtensions.Trace((Elements.Coordinate)path, iElement, false, tolerance));

            Elements.Shape result = shape.SplitElementsAtPoints(points, 1e-6);

            List<Elements.Shape> children = new List<Elements.Shape>();
            foreach (Elements.Shape iElement in result.GetChildren())
            {
                children.Add(iElement.SplitAtPoints(segments, tolerance));
            }

            return result.RebuildChildren(children);
        }

        /// <summary>
        /// Finds the crossings of the shape's path with each item and splits the elements there.
        /// Nested shapes compute their crossings against the same items from their own paths.
        /// </summary>
        public static Elements.Shape SplitAtPoints(this Elements.Shape shape, IEnumerable<Elements.IGeometryItem> items, double tolerance = 1e-6)
        {
            Model.Path2 path = shape.ToPath();
            List<Model.Point2> points = new List<Model.Point2>();
            foreach (Elements.IGeometryItem iElement in items)
                points.AddRange(PathExtensions.CrossingsDynamic((Elements.Coordinate)path, iElement, tolerance));

            Elements.Shape result = shape.SplitElementsAtPoints(points, 1e-6);

            List<Elements.Shape> children = new List<Elements.Shape>();
            foreach (Elements.Shape iElement in result.GetChildren())
            {
                children.Add(iElement.SplitAtPoints(items, tolerance));
            }

            return result.RebuildChildren(children);
        }

        /// <summary>
        /// Puts each element's pieces, in order, in place of the element, so the shape's traversal
        /// order is kept.
        /// </summary>
        private static Elements.Shape SplitElementsAtPoints(this Elements.Shape shape, List<Model.Point2> points, double tolerance = 1e-6)
        {
            List<Elements.Coordinate> pieces = new List<Elements.Coordinate>();
            foreach (Elements.Coordinate iElement in shape.GetElements())
                pieces.AddRange(PathExtensions2.SplitByPoints(iElement, points, tolerance));

            return shape.WithTerms(pieces);
        }
    }
}
