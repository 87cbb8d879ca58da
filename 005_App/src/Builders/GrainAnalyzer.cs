/*
 * Computes three per-entry measurements over an EntryList. The first is the coverage of a view
 * region clipped by a barrier, plus shadowing by nearby entries. The second is the offset from a
 * reference point, together with a vertical offset taken from the nearest neighbour. The third is
 * the largest angular spread between pairs of anchor points. Each public extension method checks
 * its inputs, logs an error and returns an empty list on null, and then hands each EntryList to a
 * core method. The core methods share static fields: BuildTree fills a KD-tree of entry positions,
 * FindNeighbours queries it, and Initialize or AnalyzeOffsetsCore set the settings that later
 * helpers read, so each call replaces the previous call's state. Positions are read from
 * Filters.Report.Summary and directions from Filters.Report.Metadata.
 */
using System;
using System.Collections.Generic;
using System.Collections.Concurrent;
using System.Linq;
using System.Threading.Tasks;
using Accord.Collections;
using App.Data;
using App.Kinds;
using App.Model;
using App.Strings;
using AssemblyHooks;
using CurveGeometry;
using Geometry;
using Geometry.Frames;

namespace Builders
{
    public static class GrainAnalyzer
    {
        /// <summary>
        /// AnalyzeOffsetsCore sets this to true before each entry, MeasureNeighbourOffset clears it
        /// when no neighbour qualifies, and CreateOffsetResult reads it to choose the fallback
        /// offset.
        /// </summary>
        static bool neighbourFound = true;
        /// <summary>
        /// Initialize sets this from the caller's parameters; AnalyzeEntry, GetShadowRegions and
        /// GetViewDirection read it afterwards.
        /// </summary>
        static ModelParameters parameters;
        /// <summary>
        /// Twice the largest curve angle found by Initialize; FindNeighbours accepts neighbours
        /// within half of this on either side of the entry's direction.
        /// </summary>
        static double searchWidth;
        /// <summary>
        /// BuildTree rebuilds this from the current EntryList at the start of each core run, so
        /// neighbour queries only ever see entries from the list being analysed.
        /// </summary>
        static KDTree<Workspace> tree;
        static AngleSettings angleSettings;
        /// <summary>
        /// The KD-tree query radius: Weight for coverage runs and AngleSettings.Radius for offset
        /// runs.
        /// </summary>
        static double searchRadius;

        /// <summary>
        /// Although modelParameters defaults to null, a null value is rejected here, so the
        /// fallback to default parameters in Initialize is never reached from this path.
        /// </summary>
        public static List<CurveSegment> AnalyzeCoverage(this EntryList entries, Barrier region, ModelParameters modelParameters = null, bool runInParallel = false)
        {
            if (entries == null || modelParameters == null || region == null)
            {
                Logger.Error(StringTable.CoverageInputsMissing());
                return new List<CurveSegment>();
            }
            var results = AnalyzeCoverageCore(entries, modelParameters, region, runInParallel);
            return results;
        }

        /// <summary>
        /// Returns one coverage list per EntryList, in input order; a null argument yields an empty
        /// outer list instead of one empty list per entry.
        /// </summary>
        public static List<List<CurveSegment>> AnalyzeCoverage(this List<EntryList> entries, Barrier region, ModelParameters modelParameters = null, bool runInParallel = false)
        {
            var results = new List<List<CurveSegment>>();
            if (entries == null || modelParameters == null || region == null)
            {
                Logger.Error(StringTable.CoverageInputsMissing());
                return results;
            }
            foreach (var entryList in entries)
            {
                results.Add(AnalyzeCoverageCore(entryList, modelParameters, region, runInParallel));
            }
            return results;
        }

