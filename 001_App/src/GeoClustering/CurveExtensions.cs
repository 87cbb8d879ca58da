/*
 * Static extension methods that reshape curve geometry at three levels: single points
 * (IComponent), contacts that each carry one curve, and regions (IPersistable) that hold leaf
 * contacts plus nested sub-regions. Most region methods follow one pattern. They transform the
 * leaf list, rebuild the region with SeriesExtensions.WithLeafNodes, recurse into GetSubRegions,
 * and reattach the results with WithSubRegions, so each nesting level gets the same treatment. The
 * snapping methods move endpoints onto nearby points, target segments, planes or height levels
 * within a distance. Several region variants return the untouched input region when the result is
 * not a closed loop, unless keepInvalid is set. Angle limits become cosine limits compared with
 * absolute dot products of unit directions, and the Dispatch helpers pick the point, contact or
 * region overload at runtime through dynamic binding.
 */
namespace GeoClustering {
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using App.Configuration;
    using App.Geometry;
    using DataBuilders;
    using Diagnostics;
    using Geometry;
    using Geometry.Sections;
    using Records4;
    using Resources;

    /// <summary>
    /// Holds no state: geometry, distances, angles and tolerances all arrive as parameters, and
    /// results are rebuilt through SeriesExtensions rather than stored here.
    /// </summary>
    public static class CurveExtensions {
        /// <summary>
        /// Makes a region and all of its nested sub-regions run along one direction, reversing any
        /// level whose winding disagrees with it.
        /// </summary>
        public static IPersistable AlignOrientation(this IPersistable region, Vector3 direction = null, double tol = 1e-06) {
            // Without a caller direction, the normal of the region's own summary frame is used
            // once at the top. Children then get that same direction passed in, so they are never
            // realigned to their own normals.
            if(direction == null) direction = ProfileExtensions.Summarize(region, false, 1e-06).Normal;
            // Reverse flips the leaf order and each leaf curve, so a region that already matches
            // the direction is reused as is.
            var aligned = GeometryExtensions.IsAlongDirection(region, direction, tol) ? region : Reverse(region);
            var children = new List<IPersistable>();
            // Children are read from the aligned region, so after a reversal they come from the
            // reversed copy and are checked again against the direction.
            foreach(var child in ShapeExtensions.GetSubRegions(aligned))
                children.Add(AlignOrientation(child, direction, tol));
            aligned = SeriesExtensions.WithSubRegions(aligned, children);
            return aligned;
        }
        /// <summary>
        /// Regions that pass the IsSimple check come back unchanged. Anything else is logged as a
        /// warning and has its polylines and composite curves broken into single curves at every
        /// nesting level.
        /// </summary>
        public static IPersistable ValidateOrFlatten(this IPersistable region) {
            if(GeometryExtensions.IsSimple(region, false)) return region;
            Logger.Warn(StringTable.CachedString1014());
            return FlattenCompositeCurves(region);
        }
        /// <summary>
        /// First flattens this level's leaves, then recurses into the sub-regions of the flattened
        /// region and reattaches them, so nested composite curves are expanded too.
        /// </summary>
        public static IPersistable FlattenCompositeCurves(this IPersistable region) {
            var flat = SeriesExtensions.WithLeafNodes(region, FlattenCompositeCurves((IEnumerable<Contact>)ShapeExtensions.GetLeafNodes(region)).ToList());
            var children = new List<IPersistable>();
            foreach(var child in ShapeExtensions.GetSubRegions(flat))
                children.Add(FlattenCompositeCurves(child));
            flat = SeriesExtensions.WithSubRegions(flat, children);
            return flat;
        }
        /// <summary>
        /// Works on a private list, so the caller's sequence is not modified, and the expanded
        /// pieces replace their source at the same position.
        /// </summary>
        public static IEnumerable<Contact> FlattenCompositeCurves(this IEnumerable<Contact> contacts) {
            var items = new List<Contact>(contacts);
            // Walks from the end so the pieces inserted after the current index are never visited
            // again. Example: [A, P, B], where P expands into p1 and p2, becomes [A, P, p1, p2, B]
            // and then [A, p1, p2, B], and the loop moves on to A.
            for(var index = items.Count - 1; index >= 0; index--) {
                var curve = ShapeExtensions.AsSegment(items[index]);
                if(curve is Polyline || curve is CompositeCurve) {
                    var source = items[index];
                    // Each part is wrapped by WithGeometry with the source contact, so the pieces
                    // take the source's non-geometric data and only the curve differs.
                    items.InsertRange(index + 1, GeometryExtensions3.ExpandInstrument(curve).Select(part => SeriesExtensions.WithGeometry(source, part)));
                    items.RemoveAt(index);
                }
            }
            return items;
        }
        /// <summary>
        /// Turns the contact's curve into a dynamically discretised approximation, using the angle
        /// and count limits, and wraps it back onto the contact.
        /// </summary>
        public static Contact ApproximateWithArcs(this Contact contact, double angle = 0.39269908169872414, int count = 100) {
            var polyline = GeometryExtensions2.DiscretizeDynamic(ShapeExtensions.AsSegment(contact), angle, count);
            try {
                // The cast to Curve2 is inside the try, so a discretisation result that cannot be
                // used as a curve is caught here.
                return SeriesExtensions.WithGeometry(contact, (Curve2)polyline);
            } catch {
                // On any failure the error is logged and null is returned. Callers must expect
                // null rather than the original contact.
                Logger.Error(StringTable.CachedString1015());
                return null;
            }
        }
        /// <summary>
        /// Unlike the contact overload, each discretised leaf is split into its individual periods.
        /// Every period becomes its own contact carrying the leaf's data, so one leaf can turn into
        /// many leaves.
        /// </summary>
        public static IPersistable ApproximateWithArcs(this IPersistable region, double angle = 0.39269908169872414, int count = 100) {
            var segments = new List<Contact>();
            foreach(var leaf in ShapeExtensions.GetLeafNodes(region)) {
                // The foreach casts each period to LineSegment, so a period of any other type
                // throws InvalidCastException.
                foreach(LineSegment segment in GeometryExtensions3.ToPeriods(GeometryExtensions2.DiscretizeDynamic(ShapeExtensions.AsSegment(leaf), angle, count)))
                    segments.Add(SeriesExtensions.WithGeometry(leaf, (Curve2)segment));
            }
            var result = SeriesExtensions.WithLeafNodes(region, segments);
            var children = new List<IPersistable>();
            foreach(var child in ShapeExtensions.GetSubRegions(result))
                children.Add(ApproximateWithArcs(child, angle, count));
            result = SeriesExtensions.WithSubRegions(result, children);
            return result;
        }
        /// <summary>
        /// Extends each line contact by distance at both ends and finds where pairs that are far
        /// enough from parallel cross. It then snaps each contact's endpoints to the crossing
        /// points within distance. Contacts that are not lines are reported and returned unchanged.
        /// </summary>
        public static List<Contact> JoinAtIntersections(this List<Contact> contacts, double distance, double angle, double tol = 1e-06) {
            var result = new List<Contact>();
            // The angle is the smallest allowed angle between two lines. Example: angle 0.1 rad
            // gives cosLimit ≈ 0.995, so a pair with |dot| = 0.999 (about 2.6°) is skipped, while
            // perpendicular lines (dot 0) are intersected.
            var cosLimit = Math.Cos(angle);
            // Indexed by position in contacts. Entries stay null for non-line contacts, and those
            // contacts are passed through untouched at the end.
            var hits = new List<Vector3D>[contacts.Count];
            var lines = new List<LineSegment>();
            var directions = new List<Vector3>();
            // lines, directions and owners share one compact index over the line contacts only.
            // owners maps that index back to the contact's position, so hits land on the right
            // contact.
            var owners = new List<int>();
            for(int i = 0; i < contacts.Count; i++) {
                var contact = contacts[i];
                var line = ShapeExtensions.AsSegment(contact) as LineSegment;
                if(line == null) {
                    PolygonClustering.ReportDegenerate();
                    continue;
                }
                var dir = GeometryExtensions3.UnitEdgeVector(line, 1e-06);
                directions.Add(dir);
                owners.Add(i);
                // A zero direction marks a segment too short to have a direction. It is indexed
                // unextended and later skipped as a partner, because there is no direction to
                // measure an angle with.
                if(dir.X == 0d && dir.Y == 0d && dir.Z == 0d) {
                    lines.Add(line);
                }else {
                    lines.Add(GeometryExtensions2.Extend(line, distance, distance, false, 1e-06));
                }
                hits[i] = new List<Vector3D>();
            }
            // The spatial tree is keyed by the compact line index, so query results j index lines,
            // directions and owners directly.
            var tree = Builders.BuildTree<int>(lines.Select((line, index) => Builders.CreateLeaf<int>(index, CurveConversions.ToCurveSet(GeometryExtensions3.BoundsOfPointPair(line)))), 16, 16, 60);
            for(int i = 0; i < lines.Count - 1; i++) {
                if(directions[i].X == 0d && directions[i].Y == 0d && directions[i].Z == 0d) continue;
                foreach(var j in SpatialExtensions.FindNearbyItems<int>(tree, CurveConversions.ToCurveSet(GeometryExtensions3.BoundsOfPointPair(lines[i])), tol)) {
                    // Only pairs with j > i are handled, so each pair is tested once and both
                    // contacts receive the same crossing point.
                    if(j <= i) continue;
                    if(directions[j].X == 0d && directions[j].Y == 0d && directions[j].Z == 0d) continue;
                    var dot = Math.Abs(GeometryExtensions3.Dot(directions[i], directions[j]));
                    // The second test rejects near-parallel pairs even when cosLimit is 1 (angle
                    // 0), so an intersection is never computed for lines within 1e-6 of parallel.
                    if(dot <= cosLimit && 1d - dot > 1e-06) {
                        var point = GeometryExtensions3.IntersectionPoint(lines[i], lines[j], false, tol, 1e-06);
                        if(point != null) {
                            hits[owners[i]].Add(point);
                            hits[owners[j]].Add(point);
                        }
                    }
                }
            }
            for(int i = 0; i < contacts.Count; i++) {
                // SnapEndpointsToPoints moves each endpoint to its nearest hit only when that hit
                // is closer than distance. A line with an empty hit list keeps its endpoints.
                result.Add(hits[i] == null ? contacts[i] : SnapEndpointsToPoints(contacts[i], hits[i], distance));
            }
            return result;
        }
        /// <summary>
        /// Region counterpart of the contact overload. For each pair of closed regions whose planes
        /// meet at a large enough angle, it intersects each region with the other's plane. It then
        /// snaps each region's edges onto the collinear groups of those cut lines.
        /// </summary>
        public static List<IPersistable> JoinAtIntersections(this List<IPersistable> items, double distance, double angle, double tol = 1e-06) {
            var regions = new List<IPersistable>();
            var frames = new List<Pose>();
            foreach(var region in items) {
                // Regions that are not closed loops are reported and left out of the returned
                // list, so the output can be shorter than items and its indices may not match the
                // input.
                if(!ShapeExtensions.IsClosedLoopOfRegion(region, false, 1e-06)) {
                    PolygonClustering.ReportInvalidRing();
                    continue;
                }
                regions.Add(region);
                // The summary frame supplies the plane (Normal) used both for the angle test and
                // as the cutting plane against the other regions.
                frames.Add(ProfileExtensions.Summarize(region, false, 1e-06));
            }
            var cosLimit = Math.Cos(angle);
            // The snap distance is squared once so later comparisons can use squared point-to-edge
            // distances without square roots.
            var distance2 = distance * distance;
            var cuts = new List<LineSegment>[regions.Count];
            for(int i = 0; i < regions.Count; i++)
                cuts[i] = new List<LineSegment>();
            // Regions are indexed by their bounding boxes. The query box is inflated by distance,
            // so regions separated by a gap up to distance are still tested.
            var tree = Builders.BuildTree<int>(regions.Select((region, index) => Builders.CreateLeaf<int>(index, CurveConversions.ToCurveSet(ShapeExtensions.GetBoundingBoxOfRegion(region)))), 16, 16, 60);
            for(var i = 0; i < regions.Count - 1; i++) {
                foreach(var j in SpatialExtensions.FindNearbyItems<int>(tree, CurveConversions.ToCurveSet(GeometryExtensions2.Inflate(ShapeExtensions.GetBoundingBoxOfRegion(regions[i]), distance)), 1e-06)) {
                    if(j <= i) continue;
                    var dot = Math.Abs(GeometryExtensions3.Dot(frames[i].Normal, frames[j].Normal));
                    if(dot <= cosLimit && 1d - dot > 1e-06) {
                        // Each region collects the lines where the other region crosses its own
                        // plane. These are the candidate edges its boundary segments may snap to.
                        cuts[i].AddRange((IEnumerable<LineSegment>)GeometryExtensions.IntersectLine(regions[j], frames[i], tol, false));
                        cuts[j].AddRange((IEnumerable<LineSegment>)GeometryExtensions.IntersectLine(regions[i], frames[j], tol, false));
                    }
                }
            }
            for(int i = 0; i < regions.Count; i++) {
                // Cut lines from different neighbours that lie on one line are grouped, and each
                // group is then treated as a single snapping target.
                var groups = App.Geometry.GeometryExtensions.GroupCollinearSegments(cuts[i], tol);
                regions[i] = SnapRegionToGroups(regions[i], groups, cosLimit, distance2, tol);
            }
            return regions;
        }
        /// <summary>
        /// Lengthens a line contact toward boundaries: it gathers intersection points between the
        /// infinitely extended line and each boundary, then moves each endpoint to the nearest such
        /// point closer than distance. A non-line contact is reported and returned unchanged.
        /// </summary>
        public static Contact ExtendToBoundaries(this Contact contact, IEnumerable<IDescribable> boundaries, double distance, double angle = 0d, double tol = 1e-06) {
            var line = ShapeExtensions.AsSegment(contact) as LineSegment;
            if(line == null) {
                PolygonClustering.ReportDegenerate();
                return contact;
            }
            var points = new List<Vector3D>();
            var tol2 = tol * tol;
            // A segment no longer than tol has no reliable direction, so it gathers no points and
            // the final snap leaves it unchanged.
            if(GeometryExtensions3.SquaredSegmentLength(line) > tol2) {
                // cos(π/2 − angle) equals sin(angle). Example: angle 0 gives 0, so every region is
                // accepted, while angle 0.5 rad gives ≈ 0.479 and regions whose planes are nearly
                // parallel to the line are skipped.
                var sinLimit = Math.Cos(Math.PI * 0.5 - angle);
                line.IsClosed = true;
                var dir = GeometryExtensions3.UnitEdgeVector(line, 1e-06);
                foreach(var other in boundaries) {
                    // The contact is skipped when it appears in its own boundary list, so it
                    // cannot snap to itself.
                    if(ReferenceEquals(other, contact)) continue;
                    else if(other is IPersistable) {
                        var region = other as IPersistable;
                        var frame = ProfileExtensions.Summarize(region, false, 1e-06);
                        // The test compares the line direction with the region's normal, so only
                        // regions the line meets at a steep enough angle are traced.
                        if(Math.Abs(GeometryExtensions3.Dot(dir, frame.Normal)) >= sinLimit)
                            points.AddRange((IEnumerable<Vector3D>)GeometryExtensions.TraceFromSegment(region, line, true, tol));
                    }else if(other is Contact) {
                        var curve = ShapeExtensions.AsSegment(other as Contact);
                        // Other contacts contribute their intersections with the line without any
                        // angle filter.
                        points.AddRange((IEnumerable<Vector3D>)GeometryExtensions3.IntersectFace(curve, line, true, tol));
                    }
                }
            }
            return SnapEndpointsToPoints(contact, points, distance);
        }
        /// <summary>
        /// Region counterpart: it collects target lines from other regions and contacts that lie in
        /// this region's plane, groups the collinear ones, and snaps the region's edges onto them.
        /// Only closed regions made entirely of line leaves are handled. Others are reported and
        /// returned unchanged.
        /// </summary>
        public static IPersistable ExtendToBoundaries(this IPersistable region, IEnumerable<IDescribable> boundaries, double distance, double angle = 0d, double tol = 1e-06) {
            if(!ShapeExtensions.IsClosedLoopOfRegion(region, false, 1e-06)) {
                PolygonClustering.ReportInvalidShape();
                return region;
            }
            var leaves = ShapeExtensions.GetLeafNodes(region);
            if(leaves.Any(leaf => !(ShapeExtensions.AsSegment(leaf) is LineSegment))) {
                PolygonClustering.ReportMissing();
                return region;
            }
            // The region's corner points are used below to test whether a contact line lies in the
            // region's plane.
            var corners = ShapeExtensions.CollectPointsOfRegion(region, true);
            var frame = ProfileExtensions.Summarize(region, false, 1e-06);
            var cosLimit = Math.Cos(angle);
            var distance2 = distance * distance;
            var lines = new List<LineSegment>();
            foreach(var other in boundaries) {
                if(ReferenceEquals(other, region)) continue;
                else if(other is IPersistable) {
                    var otherRegion = other as IPersistable;
                    var otherFrame = ProfileExtensions.Summarize(otherRegion, false, 1e-06);
                    var dot = Math.Abs(GeometryExtensions3.Dot(frame.Normal, otherFrame.Normal));
                    // Regions closer to parallel than the angle limit are ignored, except for the
                    // coplanar case handled just below.
                    if(dot <= cosLimit) {
                        // Coplanar regions, with parallel normals and the other frame's origin on
                        // this plane within tol, have their own edges used as targets.
                        // Non-parallel regions have their intersection line with this plane used
                        // instead.
                        if(1d - dot <= 1e-06 && GeometryExtensions3.DistanceToPlane(otherFrame.Location, frame) <= tol) {
                            foreach(Curve2 curve in ShapeExtensions.CollectSegments(otherRegion, true)) {
                                var line = curve as LineSegment;
                                if(line == null) {
                                    Logger.Report(StringTable.CachedString1016());
                                    // A curved edge in a coplanar boundary aborts the whole call
                                    // with null rather than the region, so callers must handle a
                                    // null result.
                                    return null;
                                }
                                lines.Add(line);
                            }
                        }else
                            lines.AddRange((IEnumerable<LineSegment>)GeometryExtensions.IntersectLine(otherRegion, frame, tol, false));
                    }
                }else if(other is Contact) {
                    var line = ShapeExtensions.AsSegment(other as Contact) as LineSegment;
                    if(line == null) {
                        Logger.Report(StringTable.CachedString1016());
                        return null;
                    }
                    // A contact line is a target only when its two endpoints and all region
                    // corners are coplanar within tol, that is, when the line lies in this
                    // region's plane.
                    var checkPoints = new List<Vector3D>{line.First, line.Second};
                    checkPoints.AddRange(corners);
                    if(GeometryExtensions3.IsPlanar(checkPoints, tol))
                        lines.Add(line);
                }
            }
            var groups = App.Geometry.GeometryExtensions.GroupCollinearSegments(lines, tol);
            return SnapRegionToGroups(region, groups, cosLimit, distance2, tol);
        }
        /// <summary>
        /// Assigns each line at most one target group, the one whose segments lie within distance
        /// of both of its endpoints with the smallest summed squared gap. Each matched line is then
        /// replaced by the group's first segment, trimmed to join its neighbours. The method
        /// requires every contact to be a line, so a null from the cast would fail at lines[i].
        /// </summary>
        private static List<Contact> SnapSegmentsToGroups(this List<Contact> contacts, List<List<LineSegment>> groups, double cosLimit, double distance2, double tol = 1e-06) {
            var result = new List<Contact>(contacts);
            var lines = contacts.Select(contact => ShapeExtensions.AsSegment(contact) as LineSegment).ToList();
            var count = lines.Count;
            var targets = new LineSegment[count];
            for(int i = 0; i < count; i++) {
                var ends = new[] { lines[i].First, lines[i].Second };
                // Starting best at twice distance2 admits any group whose two gaps each stay
                // within distance2. Ties on the sum go to the later group because the test is <=.
                var best = 2d * distance2;
                foreach(var group in groups) {
                    var gaps = new double[2];
                    for(int e = 0; e < 2; e++) {
                        // Starts one above distance2 so an empty group can never pass the
                        // gaps.Max() check.
                        var gap = distance2 + 1d;
                        foreach(var segment in group)
                            gap = Math.Min(gap, GeometryExtensions3.DistanceSquaredToEdge(ends[e], segment, false));
                        gaps[e] = gap;
                    }
                    var sum = gaps.Sum();
                    // Example: distance 1 (distance2 1), end gaps 0.25 and 0.64 give max 0.64 ≤ 1
                    // and sum 0.89 ≤ 2, so the group is taken unless a later one sums lower.
                    if(gaps.Max() <= distance2 && sum <= best) {
                        targets[i] = group[0];
                        best = sum;
                    }
                }
            }
            // Replacements happen one by one and each also rewrites the previous and next lines.
            // When two adjacent lines are both snapped, the later replacement sees the
            // already-moved shared endpoint, so the processing order affects the corners.
            for(int i = 0; i < count; i++) {
                if(targets[i] != null) ReplaceSegment(lines, i, targets[i], cosLimit, false, tol);
            }
            // The moved lines are written back onto the original contacts' data by position, so
            // the leaf count and order are kept.
            for(int i = 0; i < count; i++) {
                result[i] = SeriesExtensions.WithGeometry(result[i], (Curve2)lines[i]);
            }
            return result;
        }
        /// <summary>
        /// Applies SnapSegmentsToGroups to this level's leaves and recursively to every sub-region
        /// with the same groups. A region with any non-line leaf is reported and returned
        /// unchanged, including its children.
        /// </summary>
        private static IPersistable SnapRegionToGroups(this IPersistable region, List<List<LineSegment>> groups, double cosLimit, double distance2, double tol = 1e-06) {
            var leaves = ShapeExtensions.GetLeafNodes(region);
            if(leaves.Any(leaf => !(ShapeExtensions.AsSegment(leaf) is LineSegment))) {
                PolygonClustering.ReportMissing();
                return region;
            }
            var snapped = SnapSegmentsToGroups(leaves, groups, cosLimit, distance2, tol);
            var result = SeriesExtensions.WithLeafNodes(region, snapped);
            var children = new List<IPersistable>();
            foreach(var child in ShapeExtensions.GetSubRegions(region))
                children.Add(SnapRegionToGroups(child, groups, cosLimit, distance2, tol));
            result = SeriesExtensions.WithSubRegions(result, children);
            return result;
        }
        /// <summary>
        /// Reverses one contact's curve through ReverseAsSegment and keeps the contact's data.
        /// </summary>
        public static Contact Reverse(this Contact contact) {
            return SeriesExtensions.WithGeometry(contact, GeometryExtensions2.ReverseAsSegment(ShapeExtensions.AsSegment(contact)));
        }
        /// <summary>
        /// Reversing a region needs both steps: the leaf order is inverted, and each leaf's own
        /// curve is reversed, so the chain still connects end to start. Example: leaves A→B, B→C
        /// become C→B, B→A.
        /// </summary>
        public static IPersistable Reverse(this IPersistable region) {
            var leaves = ShapeExtensions.GetLeafNodes(region);
            var reversed = new List<Contact>();
            for(int i = leaves.Count - 1; i >= 0; i--)
                reversed.Add(Reverse(leaves[i]));
            var result = SeriesExtensions.WithLeafNodes(region, reversed);
            var children = new List<IPersistable>();
            // Sub-regions are reversed too, so a nested hole keeps its orientation relative to the
            // outer boundary.
            foreach(var child in ShapeExtensions.GetSubRegions(region))
                children.Add(Reverse(child));
            result = SeriesExtensions.WithSubRegions(result, children);
            return result;
        }
        /// <summary>
        /// Flattens composite curves, then joins each run of aligned neighbouring leaves into one
        /// straight segment. With topOnly set, nested sub-regions are left untouched. Otherwise
        /// every level is merged, and children always recurse with topOnly false.
        /// </summary>
        public static IPersistable MergeConsecutiveSegments(this IPersistable region, bool ignoreShape = false, bool topOnly = false, double tol = 1e-06) {
            var leaves = ShapeExtensions.GetLeafNodes(FlattenCompositeCurves(region));
            // The merged leaves come from the flattened region but are attached to the unflattened
            // one, which only supplies the region's data and sub-regions.
            var merged = SeriesExtensions.WithLeafNodes(region, MergeAlignedSegments(leaves, ignoreShape, tol).ToList());
            if(topOnly) return merged;
            var children = new List<IPersistable>();
            foreach(var child in ShapeExtensions.GetSubRegions(merged))
                children.Add(MergeConsecutiveSegments(child, ignoreShape, false, tol));
            merged = SeriesExtensions.WithSubRegions(merged, children);
            return merged;
        }
        /// <summary>
        /// Walks the chain once, folding each aligned next segment into the current one. The
        /// segment made from a folded pair starts at the current leaf's GetCenter point and ends at
        /// the next leaf's GetPosition point. Unless ignoreShape is set, both leaves must also pass
        /// SameShapeOfSegments.
        /// </summary>
        private static IEnumerable<Contact> MergeAlignedSegments(this IEnumerable<Contact> contacts, bool ignoreShape = false, double tol = 1e-06) {
            var list = contacts.ToList();
            for(int i = 0; i < list.Count - 1; i++) {
                var next = i + 1;
                if(!GeometryExtensions.AreAligned(list[i], list[next], tol)) continue;
                if(ignoreShape || ShapeExtensions.SameShapeOfSegments(list[i], list[next])) {
                    list[i] = SeriesExtensions.WithGeometry(list[i], (Curve2)new LineSegment { First = GeometryExtensions.GetCenter(list[i]), Second = GeometryExtensions.GetPosition(list[next]) });
                    list.RemoveAt(next);
                    // Stepping i back re-tests the same slot against its new neighbour, so a run
                    // of any length collapses into one segment. Example: three aligned pieces a,
                    // b, c become ab and then abc.
                    i--;
                }
            }
            // With fewer than two segments there is no closing pair to check.
            if(list.Count < 2) return list;
            var last = list.Count - 1;
            // The chain is treated as closed: the last and first segments may also be joined, and
            // the result is stored in slot 0. Only one such wrap-around merge is attempted.
            if(!GeometryExtensions.AreAligned(list[last], list[0], tol)) return list;
            if(ignoreShape || ShapeExtensions.SameShapeOfSegments(list[last], list[0])) {
                list[0] = SeriesExtensions.WithGeometry(list[0], (Curve2)new LineSegment { First = GeometryExtensions.GetCenter(list[last]), Second = GeometryExtensions.GetPosition(list[0]) });
                list.RemoveAt(last);
            }
            return list;
        }
        /// <summary>
        /// Fits a summary frame to the whole region and moves every leaf, at every nesting level,
        /// onto that one frame. With a direction the geometry is moved along that direction.
        /// Without one it is taken straight onto the frame.
        /// </summary>
        public static IPersistable NormalizeToFrame(this IPersistable region, Vector3 direction = null) {
            var frame = ProfileExtensions.Summarize(region, false, 1e-06);
            return ApplyFrameTransform(region, frame, direction);
        }
        /// <summary>
        /// Single contacts get their own frame. When no frame can be formed, the contact comes back
        /// unchanged instead of null.
        /// </summary>
        public static Contact NormalizeToFrame(this Contact contact, Vector3 direction = null) {
            var frame = ProfileExtensions.Summarize(contact, 1e-06);
            return frame == null ? contact : ApplyFrameTransform(contact, frame, direction);
        }
        /// <summary>
        /// Point components have no frame to normalise to and are returned as they are.
        /// </summary>
        public static IComponent NormalizeToFrame(this IComponent component, Vector3 direction = null) {
            return component;
        }
        /// <summary>
        /// The dynamic cast makes the runtime type of item choose among the IComponent, Contact and
        /// IPersistable overloads above.
        /// </summary>
        public static IDescribable NormalizeToFrameDispatch(this IDescribable item, Vector3 direction = null) {
            return (IDescribable)CurveExtensions.NormalizeToFrame((dynamic)item, direction);
        }
        /// <summary>
        /// A null frame yields null, not the input, so callers passing an unchecked frame must test
        /// the result.
        /// </summary>
        public static IComponent ApplyFrameTransform(this IComponent component, Pose frame, Vector3 direction = null) {
            if(frame == null) return null;
            var point = ShapeExtensions.AsPoint(component);
            // Without a direction the point is projected onto the frame's plane. With one it goes
            // through ClipPoint along that direction.
            point = direction == null ? GeometryExtensions2.ProjectPointOntoPlane(point, frame) : GeometryExtensions2.ClipPoint(point, frame, direction);
            return SeriesExtensions.WithGeometry(component, point);
        }
        /// <summary>
        /// Curve version of the same choice: RebaseLoop when no direction is given, DispatchConvert
        /// otherwise.
        /// </summary>
        public static Contact ApplyFrameTransform(this Contact contact, Pose frame, Vector3 direction = null) {
            if(frame == null) return null;
            var curve = ShapeExtensions.AsSegment(contact);
            curve = direction == null ? GeometryExtensions2.RebaseLoop(curve, frame) : GeometryExtensions2.DispatchConvert(curve, frame, direction);
            return SeriesExtensions.WithGeometry(contact, curve);
        }
        /// <summary>
        /// Applies the same frame to all leaves and then recurses into sub-regions, so nested loops
        /// move onto the outer region's frame rather than their own.
        /// </summary>
        public static IPersistable ApplyFrameTransform(this IPersistable region, Pose frame, Vector3 direction = null) {
            if(frame == null) return null;
            var segments = ShapeExtensions.GetLeafNodes(region).Select(leaf => ApplyFrameTransform(leaf, frame, direction)).ToList();
            var result = SeriesExtensions.WithLeafNodes(region, segments);
            var children = new List<IPersistable>();
            foreach(var child in ShapeExtensions.GetSubRegions(result))
                children.Add(ApplyFrameTransform(child, frame, direction));
            result = SeriesExtensions.WithSubRegions(result, children);
            return result;
        }
        /// <summary>
        /// Drops leaves no longer than minLength, stretching the preceding kept leaf to close each
        /// gap, at every nesting level. The region is first passed through ValidateOrFlatten.
        /// </summary>
        public static IPersistable RemoveShortSegments(this IPersistable region, double minLength = 1e-06) {
            var checkedRegion = ValidateOrFlatten(region);
            var segments = DropShortSegments(ShapeExtensions.GetLeafNodes(checkedRegion), minLength).ToList();
            // A region whose leaves are all too short yields null. A child that does so is still
            // added to the children list as null.
            if(!segments.Any()) return null;
            checkedRegion = SeriesExtensions.WithLeafNodes(checkedRegion, segments);
            var children = new List<IPersistable>();
            foreach(var child in ShapeExtensions.GetSubRegions(checkedRegion))
                children.Add(RemoveShortSegments(child, minLength));
            checkedRegion = SeriesExtensions.WithSubRegions(checkedRegion, children);
            return checkedRegion;
        }
        /// <summary>
        /// Filters short leaves while keeping the chain closed. Each kept leaf whose successor,
        /// taken cyclically, was dropped is refit to run from its own start point to the start
        /// point of the next kept leaf.
        /// </summary>
        private static IEnumerable<Contact> DropShortSegments(this IEnumerable<Contact> contacts, double minLength = 1e-06) {
            var longEnough = contacts.Select(contact => ShapeExtensions.GetLength(contact) > minLength).ToList();
            var kept = contacts.Zip(longEnough, (contact, keep) => keep ? contact : null).ToList();
            // Rotating the flags left by one makes position i hold whether leaf i+1 was kept. The
            // last position wraps to the first leaf, so the chain is treated as closed.
            longEnough.Add(longEnough.First());
            longEnough.RemoveAt(0);
            // Each pair is (next leaf kept, this leaf), and pairs for dropped leaves are removed.
            // Example: lengths [5, 0, 3] give flags [T, F, T], rotated [F, T, T], pairs (F, c0)
            // and (T, c2). So c0 is refit to reach c2's start, and c2 stays.
            var pairs = kept.Zip(longEnough, (contact, nextKept) => new Tuple<bool, Contact>(nextKept, contact)).Where(pair => pair.Item2 != null).ToList();
            // When every leaf is too short an empty list comes back, which RemoveShortSegments
            // turns into a null region.
            if(!pairs.Any()) return new List<Contact>();
            var result = new List<Contact>();
            for(int i = 0; i < pairs.Count; i++) {
                if(!pairs[i].Item1) {
                    var curve = ShapeExtensions.AsSegment(pairs[i].Item2);
                    // The modulo makes the last kept leaf look at the first kept leaf.
                    var next = ShapeExtensions.AsSegment(pairs[(i + 1) % pairs.Count].Item2);
                    result.Add(SeriesExtensions.WithGeometry(pairs[i].Item2, FitBetween(curve, GeometryExtensions3.GetValue(curve), GeometryExtensions3.GetValue(next))));
                }else result.Add(pairs[i].Item2);
            }
            return result;
        }
        /// <summary>
        /// Reshapes a curve so it runs from start to end. A line is simply rebuilt between the two
        /// points.
        /// </summary>
        private static Curve2 FitBetween(this Curve2 curve, Vector3D start, Vector3D end) {
            if(curve is LineSegment) return new LineSegment { First = start, Second = end };
            // Other curves are translated so their GetCenter point sits on start, then rotated and
            // scaled about start.
            var moved = GeometryExtensions2.TranslatePrimitive(curve, start - GeometryExtensions.GetCenter(curve));
            var origin = start;
            var tip = GeometryExtensions.GetPosition(moved);
            var current = tip - origin;
            var wanted = end - origin;
            var axis = GeometryExtensions3.Cross(current, wanted);
            // The rotation axis is the cross product of the current and wanted chord vectors.
            // Turning by the signed angle between them about that axis aims the curve's tip at
            // end.
            moved = GeometryExtensions2.DispatchRotation(moved, origin, axis, GeometryExtensions3.SignedVectorAngle(current, wanted, axis));
            // Uniform scale by the chord-length ratio lands the tip on end. Example: a tip 2 away
            // from start with end 3 away gives ratio 1.5 on all three axes.
            var ratio = Math.Sqrt(GeometryExtensions3.DistanceSquared(origin, end) / GeometryExtensions3.DistanceSquared(origin, tip));
            var scale = new Vector3 { X = ratio, Y = ratio, Z = ratio };
            moved = TransformAboutPoint((Contact)moved, origin, scale) as Curve2;
            return moved;
        }
        /// <summary>
        /// Scales a point about origin by the per-axis factors in scale.
        /// </summary>
        public static IComponent TransformAboutPoint(this IComponent component, Vector3D origin, Vector3 scale) {
            return SeriesExtensions.WithGeometry(component, GeometryExtensions2.Scale(ShapeExtensions.AsPoint(component), origin, scale));
        }
        /// <summary>
        /// Contact overload: converts the curve with the same origin and scale.
        /// </summary>
        public static Contact TransformAboutPoint(this Contact contact, Vector3D origin, Vector3 scale) {
            return SeriesExtensions.WithGeometry(contact, GeometryExtensions2.DynamicInvokeConvert(ShapeExtensions.AsSegment(contact), origin, scale));
        }
        /// <summary>
        /// Scales every leaf and every nested sub-region about the same origin, so the region keeps
        /// its shape relative to that fixed point.
        /// </summary>
        public static IPersistable TransformAboutPoint(this IPersistable region, Vector3D origin, Vector3 scale) {
            var segments = new List<Contact>();
            foreach(var leaf in ShapeExtensions.GetLeafNodes(region))
                segments.Add(TransformAboutPoint(leaf, origin, scale));
            var result = SeriesExtensions.WithLeafNodes(region, segments);
            var children = new List<IPersistable>();
            foreach(var child in ShapeExtensions.GetSubRegions(result))
                children.Add(TransformAboutPoint(child, origin, scale));
            result = SeriesExtensions.WithSubRegions(result, children);
            return result;
        }
        /// <summary>
        /// Runtime dispatch to the point, contact or region TransformAboutPoint overload by the
        /// item's actual type.
        /// </summary>
        public static IDescribable TransformAboutPointDispatch(this IDescribable item, Vector3D origin, Vector3 scale) {
            return (IDescribable)CurveExtensions.TransformAboutPoint((dynamic)item, origin, scale);
        }
        /// <summary>
        /// Welds nearly coincident endpoints across all items. Every point of every item is
        /// gathered and clusters closer than tol are collapsed. Each item is then snapped onto the
        /// collapsed points found inside its bounding box.
        /// </summary>
        public static List<IDescribable> SnapAllEndpoints(this List<IDescribable> items, double tol = 1e-06) {
            var result = new List<IDescribable>();
            var points = ShapeExtensions.GatherPointsOfShapes((IEnumerable<IDescribable>)items);
            // Collapsing first gives near-duplicate endpoints of different items one shared point
            // to snap to, so their ends coincide afterwards.
            points = App.Geometry.GeometryExtensions.CollapseClusters(points, tol);
            var tree = GeometryFactory.ToRenderBatch<Vector3D>(points, 16, 16, 60);
            foreach(var item in items) {
                // Only points near the item's bounding box are passed to the snap, and the snap
                // distance is tol itself, so items move by less than tol.
                result.Add(SnapEndpointsDispatch(item, SpatialExtensions.FindNearbyItems<Vector3D>(tree, CurveConversions.ToCurveSet(ShapeExtensions.BoundingBoxDynamic(item)), tol).ToList(), tol));
            }
            return result;
        }
        /// <summary>
        /// Adjusts both ends of a curve to the nearest crossing with the contours of regions within
        /// distance, trimming or extending as needed. Curves no longer than tol are returned with
        /// their geometry unchanged.
        /// </summary>
        public static Contact SplitLongSegment(this Contact contact, IEnumerable<IPersistable> regions, double distance, double tol = 1e-06) {
            var curve = ShapeExtensions.AsSegment(contact);
            if(GeometryExtensions3.LengthDynamic(curve) > tol) {
                // Every region contour is broken into its simple parts so each end can be tested
                // against individual parts.
                var parts = regions.Select(region => ShapeExtensions.ToContourOfRegion(region)).SelectMany(contour => GeometryExtensions3.ExpandInstrument((Curve2)contour)).ToList();
                var ends = new[] { GeometryExtensions3.GetValue(curve), GeometryExtensions3.EndPoint(curve) };
                // Each inner cut sits distance from an end, or at just under half the length when
                // the curve is too short for two such cuts. Example: length 10 and distance 3 give
                // cuts at 3 and 7. Length 4 and distance 3 give offset 2 − tol, so both cuts fall
                // just either side of the middle.
                var offset = GeometryExtensions3.LengthDynamic(curve) < (distance + tol) * 2d ? GeometryExtensions3.LengthDynamic(curve) / 2d - tol : distance;
                var cuts = new List<Vector3D>();
                cuts.Add(GeometryExtensions3.PointAtLength(curve, offset));
                cuts.Add(GeometryExtensions3.PointAtLength(curve, GeometryExtensions3.LengthDynamic(curve) - offset));
                // The curve is lengthened by distance at both ends so crossings beyond the
                // original ends can be found too.
                curve = GeometryExtensions2.ExtendCurve(curve, distance, distance, false, 1e-06);
                // After splitting the lengthened curve at the two cuts, only the end pieces that
                // still touch an original endpoint are kept. Each such piece covers its end's
                // search zone from distance inward to distance outward.
                var pieces = GeometryExtensions2.SplitItem(curve, cuts, 1e-06).Where(piece => ends.Any(end => GeometryExtensions.DistanceDynamic(piece, end) < 1e-06)).ToArray();
                for(int e = 0; e < 2; e++) {
                    Vector3D nearest = null;
                    var best = distance;
                    foreach(var part in parts) {
                        // Among the crossings of this end piece with one contour part, the one
                        // closest to the original endpoint is taken.
                        var hit = ((IEnumerable<Vector3D>)GeometryExtensions.FindPaths((Contact)part, (Contact)pieces[e], tol)).OrderBy(point => GeometryExtensions3.DistanceSquared(point, ends[e])).FirstOrDefault();
                        if(hit != null) {
                            // The best gap starts at distance, so a crossing is only used when
                            // strictly nearer than distance. Otherwise the end is left where it
                            // was.
                            var gap = GeometryExtensions.DistanceBetween((IComponent)hit, (IComponent)ends[e]);
                            if(gap < best) {
                                best = gap;
                                nearest = hit;
                            }
                        }
                    }
                    if(nearest != null) {
                        ends[e] = nearest;
                    }
                }
                // The middle of the lengthened curve picks out the central piece after splitting
                // at the new ends, discarding the overhangs beyond them.
                var middle = GeometryExtensions3.PointAtParameterDynamic(curve, 0.5);
                curve = GeometryExtensions2.SplitItem(curve, ends.ToList(), tol).OrderBy(piece => GeometryExtensions.DistanceBetween((Contact)piece, (IComponent)middle)).First();
            }
            return SeriesExtensions.WithGeometry(contact, curve);
        }
        /// <summary>
        /// Moves each end of a line contact onto the nearest target segment, working in plan (XY)
        /// and keeping the end's original height. Only targets crossing the line at an angle wider
        /// than angle are considered. Non-line contacts are reported and returned unchanged.
        /// </summary>
        public static Contact ExtendEndpointsToTargets(this Contact contact, List<SettingEntry> targets, double distance, double angle, double tol = 1e-06) {
            var line = ShapeExtensions.AsSegment(contact) as LineSegment;
            if(line == null) {
                PolygonClustering.ReportDegenerate();
                return contact;
            }
            // Lines no longer than tol keep their endpoints.
            if(GeometryExtensions3.SquaredSegmentLength(line) > tol * tol) {
                var segments = ToSegments(targets);
                var cosLimit = Math.Cos(angle);
                // Upper bound on |dot| below which two directions count as not parallel, used in
                // the clip test below.
                var parallelLimit = 0.999999;
                var ends = new[] { line.First, line.Second };
                // The direction is taken in plan by zeroing Z before normalising, so sloped lines
                // compare against targets by their horizontal heading only.
                var dir = GeometryExtensions2.Normalize(new Vector3 { X = ends[1].X - ends[0].X, Y = ends[1].Y - ends[0].Y, Z = 0d });
                for(int e = 0; e < 2; e++) {
                    LineSegment nearest = null;
                    var best = distance * distance;
                    var flat = new Vector3D { X = ends[e].X, Y = ends[e].Y, Z = 0d };
                    foreach(var segment in segments) {
                        var segmentDir = GeometryExtensions3.UnitEdgeVector(segment, 1e-06);
                        // Only the XY parts of the two directions are dotted. Targets nearly
                        // parallel to the line (|dot| > cosLimit) are skipped, because the end
                        // should meet a crossing edge, not one running alongside.
                        if(Math.Abs(dir.X * segmentDir.X + dir.Y * segmentDir.Y) <= cosLimit) {
                            // The squared plan distance from the end to the target must not exceed
                            // distance², and ties go to the later target.
                            var gap = GeometryExtensions3.DistanceSquaredToEdge(flat, segment, false);
                            if(gap <= best) {
                                best = gap;
                                nearest = segment;
                            }
                        }
                    }
                    if(nearest != null) {
                        // When the line has a usable plan direction and is not too parallel to the
                        // target, the end slides along that direction onto the target. Otherwise
                        // it is moved to its projection on the target.
                        if(GeometryExtensions3.Magnitude(dir) >= tol && Math.Abs(GeometryExtensions3.Dot(dir, GeometryExtensions3.UnitEdgeVector(nearest, 1e-06))) <= Math.Min(parallelLimit, cosLimit))
                            flat = GeometryExtensions2.ClipPointToSegment(flat, nearest, dir, tol);
                        else
                            flat = GeometryExtensions.Project((Contact)nearest, flat);
                        // The plan position comes from the target, but the height is restored from
                        // the original end.
                        flat.Z = ends[e].Z;
                        ends[e] = flat;
                    }
                }
                // The new ends are written into the existing LineSegment object before it is
                // reattached to the contact.
                line.First = ends[0];
                line.Second = ends[1];
            }
            return SeriesExtensions.WithGeometry(contact, (Curve2)line);
        }
        /// <summary>
        /// Splits contacts into clusters and, inside each cluster, aligns groups of nearby, nearly
        /// parallel edges onto a shared axis. Results are returned in the same order as the input.
        /// </summary>
        public static IEnumerable<Contact> ProcessByCluster(this IEnumerable<Contact> contacts, double distance, double angle = 0d, bool warning = false, double distanceTol = 1e-06, double angleTol = 1e-06) {
            var distance2 = distance * distance;
            // The angle is squared here and compared as angle2 by the helpers.
            var angle2 = angle * angle;
            // First holds the contacts of each cluster and Second the original input positions of
            // those contacts, position by position.
            var clusters = PolygonClustering.PartitionClusters(contacts, distanceTol);
            // Clusters are rewritten in place. MergeMatchingSegments keeps their length and order,
            // so Second still lines up afterwards.
            for(int i = 0; i < clusters.First.Count; i++) {
                clusters.First[i] = MergeMatchingSegments(clusters.First[i], distance2, angle2, warning, distanceTol, angleTol).ToList();
            }
            // Writing each cluster member back through Second restores the input order across
            // clusters.
            var result = new Contact[contacts.Count()];
            for(int i = 0; i < clusters.First.Count; i++) {
                for(int j = 0; j < clusters.First[i].Count; j++)
                    result[clusters.Second[i][j]] = clusters.First[i][j];
            }
            return result;
        }
        /// <summary>
        /// Inside one cluster, links contacts that PolygonClustering.IsNearbyEdge accepts and takes
        /// the connected groups. Each group that yields a merge axis has every member's ends
        /// projected onto that axis. The result keeps the input order and length.
        /// </summary>
        private static IEnumerable<Contact> MergeMatchingSegments(IEnumerable<Contact> contacts, double distance2, double angle2 = 0d, bool warning = false, double distanceTol = 1e-06, double angleTol = 1e-06) {
            // With zero or one contact there is nothing to pair, so the input is returned as is.
            if(!(contacts.Count() > 1)) return contacts;
            var merged = new List<Tuple<Contact, int>>();
            // Each contact is tagged with its position so it can be put back in place after
            // grouping reorders it.
            var indexed = contacts.Select((contact, index) => new Tuple<Contact, int>(contact, index)).ToList();
            var groups = GraphAlgorithms.GroupConnected<Tuple<Contact, int>>(indexed.ToList(), (a, b) => PolygonClustering.IsNearbyEdge(a.Item1, b.Item1, distance2, angle2, distanceTol, angleTol), 1);
            foreach(var group in groups) {
                var axis = PolygonClustering.MergeGroupEdges(group.Select(pair => pair.Item1).ToList(), distance2, angle2, warning, distanceTol, angleTol);
                // A null axis means the group could not be merged, so its members are kept with
                // their geometry unchanged.
                if(axis == null) {
                    merged.AddRange(group);
                }else merged.AddRange(group.Select(pair => {
                    var projected = new LineSegment {
                        First = GeometryExtensions2.ProjectPointOntoLine(GeometryExtensions.GetCenter(pair.Item1), axis),
                        Second = GeometryExtensions2.ProjectPointOntoLine(GeometryExtensions.GetPosition(pair.Item1), axis)
                    };
                    return new Tuple<Contact, int>(SeriesExtensions.WithGeometry(pair.Item1, (Curve2)projected), pair.Item2);
                }).ToList());
            }
            // The array is filled by the saved positions, undoing the grouping order.
            var result = new Contact[merged.Count];
            foreach(var pair in merged) result[pair.Item2] = pair.Item1;
            return result;
        }
        /// <summary>
        /// Moves a whole line contact sideways onto the best parallel target segment in plan,
        /// keeping its heights. A non-line contact is reported and returned unchanged.
        /// </summary>
        public static Contact ShiftToNearestTarget(this Contact contact, List<SettingEntry> targets, double distance, double angle, double tol = 1e-06) {
            var line = ShapeExtensions.AsSegment(contact) as LineSegment;
            if(line == null) {
                PolygonClustering.ReportDegenerate();
                return contact;
            }
            if(GeometryExtensions3.SquaredSegmentLength(line) > tol * tol) {
                var segments = ToSegments(targets);
                var cosLimit = Math.Cos(angle);
                var distance2 = distance * distance;
                var start = new Vector3D { X = line.First.X, Y = line.First.Y, Z = 0d };
                var end = new Vector3D { X = line.Second.X, Y = line.Second.Y, Z = 0d };
                var dir = GeometryExtensions2.Normalize(end - start);
                LineSegment nearest = null;
                // Twice distance² admits any target whose two end gaps each stay within distance²,
                // and the smallest sum wins, with ties going to later targets.
                var best = distance2 * 2d;
                foreach(var segment in segments) {
                    var segmentDir = GeometryExtensions3.UnitEdgeVector(segment, 1e-06);
                    // Here targets must be nearly parallel (|dot| ≥ cosLimit), the opposite of
                    // ExtendEndpointsToTargets, because the line is shifted onto a target rather
                    // than extended to meet one.
                    if(Math.Abs(dir.X * segmentDir.X + dir.Y * segmentDir.Y) >= cosLimit) {
                        var gapStart = GeometryExtensions3.DistanceSquaredToEdge(start, segment, false);
                        var gapEnd = GeometryExtensions3.DistanceSquaredToEdge(end, segment, false);
                        // Both plan endpoints must lie within distance of the target. Example:
                        // distance 0.5 gives distance2 0.25, and gaps 0.04 and 0.09 pass with sum
                        // 0.13.
                        if(gapStart <= distance2 && gapEnd <= distance2) {
                            var sum = gapStart + gapEnd;
                            if(sum <= best) {
                                best = sum;
                                nearest = segment;
                            }
                        }
                    }
                }
                if(nearest != null) {
                    var nearestDir = GeometryExtensions3.UnitEdgeVector(nearest, 1e-06);
                    // The plane normal is the target's direction turned 90° in XY, so the plane is
                    // vertical and passes through the target. The line is then rebased onto it.
                    var plane = new Pose { Normal = new Vector3 { X = -nearestDir.Y, Y = nearestDir.X, Z = 0d }, Location = nearest.First };
                    line = GeometryExtensions2.RebaseSegment(line, plane);
                }
            }
            return SeriesExtensions.WithGeometry(contact, (Curve2)line);
        }
        /// <summary>
        /// Discretises each contact, optionally simplifies and subdivides it, and snaps the
        /// vertices of each curve to the vertices of every other curve. Aligned runs are then
        /// merged again. Curves that end up empty are left out of the result.
        /// </summary>
        public static List<Contact> RefineAndSnapSegments(List<Contact> contacts, double distance, double segmentLength = 0d, double simplify = 0d, double tol = 1e-06) {
            var items = new List<Contact>(contacts);
            var curves = items.Select(contact => ShapeExtensions.AsSegment(contact)).ToList();
            // Curves are discretised first so the later steps can treat them as polylines made of
            // line pieces.
            curves = curves.Select(curve => (Curve2)GeometryExtensions2.DiscretizeDynamic(curve, 2d, 100)).ToList();
            if(simplify > tol) {
                curves = curves.Select(curve => (Curve2)GeometryExtensions2.SimplifyPolygon(curve as Polyline, simplify, 1e-06)).ToList();
            }
            // A segmentLength at or below tol turns subdivision off, and likewise simplify turns
            // simplification off.
            if(segmentLength > tol) curves = Subdivide(curves, segmentLength);
            for(int t = 0; t < curves.Count; t++) {
                for(int u = 0; u < curves.Count; u++) {
                    // The identity test skips a curve snapping to itself.
                    if(ReferenceEquals(curves[u], curves[t])) continue;
                    var snapped = new List<LineSegment>();
                    var parts = GeometryExtensions3.ExpandInstrument(curves[t]).ToList();
                    for(int y = 0; y < parts.Count; y++) {
                        // Each piece of curve t snaps its ends to the vertices of curve u's
                        // periods within distance. Curves are updated in place, so later pairs
                        // snap against geometry already moved by earlier ones.
                        snapped.Add(SnapToGeometries((Contact)parts[y], (IEnumerable<IDescribable>)GeometryExtensions3.ToPeriods(curves[u] as Polyline), distance) as LineSegment);
                    }
                    // The snapped pieces are chained back into one curve, which replaces curve t
                    // for the following comparisons.
                    curves[t] = (Curve2)GeometryFactory.CreatePointChainFromSegments(snapped);
                }
            }
            var result = new List<Contact>();
            for(int i = 0; i < curves.Count; i++) {
                var merged = MergeAlignedSegments(GeometryExtensions3.ExpandInstrument(curves[i]), false, 1e-06);
                // Curves whose merge produced nothing are dropped, so the result can be shorter
                // than contacts and its indices may not match.
                if(merged.Count() != 0) {
                    curves[i] = (Curve2)GeometryFactory.CreatePointChainFromSegments(merged.Cast<LineSegment>().ToList());
                    items[i] = SeriesExtensions.WithGeometry(items[i], curves[i]);
                    result.Add(items[i]);
                    // A surviving curve with a zero-length segment is still returned, but is
                    // reported as unusable.
                    if(ShapeExtensions.HasZeroLengthOfSegment(items[i], 1e-06)) PolygonClustering.ReportUnusable();
                }
            }
            return result;
        }
        /// <summary>
        /// Region counterpart: optionally subdivides each region, snaps each region's vertices to
        /// the points of all other regions, and then merges aligned pieces of each contour.
        /// distance applies to top-level loops and innerDistance to nested ones.
        /// </summary>
        public static List<IPersistable> RefineAndSnapSegments(this List<IPersistable> regions, double distance, double innerDistance, double segmentLength = 0d, double simplify = 0d, bool keepInvalid = false, double tol = 1e-06) {
            var items = new List<IPersistable>(regions);
            if(segmentLength > tol) {
                for(int r = 0; r < items.Count; r++)
                    items[r] = Subdivide(items[r], segmentLength, simplify, tol);
            }
            // The others list is rebuilt on every pass from the current items, so regions snapped
            // earlier are already moved when later regions snap to them.
            for(int t = 0; t < items.Count; t++) {
                var others = new List<IPersistable>(items);
                others.RemoveAt(t);
                // Snapping that leaves a region not closed falls back to the unsnapped region
                // unless keepInvalid is set.
                items[t] = SnapToGeometries(items[t], (IEnumerable<IDescribable>)others, distance, innerDistance, keepInvalid);
            }
            for(int w = 0; w < items.Count; w++) {
                Contact contour = ShapeExtensions.ToContourOfRegion(items[w]);
                var curves = GeometryExtensions3.ExpandInstrument(ShapeExtensions.AsSegment(contour));
                var merged = MergeAlignedSegments(curves, false, 1e-06);
                // The leaves are replaced with the merged contour pieces taken from the whole
                // contour.
                items[w] = SeriesExtensions.WithLeafNodes(items[w], merged.ToList());
                if(ShapeExtensions.HasZeroLengthOfRegion(items[w], 1e-06)) PolygonClustering.ReportUnusable();
            }
            return items;
        }
        /// <summary>
        /// Uses the same distance for outer and nested loops.
        /// </summary>
        public static List<IPersistable> RefineAndSnapSegments(this List<IPersistable> regions, double distance, double segmentLength = 0d, double simplify = 0d, bool keepInvalid = false, double tol = 1e-06) {
            return new List<IPersistable>(RefineAndSnapSegments(regions, distance, distance, segmentLength, simplify, keepInvalid, tol));
        }
        /// <summary>
        /// Cuts every curve into pieces of at most step length: each simple part is divided into
        /// ceil(length / step) equal parameter intervals. Example: a part of length 2.5 with step 1
        /// gives count 3, that is three pieces at parameters 0, 1/3, 2/3 and 1.
        /// </summary>
        private static List<Curve2> Subdivide(this List<Curve2> curves, double step) {
            var result = new List<Curve2>(curves);
            for(int i = 0; i < result.Count; i++) {
                var pieces = new List<LineSegment>();
                if(!(result[i] is Polyline)) {
                    var discretized = GeometryExtensions2.DiscretizeDynamic(result[i], 0d, 100);
                    GeometryExtensions2.ApplyOffset(result[i], discretized);
                }
                var parts = GeometryExtensions3.ExpandInstrument(result[i]).ToList();
                for(int q = 0; q < parts.Count; q++) {
                    // A part of zero length gives count 0, so it adds no pieces.
                    var count = (int)Math.Ceiling(GeometryExtensions3.LengthDynamic(parts[q]) / step);
                    var fraction = 1d / count;
                    for(int t = 0; t < count; t++) {
                        pieces.Add(GeometryFactory.CreateSegment(GeometryExtensions3.PointAtParameterDynamic(parts[q], t * fraction), GeometryExtensions3.PointAtParameterDynamic(parts[q], (t + 1) * fraction)));
                    }
                }
                var polyline = GeometryFactory.CreatePointChainFromSegments(pieces);
                // The new polyline replaces the original curve in the copied list, which is
                // returned while the input list is left unchanged.
                result[i] = GeometryExtensions2.ApplyOffset(result[i], polyline);
            }
            return result;
        }
        /// <summary>
        /// Region version of the subdivision. Each leaf is cut into ceil(length / step) equal
        /// parameter pieces, and the same is done recursively for every sub-region.
        /// </summary>
        private static IPersistable Subdivide(this IPersistable region, double step, double simplify = 0d, double tol = 1e-06) {
            var leaves = ShapeExtensions.GetLeafNodes(region);
            var curves = leaves.Select(leaf => ShapeExtensions.AsSegment(leaf)).ToList();
            // Simplification first chains all leaves into one polyline, so each leaf must be a
            // LineSegment or the cast fails. The simplified polyline's pieces then replace the
            // leaves.
            if(simplify > tol) {
                var polyline = GeometryFactory.CreatePointChainFromSegments(curves.Cast<LineSegment>().ToList());
                polyline = GeometryExtensions2.SimplifyPolygon(polyline, simplify, 1e-06);
                curves = GeometryExtensions3.ExpandInstrument((Curve2)polyline).ToList();
            }
            var pieces = new List<Contact>();
            for(int t = 0; t < curves.Count; t++) {
                var count = (int)Math.Ceiling(GeometryExtensions3.LengthDynamic(curves[t]) / step);
                var fraction = 1d / count;
                for(int w = 0; w < count; w++) {
                    // Each new piece becomes its own leaf, so the leaf count grows with the
                    // subdivision.
                    pieces.Add((Contact)GeometryFactory.CreateSegment(GeometryExtensions3.PointAtParameterDynamic(curves[t], w * fraction), GeometryExtensions3.PointAtParameterDynamic(curves[t], (w + 1) * fraction)));
                }
            }
            var result = SeriesExtensions.WithLeafNodes(region, pieces);
            var children = new List<IPersistable>();
            foreach(var child in ShapeExtensions.GetSubRegions(region))
                children.Add(Subdivide(child, step, simplify, tol));
            result = SeriesExtensions.WithSubRegions(result, children);
            return result;
        }
        /// <summary>
        /// Moves a point to its closest projection onto any boundary, provided that projection is
        /// no farther than distance. Boundaries whose projection is null are skipped.
        /// </summary>
        public static IComponent SnapToNearestBoundary(this IComponent component, IEnumerable<IDescribable> boundaries, double distance, double tol = 1e-06) {
            var distance2 = distance * distance;
            var point = ShapeExtensions.AsPoint(component);
            // The fallback is a deep clone of the input point, so an unsnapped result is a
            // separate object from the input.
            var closest = Cloner.DeepClone<Vector3D>(point);
            var best = distance2;
            foreach(var boundary in boundaries) {
                var projected = GeometryExtensions.ProjectDynamic(boundary, point);
                if(projected == null) continue;
                var gap = GeometryExtensions3.DistanceSquared(point, projected);
                // The <= test lets a later boundary at an equal distance win.
                if(gap <= best) {
                    best = gap;
                    closest = projected;
                }
            }
            return SeriesExtensions.WithGeometry(component, closest);
        }
        /// <summary>
        /// Snaps each endpoint of a line contact to the boundaries independently, so the two ends
        /// may land on different boundaries.
        /// </summary>
        public static Contact SnapToNearestBoundary(this Contact contact, IEnumerable<IDescribable> boundaries, double distance, double tol = 1e-06) {
            var line = ShapeExtensions.AsSegment(contact) as LineSegment;
            if(line == null) {
                PolygonClustering.ReportDegenerate();
                return contact;
            }
            var moved = new LineSegment {
                First = SnapToNearestBoundary((IComponent)line.First, boundaries, distance, tol) as Vector3D,
                Second = SnapToNearestBoundary((IComponent)line.Second, boundaries, distance, tol) as Vector3D
            };
            return SeriesExtensions.WithGeometry(contact, (Curve2)moved);
        }
        /// <summary>
        /// Snaps the start vertex of every leaf to the boundaries and rebuilds the closed chain
        /// from those vertices. Sub-regions use innerDistance. A region with any non-line leaf is
        /// reported and returned unchanged.
        /// </summary>
        public static IPersistable SnapToNearestBoundary(this IPersistable region, IEnumerable<IDescribable> boundaries, double distance, double innerDistance, bool keepInvalid = false, double tol = 1e-06) {
            var leaves = ShapeExtensions.GetLeafNodes(region);
            if(leaves.Any(leaf => !(ShapeExtensions.AsSegment(leaf) is LineSegment))) {
                PolygonClustering.ReportMissing();
                return region;
            }
            var result = SeriesExtensions.WithLeafNodes(region, SnapVertices(leaves, boundaries, distance, tol));
            var children = new List<IPersistable>();
            foreach(var child in ShapeExtensions.GetSubRegions(region))
                children.Add(SnapToNearestBoundary(child, boundaries, innerDistance, innerDistance, keepInvalid, tol));
            result = SeriesExtensions.WithSubRegions(result, children);
            // A result that no longer forms a closed loop is thrown away in favour of the input
            // region unless keepInvalid is set.
            return keepInvalid || ShapeExtensions.IsClosedLoopOfRegion(result, false, 1e-06) ? result : region;
        }
        public static IPersistable SnapToNearestBoundary(this IPersistable region, IEnumerable<IDescribable> boundaries, double distance, bool keepInvalid = false, double tol = 1e-06) {
            return SnapToNearestBoundary(region, boundaries, distance, distance, keepInvalid, tol);
        }
        /// <summary>
        /// Each segment is represented by its start point only. After snapping, segment i runs from
        /// snapped point i to snapped point i+1, wrapping to point 0, so the chain is assumed
        /// closed and stays connected.
        /// </summary>
        private static List<Contact> SnapVertices(this List<Contact> contacts, IEnumerable<IDescribable> boundaries, double distance, double tol = 1e-06) {
            var points = contacts.Select(contact => GeometryExtensions3.GetValue(ShapeExtensions.AsSegment(contact))).ToList();
            for(int i = 0; i < points.Count; i++) {
                points[i] = SnapToNearestBoundary((IComponent)points[i], boundaries, distance, tol) as Vector3D;
            }
            var result = new List<Contact>();
            for(int i = 0; i < contacts.Count; i++) {
                // Example: three segments with snapped starts p0, p1 and p2 become p0→p1, p1→p2
                // and p2→p0, whatever their old end points were.
                result.Add(SeriesExtensions.WithGeometry(contacts[i], (Curve2)new LineSegment { First = points[i], Second = points[(i + 1) % points.Count] }));
            }
            return result;
        }
        /// <summary>
        /// Snaps to the vertices of the given geometries, not to their edges.
        /// </summary>
        public static IComponent SnapToGeometries(this IComponent component, IEnumerable<IDescribable> geometries, double distance) {
            return SnapEndpointsToPoints(component, ShapeExtensions.GatherPointsOfShapes(geometries), distance);
        }
        public static Contact SnapToGeometries(this Contact contact, IEnumerable<IDescribable> geometries, double distance) {
            return SnapEndpointsToPoints(contact, ShapeExtensions.GatherPointsOfShapes(geometries), distance);
        }
        public static IPersistable SnapToGeometries(this IPersistable region, IEnumerable<IDescribable> geometries, double distance, double innerDistance, bool keepInvalid = false) {
            return SnapEndpointsToPoints(region, ShapeExtensions.GatherPointsOfShapes(geometries), distance, innerDistance, keepInvalid);
        }
        public static IPersistable SnapToGeometries(this IPersistable region, IEnumerable<IDescribable> geometries, double distance, bool keepInvalid = false) {
            return SnapToGeometries(region, geometries, distance, distance, keepInvalid);
        }
        /// <summary>
        /// Snaps points to the anchor points that CollectPairwise derives from the targets, moving
        /// in plan only.
        /// </summary>
        public static IEnumerable<IComponent> SnapToReferences(this IEnumerable<IComponent> components, List<SettingEntry> targets, double distance, double tol = 1e-06) {
            var anchors = GeometryExtensions.CollectPairwise(targets, tol);
            return components.Select(component => SnapToAnchors(component, anchors, distance));
        }
        public static IEnumerable<Contact> SnapToReferences(this IEnumerable<Contact> contacts, List<SettingEntry> targets, double distance, double tol = 1e-06) {
            var anchors = GeometryExtensions.CollectPairwise(targets, tol);
            return contacts.Select(contact => SnapToAnchors(contact, anchors, distance));
        }
        public static IEnumerable<IPersistable> SnapToReferences(this IEnumerable<IPersistable> regions, List<SettingEntry> targets, double distance, double innerDistance, bool keepInvalid = false, double tol = 1e-06) {
            var anchors = GeometryExtensions.CollectPairwise(targets, tol);
            var snapped = regions.Select(region => SnapToAnchors(region, anchors, distance, innerDistance, keepInvalid));
            // The check is lazy and runs per element: any snapped region that is not a closed loop
            // is swapped for the input region at the same position.
            return keepInvalid ? snapped : snapped.Select((region, index) => ShapeExtensions.IsClosedLoopOfRegion(region, false, 1e-06) ? region : regions.ElementAt(index));
        }
        public static IEnumerable<IPersistable> SnapToReferences(this IEnumerable<IPersistable> regions, List<SettingEntry> targets, double distance, bool keepInvalid, double tol = 1e-06) {
            return SnapToReferences(regions, targets, distance, distance, keepInvalid, tol);
        }
        /// <summary>
        /// The snap is done on a flattened copy at height 0, so only the plan distance counts and
        /// the original height is put back.
        /// </summary>
        private static IComponent SnapToAnchors(this IComponent component, List<Vector3D> anchors, double distance) {
            var point = ShapeExtensions.AsPoint(component);
            var flat = new Vector3D { X = point.X, Y = point.Y, Z = 0d };
            var snapped = SnapEndpointsToPoints((IComponent)flat, anchors, distance) as Vector3D;
            // The height comes from the input point whatever happened to X and Y.
            snapped.Z = point.Z;
            return SeriesExtensions.WithGeometry(component, snapped);
        }
        private static Contact SnapToAnchors(this Contact contact, List<Vector3D> anchors, double distance) {
            var line = ShapeExtensions.AsSegment(contact) as LineSegment;
            if(line == null) {
                PolygonClustering.ReportDegenerate();
                return contact;
            }
            var moved = new LineSegment {
                First = SnapToAnchors((IComponent)line.First, anchors, distance) as Vector3D,
                Second = SnapToAnchors((IComponent)line.Second, anchors, distance) as Vector3D
            };
            return SeriesExtensions.WithGeometry(contact, (Curve2)moved);
        }
        /// <summary>
        /// On the first non-line leaf the snap stops, the region keeps its original leaves, and the
        /// children are still processed using innerDistance.
        /// </summary>
        private static IPersistable SnapToAnchors(this IPersistable region, List<Vector3D> anchors, double distance, double innerDistance, bool keepInvalid = false) {
            var leaves = ShapeExtensions.GetLeafNodes(region);
            var snapped = new List<Contact>();
            var failed = false;
            foreach(var leaf in leaves) {
                if(!(ShapeExtensions.AsSegment(leaf) is LineSegment)) {
                    failed = true;
                    PolygonClustering.ReportDegenerate();
                    break;
                }
                snapped.Add(SnapToAnchors(leaf, anchors, distance));
            }
            // Children are read from the result, which for a failed level is the untouched region.
            var result = failed ? region : SeriesExtensions.WithLeafNodes(region, snapped);
            var children = new List<IPersistable>();
            foreach(var child in ShapeExtensions.GetSubRegions(result))
                children.Add(SnapToAnchors(child, anchors, innerDistance, innerDistance, keepInvalid));
            result = SeriesExtensions.WithSubRegions(result, children);
            return keepInvalid || ShapeExtensions.IsClosedLoopOfRegion(result, false, 1e-06) ? result : region;
        }
        /// <summary>
        /// Moves a region's edges onto nearly parallel target segments nearby, joining each moved
        /// edge to its neighbours. Sub-regions use the inner distance and angle, and the
        /// closed-loop fallback applies as in the other region snaps.
        /// </summary>
        public static IPersistable ConnectToReferences(this IPersistable region, List<SettingEntry> targets, double distance, double angle, double innerDistance, double innerAngle, bool keepInvalid = false, double tol = 1e-06) {
            var leaves = ShapeExtensions.GetLeafNodes(region);
            if(leaves.Any(leaf => !(ShapeExtensions.AsSegment(leaf) is LineSegment))) {
                PolygonClustering.ReportMissing();
                return region;
            }
            var segments = ToSegments(targets);
            // The region's plane normal comes from a plane fitted to points sampled along its
            // contour. Vertical edges use it as their plan direction.
            var normal = App.Geometry.GeometryExtensions.FitPlane(GeometryExtensions3.SamplePoints(ShapeExtensions.ToContourOfSegments(leaves)), 1e-06).Normal;
            var cosLimit = Math.Cos(angle);
            var distance2 = distance * distance;
            var connected = ConnectSegments(leaves, segments, cosLimit, distance2, normal, tol);
            var result = SeriesExtensions.WithLeafNodes(region, connected);
            var children = new List<IPersistable>();
            foreach(var child in ShapeExtensions.GetSubRegions(region))
                children.Add(ConnectToReferences(child, targets, innerDistance, innerAngle, innerDistance, innerAngle, keepInvalid, tol));
            result = SeriesExtensions.WithSubRegions(result, children);
            return keepInvalid || ShapeExtensions.IsClosedLoopOfRegion(result, false, 1e-06) ? result : region;
        }
        public static IPersistable ConnectToReferences(this IPersistable region, List<SettingEntry> targets, double distance, double angle, bool keepInvalid = false, double tol = 1e-06) {
            return ConnectToReferences(region, targets, distance, angle, distance, angle, keepInvalid, tol);
        }
        /// <summary>
        /// Chooses for each line the best nearly parallel target within distance at both ends,
        /// smallest summed squared gap first. Lines are classed as horizontal or upright, and the
        /// replacements are applied in two passes.
        /// </summary>
        private static List<Contact> ConnectSegments(this List<Contact> contacts, List<LineSegment> targets, double cosLimit, double distance2, Vector3 normal, double tol = 1e-06) {
            var lines = contacts.Select(contact => ShapeExtensions.AsSegment(contact) as LineSegment).ToList();
            var horizontal = new LineSegment[lines.Count];
            var vertical = new LineSegment[lines.Count];
            for(int s = 0; s < lines.Count; s++) {
                var best = distance2 * 2d;
                var dir = GeometryExtensions3.UnitEdgeVector(lines[s], 1e-06);
                // An edge whose direction is within the angle limit of vertical counts as upright.
                // Example: cosLimit 0.95 classes an edge with |dir.Z| = 0.98 as upright.
                var upright = Math.Abs(dir.Z) >= cosLimit;
                // Upright edges have no useful plan direction, so the region normal's plan part
                // stands in for it. Other edges use their own plan direction.
                var flatDir = upright ? GeometryExtensions2.Normalize(new Vector3 { X = normal.X, Y = normal.Y, Z = 0d }) : GeometryExtensions2.Normalize(new Vector3 { X = dir.X, Y = dir.Y, Z = 0d });
                var start = new Vector3D { X = lines[s].First.X, Y = lines[s].First.Y, Z = 0d };
                var end = new Vector3D { X = lines[s].Second.X, Y = lines[s].Second.Y, Z = 0d };
                foreach(var target in targets) {
                    var targetDir = GeometryExtensions3.UnitEdgeVector(target, 1e-06);
                    if(Math.Abs(flatDir.X * targetDir.X + flatDir.Y * targetDir.Y) >= cosLimit) {
                        var gapStart = GeometryExtensions3.DistanceSquaredToEdge(start, target, false);
                        var gapEnd = GeometryExtensions3.DistanceSquaredToEdge(end, target, false);
                        // Both plan endpoints must be within distance of the target, and the sum
                        // of the squared gaps decides between candidates.
                        if(gapStart <= distance2 && gapEnd <= distance2) {
                            var sum = gapStart + gapEnd;
                            if(sum <= best) {
                                best = sum;
                                if(upright) vertical[s] = target; else horizontal[s] = target;
                            }
                        }
                    }
                }
            }
            // Horizontal edges are replaced before vertical ones, so each vertical replacement
            // joins onto corners already moved by the horizontal pass.
            for(int i = 0; i < lines.Count; i++) {
                if(horizontal[i] != null) ReplaceSegment(lines, i, horizontal[i], cosLimit, true, tol);
            }
            for(int i = 0; i < lines.Count; i++) {
                if(vertical[i] != null) ReplaceSegment(lines, i, vertical[i], cosLimit, true, tol);
            }
            var result = new List<Contact>();
            for(int i = 0; i < contacts.Count; i++) {
                result.Add(SeriesExtensions.WithGeometry(contacts[i], (Curve2)lines[i]));
            }
            return result;
        }
        /// <summary>
        /// Puts target in place of lines[index] and rebuilds the previous, current and next lines
        /// so the chain stays connected. The two new corners are where the previous and next lines
        /// meet the target. The outer ends of the neighbours stay fixed. Index arithmetic wraps, so
        /// the list is treated as a closed loop.
        /// </summary>
        private static List<LineSegment> ReplaceSegment(this List<LineSegment> lines, int index, LineSegment target, double cosLimit, bool keepHeights, double tol = 1e-06) {
            var count = lines.Count;
            // Adding count before the modulo keeps the index non-negative. Example: with index 0
            // and count 4, prev is 3 and next is 1.
            var prev = (index + count - 1) % count;
            var next = (index + 1) % count;
            var neighbours = new[] { lines[prev], lines[next] };
            // With keepHeights the neighbours are rebased onto Pose.Forward before the join points
            // are computed, and the original heights are restored at the new corners further down.
            if(keepHeights) neighbours = neighbours.Select(line => GeometryExtensions2.RebaseSegment(line, Pose.Forward)).ToArray();
            var points = new Vector3D[4];
            points[0] = lines[prev].First;
            // The previous line is joined at its end and the next line at its start, matching
            // where each touches the replaced line.
            points[1] = JoinPoint(neighbours[0], target, cosLimit, false, tol);
            points[2] = JoinPoint(neighbours[1], target, cosLimit, true, tol);
            points[3] = lines[next].Second;
            if(keepHeights) {
                // Each new corner takes the height of the neighbour endpoint it replaces.
                points[1].Z = lines[prev].Second.Z;
                points[2].Z = lines[next].First.Z;
            }
            // v runs −1, 0 and 1, writing prev as points[0]→points[1], index as
            // points[1]→points[2], and next as points[2]→points[3].
            for(int v = -1; v < 2; v++) {
                lines[(index + v + count) % count] = new LineSegment { First = points[v + 1], Second = points[v + 2] };
            }
            return lines;
        }
        /// <summary>
        /// Finds where a neighbouring line should meet the target. It uses their intersection when
        /// the two are far enough from parallel, and otherwise the point on the target closest to
        /// the neighbour's touching endpoint.
        /// </summary>
        private static Vector3D JoinPoint(this LineSegment line, LineSegment target, double cosLimit, bool atStart, double tol = 1e-06) {
            var dir = GeometryExtensions3.UnitEdgeVector(line, 1e-06);
            var parallelLimit = 0.999999;
            // The intersection is used only when the neighbour has a usable direction and |dot| is
            // no more than both 0.999999 and cosLimit.
            if(GeometryExtensions3.SquaredMagnitude(dir) > tol * tol && Math.Abs(GeometryExtensions3.Dot(dir, GeometryExtensions3.UnitEdgeVector(target, 1e-06))) <= Math.Min(parallelLimit, cosLimit))
                return GeometryExtensions3.IntersectionPoint(line, target, true, tol, 1e-06);
            // atStart selects the neighbour's first point (used for the next line) or its second
            // point (used for the previous line). In each case this is the endpoint that touched
            // the replaced line.
            return atStart ? GeometryExtensions3.ClosestPoint(target, line.First, true) : GeometryExtensions3.ClosestPoint(target, line.Second, true);
        }
        /// <summary>
        /// Keeps only targets whose Target is a LineSegment. Every other target is reported and
        /// skipped, so the result can be shorter than the input.
        /// </summary>
        private static List<LineSegment> ToSegments(this List<SettingEntry> targets) {
            var segments = new List<LineSegment>();
            foreach(var target in targets) {
                var line = target.Target as LineSegment;
                if(line == null) Logger.Report(StringTable.CachedString1017());
                else segments.Add(line);
            }
            return segments;
        }
        /// <summary>
        /// Moves a point's height to the closest level within tolerance, leaving X and Y as they
        /// are. With no level close enough, the original height is kept.
        /// </summary>
        public static IComponent SnapHeightsToLevels(this IComponent component, List<double> levels, double tolerance) {
            var point = ShapeExtensions.AsPoint(component);
            var height = point.Z;
            var best = tolerance;
            foreach(var level in levels) {
                var gap = Math.Abs(point.Z - level);
                // best starts at tolerance, and the <= test lets later levels win ties. Example: Z
                // 3.02 with levels [3, 3.5] and tolerance 0.05 snaps to 3.
                if(gap <= best) {
                    height = level;
                    best = gap;
                }
            }
            return SeriesExtensions.WithGeometry(component, new Vector3D { X = point.X, Y = point.Y, Z = height });
        }
        /// <summary>
        /// Snaps both endpoint heights independently. A non-line contact is reported and returned
        /// unchanged.
        /// </summary>
        public static Contact SnapHeightsToLevels(this Contact contact, List<double> levels, double tolerance) {
            var line = ShapeExtensions.AsSegment(contact) as LineSegment;
            if(line == null) {
                PolygonClustering.ReportDegenerate();
                return contact;
            }
            var moved = new LineSegment {
                First = SnapHeightsToLevels((IComponent)line.First, levels, tolerance) as Vector3D,
                Second = SnapHeightsToLevels((IComponent)line.Second, levels, tolerance) as Vector3D
            };
            return SeriesExtensions.WithGeometry(contact, (Curve2)moved);
        }
        /// <summary>
        /// Applies the height snap to every leaf and, with innerTolerance, to every sub-region,
        /// subject to the closed-loop fallback.
        /// </summary>
        public static IPersistable SnapHeightsToLevels(this IPersistable region, List<double> levels, double tolerance, double innerTolerance, bool keepInvalid = false) {
            var leaves = ShapeExtensions.GetLeafNodes(region);
            var snapped = new List<Contact>();
            foreach(var leaf in leaves) {
                var moved = SnapHeightsToLevels(leaf, levels, tolerance);
                // A null from the contact snap makes the whole region come back unchanged,
                // children included.
                if(moved == null) {
                    PolygonClustering.ReportMissing();
                    return region;
                }
                snapped.Add(moved);
            }
            var result = SeriesExtensions.WithLeafNodes(region, snapped);
            var children = new List<IPersistable>();
            foreach(var child in ShapeExtensions.GetSubRegions(result))
                children.Add(SnapHeightsToLevels(child, levels, innerTolerance, innerTolerance, keepInvalid));
            result = SeriesExtensions.WithSubRegions(result, children);
            return keepInvalid || ShapeExtensions.IsClosedLoopOfRegion(result, false, 1e-06) ? result : region;
        }
        public static IPersistable SnapHeightsToLevels(this IPersistable region, List<double> levels, double tolerance, bool keepInvalid = false) {
            return SnapHeightsToLevels(region, levels, tolerance, tolerance, keepInvalid);
        }
        /// <summary>
        /// Moves a point to the nearest candidate point only when it is strictly closer than
        /// distance. Otherwise the input component is returned unchanged.
        /// </summary>
        public static IComponent SnapEndpointsToPoints(this IComponent component, List<Vector3D> points, double distance) {
            var point = ShapeExtensions.AsPoint(component);
            var closest = GeometryExtensions3.ClosestPoint(point, (IEnumerable<Vector3D>)points);
            if(closest != null && GeometryExtensions3.DistanceSquared(point, closest) < distance * distance)
                return SeriesExtensions.WithGeometry(component, new Vector3D { X = closest.X, Y = closest.Y, Z = closest.Z });
            return component;
        }
        /// <summary>
        /// For a Contour, each line piece is snapped and the pieces are chained again. For a single
        /// line, the two ends are snapped independently. Any other curve is reported and returned
        /// unchanged.
        /// </summary>
        public static Contact SnapEndpointsToPoints(this Contact contact, List<Vector3D> points, double distance) {
            var curve = ShapeExtensions.AsSegment(contact);
            var contour = curve as Contour;
            if(contour != null) {
                var segments = new List<LineSegment>();
                // The foreach casts every contour piece to LineSegment, so a curved piece throws
                // InvalidCastException.
                foreach(LineSegment segment in GeometryExtensions3.ExpandInstrument((Curve2)contour)) {
                    var snapped = (LineSegment)SnapEndpointsToPoints((Contact)segment, points, distance);
                    // A null snap stops the loop, and the pieces gathered so far still form the
                    // result.
                    if(snapped == null) {
                        PolygonClustering.ReportDegenerate();
                        break;
                    }
                    // Pieces whose two ends snapped onto the same point have zero length and are
                    // dropped from the chain.
                    if(GeometryExtensions3.SegmentLength(snapped) != 0d) segments.Add(snapped);
                }
                var polyline = GeometryFactory.CreatePointChainFromSegments(segments);
                return SeriesExtensions.WithGeometry(contact, (Curve2)polyline);
            }
            var line = curve as LineSegment;
            if(line == null) {
                PolygonClustering.ReportDegenerate();
                return contact;
            }
            var moved = new LineSegment {
                First = SnapEndpointsToPoints((IComponent)line.First, points, distance) as Vector3D,
                Second = SnapEndpointsToPoints((IComponent)line.Second, points, distance) as Vector3D
            };
            return SeriesExtensions.WithGeometry(contact, (Curve2)moved);
        }
        /// <summary>
        /// Snaps every leaf and then every sub-region, which uses innerDistance. The result is
        /// dropped in favour of the input region if it is no longer closed, unless keepInvalid is
        /// set.
        /// </summary>
        public static IPersistable SnapEndpointsToPoints(this IPersistable region, List<Vector3D> points, double distance, double innerDistance, bool keepInvalid = false) {
            var leaves = ShapeExtensions.GetLeafNodes(region);
            var snapped = new List<Contact>();
            var failed = false;
            foreach(var leaf in leaves) {
                var moved = SnapEndpointsToPoints(leaf, points, distance);
                if(moved == null) {
                    failed = true;
                    PolygonClustering.ReportDegenerate();
                    break;
                }
                snapped.Add(moved);
            }
            // If any leaf failed, this level keeps its original leaves, but the children are still
            // snapped.
            var result = SeriesExtensions.WithLeafNodes(region, failed ? leaves : snapped);
            var children = new List<IPersistable>();
            foreach(var child in ShapeExtensions.GetSubRegions(result))
                children.Add(SnapEndpointsToPoints(child, points, innerDistance, innerDistance, keepInvalid));
            result = SeriesExtensions.WithSubRegions(result, children);
            return keepInvalid || ShapeExtensions.IsClosedLoopOfRegion(result, false, 1e-06) ? result : region;
        }
        public static IPersistable SnapEndpointsToPoints(this IPersistable region, List<Vector3D> points, double distance, bool keepInvalid = false) {
            return SnapEndpointsToPoints(region, points, distance, distance, keepInvalid);
        }
        /// <summary>
        /// Runtime dispatch to the point, contact or region overload. The region overload chosen
        /// this way uses the same distance for nested loops.
        /// </summary>
        private static IDescribable SnapEndpointsDispatch(this IDescribable item, List<Vector3D> points, double distance) {
            return (IDescribable)CurveExtensions.SnapEndpointsToPoints((dynamic)item, points, distance);
        }
        /// <summary>
        /// Splits every leaf at the given points, at this level and in every sub-region, with the
        /// same point list throughout.
        /// </summary>
        public static IPersistable SplitAtPoints(this IPersistable region, List<Vector3D> points, double tol = 1e-06) {
            var result = SplitSegments(region, points, tol);
            var children = new List<IPersistable>();
            foreach(var child in ShapeExtensions.GetSubRegions(result))
                children.Add(SplitAtPoints(child, points, tol));
            result = SeriesExtensions.WithSubRegions(result, children);
            return result;
        }
        /// <summary>
        /// Finds where each cutter segment crosses this region's contour and splits the leaves
        /// there. Each sub-region recomputes its crossings from its own contour.
        /// </summary>
        public static IPersistable SplitAtPoints(this IPersistable region, List<LineSegment> cutters, double tol = 1e-06) {
            var contour = ShapeExtensions.ToContourOfRegion(region);
            var points = new List<Vector3D>();
            foreach(var cutter in cutters)
                points.AddRange((IEnumerable<Vector3D>)GeometryExtensions.TraceFromSegment((Contact)contour, cutter, false, tol));
            var result = SplitSegments(region, points, 1e-06);
            var children = new List<IPersistable>();
            foreach(var child in ShapeExtensions.GetSubRegions(result))
                children.Add(SplitAtPoints(child, cutters, tol));
            result = SeriesExtensions.WithSubRegions(result, children);
            return result;
        }
        /// <summary>
        /// Like the cutter version, except the split points come from FindPathsTo between the
        /// region's contour and each boundary, recomputed for every nesting level.
        /// </summary>
        public static IPersistable SplitAtBoundaries(this IPersistable region, IEnumerable<IDescribable> boundaries, double tol = 1e-06) {
            var contour = ShapeExtensions.ToContourOfRegion(region);
            var points = new List<Vector3D>();
            foreach(var boundary in boundaries)
                points.AddRange((IEnumerable<Vector3D>)GeometryExtensions.FindPathsTo((Contact)contour, boundary, tol));
            var result = SplitSegments(region, points, 1e-06);
            var children = new List<IPersistable>();
            foreach(var child in ShapeExtensions.GetSubRegions(result))
                children.Add(SplitAtBoundaries(child, boundaries, tol));
            result = SeriesExtensions.WithSubRegions(result, children);
            return result;
        }
        /// <summary>
        /// Replaces each leaf with the pieces PolygonClustering.SplitByPoints returns for it,
        /// keeping their order. Sub-regions are not touched here, so the callers handle recursion.
        /// </summary>
        private static IPersistable SplitSegments(this IPersistable region, List<Vector3D> points, double tol = 1e-06) {
            var pieces = new List<Contact>();
            foreach(var leaf in ShapeExtensions.GetLeafNodes(region))
                pieces.AddRange((IEnumerable<Contact>)PolygonClustering.SplitByPoints(leaf, points, tol));
            return SeriesExtensions.WithLeafNodes(region, pieces);
        }
    }
}
