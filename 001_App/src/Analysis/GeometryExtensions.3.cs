namespace Analysis {
    public static partial class GeometryExtensions {
        public static bool IsNeighborEquivalent(this App.Models4.Record first, App.Models4.Record second) {
            // Every pair of records is treated as equivalent.
            return true;
        }
        public static bool IsEquivalent(this App.Models4.Order first, App.Models4.Order second) {
            // Only the listed tags are compared, with a tolerance of 1e-06. The orders count as
            // equivalent when no differences are found, or when the comparison returns null.
            App.Contracts3.DefaultQuery query = new App.Contracts3.DefaultQuery(){IncludedTags = new System.Collections.Generic.List<string>(){Resources.StringTable.OrderCompareKey1(), Resources.StringTable.OrderCompareKey2(), Resources.StringTable.OrderCompareKey3(), Resources.StringTable.Text280(), Resources.StringTable.Text255(), Resources.StringTable.GetCachedText432()}, Weight = 1e-06};
            System.Collections.Generic.Dictionary<string, System.Tuple<object, object>> differences = Diffing.ComparisonExtensions.GroupDifferences(first, second, query);
            bool equivalent = differences == null || !System.Linq.Enumerable.Any<System.Collections.Generic.KeyValuePair<string, System.Tuple<object, object>>>((System.Collections.Generic.IEnumerable<System.Collections.Generic.KeyValuePair<string, System.Tuple<object, object>>>)differences);
            return equivalent;
        }
        public static bool IsEquivalentFragment(this App.Models4.Shipment first, App.Models4.Shipment second) {
            // Uses the same rule as IsEquivalent, but with the shipment-specific compare keys.
            App.Contracts3.DefaultQuery query = new App.Contracts3.DefaultQuery(){IncludedTags = new System.Collections.Generic.List<string>(){Resources.StringTable.ShipmentCompareKey1(), Resources.StringTable.ShipmentCompareKey2(), Resources.StringTable.ShipmentCompareKey3(), Resources.StringTable.Text280(), Resources.StringTable.Text255(), Resources.StringTable.GetCachedText432()}, Weight = 1e-06};
            System.Collections.Generic.Dictionary<string, System.Tuple<object, object>> differences = Diffing.ComparisonExtensions.GroupDifferences(first, second, query);
            bool equivalent = differences == null || !System.Linq.Enumerable.Any<System.Collections.Generic.KeyValuePair<string, System.Tuple<object, object>>>((System.Collections.Generic.IEnumerable<System.Collections.Generic.KeyValuePair<string, System.Tuple<object, object>>>)differences);
            return equivalent;
        }
        public static bool IsSameVertex(this App.Results.ResultItem first, App.Results.ResultItem second) {
            // Null on either side gives false, even when both are null. Otherwise only Rank is
            // compared.
            if (first == null || second == null) return false; else return first.Rank == second.Rank;
        }
        public static bool IsStructureEquivalent(this App.Models4.Document2 first, App.Models4.Document2 second) {
            // Document comparison uses a single document key plus the shared tags, with the same
            // 1e-06 tolerance and the same null-or-empty rule.
            App.Contracts3.DefaultQuery query = new App.Contracts3.DefaultQuery(){IncludedTags = new System.Collections.Generic.List<string>(){Resources.StringTable.DocumentCompareKey(), Resources.StringTable.Text280(), Resources.StringTable.Text255(), Resources.StringTable.GetCachedText432()}, Weight = 1e-06};
            System.Collections.Generic.Dictionary<string, System.Tuple<object, object>> differences = Diffing.ComparisonExtensions.GroupDifferences(first, second, query);
            bool equivalent = differences == null || !System.Linq.Enumerable.Any<System.Collections.Generic.KeyValuePair<string, System.Tuple<object, object>>>((System.Collections.Generic.IEnumerable<System.Collections.Generic.KeyValuePair<string, System.Tuple<object, object>>>)differences);
            return equivalent;
        }
        public static double ComputeDistance(this Elements2.Container container) {
            if (container == null) {
                Diagnostics.Logger.Error(Resources.StringTable.NullContainerDistanceMessage());
                return -1d;
            } else return ComputeDistance((dynamic)container);
        }
        public static double ComputeDistance(this App.Models4.Order order) {
            if (order == null) {
                Diagnostics.Logger.Error(Resources.StringTable.NullOrderDistanceMessage());
                return -1d;
            } else return ComputeLineLength((Geometry.Curve2)ToPolyline(order));
        }
        public static double ComputeDistance(this App.Models4.Shipment shipment) {
            if (shipment == null) {
                Diagnostics.Logger.Error(Resources.StringTable.NullShipmentDistanceMessage());
                return -1d;
            } else return ComputeLineLength((Geometry.Curve2)ToPolyline(shipment));
        }
        public static double ComputeLineLength(this Geometry.Curve2 curve) {
            if (curve == null) {
                Diagnostics.Logger.Error(Resources.StringTable.NullCurveLengthMessage());
                // A result of -1 marks null input. Callers must treat negative values as failures,
                // because a real height is never below 0.
                return -1d;
            } else {
                // The returned value is the height of the bounding box along Z, not the length
                // along the curve. For example, with Min.Z = 2 and Max.Z = 5 it returns 3,
                // whatever the horizontal extent.
                Geometry.BoundingBox bounds = App.Geometry.GeometryExtensions3.DynamicBounds(curve);
                return bounds.Max.Z - bounds.Min.Z;
            }
        }
        public static System.Collections.Generic.List<Records4.IPersistable> GetBondedMembers(this App.Models4.Order order) {
            if (order == null) {
                Diagnostics.Logger.Error(Resources.StringTable.NullOrderMembersMessage());
                return null;
            } else return System.Linq.Enumerable.ToList<Records4.IPersistable>(System.Linq.Enumerable.Cast<Records4.IPersistable>((System.Collections.IEnumerable)order.Shipments));
        }
        public static System.Collections.Generic.List<System.Collections.Generic.List<App.Models4.Order>> ClassifyAtoms(this System.Collections.Generic.List<App.Models4.Order> orders, double minArea = 0.15, double minSegmentLength = 0.15) {
            System.Collections.Generic.List<System.Collections.Generic.List<App.Models4.Order>> groups = new System.Collections.Generic.List<System.Collections.Generic.List<App.Models4.Order>>();
            // Eight empty lists are created up front so that every index from 0 to 7 always
            // exists, even when no order matches or the input list is empty.
            for (int index = 0; index < 8; index++) groups.Add(new System.Collections.Generic.List<App.Models4.Order>());
            foreach (App.Models4.Order order in orders) {
                // Tests run independently, so one order can land in several groups at once. Groups
                // 0 to 7 follow the order of the if statements; callers index the result by
                // position, so reordering the tests changes what each index means.
                if ((order.Priority == App.Models4.UnitCode.YK || order.Priority == App.Models4.UnitCode.Yo || order.Priority == App.Models4.UnitCode.Yi || order.Priority == App.Models4.UnitCode.Yj || order.Priority == App.Models4.UnitCode.YL || order.Priority == App.Models4.UnitCode.YN || order.Priority == App.Models4.UnitCode.Yn) && !(order.Notes.Count == 1)) groups[0].Add(order);
                if ((IsSupportedKind(order.Priority) || order.Priority == App.Models4.UnitCode.Yl) && order.Notes.Count != 0) groups[1].Add(order);
                if ((order.Priority == App.Models4.UnitCode.YH || order.Priority == App.Models4.UnitCode.YP || order.Priority == App.Models4.UnitCode.YJ || order.Priority == App.Models4.UnitCode.Ym) && !(order.Notes.Count == 2)) groups[2].Add(order);
                // Group 4 (index 3) catches orders with exactly two notes whose two entries
                // compare equal with ==, which is reference or operator equality as defined for
                // the note type.
                if (order.Notes.Count == 2 && order.Notes[0] == order.Notes[1]) groups[3].Add(order);
                // An outline whose area falls below minArea goes to group 4 and skips the segment
                // check. For example, with the default 0.15, an outline of area 0.1 lands in group
                // 4 and is never tested for short segments, so a tiny element is reported once
                // rather than twice.
                if (App.Geometry.GeometryExtensions3.Area((Geometry.Contour)ToPolyline(order), 1e-06) < minArea) groups[4].Add(order); else {
                    foreach (App.Models4.Record line in order.Lines) {
                        // Only the first line shorter than minSegmentLength is needed. The break
                        // stops the scan so an order enters group 5 at most once, however many
                        // short lines it has.
                        if (App.Geometry.GeometryExtensions3.PathLength(ToPolyline(line)) < minSegmentLength) {
                            groups[5].Add(order);
                            break;
                        }
                    }
                }
                // Closure and self-crossing are checked on every order, regardless of the area
                // result above, so an open or crossing outline is reported even when it is also
                // tiny.
                if (!App.Geometry.GeometryExtensions3.IsClosed2(ToPolyline(order), 1e-06)) groups[6].Add(order);
                if (App.Geometry.GeometryExtensions3.IsSelfIntersectingDynamic(ToPolyline(order), 1e-06)) groups[7].Add(order);
            }
            // One warning is logged per non-empty group, not per order. Callers read the returned
            // groups for the offending elements.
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
    }
}
