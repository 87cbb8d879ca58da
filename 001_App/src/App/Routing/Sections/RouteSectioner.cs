/*
 * Works out three per-node measures for collections of grid nodes: how much of a sized outline
 * around each node falls in the shade of a boundary, the distance and obstruction height to a
 * reference polyline, and the widest angles a target outline spans as seen from the node. Each
 * analysis has a single-collection entry point and a list entry point. Both lead to a core routine
 * that builds a KD-tree over node Target points and then handles each node in turn. Settings, the
 * tree, the search radius and the orientation are kept in static fields, so the core routine has
 * to set them before any per-node helper reads them. A later analysis overwrites whatever an
 * earlier one left there.
 */
using System;
using System.Linq;
using Accord.Collections;
using App.Geometry;
using Diagnostics;
using Geometry;
using Geometry2;
using Model.Tags;
using Frame2 = Geometry2.Frame2;
using Stage = Geometry2.Stage;
using Resources;

namespace App.Routing.Sections
{
    public static class RouteSectioner
    {
        /// <summary>
        /// Shading settings installed by InitializeSettings; GetSunDirection, AnalyzeNode and
        /// CollectNeighbourShadows read them afterwards.
        /// </summary>
        private static Material2 _settings;
        /// <summary>
        /// Neighbour index over node Target coordinates. Every core routine rebuilds it, except
        /// shading, which rebuilds it only when neighbour analysis is enabled.
        /// </summary>
        private static KDTree<SessionState> _searchTree;
        /// <summary>
        /// Per-node flag for the distance analysis. It is set to true before each node,
        /// MeasureObstruction clears it when nothing blocks, and CreateDistanceResult reads it.
        /// </summary>
        private static bool _isObstructed = true;
        private static Orientation _orientation;
        /// <summary>
        /// Full width of the neighbour cone used in shading. FindNeighbours compares against half
        /// of it.
        /// </summary>
        private static double _searchAngle;
        /// <summary>
        /// Radius for FindNeighbours. Shading sets it from Scale and distance analysis sets it from
        /// Height, so it holds the value of whichever setup ran last.
        /// </summary>
        private static double _searchRadius;

        /// <summary>
        /// The optional settings default to null but are rejected here, so callers must pass them.
        /// Invalid input logs an error and returns an empty list rather than throwing.
        /// </summary>
        public static System.Collections.Generic.List<Segment> AnalyzeShading(
            this NodeCollection nodes, Polyline boundary, Material2 settings = null, bool multiThread = false)
        {
            if (nodes == null || settings == null || boundary == null)
            {
                Logger.Error(StringTable.ShadingInputInvalid());
                return new System.Collections.Generic.List<Segment>();
            }

            var result = AnalyzeShadingCore(nodes, settings, boundary, multiThread);

            return result;
        }

        /// <summary>
        /// Each collection is analysed separately with the same settings and boundary, and results
        /// come back in collection order. Settings are re-initialised for every collection.
        /// </summary>
        public static System.Collections.Generic.List<System.Collections.Generic.List<Segment>>
            AnalyzeShading(this System.Collections.Generic.List<NodeCollection> nodeCollections, Polyline boundary,
                Material2 settings = null, bool multiThread = false)
        {
            var result = new System.Collections.Generic.List<System.Collections.Generic.List<Segment>>();

            if (nodeCollections == null || settings == null || boundary == null)
            {
                Logger.Error(StringTable.ShadingInputInvalid());
                return result;
            }

            foreach (var nodes in nodeCollections)
            {
                result.Add(AnalyzeShadingCore(nodes, settings, boundary, multiThread));
            }


            return result;
        }