        static List<CurveSegment> AnalyzeCoverageCore(EntryList entries, ModelParameters modelParameters, Barrier region, bool runInParallel)
        {
            // An invalid curve stops the run with an empty result, so later helpers never see
            // unset parameters.
            if (!Initialize(modelParameters)) return new List<CurveSegment>();
            // The tree is built only when shadowing is enabled, because FindNeighbours is only
            // called in that case.
            if (parameters.Enabled) BuildTree(entries);
            if (runInParallel)
            {
                var results = new ConcurrentBag<CurveSegment>();
                // Entries are analysed concurrently into a ConcurrentBag, so the returned order
                // need not match the order of entries.Entries; the sequential branch keeps that
                // order.
                System.Threading.Tasks.Parallel.ForEach(entries.Entries, entry =>
                {
                    results.Add(AnalyzeEntry(entry, GetViewDirection(entry), region));
                });
                return results.ToList();
            }
            var results2 = new List<CurveSegment>();
            foreach (var entry in entries.Entries)
            {
                results2.Add(AnalyzeEntry(entry, GetViewDirection(entry), region));
            }
            return results2;
        }

        /// <summary>
        /// Uses the entry's own direction when no Material is set; otherwise uses the vector from
        /// the entry's position to Material, so every entry faces the same point.
        /// </summary>
        static Vector3 GetViewDirection(this Workspace entry)
        {
            Vector3 direction = parameters.Material == null ? entry.Filters.Report.Metadata : parameters.Material - entry.Filters.Report.Summary;
            return direction;
        }

        /// <summary>
        /// Position i in the array and entry i of the clone line up, which lets each tree node
        /// carry the entry it came from.
        /// </summary>
        static void BuildTree(EntryList entries)
        {
            var positions = new List<double[]>();
            foreach (var entry in entries.Entries)
            {
                var item = new double[] { entry.Filters.Report.Summary.X, entry.Filters.Report.Summary.Y, entry.Filters.Report.Summary.Z };
                positions.Add(item);
            }
            var copy = ObjectCloner.DeepClone<EntryList>(entries);
            tree = KDTree.FromData(positions.ToArray(), copy.Entries.ToArray(), true);
        }

        /// <summary>
        /// Builds a local frame at the entry from its view direction. It places the configured
        /// curve in that frame as the view region and clips the barrier against the fitted plane.
        /// It then projects the clipped barrier from the entry onto the plane and intersects the
        /// projection with the view region to find the visible part.
        /// </summary>
        static CurveSegment AnalyzeEntry(Workspace entry, Vector3 direction, Barrier region)
        {
            var location = entry.Filters.Report.Summary;
            // Side is perpendicular to both the vertical axis and the entry's own direction,
            // whatever view direction is used; up and across are derived from it.
            var side = GeometryExtensions.Cross(Vector3.UnitZ, entry.Filters.Report.Metadata);
            var up = GeometryExtensions.Cross(direction, side);
            var across = GeometryExtensions.Cross(direction, up);
            across = ShapeTransforms.Reverse(across);
            across = ShapeTransforms.Normalize(across);
            up = ShapeTransforms.Normalize(up);
            direction = ShapeTransforms.Normalize(direction);
            // The frame is centred at the entry with across and up as its in-plane axes, so the
            // curve's local coordinates become world coordinates around the entry.
            var frame = ArcFactory.CreateFrame(entry.Filters.Report.Summary, across, up);
            var transform = ArcFactory.ToAffine(frame);
            var viewRegion = ShapeTransforms.Transform(parameters.Curve, transform);
            var plane = LineFitter.FitLine(viewRegion, 0.000001);
            // The fitted line's direction is replaced with the view direction, so ClipRegion keeps
            // barrier points on the side the view faces.
            plane.Direction = direction;
            var clipped = ClipRegion(plane, region);
            var projected = ProjectRegion(plane, clipped, entry.Filters.Report.Summary);
            var visible = IntersectFirst(projected, viewRegion);
            // Coverage is the visible area as a percentage of the full view region, e.g. 3 m² of
            // 12 m² gives 25; no visible part gives 0.
            var coverage = visible == null ? 0 : GeometryExtensions.Area(visible, 0.000001) / GeometryExtensions.Area(viewRegion, 0.000001) * 100;
            var shadowed = 0.0;
            var shadows = new List<Barrier>();
            // Shadows are looked for only when they are enabled and something is visible, because
            // shadowing is measured as overlap with the visible region.
            if (parameters.Enabled && visible != null)
            {
                var neighbours = FindNeighbours(entry, searchWidth);
                if (neighbours.Count > 0)
                {
                    var overlaps = GetShadowRegions(neighbours, entry, plane, visible);
                    if (overlaps.Count > 0)
                    {
                        shadows = overlaps;
                        // Each overlap's area is added separately and divided by the full view
                        // region's area, e.g. overlaps of 1 m² and 2 m² on a 12 m² region give 25.
                        shadowed = overlaps.Sum(overlap => GeometryExtensions.Area(overlap, 0.000001)) / GeometryExtensions.Area(viewRegion, 0.000001) * 100;
                    }
                }

            }
            return new CurveSegment((IComparable)entry.Id, StringTable.GetEmptyText(), 0, coverage, shadowed, projected, visible, viewRegion, location, shadows);

        }

