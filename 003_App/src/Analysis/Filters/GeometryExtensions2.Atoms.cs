using System;
using System.Collections.Generic;
using System.Linq;
using App.Core;
using App.Graph;
using Contouring.Model;
using Contouring.Sampling;
using Contouring.Text;
using Diagnostics2;
using Entities;
using Extensions2;
using Geometry;
using Geometry.Model;
using ObjectComparison;

namespace Analysis.Filters {
    public static partial class GeometryExtensions2 {

        /// <summary>
        /// Each of the ten lists comes from its own pass over orders, so the input is scanned ten
        /// times and each list keeps the input order; whether slots overlap or cover every order
        /// depends only on the ten predicates.
        /// </summary>
        public static TenSlotRecord<List<Order>, List<Order>, List<Order>, List<Order>, List<Order>, List<Order>, List<Order>, List<Order>, List<Order>, List<Order>> PartitionAtomVariants(this List<Order> orders) {
            var first = orders.Where(IsOrderInSlot1).ToList();
            var second = orders.Where(IsOrderInSlot2).ToList();
            var third = orders.Where(IsOrderInSlot3).ToList();
            var fourth = orders.Where(IsOrderInSlot4).ToList();
            var fifth = orders.Where(IsOrderInSlot5).ToList();
            var sixth = orders.Where(IsOrderInSlot6).ToList();
            var seventh = orders.Where(IsOrderInSlot7).ToList();
            var eighth = orders.Where(IsOrderInSlot8).ToList();
            var ninth = orders.Where(IsOrderInSlot9).ToList();
            var tenth = orders.Where(IsOrderInSlot10).ToList();
            return new TenSlotRecord<List<Order>, List<Order>, List<Order>, List<Order>, List<Order>, List<Order>, List<Order>, List<Order>, List<Order>, List<Order>>() {
                First = first, Second = second, Third = third, Fourth = fourth, Fifth = fifth,
                Sixth = sixth, Seventh = seventh, Eighth = eighth, Ninth = ninth, Tenth = tenth
            };
        }

        /// <summary>
        /// Mirrors the Order overload for batches, using the IsBatchInSlot predicates.
        /// </summary>
        public static TenSlotRecord<List<Batch>, List<Batch>, List<Batch>, List<Batch>, List<Batch>, List<Batch>, List<Batch>, List<Batch>, List<Batch>, List<Batch>> PartitionAtomVariants(this List<Batch> batches) {
            var first = batches.Where(IsBatchInSlot1).ToList();
            var second = batches.Where(IsBatchInSlot2).ToList();
            var third = batches.Where(IsBatchInSlot3).ToList();
            var fourth = batches.Where(IsBatchInSlot4).ToList();
            var fifth = batches.Where(IsBatchInSlot5).ToList();
            var sixth = batches.Where(IsBatchInSlot6).ToList();
            var seventh = batches.Where(IsBatchInSlot7).ToList();
            var eighth = batches.Where(IsBatchInSlot8).ToList();
            var ninth = batches.Where(IsBatchInSlot9).ToList();
            var tenth = batches.Where(IsBatchInSlot10).ToList();
            return new TenSlotRecord<List<Batch>, List<Batch>, List<Batch>, List<Batch>, List<Batch>, List<Batch>, List<Batch>, List<Batch>, List<Batch>, List<Batch>>() {
                First = first, Second = second, Third = third, Fourth = fourth, Fifth = fifth,
                Sixth = sixth, Seventh = seventh, Eighth = eighth, Ninth = ninth, Tenth = tenth
            };
        }

        /// <summary>
        /// Ignores both arguments and returns true for any pair, nulls included.
        /// </summary>
        public static bool BondsAlwaysMatch(this Shelf first, Shelf second) => true;

        public static bool IsEquivalentAtom(this Order first, Order second) {
            // Only the six named members are compared, and numeric differences within 0.000001 are
            // not counted as differences.
            var options = new QueryConfig() {
                Includes = new List<string>() { StringTable.OrderCompareMember1(), StringTable.OrderCompareMember2(), StringTable.OrderCompareMember3(), StringTable.GetString211(), StringTable.GetString185(), StringTable.GetString369() },
                Threshold = 0.000001
            };
            var b = ComparisonExtensions.GetDifferenceMap(first, second, options);
            // A null difference map is read as "no differences", so the pair counts as equivalent.
            if (b == null) {
                return true;
            }
            return !b.Any();
        }