        private static System.Collections.Generic.List<Segment> AnalyzeShadingCore(
            NodeCollection nodes, Material2 settings, Polyline boundary, bool multiThread)
        {
            // Fails when the outline in the settings is invalid. Returning an empty list then
            // keeps the caller's result shape intact.
            if (!InitializeSettings(settings))
                return new System.Collections.Generic.List<Segment>();

            // The tree is needed only for the neighbour-shadow step in AnalyzeNode, which runs
            // under the same Enabled condition.
            if (_settings.Enabled)
                BuildSearchTree(nodes);

            if (multiThread)
            {
                // A ConcurrentBag does not keep insertion order, so in the parallel path the
                // returned segments need not follow nodes.Items. Each segment carries its node's
                // UniqueId for matching.
                var bag = new System.Collections.Concurrent.ConcurrentBag<Segment>();

                System.Threading.Tasks.Parallel.ForEach(nodes.Items,
                    node =>
                    {
                        var section = AnalyzeNode(node,
                            GetSunDirection(node), boundary);

                        bag.Add(section);
                    }
                );

                return bag.ToList();
            }

            // The sequential path returns one segment per node, in the same order as nodes.Items.
            var sections = new System.Collections.Generic.List<Segment>();

            foreach (var node in nodes.Items)
            {
                var section = AnalyzeNode(node, GetSunDirection(node),
                    boundary);

                sections.Add(section);
            }

            return sections;
        }

        /// <summary>
        /// With no Anchor, the node's own Band direction stands in for the sun direction. With an
        /// Anchor, the direction runs from the node's Target toward that point, so it differs from
        /// node to node.
        /// </summary>
        private static Vector3 GetSunDirection(this SessionState node)
        {
            if (_settings.Anchor == null)
                return node.Primary.Config.Band;

            return _settings.Anchor - node.Primary.Config.Target;
        }


        /// <summary>
        /// Coordinates and items are paired by position when the tree is built. Neighbour lookups
        /// then return the clone's items, whose Primary.Config.Target is compared against the
        /// querying node's.
        /// </summary>
        private static void BuildSearchTree(NodeCollection nodes)
        {
            var coordinates = new System.Collections.Generic.List<double[]>();
            foreach (var node in nodes.Items)
            {
                double[] coordinate =
                    new double[] { node.Primary.Config.Target.X, node.Primary.Config.Target.Y, node.Primary.Config.Target.Z };
                coordinates.Add(coordinate);
            }


            var clone = Cloner.DeepClone(nodes);
            _searchTree = KDTree.FromData(coordinates.ToArray(), clone.Items.ToArray(), true);
        }

        /// <summary>
        /// Places the configured outline in a frame at the node that faces the sun, then projects
        /// the clipped boundary from the node onto that plane. The shaded ratio is the overlap area
        /// divided by the outline area times 100; for example, an overlap of 1 on an outline of 4
        /// gives 25.
        /// </summary>
        private static Segment AnalyzeNode(SessionState node, Vector3 sunDirection,
            Polyline boundary)
        {
            var center = node.Primary.Config.Target;
            // Crossing UnitZ with Band gives a horizontal vector perpendicular to Band. It is used
            // to build a lateral axis perpendicular to both it and the sun direction.
            var horizontal =
                GeometryExtensions3.Cross(Vector3.UnitZ,
                    node.Primary.Config.Band);
            var lateral = GeometryExtensions3.Cross(sunDirection, horizontal);
            // Crossing the sun direction with lateral and then negating gives a third axis
            // perpendicular to both. Together the three form a right-handed set for the frame.
            var upward = GeometryExtensions3.Cross(sunDirection, lateral);
            upward = GeometryExtensions2.NegateVector(upward);

            upward = GeometryExtensions2.Normalize(upward);
            lateral = GeometryExtensions2.Normalize(lateral);
            sunDirection = GeometryExtensions2.Normalize(sunDirection);

            //将数据根据入射角格式转换
            var frame =
                GeometryFactory.PlaneFromPoints(node.Primary.Config.Target, upward, lateral);

            var matrix = GeometryFactory.FrameToMatrix(frame);
            // Origin10 is given in local coordinates; the frame matrix moves it to the node's
            // Target with the computed upward and lateral axes.
            var outline = GeometryExtensions2.TransformBy(_settings.Origin10, matrix);

            // 获取当前格点格式化后的面体
            var pose = GeometryExtensions.FitPlane(outline, 1e-06);
            // The fitted plane keeps its location on the outline, but its normal is replaced by
            // the sun direction. Clipping and projection then work across the sun's direction.
            pose.Normal = sunDirection;

            //阴影面体
            var clipped = ClipByPose(pose, boundary);

            var projected = ProjectFromPoint(pose, clipped, node.Primary.Config.Target);
            var shaded = IntersectWithOutline(projected, outline);
            // A null overlap counts as 0 percent. Both areas use the same 1E-06 tolerance, so the
            // ratio stays in outline units.
            var shadedRatio = shaded == null ? 0d :
                GeometryExtensions3.Area((Contour)shaded, 1E-06) /
                GeometryExtensions3.Area((Contour)outline, 1E-06) * 100;

            var neighbourRatio = 0d;
            var neighbourShadows = new System.Collections.Generic.List<Polyline>();
            // Neighbour shadows are looked for only when the node has some shade at all. Without
            // shade there is nothing for them to intersect.
            if (_settings.Enabled && shaded != null)
            {
                var neighbours =
                    FindNeighbours(node, _searchAngle);
                if (neighbours.Count > 0)
                {
                    var shadows = CollectNeighbourShadows(neighbours,
                        node, pose, shaded);

                    if (shadows.Count > 0)
                    {
                        neighbourShadows = shadows;
                        // Each neighbour's shadow area is added separately and divided by the
                        // outline area, again as a percentage of the outline.
                        neighbourRatio =
                            shadows.Sum(shadow =>
                                GeometryExtensions3.Area((Contour)shadow,
                                    1E-06)) /
                            GeometryExtensions3.Area((Contour)outline,
                                1E-06) * 100;
                    }
                }
            }

            return new Segment(node.UniqueId,
                StringTable.Text010(), 0, shadedRatio, neighbourRatio, projected, shaded,
                outline, center, neighbourShadows);
        }