        /// <summary>
        /// For each neighbour near the plane, its Options region is projected from this entry's
        /// position onto the plane, and the first piece overlapping the visible region is kept.
        /// </summary>
        static List<Barrier> GetShadowRegions(List<Workspace> neighbours, Workspace entry, Line2 plane, Barrier visible)
        {
            var output = new List<Barrier>();
            foreach (var neighbour in neighbours)
            {
                var closest = GeometryExtensions.ClosestPoint(plane, neighbour.Filters.Report.Summary);
                // Neighbours farther than Weight from the plane are ignored; this is the same
                // value used as the tree search radius in coverage runs.
                if (GeometryExtensions.Distance(neighbour.Filters.Report.Summary, closest) > parameters.Weight) continue;
                var shadow = ProjectRegion(plane, neighbour.Options, entry.Filters.Report.Summary);
                // A projection with no points means no ray from the entry reached the plane, so
                // that neighbour casts nothing.
                if (shadow.Points.Count == 0) continue;
                var overlaps = LineFitter.IntersectRegions(visible, shadow, 0.000001, 0.000001);
                if (overlaps.Count > 0)
                {
                    output.Add(overlaps[0]);
                }
            }
            return output;
        }

        /// <summary>
        /// Walks the barrier's segments and keeps each start point that lies ahead of the plane
        /// along its direction, plus any crossing with the plane. For example, with the origin at z
        /// 0 and direction +z, a start at z 2 gives a dot product of −2 and is kept, while a start
        /// at z −1 is dropped.
        /// </summary>
        static Barrier ClipRegion(Line2 plane, Barrier region)
        {
            var points = new List<Point2>();
            foreach (var segment in GeometryExtensions.Segments(region))
            {
                var start = GeometryExtensions.StartPoint(segment);
                var origin = plane.Origin;
                var toOrigin = ArcFactory.Vector(origin) - ArcFactory.Vector(start);
                var side = GeometryExtensions.Dot(plane.Direction, toOrigin);
                if (side < 0) points.Add(start);
                var hit = GeometryExtensions.Intersect(segment, plane, false, 0.000001);
                if (hit != null) points.Add(hit);
            }
            // The first point, if any, is repeated to close the ring.
            if (points.Count > 0) points.Add(points[0]);
            var polygon = ArcFactory.CreatePolygon(points);

            return polygon;
        }

        /// <summary>
        /// Casts a ray from the eye through each region point onto the plane; points whose ray
        /// misses are dropped, so the result may have fewer points than the input or none at all.
        /// </summary>
        static Barrier ProjectRegion(Line2 plane, Barrier region, Point2 eye)
        {
            var points = new List<Point2>();
            foreach (var point in region.Points)
            {
                var ray = ArcFactory.CreateSegment(eye, point);
                var hit = GeometryExtensions.Intersect(ray, plane, true, 0.000001);
                if (hit != null)
                {
                    points.Add(hit);
                }
            }
            var polygon = ArcFactory.CreatePolygon(points);
            return polygon;
        }

        /// <summary>
        /// Only the first overlap piece is used, so any further disjoint pieces do not count toward
        /// coverage.
        /// </summary>
        static Barrier IntersectFirst(Barrier projected, Barrier region)
        {
            var overlaps = LineFitter.IntersectRegions(region, projected, 0.000001, 0.000001);
            // Returns null when the projection and the view region do not overlap, which
            // AnalyzeEntry counts as no coverage.
            if (overlaps.Count > 0) return overlaps[0];
            return null;
        }