        public static bool IsEquivalentAtomVariant(this Batch first, Batch second) {
            var options = new QueryConfig() {
                Includes = new List<string>() { StringTable.BatchCompareMember1(), StringTable.BatchCompareMember2(), StringTable.BatchCompareMember3(), StringTable.GetString211(), StringTable.GetString185(), StringTable.GetString369() },
                Threshold = 0.000001
            };
            var b = ComparisonExtensions.GetDifferenceMap(first, second, options);
            if (b == null) {
                return true;
            }
            return !b.Any();
        }

        /// <summary>
        /// Either side null gives false, so two nulls never match; otherwise only Id4 is compared
        /// with ==.
        /// </summary>
        public static bool HasSameSiteId(this Entry first, Entry second) {
            if (first == null || second == null) return false;
            return first.Id4 == second.Id4;
        }
        
        /// <summary>
        /// Same scheme as IsEquivalentAtom, but with one record member plus the three shared
        /// members.
        /// </summary>
        public static bool IsEquivalentBond(this Record first, Record second) {
            var options = new QueryConfig() {
                Includes = new List<string>() { StringTable.RecordCompareMember(), StringTable.GetString211(), StringTable.GetString185(), StringTable.GetString369() },
                Threshold = 0.000001
            };
            var b = ComparisonExtensions.GetDifferenceMap(first, second, options);
            if (b == null) {
                return true;
            }
            return !b.Any();
        }
        
        /// <summary>
        /// Returns -1 for null and for any runtime type other than Order, Batch or Curve3; the
        /// height methods it calls also use -1 for their own null case.
        /// </summary>
        public static double ToDoubleDynamic(this Entity entity) {
            if (entity == null) {
                Logger.LogError(StringTable.NullEntityError());
                return -1;
            }
            // Order is tested before Batch and Curve3, so an entity matching several patterns is
            // measured as an Order.
            object value = entity;
            if (value is Order order) return order.ComputeAtomValue();
            if (value is Batch batch) return batch.ComputeAtomVariantValue();
            if (value is Curve3 curve) return curve.ComputeDifference();
            return -1;
        }

        public static double ComputeAtomValue(this Order order) {
            if (order == null) {
                Logger.LogError(StringTable.NullOrderError());
                return -1;
            }
            // The outline's polyline is cast to Curve3 and measured by its vertical extent, so a
            // flat outline gives 0.
            return ((Curve3)ToPolyline(order)).ComputeDifference();
        }

        public static double ComputeAtomVariantValue(this Batch batch) {
            if (batch == null) {
                Logger.LogError(StringTable.NullBatchError());
                return -1;
            }
            return ((Curve3)ToPolyline(batch)).ComputeDifference();
        }

        /// <summary>
        /// The result is the Z extent of the bounding box, e.g. Min.Z 2.0 and Max.Z 5.5 give 3.5.
        /// </summary>
        public static double ComputeDifference(this Curve3 curve) {
            if (curve == null) {
                Logger.LogError(StringTable.NullCurveError());
                return -1;
            }
            var stuff = GeometryExtensions3.GetBoundingBox(curve);
            return stuff.Max.Z - stuff.Min.Z;
        }

        /// <summary>
        /// Excludes order itself by Id, so a copy sharing its Id is also left out. The result keeps
        /// the order of orders.
        /// </summary>
        public static List<Order> FindNeighbors(this Order order, List<Order> orders) {
            var outit = new List<Order>();
            foreach (var t in orders) {
                // Neighbors are kept in the order they appear in orders; each candidate is tested
                // once with AreAdjacent.
                if (order.Id != t.Id && AdjacencyExtensions.AreAdjacent(order, t)) outit.Add(t);
            }
            return outit;
        }

        /// <summary>
        /// Converts the entity's outline to a polyline, builds a plane from its first three
        /// vertices and returns the angle between that plane's direction and the Z axis in degrees.
        /// </summary>
        public static double ComputeAngleDegrees(this Entity entity) {
            if (entity == null) {
                Logger.LogError(StringTable.NullAngleEntityError());
                return -1;
            }
            // The vertex list must hold at least three points, because indices 0 to 2 are read
            // next.
            var narrowedStuff = GeometryExtensions3.GetVertices((Curve2)ToPolyline(entity), 0.000001, 0.000001);
            var plane = CurveFactory.FromPoints(narrowedStuff[0], narrowedStuff[1], narrowedStuff[2]);
            var axis = CurveFactory.CreateVector(0, 0, 1);
            // ArcAngle's radians are scaled by 180/π, e.g. π/4 becomes 45.
            return GeometryExtensions3.ArcAngle(plane.Direction, axis) * 180 / Math.PI;
        }