        /// <summary>
        /// For each neighbour close enough to the pose plane, projects the neighbour's Secondary
        /// polyline from this node's Target onto the plane. Only the part inside this node's shaded
        /// region is kept.
        /// </summary>
        private static System.Collections.Generic.List<Polyline> CollectNeighbourShadows(
            System.Collections.Generic.List<SessionState> neighbours, SessionState node,
            Pose pose, Polyline shaded)
        {
            var result = new System.Collections.Generic.List<Polyline>();
            foreach (var neighbour in neighbours)
            {
                var closest = GeometryExtensions3.ClosestPoint(pose, neighbour.Primary.Config.Target);
                // Neighbours farther than Scale from the pose plane are skipped. Scale is the same
                // value that set the search radius.
                if (GeometryExtensions3.Distance(neighbour.Primary.Config.Target, closest) > _settings.Scale)
                    continue;

                var projected =
                    ProjectFromPoint(pose, neighbour.Secondary, node.Primary.Config.Target);
                // An empty projection means no ray from the node through the neighbour's corners
                // met the plane, so there is no shadow to intersect.
                if (projected.Corners.Count == 0)
                    continue;

                var intersections =
                    GeometryExtensions.Intersection(shaded, projected, 1E-06, 1E-06);

                // Only the first intersection piece is kept. A shadow that splits into several
                // pieces contributes just one of them.
                if (intersections.Count > 0)
                    result.Add(intersections[0]);
            }

            return result;
        }

        /// <summary>
        /// Keeps the boundary vertices on the negative side of the pose normal, plus the points
        /// where each boundary segment crosses the pose. The first point, if any, is then appended
        /// to close the chain.
        /// </summary>
        private static Polyline ClipByPose(Pose pose,
            Polyline boundary)
        {
            // The side test takes the dot product of the normal with (location minus start). With
            // normal (0,0,1), location z=0 and start z=2, the value is -2, so that vertex is kept.
            var points = new System.Collections.Generic.List<Vector3D>();
            foreach (var segment in GeometryExtensions3.ToPeriods(boundary))
            {
                var start = GeometryExtensions3.StartValue(segment);
                var location = pose.Location;
                var offset = GeometryFactory.VectorFromPoint(location) -
                        GeometryFactory.VectorFromPoint(start);
                var side = GeometryExtensions3.Dot(pose.Normal, offset);
                if (side < 0)
                    points.Add(start);

                // Crossing points are added right after their segment's start vertex, so the kept
                // points follow the boundary's order.
                var crossing = GeometryExtensions3.IntersectSegmentWithLine(segment, pose, false, 1E-06);
                if (crossing != null)
                    points.Add(crossing);
            }

            // Appending the first point closes the chain. An empty list stays empty, which gives
            // an empty polyline.
            if (points.Count > 0)
                points.Add(points[0]);
            var result = GeometryFactory.CreatePointChain(points);
            return result;
        }