        /// <summary>
        /// Falls back to default parameters when none are given, but searchRadius is read from the
        /// argument itself.
        /// </summary>
        static bool Initialize(ModelParameters modelParameters)
        {
            parameters = modelParameters == null ? new ModelParameters() : modelParameters;
            searchRadius = modelParameters.Weight;
            // With no curve configured, a closed Tension by Stiffness rectangle centred on the
            // frame origin is used at depth Damping; the first corner is repeated to close it.
            if (parameters.Curve.Points.Count == 0)
            {
                var halfWidth = parameters.Tension / 2;
                var halfHeight = parameters.Stiffness / 2;
                var corners = new List<Point2>() { ArcFactory.CreatePoint(-halfWidth, -halfHeight, parameters.Damping), ArcFactory.CreatePoint(halfWidth, -halfHeight, parameters.Damping), ArcFactory.CreatePoint(halfWidth, halfHeight, parameters.Damping), ArcFactory.CreatePoint(-halfWidth, halfHeight, parameters.Damping), ArcFactory.CreatePoint(-halfWidth, -halfHeight, parameters.Damping) };
                parameters.Curve = ArcFactory.CreatePolygon(corners);
                Logger.Info(StringTable.DefaultCurveCreated());
            }
            if (!GeometryExtensions.IsValid(parameters.Curve, 0.000001) || !GeometryExtensions.IsValid(parameters.Curve, 0.000001))
            {
                Logger.Error(StringTable.CurveInvalid());
                return false;
            }
            // Starts at the smallest double, so the first angle always replaces it.
            var maxAngle = Double.MinValue;
            foreach (var point in parameters.Curve.Points)
            {
                var toPoint = ArcFactory.Vector(new Point2(), ShapeTransforms.Project(point, Line2.XAxis));
                var angle = GeometryExtensions.AngleBetween(Vector3.UnitZ, toPoint);
                if (angle > maxAngle) maxAngle = angle;
            }
            // For example, a largest angle of 0.4 rad gives a search width of 0.8, and
            // FindNeighbours then accepts neighbours up to 0.4 rad from the entry's direction.
            searchWidth = maxAngle * 2;
            return true;
        }

        public static List<LinearSegment> AnalyzeOffsets(this EntryList entries, AngleSettings settings, Barrier region, Point2 referencePoint = null)
        {
            if (entries == null || settings == null || region == null)
            {
                Logger.Error(StringTable.OffsetInputsMissing());
                return new List<LinearSegment>();
            }
            var results = AnalyzeOffsetsCore(entries, settings, region, referencePoint);
            return results;
        }

        /// <summary>
        /// Returns one offset list per EntryList, in input order; a null argument yields an empty
        /// outer list.
        /// </summary>
        public static List<List<LinearSegment>> AnalyzeOffsets(this List<EntryList> entries, AngleSettings settings, Barrier region, Point2 referencePoint = null)
        {
            if (entries == null || settings == null || region == null)
            {
                Logger.Error(StringTable.OffsetInputsMissing());
                return new List<List<LinearSegment>>();
            }
            var results = new List<List<LinearSegment>>();
            foreach (var entryList in entries)
            {
                results.Add(AnalyzeOffsetsCore(entryList, settings, region, referencePoint));
            }
            return results;
        }

        static List<LinearSegment> AnalyzeOffsetsCore(EntryList entries, AngleSettings settings, Barrier region, Point2 referencePoint = null)
        {
            var output = new List<LinearSegment>();
            // An empty list returns before the tree and settings are replaced.
            if (entries.Entries.Count == 0) return output;
            BuildTree(entries);
            angleSettings = settings;
            searchRadius = settings.Radius;
            // Without a reference point, the default-constructed point is used for the Value3
            // reference kind.
            if (referencePoint == null) referencePoint = new Point2();
            foreach (var entry in entries.Entries)
            {
                // The flag is reset before each entry, since MeasureNeighbourOffset only ever
                // clears it, and CreateOffsetResult must run after MeasureNeighbourOffset to read
                // it.
                neighbourFound = true;
                var reference = FindReferencePoint(entry, region, referencePoint);
                var offset = MeasureNeighbourOffset(entry, reference);
                output.Add(CreateOffsetResult(entry, reference, offset));
            }
            return output;
        }

