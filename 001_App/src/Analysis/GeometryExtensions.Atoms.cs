/*
 * Provides extension methods that compare, measure, classify and partition orders, shipments,
 * documents and containers, mostly by turning each item into a polyline with ToPolyline and
 * handing it to the geometry helpers. The equivalence checks build a tag query, ask the diffing
 * helper for grouped differences, and treat a null or empty result as equal. ClassifyAtoms and the
 * two PartitionAtoms overloads each run every item through a fixed set of independent tests and
 * return one list per test. The point tests gather polylines and pass them, with the points and a
 * tolerance, to a single region check. On a null main argument, most methods log an error and
 * return a fixed fallback such as -1, false or null instead of throwing.
 */
namespace Analysis {
    public static partial class GeometryExtensions {
        public static bool IsNeighborEquivalent(this App.Models4.Record first, App.Models4.Record second) {
            return true;
        }
        /// <summary>
        /// Two orders count as equivalent when the diff over the listed tags finds nothing. The
        /// list holds three order-specific keys plus three keys shared with the shipment and
        /// document checks. Weight 1e-06 is passed through to the diffing helper. A null result and
        /// an empty dictionary both mean "no differences", so either one gives true.
        /// </summary>
        public static bool IsEquivalent(this App.Models4.Order first, App.Models4.Order second) {
            App.Contracts3.DefaultQuery query = new App.Contracts3.DefaultQuery(){IncludedTags = new System.Collections.Generic.List<string>(){Resources.StringTable.OrderCompareKey1(), Resources.StringTable.OrderCompareKey2(), Resources.StringTable.OrderCompareKey3(), Resources.StringTable.Text280(), Resources.StringTable.Text255(), Resources.StringTable.GetCachedText432()}, Weight = 1e-06};
            System.Collections.Generic.Dictionary<string, System.Tuple<object, object>> differences = Diffing.ComparisonExtensions.GroupDifferences(first, second, query);
            // Any() on the dictionary's key/value pairs is true as soon as one tag differs. The
            // null test comes first so that a null result never reaches Any.
            bool equivalent = differences == null || !System.Linq.Enumerable.Any<System.Collections.Generic.KeyValuePair<string, System.Tuple<object, object>>>((System.Collections.Generic.IEnumerable<System.Collections.Generic.KeyValuePair<string, System.Tuple<object, object>>>)differences);
            return equivalent;
        }
        /// <summary>
        /// Works the same way as the order check but with three shipment-specific keys in front of
        /// the three shared keys, so changing a shared key changes all three equivalence checks
        /// together.
        /// </summary>
        public static bool IsEquivalentFragment(this App.Models4.Shipment first, App.Models4.Shipment second) {
            App.Contracts3.DefaultQuery query = new App.Contracts3.DefaultQuery(){IncludedTags = new System.Collections.Generic.List<string>(){Resources.StringTable.ShipmentCompareKey1(), Resources.StringTable.ShipmentCompareKey2(), Resources.StringTable.ShipmentCompareKey3(), Resources.StringTable.Text280(), Resources.StringTable.Text255(), Resources.StringTable.GetCachedText432()}, Weight = 1e-06};
            System.Collections.Generic.Dictionary<string, System.Tuple<object, object>> differences = Diffing.ComparisonExtensions.GroupDifferences(first, second, query);
            bool equivalent = differences == null || !System.Linq.Enumerable.Any<System.Collections.Generic.KeyValuePair<string, System.Tuple<object, object>>>((System.Collections.Generic.IEnumerable<System.Collections.Generic.KeyValuePair<string, System.Tuple<object, object>>>)differences);
            return equivalent;
        }
        /// <summary>
        /// Both arguments must be non-null; when either one is null, including when both are, the
        /// answer is false. Otherwise only Rank is compared, so items with the same Rank match
        /// whatever else differs.
        /// </summary>
        public static bool IsSameVertex(this App.Results.ResultItem first, App.Results.ResultItem second) {
            if (first == null || second == null) return false; else return first.Rank == second.Rank;
        }
        /// <summary>
        /// The document check uses one document-specific key plus the three shared keys, and
        /// otherwise follows the same diff-then-empty test as the order and shipment checks.
        /// </summary>
        public static bool IsStructureEquivalent(this App.Models4.Document2 first, App.Models4.Document2 second) {
            App.Contracts3.DefaultQuery query = new App.Contracts3.DefaultQuery(){IncludedTags = new System.Collections.Generic.List<string>(){Resources.StringTable.DocumentCompareKey(), Resources.StringTable.Text280(), Resources.StringTable.Text255(), Resources.StringTable.GetCachedText432()}, Weight = 1e-06};
            System.Collections.Generic.Dictionary<string, System.Tuple<object, object>> differences = Diffing.ComparisonExtensions.GroupDifferences(first, second, query);
            bool equivalent = differences == null || !System.Linq.Enumerable.Any<System.Collections.Generic.KeyValuePair<string, System.Tuple<object, object>>>((System.Collections.Generic.IEnumerable<System.Collections.Generic.KeyValuePair<string, System.Tuple<object, object>>>)differences);
            return equivalent;
        }
        /// <summary>
        /// A null container logs an error and returns the sentinel -1. Otherwise the argument is
        /// cast to dynamic, so overload resolution happens at run time and picks the
        /// ComputeDistance overload that best matches the container's actual type.
        /// </summary>
        public static double ComputeDistance(this Elements2.Container container) {
            if (container == null) {
                Diagnostics.Logger.Error(Resources.StringTable.NullContainerDistanceMessage());
                return -1d;
            } else return ComputeDistance((dynamic)container);
        }
        /// <summary>
        /// The order is converted to a polyline, cast to Curve2 and measured by ComputeLineLength,
        /// so the result is whatever that method reports for the curve. A null order gives -1, the
        /// same sentinel that ComputeLineLength returns for a null curve.
        /// </summary>
        public static double ComputeDistance(this App.Models4.Order order) {
            if (order == null) {
                Diagnostics.Logger.Error(Resources.StringTable.NullOrderDistanceMessage());
                return -1d;
            } else return ComputeLineLength((Geometry.Curve2)ToPolyline(order));
        }
        /// <summary>
        /// Follows the same path as the order overload: polyline, then a cast to Curve2, then
        /// ComputeLineLength. A null shipment is logged and gives -1.
        /// </summary>
        public static double ComputeDistance(this App.Models4.Shipment shipment) {
            if (shipment == null) {
                Diagnostics.Logger.Error(Resources.StringTable.NullShipmentDistanceMessage());
                return -1d;
            } else return ComputeLineLength((Geometry.Curve2)ToPolyline(shipment));
        }
        /// <summary>
        /// The value returned is the curve's bounding-box extent along Z (Max.Z minus Min.Z), not
        /// the length along the curve. For example, a curve running from z = 2 to z = 5 returns 3
        /// however long it is in plan, and a curve lying flat in one plane of constant Z returns 0.
        /// </summary>
        public static double ComputeLineLength(this Geometry.Curve2 curve) {
            if (curve == null) {
                Diagnostics.Logger.Error(Resources.StringTable.NullCurveLengthMessage());
                return -1d;
            } else {
                Geometry.BoundingBox bounds = App.Geometry.GeometryExtensions3.DynamicBounds(curve);
                return bounds.Max.Z - bounds.Min.Z;
            }
        }
        /// <summary>
        /// Keeps each candidate whose UniqueId differs from the order's and that
        /// Relations.AreConnected reports as connected to it. The test by id stops the order from
        /// matching itself even when it appears in the list. Candidates keep their input order, and
        /// duplicates in the list stay duplicated. A null order or a null list throws when it is
        /// dereferenced.
        /// </summary>
        public static System.Collections.Generic.List<App.Models4.Order> SelectRelatedAtoms(this App.Models4.Order order, System.Collections.Generic.List<App.Models4.Order> candidates) {
            System.Collections.Generic.List<App.Models4.Order> related = new System.Collections.Generic.List<App.Models4.Order>();
            foreach (App.Models4.Order candidate in candidates) {
                if (order.UniqueId != candidate.UniqueId && Relations.AreConnected(order, candidate)) related.Add(candidate);
            }
            return related;
        }
        /// <summary>
        /// A null container is logged and gives -1. Otherwise the polyline's vertices define a
        /// plane through the first three vertices, and the result is the angle between that plane's
        /// normal and the +Z axis.
        /// </summary>
        public static double ComputeAngle(this Elements2.Container container) {
            if (container == null) {
                Diagnostics.Logger.Error(Resources.StringTable.NullContainerAngleMessage());
                return -1d;
            } else {
                Geometry.Polyline polyline = ToPolyline(container);
                // The list must hold at least three vertices, since indexes 0, 1 and 2 are read
                // next; with fewer, the list indexer throws ArgumentOutOfRangeException.
                System.Collections.Generic.List<Geometry.Vector3D> vertices = App.Geometry.GeometryExtensions3.ToVertexList((Geometry.Contour)polyline, 1e-06, 1e-06);
                Geometry.Pose plane = App.Geometry.GeometryFactory.CreatePlaneFromPoints(vertices[0], vertices[1], vertices[2]);
                Geometry.Vector3 up = App.Geometry.GeometryFactory.CreateVector(0d, 0d, 1d);
                // 57.29577951308232 is 180/π, so a radian angle becomes degrees here. A horizontal
                // plane, whose normal is parallel to Z, gives 0, and a plane with its normal at
                // π/2 radians to Z gives 90.
                return App.Geometry.GeometryExtensions3.VectorAngle(plane.Normal, up) * 57.29577951308232;
            }
        }
        /// <summary>
        /// Returns a new list holding each element of order.Shipments cast to IPersistable. Cast
        /// throws InvalidCastException on an element that is not IPersistable. A null order is
        /// logged and gives null rather than an empty list, so callers must check for null.
        /// </summary>
        public static System.Collections.Generic.List<Records4.IPersistable> GetBondedMembers(this App.Models4.Order order) {
            if (order == null) {
                Diagnostics.Logger.Error(Resources.StringTable.NullOrderMembersMessage());
                return null;
            } else return System.Linq.Enumerable.ToList<Records4.IPersistable>(System.Linq.Enumerable.Cast<Records4.IPersistable>((System.Collections.IEnumerable)order.Shipments));
        }
        /// <summary>
        /// Returns exactly eight lists, in a fixed order, one per test. One order can land in
        /// several lists because the tests are independent, with one exception: the small-area list
        /// (4) and the short-segment list (5) never both receive the same order. A warning is
        /// logged for each non-empty list once all orders are tested.
        /// </summary>
        public static System.Collections.Generic.List<System.Collections.Generic.List<App.Models4.Order>> ClassifyAtoms(this System.Collections.Generic.List<App.Models4.Order> orders, double minArea = 0.15, double minSegmentLength = 0.15) {
            System.Collections.Generic.List<System.Collections.Generic.List<App.Models4.Order>> groups = new System.Collections.Generic.List<System.Collections.Generic.List<App.Models4.Order>>();
            for (int index = 0; index < 8; index++) groups.Add(new System.Collections.Generic.List<App.Models4.Order>());
            foreach (App.Models4.Order order in orders) {
                // List 0 takes orders whose Priority is one of seven codes and that do not have
                // exactly one note. An order with zero or two notes still qualifies.
                if ((order.Priority == App.Models4.UnitCode.YK || order.Priority == App.Models4.UnitCode.Yo || order.Priority == App.Models4.UnitCode.Yi || order.Priority == App.Models4.UnitCode.Yj || order.Priority == App.Models4.UnitCode.YL || order.Priority == App.Models4.UnitCode.YN || order.Priority == App.Models4.UnitCode.Yn) && !(order.Notes.Count == 1)) groups[0].Add(order);
                // List 1 takes orders of a kind accepted by IsSupportedKind, or of kind Yl, that
                // have at least one note.
                if ((IsSupportedKind(order.Priority) || order.Priority == App.Models4.UnitCode.Yl) && order.Notes.Count != 0) groups[1].Add(order);
                // List 2 takes orders whose Priority is one of four codes and that do not have
                // exactly two notes.
                if ((order.Priority == App.Models4.UnitCode.YH || order.Priority == App.Models4.UnitCode.YP || order.Priority == App.Models4.UnitCode.YJ || order.Priority == App.Models4.UnitCode.Ym) && !(order.Notes.Count == 2)) groups[2].Add(order);
                // List 3 takes orders with exactly two notes that compare equal with ==. The count
                // check comes first, so Notes[1] is only read when it exists.
                if (order.Notes.Count == 2 && order.Notes[0] == order.Notes[1]) groups[3].Add(order);
                // An order whose area is below minArea goes to list 4, and its segments are then
                // not checked. Only larger orders go on to the segment test. With the default
                // 0.15, an area of 0.1 lands in list 4 alone, while an area of 2.0 with one line
                // of path length 0.05 lands in list 5.
                if (App.Geometry.GeometryExtensions3.Area((Geometry.Contour)ToPolyline(order), 1e-06) < minArea) groups[4].Add(order); else {
                    foreach (App.Models4.Record line in order.Lines) {
                        // break stops the search at the first short line, so an order is added to
                        // list 5 at most once however many of its lines are short.
                        if (App.Geometry.GeometryExtensions3.PathLength(ToPolyline(line)) < minSegmentLength) {
                            groups[5].Add(order);
                            break;
                        }
                    }
                }
                // Lists 6 and 7 are filled for every order, whatever the area result; they hold
                // orders not closed within 1e-06 and orders reported as self-intersecting.
                if (!App.Geometry.GeometryExtensions3.IsClosed2(ToPolyline(order), 1e-06)) groups[6].Add(order);
                if (App.Geometry.GeometryExtensions3.IsSelfIntersectingDynamic(ToPolyline(order), 1e-06)) groups[7].Add(order);
            }
            // A warning is logged once per non-empty list, not once per order, and each list has
            // its own message.
            if (groups[0].Count > 0) Diagnostics.Logger.Warning(Resources.StringTable.ClassificationMessage1());
            if (groups[1].Count > 0) Diagnostics.Logger.Warning(Resources.StringTable.ClassificationMessage2());
            if (groups[2].Count > 0) Diagnostics.Logger.Warning(Resources.StringTable.ClassificationMessage3());
            if (groups[3].Count > 0) Diagnostics.Logger.Warning(Resources.StringTable.ClassificationMessage4());
            if (groups[4].Count > 0) Diagnostics.Logger.Warning(Resources.StringTable.ClassificationMessage5());
            if (groups[5].Count > 0) Diagnostics.Logger.Warning(Resources.StringTable.ClassificationMessage6());
            if (groups[6].Count > 0) Diagnostics.Logger.Warning(Resources.StringTable.ClassificationMessage7());
            if (groups[7].Count > 0) Diagnostics.Logger.Warning(Resources.StringTable.ClassificationMessage8());
            return groups;
        }
        /// <summary>
        /// Returns true only when every distinct segment produced by the orders has at least two
        /// matches among all segments. The scope holding the tolerance is created once and shared
        /// by every filter. An empty input has no segments to test, so the result is true.
        /// </summary>
        public static bool HasRedundantContacts(this System.Collections.Generic.List<App.Models4.Order> orders, double tolerance = 1e-06) {
            GeometryExtensions.Scope scope = new GeometryExtensions.Scope();
            scope.Weight = tolerance;
            System.Collections.Generic.List<Geometry.LineSegment> segments = new System.Collections.Generic.List<Geometry.LineSegment>();
            foreach (App.Models4.Order order in orders) segments.AddRange((System.Collections.Generic.IEnumerable<Geometry.LineSegment>)ExpandToPoints(order));
            // Distinct uses the default equality of LineSegment. Only the distinct set is
            // iterated, so each unique segment is tested once, but its matches are counted against
            // the full list, duplicates included.
            System.Collections.Generic.List<Geometry.LineSegment> distinctSegments = System.Linq.Enumerable.ToList<Geometry.LineSegment>(System.Linq.Enumerable.Distinct<Geometry.LineSegment>((System.Collections.Generic.IEnumerable<Geometry.LineSegment>)segments));
            using (System.Collections.Generic.List<Geometry.LineSegment>.Enumerator enumerator = distinctSegments.GetEnumerator()) {
                while (enumerator.MoveNext()) {
                    GeometryExtensions.ContactFilter filter = new GeometryExtensions.ContactFilter();
                    filter.scope = scope;
                    filter.target = enumerator.Current;
                    // The whole list is filtered again for each distinct segment, so the work
                    // grows roughly with the square of the segment count. One segment with fewer
                    // than two matches is enough to end the loop early with false.
                    if (System.Linq.Enumerable.ToList<Geometry.LineSegment>(System.Linq.Enumerable.Where<Geometry.LineSegment>((System.Collections.Generic.IEnumerable<Geometry.LineSegment>)segments, new System.Func<Geometry.LineSegment, bool>(filter.Matches))).Count < 2) return false;
                }
            }
            return true;
        }
        /// <summary>
        /// The matcher holds the order to look for, and its predicate is built on first use and
        /// then reused for each later group. The method returns true at the first group holding a
        /// match and false when no group has one. A null element is never counted as a match,
        /// because the result is tested against null.
        /// </summary>
        public static bool ContainsAtom(this System.Collections.Generic.List<System.Collections.Generic.List<App.Models4.Order>> groups, App.Models4.Order order) {
            GeometryExtensions.AtomMatcher matcher = new GeometryExtensions.AtomMatcher();
            matcher.target = order;
            foreach (System.Collections.Generic.List<App.Models4.Order> group in groups) {
                if (System.Linq.Enumerable.FirstOrDefault<App.Models4.Order>(System.Linq.Enumerable.Where<App.Models4.Order>((System.Collections.Generic.IEnumerable<App.Models4.Order>)group, matcher.predicate ?? (matcher.predicate = new System.Func<App.Models4.Order, bool>(matcher.SameId)))) != null) return true;
            }
            return false;
        }
        /// <summary>
        /// Returns whether any point in the list satisfies the matcher's SamePoint against the
        /// given point. The test compares the FirstOrDefault result with null, so a null entry in
        /// the list cannot count as found.
        /// </summary>
        public static bool ContainsPlane(this System.Collections.Generic.List<Geometry.Vector3D> points, Geometry.Vector3D point) {
            GeometryExtensions.PlaneMatcher matcher = new GeometryExtensions.PlaneMatcher();
            matcher.target = point;
            return System.Linq.Enumerable.FirstOrDefault<Geometry.Vector3D>(System.Linq.Enumerable.Where<Geometry.Vector3D>((System.Collections.Generic.IEnumerable<Geometry.Vector3D>)points, new System.Func<Geometry.Vector3D, bool>(matcher.SamePoint))) != (Geometry.Vector3D)null;
        }

