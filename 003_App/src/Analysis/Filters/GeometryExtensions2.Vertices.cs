/*
 * Static extension helpers for orders, batches, records, polylines and points. They classify and
 * validate geometry, read height ranges, build weighted shapes and convert between types. Heights
 * come from sampled outline points, rounded to three decimals, and feed the range-matching
 * methods. Shape building turns an order and its batches into area-weighted plans and merges them
 * with Aggregator.CombineWeighted. Many methods log a StringTable message and return false, null
 * or -1 on null input instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Aggregation;
using App.Core;
using App.Instruments;
using App.Portfolio;
using App.Profiles;
using Chains;
using Charting.Filters;
using Charting.Panels;
using Contouring.Model;
using Contouring.Text;
using Diagnostics2;
using Entities;
using Geometry;
using Geometry.Model;
using GeometryExtensions;
using Spatial;
using PointTools = Geometry.GeometryExtensions2;

namespace Analysis.Filters {
    public static partial class GeometryExtensions2 {

        /// <summary>
        /// Splits orders into isolated and intersecting ones by probing 0.01 above and below each
        /// outline's centroid along its polygon normal. Each probe that matches a group adds one
        /// hit, so a single group matching both probes already gives two hits and marks the order
        /// as intersecting. The break leaves only the group loop; the outer loop goes on to the
        /// next order.
        /// </summary>
        public static Pair<List<Order>, List<Order>> PartitionByIntersections(this List<Order> orders) {
            var groups = GroupByName(orders);
            var intersecting = new List<Order>();
            var isolated = new List<Order>();
            foreach (var order in orders) {
                var normal = GeometryExtensions3.PolygonNormal((Curve2)GetOutline(order), 0.000001);
                var center = GeometryExtensions3.Centroid((Curve2)GetOutline(order), 0.000001);
                var above = center + 0.01 * normal;
                var below = center - 0.01 * normal;
                var hits = 0;
                foreach (var group in groups) {
                    if (AtomListMatchesSite(group, above, false, 0.000001)) {
                        hits++;
                        if (hits > 1) {
                            break;
                        }
                    }
                    if (AtomListMatchesSite(group, below, false, 0.000001)) {
                        hits++;
                        if (hits > 1) {
                            break;
                        }
                    }
                }
                if (hits > 1) intersecting.Add(order);
                else isolated.Add(order);
            }
            // First holds the isolated orders and Second the intersecting ones, each in input
            // order.
            return new Pair<List<Order>, List<Order>> {
                First = isolated,
                Second = intersecting
            };
        }

        /// <summary>
        /// Compares sampled outline points: the counts must match and every point of the first must
        /// be found in the second. Containment is checked in one direction only. A null argument
        /// gives false.
        /// </summary>
        public static bool HasSameGeometry(this Order first, Order second) {
            if (first == null || second == null) return false;
            var firstPoints = GeometryExtensions3.SamplePoints(GetOutline(first));
            var secondPoints = GeometryExtensions3.SamplePoints(GetOutline(second));
            if (firstPoints.Count != secondPoints.Count) return false;
            var same = true;
            // The &= keeps checking after a miss, so every point is tested even once the result is
            // already false.
            foreach (var point in firstPoints) same &= ListContainsSite(secondPoints, point);
            return same;
        }

        /// <summary>
        /// An order is usable unless it is null or its Priority is Excluded or Ignored; every other
        /// kind gives true.
        /// </summary>
        public static bool IsUsable(this Order order) {
            if (order == null) {
                Logger.LogError(StringTable.UsableCheckNull()); return false;
            }
            if (order.Priority != FeatureKind.Excluded) return !(order.Priority == FeatureKind.Ignored);
            else return false;
        }


        /// <summary>
        /// Uses the sign of the 2D cross product of Start→End with Start→point; only a strictly
        /// positive value counts as left, so collinear points give false. Example: segment
        /// (0,0)→(1,0) and point (0,1) give 1·1 − 0·0 = 1, so the result is true.
        /// </summary>
        public static bool IsLeftOfSegment(this Segment segment, Point2 point) {
            if (segment == null) {
                Logger.LogError(StringTable.SegmentSideNullSegment());
                return false;
            }
            if (point == null) {
                Logger.LogError(StringTable.SegmentSideNullPoint());
                return false;
            }
            return (segment.End.X - segment.Start.X) * (point.Y - segment.Start.Y) - (segment.End.Y - segment.Start.Y) * (point.X - segment.Start.X) > 0;
        }

        /// <summary>
        /// True only when both the minimum and maximum sampled heights lie within measure.Weight ±
        /// tolerance. The heights are rounded to three decimals first, so a minimum of 9.9999995
        /// becomes 10.0 before it is compared.
        /// </summary>
        public static bool LiesWithinRange(this Polyline polyline, NamedMeasure measure, double tolerance = 1e-6) {
            if (polyline == null || measure == null) {
                Logger.LogError(StringTable.RangeCheckNull());
                return false;
            }
            var minHeight = polyline.GetMinHeight(3);
            var maxHeight = polyline.GetMaxHeight(3);
            if (minHeight >= measure.Weight - tolerance) return maxHeight <= measure.Weight + tolerance;
            else return false;
        }

        /// <summary>
        /// Marked and Flagged are the only kinds treated as marked; the list is rebuilt on every
        /// call.
        /// </summary>
        public static bool IsMarkedKind(this FeatureKind kind) => new List<FeatureKind>() { FeatureKind.Marked, FeatureKind.Flagged }.Contains(kind);

        public static bool IsMarkedKind(this Order order) {
            if (order == null) {
                Logger.LogError(StringTable.MarkedKindNull());
                return false;
            }
            return order.Priority.IsMarkedKind();
        }

        /// <summary>
        /// The checks run in a fixed order: a missing Required entry gives false, then any Direct
        /// entry gives true, then a missing Optional entry gives false. Only after that does the
        /// Profile entry decide.
        /// </summary>
        public static bool HasMatchingEdges(this Holding holding) {
            if (holding == null) {
                Logger.LogError(StringTable.EdgeMatchNull());
                return false;
            }
            if (holding.Entries.Where(e => e.Role == Candidate.RoleKind.Required).FirstOrDefault() == null) return false;
            if (holding.Entries.Where(e => e.Role == Candidate.RoleKind.Direct).FirstOrDefault() != null) return true;
            if (holding.Entries.Where(e => e.Role == Candidate.RoleKind.Optional).FirstOrDefault() == null) return false;
            // The result is false when no Profile entry exists or when that entry is not
            // ExtendedProfileParameters.
            return (holding.Entries.Where(e => e.Role == Candidate.RoleKind.Profile).FirstOrDefault() as ExtendedProfileParameters)?.Kappa > 0;
        }

        /// <summary>
        /// Unwraps the inner point and gives false when either the wrapper or its Point is null.
        /// </summary>
        public static bool HasMatchingEdges(this WeightedPoint point) {
            if (point == null || point.Point == null) return false;
            return point.Point.HasMatchingEdges();
        }

        /// <summary>
        /// Sorts records into five lists: valid, self-intersecting, near-zero area, open, and no
        /// Style. A record can land in several of the intersecting, flat and open lists at once; it
        /// goes into valid only when it fails none of those checks. Null records are skipped, and a
        /// null list gives null.
        /// </summary>
        public static Quint<List<Record>, List<Record>, List<Record>, List<Record>, List<Record>> ClassifyByDistance(this List<Record> records, double intersectionTolerance = 0.000001, double areaTolerance = 0.000001, double closureTolerance = 0.000001) {
            if (records == null) {
                Logger.LogError(StringTable.ClassifyNull()); return null;
            }
            var valid = new List<Record>();
            var intersecting = new List<Record>();
            var flat = new List<Record>();
            var open = new List<Record>();
            var empty = new List<Record>();
            foreach (var record in records) {
                if (record == null) continue;
                // A record without Style goes only into the empty list, because the area and
                // closure checks below both read Style.
                if (record.Style == null) {
                    empty.Add(record); continue;
                }
                var isValid = true;
                if (NodeAccess.IsSelfIntersecting(record, intersectionTolerance)) {
                    intersecting.Add(record);
                    isValid = false;
                }
                var area = NodeAccess.ComputeArea(record.Style);
                // Counts as flat when |area| ≤ areaTolerance. Example: with the default 1e-6, an
                // area of −5e-7 is flat.
                if (area >= 0 - areaTolerance && area <= 0 + areaTolerance) {
                    flat.Add(record);
                    isValid = false;
                }
                if (!GeometryExtensions3.IsClosedCurve(record.Style, closureTolerance)) {
                    open.Add(record);
                    isValid = false;
                }
                if (isValid) valid.Add(record);
            }
            return new Quint<List<Record>, List<Record>, List<Record>, List<Record>, List<Record>>() {
                First = valid,
                Second = intersecting,
                Third = flat,
                Fourth = open,
                Fifth = empty
            };
        }

        /// <summary>
        /// Reads X as latitude, Y as longitude, Z as altitude and W as time zone. Each must fall in
        /// its inclusive range, and the first failing bound logs its own message and gives false.
        /// </summary>
        public static bool IsWithinGeoBounds(this App.Reporting.Vector location) {
            if (location == null) {
                Logger.LogError(StringTable.GeoBoundsNull());
                return false;
            }
            var latitude = location.X;
            if (latitude < -90 || latitude > 90) {
                Logger.LogError(StringTable.LatitudeOutOfRange());
                return false;
            }
            var longitude = location.Y;
            if (longitude < -180 || longitude > 180) {
                Logger.LogError(StringTable.LongitudeOutOfRange());
                return false;
            }
            var altitude = location.Z;
            if (altitude < -413 || altitude > 8848) {
                Logger.LogError(StringTable.AltitudeOutOfRange());
                return false;
            }
            var timeZone = location.W;
            if (timeZone < -12 || timeZone > 12) {
                Logger.LogError(StringTable.TimeZoneOutOfRange());
                return false;
            }
            return true;
        }

        /// <summary>
        /// Takes the order's rounded min and max heights into a HeightBounds and returns the first
        /// measure its Matches accepts, or null when none does. The order's null check comes before
        /// measures is used.
        /// </summary>
        public static NamedMeasure FindMatchingRange(this Order order, IEnumerable<NamedMeasure> measures) {
            HeightBounds bounds = new HeightBounds();
            if (order == null) {
                Logger.LogError(StringTable.MatchingRangeNull()); return null;
            }
            bounds.lower = order.GetMinHeight(3);
            bounds.upper = order.GetMaxHeight(3);
            return measures.Where(new Func<NamedMeasure, bool>(bounds.Matches)).FirstOrDefault();
        }

        /// <summary>
        /// Returns the measure only when every sampled point of the best-solution outline lies
        /// strictly inside Weight ± 1e-6. The loop starts from true, so an outline with no sampled
        /// points also returns the measure. A null outline gives null.
        /// </summary>
        public static NamedMeasure FindMatchingRange(this List<Order> orders, NamedMeasure measure) {
            var outline = orders.FindBestSolution(0.000001);
            if (outline == null) return null;
            var points = GeometryExtensions3.SamplePoints(outline);
            var level = true;
            foreach (var point in points) level &= point.Z > measure.Weight - 0.000001 && point.Z < measure.Weight + 0.000001;
            if (!level) return null;
            return measure;
        }

        /// <summary>
        /// Tries the measures in list order and returns the first one the single-measure overload
        /// accepts, or null.
        /// </summary>
        public static NamedMeasure FindMatchingRange(this List<Order> orders, List<NamedMeasure> measures) {
            foreach (var measure in measures) {
                var match = orders.FindMatchingRange(measure);
                if (match != null) return match;
            }
            return null;
        }

        /// <summary>
        /// Filters to NamedMeasure items before casting, so the as-cast should not yield null for a
        /// filtered item.
        /// </summary>
        public static List<NamedMeasure> CastToRanges(this List<IResettable> items) {
            items = items.FilterOfType(typeof(NamedMeasure));
            var measures = new List<NamedMeasure>();
            foreach (var item in items) measures.Add(item as NamedMeasure);
            return measures;
        }

        public static bool IsSamePoint(this Point2 first, Point2 second) {
            if (first == null || second == null) {
                Logger.LogError(StringTable.SamePointNull()); return false;
            }
            var same = false;
            if (first.X == second.X) {
                if (first.Y == second.Y) same = true;
                else if (first.Z == second.Z) same = true;
            } else if (first.Y == second.Y && first.Z == second.Z) same = true;
            return same;
        }

        /// <summary>
        /// A stamp weight below 1e-6 counts as missing. With no batches the stamp's plan is
        /// returned directly. Otherwise the stamp's weight is the order area minus each batch area.
        /// Example: an order of area 100 with batches of 30 and 20 gives weights [50, 30, 20].
        /// </summary>
        public static HoldingSet ToShape(this Order order) {
            if (order == null) {
                Logger.LogError(StringTable.ShapeOrderNull()); return null;
            }
            if (order.Stamp == null || order.Stamp.ToWeight() < 0.000001) {
                Logger.LogError(StringTable.ShapeStampMissing()); return null;
            }
            var plan = order.Stamp.ToPlanDynamic();
            if (order.Batches == null || order.Batches.Count == 0) return plan;
            var plans = new List<HoldingSet> { plan };
            // Weight 0 belongs to the stamp plan and is reduced in the loop as each batch's area
            // is added.
            var weights = new List<double> {
                    order.GetArea()
                };
            foreach (var batch in order.Batches) {
                plans.Add(batch.ToShape());
                var area = batch.GetArea();
                weights.Add(area);
                weights[0] -= area;
            }
            return Aggregator.CombineWeighted(plans, weights, null);
        }

        /// <summary>
        /// Footer weight is the extra-shelf area, or the whole outline area when there are no extra
        /// shelves, times the footer weight. Header weight covers the remaining area times the
        /// header weight. Example: outline 100, extra shelves 40, footer 2 and header 3 give footer
        /// 80 and header 180.
        /// </summary>
        public static HoldingSet ToShape(this Batch batch) {
            if (batch == null) {
                Logger.LogError(StringTable.ShapeBatchNull()); return null;
            }
            if (batch.Footer == null && batch.Header == null) {
                Logger.LogError(StringTable.ShapeBatchEmpty()); return null;
            }
            var plans = new List<HoldingSet>();
            var weights = new List<double>();
            var footerWeight = 0.0;
            var headerWeight = 0.0;
            if (batch.Footer != null) {
                if (batch.ExtraShelves != null && batch.ExtraShelves.Count > 0) {
                    var extraArea = GeometryExtensions3.Area((Curve2)batch.ExtraShelves.GetOutline(), 0.000001);
                    footerWeight = extraArea * batch.Footer.ToWeight();
                    // Without extra shelves the footer covers the whole outline, so a header plan
                    // added below carries zero weight unless there is no footer.
                    headerWeight = (GeometryExtensions3.Area((Curve2)batch.GetOutline(), 0.000001) - extraArea) * batch.Header.ToWeight();
                } else footerWeight = GeometryExtensions3.Area((Curve2)batch.GetOutline(), 0.000001) * batch.Footer.ToWeight();
            } else headerWeight = GeometryExtensions3.Area((Curve2)batch.GetOutline(), 0.000001) * batch.Header.ToWeight();
            // Plans are added header first, then footer, and only when their own weight exceeds
            // 1e-6. This keeps plans and weights aligned index by index for CombineWeighted.
            if (batch.Header != null && batch.Header.ToWeight() > 0.000001) {
                plans.Add(batch.Header.ToPlanDynamic());
                weights.Add(headerWeight);
            }
            if (batch.Footer != null && batch.Footer.ToWeight() > 0.000001) {
                plans.Add(batch.Footer.ToPlanDynamic());
                weights.Add(footerWeight);
            }
            if (plans.Count == 0) {
                Logger.LogError(StringTable.ShapeNoWeights()); return null;
            }
            return Aggregator.CombineWeighted(plans, weights, null);
        }

        /// <summary>
        /// Starts from −1e10, so a polyline with no sampled points returns that value. Example: Z
        /// values 1.2344 and 2.71828 give 2.718 with the default three digits.
        /// </summary>
        public static double GetMaxHeight(this Polyline polyline, int digits = 3) {
            var points = GeometryExtensions3.SamplePoints(polyline);
            var max = -10000000000.0;
            foreach (var point in points) max = Math.Max(max, point.Z);
            return Math.Round(max, digits);
        }

        /// <summary>
        /// A null order gives -1, which is a valid height, so callers cannot tell it apart from a
        /// real result.
        /// </summary>
        public static double GetMaxHeight(this Order order, int digits = 3) {
            if (order == null) {
                Logger.LogError(StringTable.MaxHeightOrderNull()); return -1;
            }
            return order.GetOutline().GetMaxHeight(digits);
        }

        public static double GetMaxHeight(this Batch batch, int digits = 3) {
            if (batch == null) {
                Logger.LogError(StringTable.MaxHeightBatchNull()); return -1;
            }
            return batch.GetOutline().GetMaxHeight(digits);
        }

        /// <summary>
        /// Mirror of GetMaxHeight: starts from 1e10 and keeps the smallest sampled Z, rounded to
        /// digits.
        /// </summary>
        public static double GetMinHeight(this Polyline polyline, int digits = 3) {
            var points = GeometryExtensions3.SamplePoints(polyline);
            var min = 10000000000.0;
            foreach (var point in points) min = Math.Min(min, point.Z);
            return Math.Round(min, digits);
        }

        public static double GetMinHeight(this Order order, int digits = 3) {
            if (order == null) {
                Logger.LogError(StringTable.MinHeightOrderNull()); return -1;
            }
            return order.GetOutline().GetMinHeight(digits);
        }

        public static double GetMinHeight(this Batch batch, int digits = 3) {
            if (batch == null) {
                Logger.LogError(StringTable.MinHeightBatchNull()); return -1;
            }
            return batch.GetOutline().GetMinHeight(digits);
        }

        public static Spatial.Shape CreateVertex(this Order order) => new Batch();

        public static bool IsHollowRegion(this Order order, List<Order> others, double tolerance = 0.000001) {
            if (order == null) {
                Logger.LogError(StringTable.HollowRegionNull());
                return false;
            }
            return order.GetOutline().IsHollowRegion(others, tolerance);
        }

        /// <summary>
        /// Picks a probe point, first the intersection midpoint, then the centroid, then the mean
        /// of deduplicated points, and gives false if none exists. It also gives false for an open
        /// polyline or one with fewer than three vertices. It then tests a point 0.01 along the
        /// region's normal against the other orders and returns true only when none of them
        /// matches.
        /// </summary>
        public static bool IsHollowRegion(this Polyline polyline, List<Order> others, double tolerance = 0.000001) {
            var probes = new List<Point2>();
            var probe = GeometryExtensions3.FindIntersectionMidpoint(polyline, false, tolerance);
            if (probe == null) probe = GeometryExtensions3.Centroid((Curve2)polyline, 0.000001);
            if (probe == null) probe = GeometryExtensions3.Mean(PointTools.RemoveDuplicates(polyline.Points, 0.000001));
            if (probe == null) return false;
            // Contains below checks this first probe even if probe is moved later.
            probes.Add(probe);
            if (!GeometryExtensions3.IsClosed2(polyline, 0.000001)) return false;
            var vertices = GeometryExtensions3.GetVertices((Curve2)polyline, tolerance, 0.000001);
            if (vertices.Count < 3) return false;
            // The plane comes from the first three vertices. Its normal is flipped to match the
            // counterclockwise orientation, so "above" is consistent whichever way the vertices
            // run.
            var plane = CurveFactory.CreateLine(vertices[0], vertices[1], vertices[2]);
            if (!GeometryExtensions3.IsCounterClockwise((Curve2)polyline, plane.Normal, tolerance)) plane.Normal = -plane.Normal;
            if (!GeometryExtensions3.Contains(polyline, probes, false, tolerance)) {
                var closest = GeometryExtensions3.ClosestPoint(polyline, probe);
                var direction = new Vector();
                // closest − probe points from the outside probe toward the boundary. Stepping
                // 0.001 further along it from closest lands just past the boundary, away from the
                // original probe.
                if (GeometryExtensions3.Distance(closest, probe) > 0.000000001) direction = closest - probe;
                else {
                    // When the probe sits on the boundary there is no direction to use, so the
                    // segment direction crossed with the normal gives a perpendicular in the plane
                    // instead.
                    var segment = GeometryExtensions3.FindMatchingLeaf(polyline, closest);
                    direction = GeometryExtensions3.Cross(CurveExtensions2.Normalize(segment.Start - segment.End), plane.Normal);
                }
                probe = CurveExtensions2.Translate(closest, CurveExtensions2.Normalize(direction) * 0.001);
            }
            if (AtomListMatchesSite(others, CurveExtensions2.Translate(probe, plane.Normal * 0.01), false, 0.000001)) return false;
            return true;
        }

        public static List<List<Order>> RemoveDegenerate(this List<List<Order>> groups) {
            var kept = new List<List<Order>>();
            foreach (var group in groups) if (!IsWellConnected(group, 0.000001)) kept.Add(group);
            return kept;
        }

        /// <summary>
        /// Wraps the type in a TypeFilter and keeps the entities its Matches accepts, in their
        /// original order.
        /// </summary>
        public static List<Entity> FilterByType(this List<Entity> entities, Type type) {
            var filter = new TypeFilter();
            filter.targetType = type;
            var matches = Enumerable.Where<Entity>(entities, new Func<Entity, bool>(filter.Matches));
            return Enumerable.ToList<Entity>(matches);
        }

        /// <summary>
        /// Same filter-then-cast pattern as CastToRanges, for Batch items.
        /// </summary>
        public static List<Batch> CastToVertices(this List<IResettable> items) {
            items = items.FilterOfType(typeof(Batch));
            var batches = new List<Batch>();
            foreach (var item in items) batches.Add(item as Batch);
            return batches;
        }

        /// <summary>
        /// Flattens every order's Batches into one list and skips orders whose Batches is null.
        /// </summary>
        public static List<Batch> CollectVertices(this List<Order> orders) {
            var batches = new List<Batch>();
            foreach (var order in orders) if (order.Batches != null) batches.AddRange(order.Batches);
            return batches;
        }

        /// <summary>
        /// Builds one Batch per leaf. Name comes from Title and Shelves from the resolved source
        /// elements. ExtraShelves is set only when the segment collection is non-null; otherwise it
        /// keeps the value the new Batch starts with.
        /// </summary>
        public static List<Batch> ToVertices(this List<Leaf> leaves) {
            var batches = new List<Batch>();
            foreach (var leaf in leaves) {
                var batch = new Batch();
                batch.Name = leaf.Title;
                batch.Shelves = ToShelves(GeometryExtensions3.ResolveElements(leaf.Source));
                var segments = GeometryExtensions3.CollectSegmentsDynamic(leaf.Source);
                if (segments != null) batch.ExtraShelves = ToShelves(GeometryExtensions3.CollectSegmentsDynamic(leaf.Source));
                // FilteredTarget leaves are marked Filtered and all others Plain.
                batch.Status = leaf is FilteredTarget ? ComponentFlag.Filtered : ComponentFlag.Plain;
                batches.Add(batch);
            }
            return batches;
        }

        /// <summary>
        /// Measures the horizontal direction of the outline's normal against a reference vector in
        /// the XY plane. The reference sits π/2 past offset, so offset 0 gives (0, 1, 0).
        /// </summary>
        public static Double? GetBearing(this Entity entity, double offset = 0, bool clockwise = false) {
            if (entity == null) {
                Logger.LogError(StringTable.BearingNull()); return null;
            }
            offset = offset + Math.PI * 0.5;
            var origin = CurveFactory.CreatePoint(0, 0, 0);
            var up = CurveFactory.CreateVector(0, 0, 1);
            var axis = CurveFactory.CreateLine(origin, up);
            var reference = CurveFactory.CreateVector(Math.Cos(offset), Math.Sin(offset), 0);
            var normal = GeometryExtensions3.PolygonNormal((Curve2)entity.GetOutline(), 0.000001);
            // A normal with no X or Y part has no horizontal direction, so no bearing can be
            // measured and the method gives null.
            if (normal.X == 0 && normal.Y == 0) {
                Logger.LogError(StringTable.BearingVertical()); return null;
            }
            // Dropping Z projects the normal onto the XY plane before the angle is measured.
            normal.Z = 0;
            // The clockwise branch measures the dihedral angle about the vertical axis and
            // subtracts it from 2π. The other branch returns the arc angle between reference and
            // normal directly.
            return clockwise ? Math.PI * 2 - GeometryExtensions3.DihedralAngle(reference, normal, axis) : GeometryExtensions3.ArcAngle(reference, normal);
        }

        /// <summary>
        /// Converts the outline to coordinates, casts each to Coordinate and returns a new list; a
        /// null batch gives null.
        /// </summary>
        public static List<Coordinate> GetCoordinates(this Batch batch) {
            if (batch == null) {
                Logger.LogError(StringTable.CoordinatesBatchNull()); return null;
            }
            return GetOutline(batch).ToCoordinates().Cast<Coordinate>().ToList();
        }

        public static List<Coordinate> GetCoordinates(this Order order) {
            if (order == null) {
                Logger.LogError(StringTable.CoordinatesOrderNull()); return null;
            }
            return order.GetOutline().ToCoordinates().Cast<Coordinate>().ToList();
        }

        /// <summary>
        /// Records take their coordinates from Style rather than from an outline, unlike the batch
        /// and order overloads.
        /// </summary>
        public static List<Coordinate> GetCoordinates(this Record record) {
            if (record == null) {
                Logger.LogError(StringTable.CoordinatesRecordNull()); return null;
            }
            return record.Style.ToCoordinates().Cast<Coordinate>().ToList();
        }
    }
}