        static Point2 FindReferencePoint(Workspace entry, Barrier region, Point2 referencePoint)
        {
            var reference = new Point2();
            // Any Kind not listed leaves the reference at a default-constructed point.
            switch (angleSettings.Kind)
            {
                case StatusKind.Value0:
                    reference = FindProjectedPoint(entry, region);
                    break;
                case StatusKind.Value1:
                    reference = FindClosestPoint(entry, region);
                    break;
                case StatusKind.Value2:
                    reference = FindCrossingPoint(entry, region);
                    break;
                case StatusKind.Value3:
                    reference = referencePoint;
                    break;
            }
            return reference;
        }

        /// <summary>
        /// For example, an entry at (3, 4, 12) with the reference at (0, 0, 0) gives a distance of
        /// 13, a planar distance of 5 and a height of 12.
        /// </summary>
        static LinearSegment CreateOffsetResult(Workspace entry, Point2 reference, double neighbourOffset)
        {
            var delta = entry.Filters.Report.Summary - reference;
            var distance = GeometryExtensions.Length(delta);
            var planarDistance = GeometryExtensions.Length(ArcFactory.Vector(delta.X, delta.Y, 0));
            var height = entry.Filters.Report.Summary.Z - reference.Z;
            double offset;
            // When no neighbour qualified, the configured Offset is used in place of the 0
            // returned by MeasureNeighbourOffset.
            if (!neighbourFound) offset = angleSettings.Offset; else offset = neighbourOffset;
            return new LinearSegment((IComparable)entry.Id, StringTable.GetEmptyText(), 0, offset, planarDistance, height, distance, reference);
        }

        /// <summary>
        /// Gets the points where the line through the entry along its side direction meets the
        /// region, and returns the one nearest the entry; with no crossings it returns a
        /// default-constructed point.
        /// </summary>
        static Point2 FindCrossingPoint(Workspace entry, Barrier region)
        {
            var side = GeometryExtensions.Cross(Vector3.UnitZ, entry.Filters.Report.Metadata);
            var best = new Point2();
            var line = ArcFactory.CreateLine(entry.Filters.Report.Summary, side);
            var bestDistance = double.MaxValue;
            var crossings = GeometryExtensions.DiscretizeCurve(region, line, 0.000001);
            foreach (var point in crossings)
            {
                if (GeometryExtensions.Distance(point, line.Origin) < bestDistance)
                {
                    best = point;
                    bestDistance = GeometryExtensions.Distance(point, line.Origin);
                }
            }
            return best;
        }

        static Point2 FindClosestPoint(Workspace entry, Barrier region)
        {
            return GeometryExtensions.ClosestPoint(region, entry.Filters.Report.Summary);
        }

        /// <summary>
        /// Casts an unbounded ray along the side direction from each segment's start point,
        /// intersects it with the entry's side line, and keeps the hit nearest the entry.
        /// </summary>
        static Point2 FindProjectedPoint(Workspace entry, Barrier region)
        {
            var side = GeometryExtensions.Cross(Vector3.UnitZ, entry.Filters.Report.Metadata);
            var best = new Point2();
            var line = ArcFactory.CreateLine(entry.Filters.Report.Summary, side);
            var bestDistance = double.MaxValue;
            var hit = new Point2();
            foreach (var segment in GeometryExtensions.Segments(region))
            {
                var ray = ArcFactory.CreateSegment(GeometryExtensions.StartPoint(segment), GeometryExtensions.StartPoint(segment) + side);
                ray.IsUnbounded = true;
                hit = GeometryExtensions.Intersect(ray, line, true, 0.000001);
                if (GeometryExtensions.Distance(hit, line.Origin) < bestDistance)
                {
                    best = hit;
                    bestDistance = GeometryExtensions.Distance(hit, line.Origin);
                }
            }
            return best;
        }