        /// <summary>
        /// A null list is logged and gives false. Otherwise every order is turned into a polyline,
        /// the region check runs with a one-element point list, and the first and only flag is
        /// returned.
        /// </summary>
        public static bool IntersectsAnyPlane(this System.Collections.Generic.List<App.Models4.Order> orders, Geometry.Vector3D point, bool inclusive = false, double tolerance = 1e-06) {
            if (orders == null) {
                Diagnostics.Logger.Error(Resources.StringTable.NullOrderListMessage());
                return false;
            } else {
                System.Collections.Generic.List<Geometry.Polyline> polylines = new System.Collections.Generic.List<Geometry.Polyline>();
                foreach (App.Models4.Order order in orders) polylines.Add(ToPolyline(order));
                return System.Linq.Enumerable.First<bool>((System.Collections.Generic.IEnumerable<bool>)App.Geometry.GeometryExtensions3.IsWithinRegion(polylines, new System.Collections.Generic.List<Geometry.Vector3D>(){point}, inclusive, tolerance));
            }
        }

        /// <summary>
        /// Returns one flag per point from the region check. A null order list is logged and gives
        /// a list holding a single false whatever the number of points, so callers cannot count on
        /// the result length matching points.Count.
        /// </summary>
        public static System.Collections.Generic.List<bool> IntersectsPlanes(this System.Collections.Generic.List<App.Models4.Order> orders, System.Collections.Generic.List<Geometry.Vector3D> points, bool inclusive = false, double tolerance = 1e-06) {
            if (orders == null) {
                Diagnostics.Logger.Error(Resources.StringTable.NullOrderListMessage());
                return new System.Collections.Generic.List<bool>(){false};
            } else {
                System.Collections.Generic.List<Geometry.Polyline> polylines = new System.Collections.Generic.List<Geometry.Polyline>();
                foreach (App.Models4.Order order in orders) polylines.Add(ToPolyline(order));
                return App.Geometry.GeometryExtensions3.IsWithinRegion(polylines, points, inclusive, tolerance);
            }
        }
        /// <summary>
        /// Delegates to the graph helper, passing the document as ITargeted. The tolerance comes
        /// before the points here, unlike the order overloads where it comes last with a default.
        /// </summary>
        public static System.Collections.Generic.List<bool> IntersectsPlanesOf(this App.Models4.Document2 document, double tolerance, System.Collections.Generic.List<Geometry.Vector3D> points, bool inclusive = false) {
            return GraphBuilding.GraphExtensions.CheckPointsNearNode((Model.Nodes.ITargeted)document, tolerance, points, inclusive);
        }