        /// <summary>
        /// Shoots a ray from origin through each corner and keeps the hit on the pose plane.
        /// Corners whose ray misses are dropped, so the result may have fewer corners than the
        /// input.
        /// </summary>
        private static Polyline ProjectFromPoint(Pose pose,
            Polyline polyline, Vector3D origin)
        {
            var points = new System.Collections.Generic.List<Vector3D>();
            foreach (var corner in polyline.Corners)
            {
                var ray =
                    GeometryFactory.CreateSegment(origin, corner);
                var hit = GeometryExtensions3.IntersectSegmentWithLine(ray, pose, true, 1E-06);
                if (hit != null)
                {
                    points.Add(hit);
                }
            }

            var result = GeometryFactory.CreatePointChain(points);
            return result;
        }

        private static Polyline IntersectWithOutline(Polyline projected,
            Polyline outline)
        {
            // The outline is passed first and only the first resulting piece is used, as in
            // CollectNeighbourShadows.
            var intersections = GeometryExtensions.Intersection(outline, projected, 1E-06, 1E-06);
            if (intersections.Count > 0)
                return intersections[0];

            // When the projection misses the outline this returns null, which AnalyzeNode counts
            // as no shade.
            return null;
        }

        /// <summary>
        /// Besides storing the settings, this can write a default outline into the caller's
        /// settings object. Later calls with the same object then skip the default and its warning.
        /// </summary>
        private static bool InitializeSettings(Material2 settings)
        {
            _settings = settings == null ? new Material2() : settings;
            var current = _settings;
            _searchRadius = current.Scale;
            if (_settings.Origin10.Corners.Count == 0)
            {
                // The default outline is a rectangle Tolerance wide along X and Spacing tall along
                // Y, at height Ratio. With Tolerance 2, Spacing 1 and Ratio 0 its corners are (±1,
                // ±0.5, 0), and it is closed by repeating the first corner.
                var halfTolerance = _settings.Tolerance / 2;
                var halfSpacing = _settings.Spacing / 2;
                var corners = new System.Collections.Generic.List<Vector3D>
                {
                    GeometryFactory.CreatePoint(-halfTolerance, -halfSpacing, current.Ratio),
                    GeometryFactory.CreatePoint(halfTolerance, -halfSpacing,
                        current.Ratio),
                    GeometryFactory.CreatePoint(halfTolerance, halfSpacing,
                        current.Ratio),
                    GeometryFactory.CreatePoint(-halfTolerance, halfSpacing,
                        current.Ratio),
                    GeometryFactory.CreatePoint(-halfTolerance, -halfSpacing,
                        current.Ratio)
                };
                var outline = GeometryFactory.CreatePointChain(corners);
                _settings.Origin10 = outline;
                Logger.Warn(StringTable.DefaultOutlineUsed());
            }

            if (!GeometryExtensions3.IsValid(_settings.Origin10, 1E-06) ||
                !GeometryExtensions3.IsValid(_settings.Origin10, 1E-06))
            {
                Logger.Error(StringTable.OutlineInvalid());
                return false;
            }


            // Finds the largest angle between UnitZ and any corner's direction after projection
            // onto the Pose.Lateral plane. Doubling it makes FindNeighbours, which halves it,
            // accept neighbours within that largest angle of Band.
            var maxAngle = double.MinValue;
            foreach (var corner in _settings.Origin10.Corners)
            {
                var direction = GeometryFactory.VectorBetween(new Vector3D(),
                    GeometryExtensions2.ProjectPointOntoPlane(corner, Pose.Lateral));
                var angle = GeometryExtensions3.VectorAngle(Vector3.UnitZ,
                    direction);
                if (angle > maxAngle)
                    maxAngle = angle;
            }

            _searchAngle = maxAngle * 2;
            return true;
        }