        /// <summary>
        /// Takes the neighbour whose projection onto the entry's side axis lies nearest the entry.
        /// It then returns the vertical distance from that projected point to the plane through the
        /// entry spanned by the side axis and the direction toward the reference.
        /// </summary>
        static double MeasureNeighbourOffset(Workspace entry, Point2 reference)
        {
            var neighbours = FindNeighbours(entry, angleSettings.Angle);
            // No neighbour inside the angular window marks the entry as unmatched; the returned 0
            // is replaced by the fallback offset.
            if (neighbours.Count == 0) {neighbourFound = false; return 0;}
            var side = GeometryExtensions.Cross(entry.Filters.Report.Metadata, Vector3.UnitZ);
            var axis = ArcFactory.CreateLine(entry.Filters.Report.Summary, ShapeTransforms.Normalize(side));
            var bestDistance = double.MaxValue;
            Point2 nearest = null;
            foreach (var neighbour in neighbours)
            {
                var projected = GeometryExtensions.ClosestPoint(axis, neighbour.Filters.Report.Summary);
                var distance = GeometryExtensions.Distance(projected, entry.Filters.Report.Summary);
                if (distance < bestDistance)
                {
                    bestDistance = distance;
                    nearest = projected;
                }
            }
            // A nearest projection farther than Radius along the axis also counts as no neighbour,
            // even though the tree query already limited straight-line distance.
            if (bestDistance > angleSettings.Radius) { neighbourFound = false; return 0; }
            var toReference = ArcFactory.Vector(entry.Filters.Report.Summary, reference);
            var normal = GeometryExtensions.Cross(toReference, side);
            var plane = ArcFactory.CreateLine(entry.Filters.Report.Summary, normal);
            var vertical = ArcFactory.CreateSegment(nearest, Vector3.UnitZ);
            return GeometryExtensions.Distance(nearest, GeometryExtensions.Intersect(vertical, plane, true, 0.000001));
        }

        /// <summary>
        /// Returns the tree hits within searchRadius whose horizontal offset from the entry lies
        /// within half of width on either side of the entry's direction. For example, with a width
        /// of 1.0 rad, a hit at 0.3 rad is kept and one at 0.6 rad is not.
        /// </summary>
        static List<Workspace> FindNeighbours(Workspace entry, double width)
        {
            var report = entry.Filters.Report;
            var position = new double[] { report.Summary.X, report.Summary.Y, report.Summary.Z };
            var hits = tree.Nearest(position, searchRadius);
            var neighbours = new List<Workspace>();
            foreach (var hit in hits)
            {
                var other = hit.Node.Value.Filters.Report;
                var offset = other.Summary - report.Summary;
                // Height is ignored, so only the horizontal bearing is compared with the entry's
                // direction.
                offset.Z = 0;
                // A zero horizontal offset has no bearing; this skips the entry itself and any
                // entry stacked directly above or below it.
                if (GeometryExtensions.Length(offset) == 0) continue;
                var angle = GeometryExtensions.AngleBetween(offset, report.Metadata);
                if (angle < width / 2) neighbours.Add(hit.Node.Value);
            }
            return neighbours;
        }

        public static List<ArcSegment> AnalyzeAngles(this EntryList entries, OrientationSettings settings, AnchorSet anchors)
        {
            if (entries == null || settings == null || anchors == null)
            {
                Logger.Error(StringTable.AngleInputsMissing());
                return new List<ArcSegment>();
            }
            var results = AnalyzeAnglesCore(entries, settings, anchors);
            return results;
        }

        /// <summary>
        /// Returns one angle list per EntryList, in input order; a null argument yields an empty
        /// outer list.
        /// </summary>
        public static List<List<ArcSegment>> AnalyzeAngles(this List<EntryList> entries, OrientationSettings settings, AnchorSet anchors)
        {
            var results = new List<List<ArcSegment>>();
            if (entries == null || settings == null || anchors == null)
            {
                Logger.Error(StringTable.AngleInputsMissing());
                return results;
            }
            foreach (var entryList in entries)
            {
                results.Add(AnalyzeAnglesCore(entryList, settings, anchors));
            }
            return results;
        }

        static List<ArcSegment> AnalyzeAnglesCore(EntryList entries, OrientationSettings settings, AnchorSet anchors)
        {
            var output = new List<ArcSegment>();
            BuildTree(entries);
            foreach (var entry in entries.Entries)
            {
                var side = GeometryExtensions.Cross(Vector3.UnitZ, entry.Filters.Report.Metadata);
                var facing = entry.Filters.Report.Metadata;
                // With orientation Value0, every entry is measured as facing the anchor set's
                // Offset point instead of its own direction.
                if (settings.Orientation == StatusLevel.Value0)
                {
                    facing = anchors.Offset - entry.Filters.Report.Summary;
                }
                output.Add(CreateAngleResult(entry, side, facing, anchors.Anchor, settings));
            }
            return output;

        }