        /// <summary>
        /// A null order or a null point gives false without logging. Otherwise the order is wrapped
        /// in a one-element list and checked by IntersectsAnyPlane.
        /// </summary>
        public static bool IntersectsPlane(this App.Models4.Order order, Geometry.Vector3D point, bool inclusive = false, double tolerance = 1e-06) {
            if (order == null || point == (Geometry.Vector3D)null) return false; else return IntersectsAnyPlane(new System.Collections.Generic.List<App.Models4.Order>(){order}, point, inclusive, tolerance);
        }

        /// <summary>
        /// Builds ten lists by running ten separate filters over the whole input, so the input is
        /// enumerated ten times. An order may appear in several lists or in none, since the filters
        /// are not forced to be exclusive. A null input throws from Where.
        /// </summary>
        public static App.Contracts3.DecaHolder<System.Collections.Generic.List<App.Models4.Order>, System.Collections.Generic.List<App.Models4.Order>, System.Collections.Generic.List<App.Models4.Order>, System.Collections.Generic.List<App.Models4.Order>, System.Collections.Generic.List<App.Models4.Order>, System.Collections.Generic.List<App.Models4.Order>, System.Collections.Generic.List<App.Models4.Order>, System.Collections.Generic.List<App.Models4.Order>, System.Collections.Generic.List<App.Models4.Order>, System.Collections.Generic.List<App.Models4.Order>> PartitionAtoms(this System.Collections.Generic.List<App.Models4.Order> orders) {
            // Each filter's delegate is created on first use and stored in a static DelegateCache
            // field, so later calls reuse it rather than allocate a new one. The shared Instance
            // supplies the test methods.
            System.Collections.Generic.List<App.Models4.Order> first = System.Linq.Enumerable.ToList<App.Models4.Order>(System.Linq.Enumerable.Where<App.Models4.Order>((System.Collections.Generic.IEnumerable<App.Models4.Order>)orders, GeometryExtensions.DelegateCache.CachedKindYf ?? (GeometryExtensions.DelegateCache.CachedKindYf = new System.Func<App.Models4.Order, bool>(GeometryExtensions.DelegateCache.Instance.IsKindYf))));
            System.Collections.Generic.List<App.Models4.Order> second = System.Linq.Enumerable.ToList<App.Models4.Order>(System.Linq.Enumerable.Where<App.Models4.Order>((System.Collections.Generic.IEnumerable<App.Models4.Order>)orders, GeometryExtensions.DelegateCache.CachedKindYg ?? (GeometryExtensions.DelegateCache.CachedKindYg = new System.Func<App.Models4.Order, bool>(GeometryExtensions.DelegateCache.Instance.IsKindYg))));
            System.Collections.Generic.List<App.Models4.Order> third = System.Linq.Enumerable.ToList<App.Models4.Order>(System.Linq.Enumerable.Where<App.Models4.Order>((System.Collections.Generic.IEnumerable<App.Models4.Order>)orders, GeometryExtensions.DelegateCache.CachedKindYH ?? (GeometryExtensions.DelegateCache.CachedKindYH = new System.Func<App.Models4.Order, bool>(GeometryExtensions.DelegateCache.Instance.IsKindYH))));
            System.Collections.Generic.List<App.Models4.Order> fourth = System.Linq.Enumerable.ToList<App.Models4.Order>(System.Linq.Enumerable.Where<App.Models4.Order>((System.Collections.Generic.IEnumerable<App.Models4.Order>)orders, GeometryExtensions.DelegateCache.CachedKindYh ?? (GeometryExtensions.DelegateCache.CachedKindYh = new System.Func<App.Models4.Order, bool>(GeometryExtensions.DelegateCache.Instance.IsKindYh))));
            System.Collections.Generic.List<App.Models4.Order> fifth = System.Linq.Enumerable.ToList<App.Models4.Order>(System.Linq.Enumerable.Where<App.Models4.Order>((System.Collections.Generic.IEnumerable<App.Models4.Order>)orders, GeometryExtensions.DelegateCache.CachedKindYiOrYj ?? (GeometryExtensions.DelegateCache.CachedKindYiOrYj = new System.Func<App.Models4.Order, bool>(GeometryExtensions.DelegateCache.Instance.IsKindYiOrYj))));
            System.Collections.Generic.List<App.Models4.Order> sixth = System.Linq.Enumerable.ToList<App.Models4.Order>(System.Linq.Enumerable.Where<App.Models4.Order>((System.Collections.Generic.IEnumerable<App.Models4.Order>)orders, GeometryExtensions.DelegateCache.CachedKindYK ?? (GeometryExtensions.DelegateCache.CachedKindYK = new System.Func<App.Models4.Order, bool>(GeometryExtensions.DelegateCache.Instance.IsKindYK))));
            // The seventh list is chosen by IsCompact rather than by a kind test; the other nine
            // lists are each chosen by one or two kind codes.
            System.Collections.Generic.List<App.Models4.Order> seventh = System.Linq.Enumerable.ToList<App.Models4.Order>(System.Linq.Enumerable.Where<App.Models4.Order>((System.Collections.Generic.IEnumerable<App.Models4.Order>)orders, GeometryExtensions.DelegateCache.CachedCompact ?? (GeometryExtensions.DelegateCache.CachedCompact = new System.Func<App.Models4.Order, bool>(GeometryExtensions.DelegateCache.Instance.IsCompact))));
            System.Collections.Generic.List<App.Models4.Order> eighth = System.Linq.Enumerable.ToList<App.Models4.Order>(System.Linq.Enumerable.Where<App.Models4.Order>((System.Collections.Generic.IEnumerable<App.Models4.Order>)orders, GeometryExtensions.DelegateCache.CachedKindYl ?? (GeometryExtensions.DelegateCache.CachedKindYl = new System.Func<App.Models4.Order, bool>(GeometryExtensions.DelegateCache.Instance.IsKindYl))));
            System.Collections.Generic.List<App.Models4.Order> ninth = System.Linq.Enumerable.ToList<App.Models4.Order>(System.Linq.Enumerable.Where<App.Models4.Order>((System.Collections.Generic.IEnumerable<App.Models4.Order>)orders, GeometryExtensions.DelegateCache.CachedKindYmOrYn ?? (GeometryExtensions.DelegateCache.CachedKindYmOrYn = new System.Func<App.Models4.Order, bool>(GeometryExtensions.DelegateCache.Instance.IsKindYmOrYn))));
            System.Collections.Generic.List<App.Models4.Order> tenth = System.Linq.Enumerable.ToList<App.Models4.Order>(System.Linq.Enumerable.Where<App.Models4.Order>((System.Collections.Generic.IEnumerable<App.Models4.Order>)orders, GeometryExtensions.DelegateCache.CachedKindYoOrYp ?? (GeometryExtensions.DelegateCache.CachedKindYoOrYp = new System.Func<App.Models4.Order, bool>(GeometryExtensions.DelegateCache.Instance.IsKindYoOrYp))));
            // The lists fill First to Tenth in the same order the filters run, so a filter and its
            // slot must be moved together.
            return new App.Contracts3.DecaHolder<System.Collections.Generic.List<App.Models4.Order>, System.Collections.Generic.List<App.Models4.Order>, System.Collections.Generic.List<App.Models4.Order>, System.Collections.Generic.List<App.Models4.Order>, System.Collections.Generic.List<App.Models4.Order>, System.Collections.Generic.List<App.Models4.Order>, System.Collections.Generic.List<App.Models4.Order>, System.Collections.Generic.List<App.Models4.Order>, System.Collections.Generic.List<App.Models4.Order>, System.Collections.Generic.List<App.Models4.Order>>(){First = first, Second = second, Third = third, Fourth = fourth, Fifth = fifth, Sixth = sixth, Seventh = seventh, Eighth = eighth, Ninth = ninth, Tenth = tenth};
        }