        /// <summary>
        /// Like AnalyzeShading, this rejects null input with a logged error and an empty list. When
        /// givenPoint is omitted, a default-constructed point is used in its place.
        /// </summary>
        public static System.Collections.Generic.List<Frame2> AnalyzeDistances(
            this NodeCollection nodes, Orientation orientation,
            Polyline reference, Vector3D givenPoint = null)
        {
            if (nodes == null || orientation == null || reference == null)
            {
                Logger.Error(StringTable.DistanceInputInvalid());
                return new System.Collections.Generic.List<Frame2>();
            }

            var result = AnalyzeDistancesCore(nodes, orientation, reference, givenPoint);

            return result;
        }

        /// <summary>
        /// Each collection is handled on its own with the same orientation, reference and given
        /// point, and results come back in collection order.
        /// </summary>
        public static System.Collections.Generic.List<System.Collections.Generic.List<Frame2>>
            AnalyzeDistances(this System.Collections.Generic.List<NodeCollection> nodeCollections, Orientation orientation,
                Polyline reference, Vector3D givenPoint = null)
        {
            if (nodeCollections == null || orientation == null || reference == null)
            {
                Logger.Error(StringTable.DistanceInputInvalid());
                return new System.Collections.Generic.List<System.Collections.Generic.List<Frame2>>();
            }

            var result = new System.Collections.Generic.List<System.Collections.Generic.List<Frame2>>();

            foreach (var nodes in nodeCollections)
            {
                result.Add(AnalyzeDistancesCore(nodes, orientation, reference, givenPoint));
            }

            return result;
        }

        private static System.Collections.Generic.List<Frame2> AnalyzeDistancesCore(
            NodeCollection nodes, Orientation orientation,
            Polyline reference, Vector3D givenPoint = null)
        {
            var result = new System.Collections.Generic.List<Frame2>();

            // An empty collection returns before the tree and the orientation fields are touched.
            // Those fields keep their earlier values.
            if (nodes.Items.Count == 0)
                return result;

            BuildSearchTree(nodes);
            _orientation = orientation;
            // The neighbour search radius becomes the orientation Height. This replaces any value
            // left behind by a shading run.
            _searchRadius = orientation.Height;
            if (givenPoint == null) givenPoint = new Vector3D();
            foreach (var node in nodes.Items)
            {
                // MeasureObstruction only ever clears this flag, so it has to be reset to true for
                // each node.
                _isObstructed = true;
                var referencePoint = FindReferencePoint(node, reference, givenPoint);
                var obstruction = MeasureObstruction(node, referencePoint);
                var frame = CreateDistanceResult(node, referencePoint, obstruction);
                result.Add(frame);
            }

            return result;
        }

        private static Vector3D FindReferencePoint(SessionState node,
            Polyline reference, Vector3D givenPoint)
        {
            var result = new Vector3D();
            // A Kind that matches no case falls through and leaves the default-constructed point
            // as the reference.
            switch (_orientation.Kind)
            {
                case Stage.Projection:
                    result = FindByProjection(node, reference);
                    break;
                case Stage.Closest:
                    result = FindClosest(node, reference);
                    break;
                case Stage.Section:
                    result = FindBySlicing(node, reference);
                    break;
                case Stage.Given:
                    result = givenPoint;
                    break;
            }

            return result;
        }

        private static Frame2 CreateDistanceResult(SessionState node,
            Vector3D referencePoint, double obstruction)
        {
            // Example: a Target at (3,4,10) and a reference at (0,0,2) give a distance of about
            // 9.43, a horizontal distance of 5 and a signed height difference of 8.
            var offset = node.Primary.Config.Target - referencePoint;
            var distance = GeometryExtensions3.Magnitude(offset);
            var horizontalDistance = GeometryExtensions3.Magnitude(
                GeometryFactory.CreateVector(offset.X, offset.Y, 0));
            var heightDifference = node.Primary.Config.Target.Z - referencePoint.Z;
            // When no obstruction was found, the orientation Width is reported in place of the
            // measured value.
            var obstructionValue = _isObstructed ? obstruction : _orientation.Width;
            return new Frame2(node.UniqueId,
                StringTable.Text010(), 0, obstructionValue, horizontalDistance, heightDifference, distance, referencePoint);
        }