        public static List<ShapeModel.Shape> GetBondedItems(this Order order) {
            if (order == null) {
                Logger.LogError(StringTable.NullBondedOrderError());
                // Unlike the measuring methods, a null order yields null here, not an empty list.
                return null;
            }
            // Each batch is cast to ShapeModel.Shape through Cast, which throws if an element
            // cannot be converted.
            return order.Batches.Cast<ShapeModel.Shape>().ToList();
        }

        /// <summary>
        /// Sorts orders into eight warning buckets: 0 single kinds whose note count is not exactly
        /// one, 1 marked or unlinked kinds that carry any notes, 2 double kinds whose note count is
        /// not two, 3 two identical notes, 4 area below minArea, 5 some item shorter than minItemLength, 6 open
        /// outline, 7 self-crossing outline. An order may land in several buckets; the result
        /// always holds eight lists, empty ones included.
        /// </summary>
        public static List<List<Order>> ClassifyAtoms(this List<Order> orders, double minArea = 0.15, double minItemLength = 0.15) {
            // All eight buckets are created up front so callers can index 0 to 7 even when nothing
            // is flagged.
            var s = new List<List<Order>>();
            for (var i = 0; i < 8; i++) s.Add(new List<Order>());
            foreach (var t in orders) {
                // Single kinds expect exactly one note; zero or two or more notes put the order in
                // bucket 0.
                if (t.Priority == FeatureKind.SingleA || t.Priority == FeatureKind.SingleB || t.Priority == FeatureKind.SingleC ||
                    t.Priority == FeatureKind.SingleD || t.Priority == FeatureKind.SingleE || t.Priority == FeatureKind.SingleF ||
                    t.Priority == FeatureKind.SingleG)
                    if (t.Notes.Count != 1) s[0].Add(t);
                // Marked or unlinked kinds expect no notes, so even one note lands the order in
                // bucket 1.
                if (IsMarkedKind(t.Priority) || t.Priority == FeatureKind.Unlinked)
                    if (t.Notes.Count != 0) s[1].Add(t);
                if (t.Priority == FeatureKind.DoubleA || t.Priority == FeatureKind.DoubleB || t.Priority == FeatureKind.DoubleC || t.Priority == FeatureKind.DoubleD)
                    if (t.Notes.Count != 2) s[2].Add(t);
                // Only a two-note list is checked for duplicates, and the two notes are compared
                // with ==.
                if (t.Notes.Count == 2 && t.Notes[0] == t.Notes[1]) s[3].Add(t);
                // Small area and short items are exclusive: items are measured only when the area
                // reaches minArea, so an order with area 0.1 goes to bucket 4 and its items are
                // never checked.
                if (GeometryExtensions3.Area((Curve2)ToPolyline(t), 0.000001) < minArea)
                    s[4].Add(t);
                else {
                    foreach (var p in t.Items) {
                        if (GeometryExtensions3.GetLength(ToPolyline(p)) < minItemLength) {
                            s[5].Add(t);
                            // Stops at the first short item so an order is added to bucket 5 at
                            // most once.
                            break;
                        }
                    }
                }
                // The closed and self-crossing tests run for every order, whatever its area.
                if (!GeometryExtensions3.IsClosed2(ToPolyline(t), 0.000001)) s[6].Add(t);
                if (GeometryExtensions3.HasSelfIntersection(ToPolyline(t), 0.000001)) s[7].Add(t);
            }

            // Each warning is logged once per non-empty bucket after the loop, not once per order.
            if (s[0].Count > 0) Logger.LogWarning(StringTable.WrongSingleNoteCountWarning());
            if (s[1].Count > 0) Logger.LogWarning(StringTable.UnexpectedNotesWarning());
            if (s[2].Count > 0) Logger.LogWarning(StringTable.WrongDoubleNoteCountWarning());
            if (s[3].Count > 0) Logger.LogWarning(StringTable.DuplicateNotesWarning());
            if (s[4].Count > 0) Logger.LogWarning(StringTable.SmallAreaWarning());
            if (s[5].Count > 0) Logger.LogWarning(StringTable.ShortItemWarning());
            if (s[6].Count > 0) Logger.LogWarning(StringTable.OpenOutlineWarning());
            if (s[7].Count > 0) Logger.LogWarning(StringTable.SelfIntersectionWarning());
            return s;
        }
         