        /// <summary>
        /// The shipment overload follows the same pattern: ten shape filters, each over the full
        /// list with a lazily cached static delegate, gathered into the holder in order. A shipment
        /// may fall into several lists or none.
        /// </summary>
        public static App.Contracts3.DecaHolder<System.Collections.Generic.List<App.Models4.Shipment>, System.Collections.Generic.List<App.Models4.Shipment>, System.Collections.Generic.List<App.Models4.Shipment>, System.Collections.Generic.List<App.Models4.Shipment>, System.Collections.Generic.List<App.Models4.Shipment>, System.Collections.Generic.List<App.Models4.Shipment>, System.Collections.Generic.List<App.Models4.Shipment>, System.Collections.Generic.List<App.Models4.Shipment>, System.Collections.Generic.List<App.Models4.Shipment>, System.Collections.Generic.List<App.Models4.Shipment>> PartitionAtoms(this System.Collections.Generic.List<App.Models4.Shipment> shipments) {
            System.Collections.Generic.List<App.Models4.Shipment> first = System.Linq.Enumerable.ToList<App.Models4.Shipment>(System.Linq.Enumerable.Where<App.Models4.Shipment>((System.Collections.Generic.IEnumerable<App.Models4.Shipment>)shipments, GeometryExtensions.DelegateCache.CachedShapeYA ?? (GeometryExtensions.DelegateCache.CachedShapeYA = new System.Func<App.Models4.Shipment, bool>(GeometryExtensions.DelegateCache.Instance.IsShapeYA))));
            System.Collections.Generic.List<App.Models4.Shipment> second = System.Linq.Enumerable.ToList<App.Models4.Shipment>(System.Linq.Enumerable.Where<App.Models4.Shipment>((System.Collections.Generic.IEnumerable<App.Models4.Shipment>)shipments, GeometryExtensions.DelegateCache.CachedShapeYa ?? (GeometryExtensions.DelegateCache.CachedShapeYa = new System.Func<App.Models4.Shipment, bool>(GeometryExtensions.DelegateCache.Instance.IsShapeYa))));
            System.Collections.Generic.List<App.Models4.Shipment> third = System.Linq.Enumerable.ToList<App.Models4.Shipment>(System.Linq.Enumerable.Where<App.Models4.Shipment>((System.Collections.Generic.IEnumerable<App.Models4.Shipment>)shipments, GeometryExtensions.DelegateCache.CachedShapeYB ?? (GeometryExtensions.DelegateCache.CachedShapeYB = new System.Func<App.Models4.Shipment, bool>(GeometryExtensions.DelegateCache.Instance.IsShapeYB))));
            System.Collections.Generic.List<App.Models4.Shipment> fourth = System.Linq.Enumerable.ToList<App.Models4.Shipment>(System.Linq.Enumerable.Where<App.Models4.Shipment>((System.Collections.Generic.IEnumerable<App.Models4.Shipment>)shipments, GeometryExtensions.DelegateCache.CachedShapeYb ?? (GeometryExtensions.DelegateCache.CachedShapeYb = new System.Func<App.Models4.Shipment, bool>(GeometryExtensions.DelegateCache.Instance.IsShapeYb))));
            System.Collections.Generic.List<App.Models4.Shipment> fifth = System.Linq.Enumerable.ToList<App.Models4.Shipment>(System.Linq.Enumerable.Where<App.Models4.Shipment>((System.Collections.Generic.IEnumerable<App.Models4.Shipment>)shipments, GeometryExtensions.DelegateCache.CachedShapeYC ?? (GeometryExtensions.DelegateCache.CachedShapeYC = new System.Func<App.Models4.Shipment, bool>(GeometryExtensions.DelegateCache.Instance.IsShapeYC))));
            System.Collections.Generic.List<App.Models4.Shipment> sixth = System.Linq.Enumerable.ToList<App.Models4.Shipment>(System.Linq.Enumerable.Where<App.Models4.Shipment>((System.Collections.Generic.IEnumerable<App.Models4.Shipment>)shipments, GeometryExtensions.DelegateCache.CachedShapeYc ?? (GeometryExtensions.DelegateCache.CachedShapeYc = new System.Func<App.Models4.Shipment, bool>(GeometryExtensions.DelegateCache.Instance.IsShapeYc))));
            // The seventh filter accepts either of two shape codes; each of the other nine filters
            // tests one code.
            System.Collections.Generic.List<App.Models4.Shipment> seventh = System.Linq.Enumerable.ToList<App.Models4.Shipment>(System.Linq.Enumerable.Where<App.Models4.Shipment>((System.Collections.Generic.IEnumerable<App.Models4.Shipment>)shipments, GeometryExtensions.DelegateCache.CachedShapeYdOrYe ?? (GeometryExtensions.DelegateCache.CachedShapeYdOrYe = new System.Func<App.Models4.Shipment, bool>(GeometryExtensions.DelegateCache.Instance.IsShapeYdOrYe))));
            System.Collections.Generic.List<App.Models4.Shipment> eighth = System.Linq.Enumerable.ToList<App.Models4.Shipment>(System.Linq.Enumerable.Where<App.Models4.Shipment>((System.Collections.Generic.IEnumerable<App.Models4.Shipment>)shipments, GeometryExtensions.DelegateCache.CachedShapeYD ?? (GeometryExtensions.DelegateCache.CachedShapeYD = new System.Func<App.Models4.Shipment, bool>(GeometryExtensions.DelegateCache.Instance.IsShapeYD))));
            System.Collections.Generic.List<App.Models4.Shipment> ninth = System.Linq.Enumerable.ToList<App.Models4.Shipment>(System.Linq.Enumerable.Where<App.Models4.Shipment>((System.Collections.Generic.IEnumerable<App.Models4.Shipment>)shipments, GeometryExtensions.DelegateCache.CachedShapeYE ?? (GeometryExtensions.DelegateCache.CachedShapeYE = new System.Func<App.Models4.Shipment, bool>(GeometryExtensions.DelegateCache.Instance.IsShapeYE))));
            System.Collections.Generic.List<App.Models4.Shipment> tenth = System.Linq.Enumerable.ToList<App.Models4.Shipment>(System.Linq.Enumerable.Where<App.Models4.Shipment>((System.Collections.Generic.IEnumerable<App.Models4.Shipment>)shipments, GeometryExtensions.DelegateCache.CachedShapeYF ?? (GeometryExtensions.DelegateCache.CachedShapeYF = new System.Func<App.Models4.Shipment, bool>(GeometryExtensions.DelegateCache.Instance.IsShapeYF))));
            // The slots are positional, so First holds the first shape filter's matches and Tenth
            // the last. Callers read them by slot, so reordering the filters changes what each
            // slot means.
            return new App.Contracts3.DecaHolder<System.Collections.Generic.List<App.Models4.Shipment>, System.Collections.Generic.List<App.Models4.Shipment>, System.Collections.Generic.List<App.Models4.Shipment>, System.Collections.Generic.List<App.Models4.Shipment>, System.Collections.Generic.List<App.Models4.Shipment>, System.Collections.Generic.List<App.Models4.Shipment>, System.Collections.Generic.List<App.Models4.Shipment>, System.Collections.Generic.List<App.Models4.Shipment>, System.Collections.Generic.List<App.Models4.Shipment>, System.Collections.Generic.List<App.Models4.Shipment>>(){First = first, Second = second, Third = third, Fourth = fourth, Fifth = fifth, Sixth = sixth, Seventh = seventh, Eighth = eighth, Ninth = ninth, Tenth = tenth};
        }
    }
}