        /// <summary>
        /// Slices the reference with the vertical plane through Target that contains Band, and
        /// keeps the slice point nearest Target. With no slice points, the default-constructed
        /// point is returned.
        /// </summary>
        private static Vector3D FindBySlicing(SessionState node,
            Polyline reference)
        {
            var horizontal =
                GeometryExtensions3.Cross(Vector3.UnitZ,
                    node.Primary.Config.Band);

            var result = new Vector3D();
            var plane = GeometryFactory.CreatePlaneRay(node.Primary.Config.Target, horizontal);

            var minDistance = double.MaxValue;

            var hits = GeometryExtensions3.SliceWithPlane(reference, plane, 1e-06);

            foreach (var hit in hits)
            {
                if (GeometryExtensions3.Distance(hit, plane.Location) >= minDistance) continue;
                result = hit;
                minDistance = GeometryExtensions3.Distance(hit, plane.Location);
            }

            return result;
        }

        /// <summary>
        /// Gives the point on the reference polyline nearest the node's Target.
        /// </summary>
        private static Vector3D FindClosest(SessionState node,
            Polyline reference)
        {
            var center = node.Primary.Config.Target;
            var result = GeometryExtensions3.ClosestPoint(reference, center);
            return result;
        }

        /// <summary>
        /// Moves each segment's start point along the horizontal vector until it meets the vertical
        /// plane through Target that contains Band. Of those points, the one nearest Target is
        /// kept.
        /// </summary>
        private static Vector3D FindByProjection(SessionState node,
            Polyline reference)
        {
            var horizontal =
                GeometryExtensions3.Cross(Vector3.UnitZ,
                    node.Primary.Config.Band);

            var result = new Vector3D();
            var plane = GeometryFactory.CreatePlaneRay(node.Primary.Config.Target, horizontal);
            var minDistance = double.MaxValue;

            var hit = new Vector3D();
            var segments = GeometryExtensions3.ToPeriods(reference);

            foreach (var segment in segments)
            {
                var start = GeometryExtensions3.StartValue(segment);
                // The line runs from the start point to that point plus horizontal, which matches
                // the plane's normal. The intersection is therefore the start point projected onto
                // the plane.
                var line =
                    GeometryFactory.CreateSegment(start, start + horizontal);
                line.IsClosed = true;
                hit = GeometryExtensions3.IntersectSegmentWithLine(line, plane, true, 1E-06);

                if (GeometryExtensions3.Distance(hit, plane.Location) >= minDistance) continue;

                result = hit;
                minDistance = GeometryExtensions3.Distance(hit, plane.Location);
            }

            return result;
        }

        /// <summary>
        /// Finds the nearest neighbour within the orientation Angle cone, measured after projection
        /// onto the vertical plane through Target along Band. Returns the vertical gap between that
        /// projected point and the plane spanned by the line to the reference and the horizontal
        /// vector.
        /// </summary>
        private static double MeasureObstruction(SessionState node,
            Vector3D referencePoint)
        {
            var neighbours =
                FindNeighbours(node, _orientation.Angle);

            // With no neighbours in range, the node counts as unobstructed and its reported value
            // becomes the orientation Width.
            if (neighbours.Count == 0)
            {
                _isObstructed = false;
                return 0;
            }

            // The operands are crossed in the opposite order from the other helpers, so this
            // horizontal points the opposite way. Only the plane it defines is used here.
            var horizontal =
                GeometryExtensions3.Cross(node.Primary.Config.Band,
                    Vector3.UnitZ);

            var plane = GeometryFactory.CreatePlaneRay(node.Primary.Config.Target,
                GeometryExtensions2.Normalize(horizontal));

            var minDistance = double.MaxValue;
            Vector3D nearest = null;

            // Each neighbour's Target is projected onto the plane. The projection nearest to this
            // node's Target becomes the obstruction candidate.
            foreach (var neighbour in neighbours)
            {
                var closest = GeometryExtensions3.ClosestPoint(plane, neighbour.Primary.Config.Target);
                var distance = GeometryExtensions3.Distance(closest, node.Primary.Config.Target);

                if (distance >= minDistance) continue;

                minDistance = distance;
                nearest = closest;
            }

            if (minDistance > _orientation.Height)
            {
                _isObstructed = false;
                return 0;
            }

            // The second plane passes through Target and contains both the line to the reference
            // point and the horizontal vector. It is the sight plane toward the reference.
            var toReference = GeometryFactory.VectorBetween(node.Primary.Config.Target, referencePoint);

            var normal = GeometryExtensions3.Cross(toReference, horizontal);
            var referencePlane = GeometryFactory.CreatePlaneRay(node.Primary.Config.Target, normal);

            // A vertical line through the nearest projected point meets the sight plane. The
            // distance between them is the returned obstruction height.
            var vertical = GeometryFactory.CreateOffsetSegment(nearest, Vector3.UnitZ);
            var crossing = GeometryExtensions3.IntersectSegmentWithLine(vertical, referencePlane, true, 1E-06);
            return GeometryExtensions3.Distance(nearest, crossing);
        }