        /// <summary>
        /// True only when every edge is matched within tolerance by at least one other edge, so each
        /// boundary is shared by two outlines. An empty list has no edges and counts as connected;
        /// a single closed outline is never connected.
        /// </summary>
        public static bool IsWellConnected(this List<Order> orders, double tolerance = 0.000001) {
            var allEdges = new List<Segment>();
            foreach (var t in orders) allEdges.AddRange(GetSegments(t));
            // Distinct uses the segments' own equality, while the count below uses the tolerance,
            // so near-equal duplicates are each checked rather than merged.
            var halfUsedEdges = allEdges.Distinct().ToList();
            foreach (var p in halfUsedEdges) {
                // Every unique edge is compared with all edges, so the cost grows with the square
                // of the edge count.
                var sameEdges = allEdges.Where(z => z.IsAlmostEqualTo(p, tolerance)).ToList();
                // An edge always matches itself, so a count below two means no other edge shares
                // it; two squares sharing one side still fail on their outer sides.
                if (sameEdges.Count < 2) return false;
            }
            return true; 
        }

        /// <summary>
        /// Returns true at the first inner list holding an order with the same Id and the same
        /// GetRevision value; the object identity of the order does not matter.
        /// </summary>
        public static bool GroupContainsAtom(this List<List<Order>> groups, Order order) {
            foreach (var p in groups) {
                if (p.Where(z => z.Id == order.Id && z.GetRevision() == order.GetRevision()).FirstOrDefault() != null) return true;
            }

            return false;
        }

        /// <summary>
        /// Uses IsAlmostEqualTo with its default tolerance, so near-equal points count as present.
        /// </summary>
        public static bool ListContainsSite(this List<Point2> points, Point2 point) {
            return points.Where(z => z.IsAlmostEqualTo(point)).FirstOrDefault() != null;
        }
        /// <summary>
        /// includeBoundary and tolerance are passed unchanged to the point-in-outline test; tolerance is the distance
        /// tolerance.
        /// </summary>
        public static bool AtomMatchesSite(this Order order, Point2 point, bool includeBoundary = false, double tolerance = 0.000001) {
            // A null order or point gives false without logging, unlike the list version.
            if (order == null || point == null) return false;
            // Wrapping the order in a one-element list reuses the list check for a single outline.
            return new List<Order>() { order }.AtomListMatchesSite(point, includeBoundary, tolerance);
        }

        public static bool AtomListMatchesSite(this List<Order> orders, Point2 point, bool includeBoundary = false, double tolerance = 0.000001) {
            if (orders == null) {
                Logger.LogError(StringTable.NullOrderListError());
                return false;
            }
            // Every order becomes one polyline, and all of them are passed to ContainsPoints
            // together.
            var cry = new List<Polyline>();
            foreach (var t in orders) cry.Add(ToPolyline(t));
            // Only one point is queried, so the first result is the answer for that point.
            return GeometryExtensions3.ContainsPoints(cry, new List<Point2>() { point }, includeBoundary, tolerance).First();
        }

        public static List<bool> AtomListMatchesSites(this List<Order> orders, List<Point2> points, bool includeBoundary = false, double tolerance = 0.000001) {
            if (orders == null) {
                Logger.LogError(StringTable.NullOrderListError());
                // A null list gives a single false, not one entry per point in points.
                return new List<bool>() { false };
            }
            var setOfRoofs = new List<Polyline>();
            foreach (var t in orders) setOfRoofs.Add(ToPolyline(t));
            // The result list comes straight from ContainsPoints for the whole points list with
            // the same boundary and tolerance settings.
            return GeometryExtensions3.ContainsPoints(setOfRoofs, points, includeBoundary, tolerance);
        }

        /// <summary>
        /// The explicit cast to IPinHolder throws if the record does not implement it; ab, ac and
        /// af are passed through unchanged.
        /// </summary>
        public static List<bool> BondMatchesSites(this Record record, double ab, List<Point2> ac, bool af = false) => PinHolderExtensions.Contains((IPinHolder) record, ab, ac, af);

        /// <summary>
        /// Two null-checked outlines are compared as polylines by AreCollinearChains with a
        /// 0.000001 tolerance.
        /// </summary>
        public static bool IsSamePosition(this Order first, Order second) {
            if (first == null || second == null) {
                Logger.LogError(StringTable.NullPositionPairError());
                return false;
            }
            return GeometryExtensions3.AreCollinearChains(ToPolyline(first), ToPolyline(second), 0.000001);
        }
    }
}