        /// <summary>
        /// Compares every ordered pair of distinct anchor points as seen from the entry, measuring
        /// the angle about the normal axis and about the side axis. It keeps the widest pair for
        /// each, then reports both widths in degrees with unit rays toward each pair's points.
        /// </summary>
        static ArcSegment CreateAngleResult(Workspace entry, Vector3 side, Vector3 facing, Barrier anchor, OrientationSettings settings)
        {
            var normal = GeometryExtensions.Cross(facing, side);
            normal = ShapeTransforms.Normalize(normal);
            var sideAxis = ArcFactory.CreateLine(entry.Filters.Report.Summary, side);
            var normalAxis = ArcFactory.CreateLine(entry.Filters.Report.Summary, normal);
            var verticalAngle = 0d;
            var horizontalAngle = 0d;
            var toFirst = new Vector3();
            var toSecond = new Vector3();
            var verticalFirst = new Point2();
            var verticalSecond = new Point2();
            var horizontalFirst = new Point2();
            var horizontalSecond = new Point2();
            var maxVertical = 0d;
            var maxHorizontal = 0d;
            for (int w = 0; w < anchor.Points.Count; w++)
            {
                var first = anchor.Points[w];
                toFirst = first - entry.Filters.Report.Summary;
                for (int z = 0; z < anchor.Points.Count; z++)
                {
                    // Each unordered pair is visited twice; the strict comparisons below keep
                    // whichever order reached the maximum first.
                    if (w == z) continue;
                    var second = anchor.Points[z];
                    toSecond = second - entry.Filters.Report.Summary;
                    verticalAngle = GeometryExtensions.AngleBetween(toFirst, toSecond, normalAxis);
                    horizontalAngle = GeometryExtensions.AngleBetween(toFirst, toSecond, sideAxis);
                    // Angles above π are folded back into the range 0 to π, e.g. 1.5π becomes
                    // 0.5π, so the direction of turn does not matter.
                    if (verticalAngle > Math.PI) verticalAngle = 2 * Math.PI - verticalAngle;
                    if (horizontalAngle > Math.PI) horizontalAngle = 2 * Math.PI - horizontalAngle;
                    if (maxVertical < verticalAngle)
                    {
                        maxVertical = verticalAngle;
                        verticalFirst = anchor.Points[w];
                        verticalSecond = anchor.Points[z];
                    }
                    if (maxHorizontal < horizontalAngle)
                    {
                        maxHorizontal = horizontalAngle;
                        horizontalFirst = anchor.Points[w];
                        horizontalSecond = anchor.Points[z];
                    }
                }
            }
            // Converts radians to degrees, e.g. π/2 becomes about 90.
            maxVertical *= 57.2958;
            maxHorizontal *= 57.2958;
            // With fewer than two anchor points, no pair is compared, so both widths stay 0 and
            // the rays point toward default-constructed points.
            var horizontalRays = new Vector3[2];
            horizontalRays[0] = ShapeTransforms.Normalize(horizontalFirst - entry.Filters.Report.Summary);
            horizontalRays[1] = ShapeTransforms.Normalize(horizontalSecond - entry.Filters.Report.Summary);
            var verticalRays = new Vector3[2];
            verticalRays[0] = ShapeTransforms.Normalize(verticalFirst - entry.Filters.Report.Summary);
            verticalRays[1] = ShapeTransforms.Normalize(verticalSecond - entry.Filters.Report.Summary);
            var facingAngle = 0d;
            // The facing angle, in degrees, is the turn from the entry's own direction to the
            // anchor Offset direction; it stays 0 for other orientations.
            if (settings.Orientation == StatusLevel.Value0)
            {
                facingAngle = GeometryExtensions.AngleBetween(entry.Filters.Report.Metadata, facing) * 57.2958;
            }

            return new ArcSegment(StringTable.GetEmptyText(), StringTable.GetEmptyText(), 0, facingAngle, maxVertical, verticalRays, horizontalRays, maxHorizontal);
        }
    }
}