        /// <summary>
        /// Queries the tree within _searchRadius and keeps only neighbours whose horizontal offset
        /// lies within half of angle on either side of Band.
        /// </summary>
        private static System.Collections.Generic.List<SessionState> FindNeighbours(
            SessionState node, double angle)
        {
            var config = node.Primary.Config;
            var position = new[] {config.Target.X, config.Target.Y, config.Target.Z};

            var found = _searchTree.Nearest(position, _searchRadius);

            var result = new System.Collections.Generic.List<SessionState>();

            foreach (var item in found)
            {
                var neighbourConfig = item.Node.Value.Primary.Config;

                //排除投影方向垂直向的格点
                var offset = neighbourConfig.Target - config.Target;
                // Dropping Z means only the horizontal bearing is compared. The node itself, and
                // any node stacked directly above or below it, has a zero offset and is skipped.
                offset.Z = 0;
                if (GeometryExtensions3.Magnitude(offset) == 0) continue;

                var offsetAngle =
                    GeometryExtensions3.VectorAngle(offset, config.Band);

                // Example: with angle set to π/2, a neighbour at 30° from Band is kept and one at
                // 50° is not.
                if (offsetAngle < angle / 2)
                    result.Add(item.Node.Value);
            }

            return result;
        }

        /// <summary>
        /// Null input logs an error and returns an empty list. Otherwise each node gets one record.
        /// </summary>
        public static System.Collections.Generic.List<RecordWithBands> AnalyzeViewAngles(
            this NodeCollection nodes, ModeSetting mode, EndpointPair target)
        {
            if (nodes == null || mode == null || target == null)
            {
                Logger.Error(StringTable.ViewAngleInputInvalid());
                return new System.Collections.Generic.List<RecordWithBands>();
            }

            var result = AnalyzeViewAnglesCore(nodes, mode, target);

            return result;
        }


        /// <summary>
        /// Each collection is handled separately with the same mode and target, and results come
        /// back in collection order.
        /// </summary>
        public static System.Collections.Generic.List<System.Collections.Generic.List<RecordWithBands>>
            AnalyzeViewAngles(this System.Collections.Generic.List<NodeCollection> nodeCollections, ModeSetting mode,
                EndpointPair target)
        {
            var result = new System.Collections.Generic.List<System.Collections.Generic.List<RecordWithBands>>();

            if (nodeCollections == null || mode == null || target == null)
            {
                Logger.Error(StringTable.ViewAngleInputInvalid());
                return result;
            }

            foreach (var nodes in nodeCollections)
            {
                result.Add(AnalyzeViewAnglesCore(nodes, mode, target));
            }

            return result;
        }

        private static System.Collections.Generic.List<RecordWithBands> AnalyzeViewAnglesCore(
            NodeCollection nodes, ModeSetting mode,
            EndpointPair target)
        {
            var result = new System.Collections.Generic.List<RecordWithBands>();

            // Rebuilds the tree from this collection. Later per-node work reads only node fields
            // and the target.
            BuildSearchTree(nodes);

            foreach (var node in nodes.Items)
            {
                var horizontal = GeometryExtensions3.Cross(Vector3.UnitZ,
                    node.Primary.Config.Band);

                var direction = node.Primary.Config.Band;
                // In Endpoint mode the view direction points from the node toward target.End.
                // Otherwise the node's Band is used.
                if (mode.Mode == Lane.Endpoint)
                {
                    direction = target.End - node.Primary.Config.Target;
                }

                var record =
                    ComputeViewAngles(node, horizontal, direction, target.Start, mode);
                result.Add(record);
            }

            return result;
        }

        /// <summary>
        /// Tries every ordered pair of distinct corners and measures the angle between their
        /// directions from the node in two planes. It keeps the largest angle in each plane
        /// together with the two corners that produced it.
        /// </summary>
        private static RecordWithBands ComputeViewAngles(SessionState node,
            Vector3 horizontal, Vector3 direction, Polyline outline, ModeSetting mode)
        {
            // The lateral vector is perpendicular to both the view direction and the horizontal
            // vector. Its plane is the second plane the angles are measured in.
            var lateral =
                GeometryExtensions3.Cross(direction, horizontal);
            var lateralNormal =
                GeometryExtensions2.Normalize(lateral);
            var horizontalPlane =
                GeometryFactory.CreatePlaneRay(node.Primary.Config.Target, horizontal);
            var lateralPlane =
                GeometryFactory.CreatePlaneRay(node.Primary.Config.Target, lateralNormal);

            double lateralAngle = 0;
            double horizontalAngle = 0;

            //用来储存最大向量点与面体中心点构成的向量
            var firstVector = new Vector3();
            var secondVector = new Vector3();

            //储存最大向量所对应的点
            var lateralFirst = new Vector3D();
            var lateralSecond = new Vector3D();
            var horizontalFirst = new Vector3D();
            var horizontalSecond = new Vector3D();
            double maxLateralAngle = 0;
            double maxHorizontalAngle = 0;

            // The pair loop costs corners squared. A closed outline that repeats its first corner
            // adds pairs of identical points, which give no angle.
            for (var ix = 0; ix < outline.Corners.Count; ix++)
            {
                var firstCorner = outline.Corners[ix];
                firstVector = firstCorner - node.Primary.Config.Target;

                for (var iy = 0; iy < outline.Corners.Count; iy++)
                {
                    if (ix == iy)
                        continue;

                    var secondCorner = outline.Corners[iy];
                    secondVector = secondCorner - node.Primary.Config.Target;

                    lateralAngle = GeometryExtensions3.PlaneRelativeAngle(firstVector, secondVector, lateralPlane);
                    horizontalAngle = GeometryExtensions3.PlaneRelativeAngle(firstVector, secondVector, horizontalPlane);

                    // Angles above π are folded back as 2π minus the angle, so each pair
                    // contributes a value between 0 and π.
                    if (lateralAngle > Math.PI)
                        lateralAngle = 2 * Math.PI - lateralAngle;
                    if (horizontalAngle > Math.PI)
                        horizontalAngle = 2 * Math.PI - horizontalAngle;

                    if (maxLateralAngle < lateralAngle)
                    {
                        maxLateralAngle = lateralAngle;

                        lateralFirst = outline.Corners[ix];
                        lateralSecond = outline.Corners[iy];
                    }

                    if (maxHorizontalAngle < horizontalAngle)
                    {
                        maxHorizontalAngle = horizontalAngle;

                        horizontalFirst = outline.Corners[ix];
                        horizontalSecond = outline.Corners[iy];
                    }
                }
            }
            // The angles are compared against Math.PI above, so they are in radians here, and
            // multiplying by about 180/π turns them into degrees.
            maxLateralAngle *= 57.2958;
            maxHorizontalAngle *= 57.2958;

            // These are the unit directions from the node to the two corners that gave each widest
            // angle.
            var horizontalDirections =
                new[]
                {
                    GeometryExtensions2.Normalize(horizontalFirst - node.Primary.Config.Target),
                    GeometryExtensions2.Normalize(horizontalSecond - node.Primary.Config.Target)
                };
            var lateralDirections =
                new[]
                {
                    GeometryExtensions2.Normalize(lateralFirst - node.Primary.Config.Target),
                    GeometryExtensions2.Normalize(lateralSecond - node.Primary.Config.Target)
                };
            var incidence = (double) 0;
            // Outside Endpoint mode the view direction is Band itself, and the incidence stays 0.
            if (mode.Mode == Lane.Endpoint)
            {
                incidence = GeometryExtensions3.VectorAngle(node.Primary.Config.Band, direction) * 57.2958;
            }

            return new RecordWithBands(StringTable.Text010(),
                StringTable.Text010(), 0, incidence, maxLateralAngle, lateralDirections, horizontalDirections,
                maxHorizontalAngle);
        }
    }
}
