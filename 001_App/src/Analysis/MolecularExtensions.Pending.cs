using System;
using System.Collections.Generic;
using System.Linq;
using App.Catalog;
using App.Contracts3;
using App.Geometry;
using App.Models4;
using App.Profiles;
using App.Results;
using Diagnostics;
using Elements2;
using Geometry;
using Model.Nodes;
using Models;
using Records4;
using Resources;

namespace Analysis
{
    public static class MolecularExtensions
    {

        /// <summary>
        /// Each opening goes to the first order that SplitByAxis matches with the opening's
        /// centroid. Openings with no centroid or no match are dropped from the result, and inputs
        /// are never changed.
        /// </summary>
        public static List<Order> AssignMatchingRings(this List<Order> orders, List<Shipment> shipments,
            double centroidTolerance = 1E-06, double axisTolerance = 1E-06)
        {
            if (orders == null)
            { Logger.Error(StringTable.NullOrdersForRings()); return orders; }
            if (shipments == null)
            { Logger.Error(StringTable.NullShipmentsForRings()); return orders; }

            List<Order> orderCopies =
                new List<Order>(orders.Select(order => Cloner.DeepClone(order)).ToList());
            List<Shipment> shipmentCopies =
                new List<Shipment>(shipments.Select(shipment => Cloner.DeepClone(shipment)).ToList());

            foreach (Shipment shipment in shipmentCopies)
            {
                Vector3D center = GeometryExtensions3.PolyhedronCentroid(
                    (Contour)GeometryExtensions.ToPolyline(shipment), centroidTolerance);

                if (center != null)
                {
                    Order match = GeometryExtensions.SplitByAxis(orderCopies, center, false, axisTolerance).Matches.FirstOrDefault();
                    if (match != null)
                    {
                        // A matched order may have a null opening list. It is created here on
                        // first use.
                        if (match.Shipments == null)
                            match.Shipments = new List<Shipment>();
                        match.Shipments.Add(shipment);
                    }
                }

            }

            return orderCopies;
        }

        public static Shipment ResolveEdgeGroups(this Shipment shipment)
        {
            if (shipment == null)
            { Logger.Error(StringTable.NullShipmentForGroups()); return null; }

            Shipment copy = Cloner.DeepClone(shipment);

            List<EntryList> entryLists =
                (from IEntity entity in FileIndex.GetAllItems(StringTable.EntryListKey()) select (entity as EntryList)).ToList();

            if (entryLists.Count == 0)
            { Logger.Error(StringTable.NoEntryLists()); return copy; }

            if (copy.Contact != null)
                Logger.Warning(string.Format(StringTable.ReplacingShipmentContactFormat(), copy.UniqueId));
            else
                Logger.Info(string.Format(StringTable.AssigningShipmentContactFormat(), copy.UniqueId));

            // Every case, including default, resolves to the same chain entry list.
            switch (copy.Status)
            {
                case UnitRole.None:
                case UnitRole.Solid:
                case UnitRole.Dashed:
                case UnitRole.Dotted:
                case UnitRole.DashDot:
                case UnitRole.Hidden:
                case UnitRole.Center:
                case UnitRole.Phantom:
                case UnitRole.Border:
                case UnitRole.Divide:
                    {
                        copy.Contact = entryLists.Where(entry => entry.Description == StringTable.ChainKindName()).FirstOrDefault();
                        break;
                    }
                default:
                    {
                        copy.Contact = entryLists.Where(entry => entry.Description == StringTable.ChainKindName()).FirstOrDefault();
                        break;
                    }
            }

            return copy;
        }

        public static List<Shipment> AssignEdgeKind(this List<Shipment> shipments, ConvertedValue kind,
            List<string> tags = null)
        {
            List<Shipment> copies =
                 new List<Shipment>(shipments.Select(shipment => Cloner.DeepClone(shipment)).ToList());

            List<Shipment> result = new List<Shipment>();

            foreach (Shipment shipment in copies)
            {
                // Unlike the order version, an empty tag list here matches nothing, because only
                // null applies kind to all.
                if (tags == null)
                    shipment.Contact = kind;
                else
                {
                    TextFields fields = Cloner.CloneAs<TextFields>(shipment, typeof(TextFields));
                    if (fields != null && tags.Contains(fields.Tag))
                        shipment.Contact = kind;
                }

                result.Add(shipment);
            }

            return result;
        }
    

        /// <summary>
        /// Picks the catalogue entry list from Priority: terminal kinds, ring kinds, DoubleLabeled,
        /// and everything else each map to their own description. An existing Contact is
        /// overwritten, and a warning is logged first.
        /// </summary>
        public static Order ResolveNodeGroups(this Order order, bool includeShipments = false)
        {
            if (order == null)
            { Logger.Error(StringTable.NullOrderForGroups()); return null; }

            Order copy =
                Cloner.DeepClone(order);

            List<EntryList> entryLists =
                (from IEntity entity in FileIndex.GetAllItems(StringTable.EntryListKey()) select (entity as EntryList)).ToList();

            if (entryLists.Count == 0)
            { Logger.Error(StringTable.NoEntryLists()); return copy; }

            if (copy.Contact != null)
                Logger.Warning(string.Format(StringTable.ReplacingContactFormat(), copy.UniqueId));
            else
                Logger.Info(string.Format(StringTable.AssigningContactFormat(), copy.UniqueId));

            switch (copy.Priority)
            {
                case UnitCode.TerminalStart:
                case UnitCode.TerminalEnd:
                case UnitCode.TerminalSingle:
                case UnitCode.TerminalInner:
                case UnitCode.TerminalDouble:
                case UnitCode.TerminalOuter:
                    {
                        // FirstOrDefault leaves Contact null when the catalogue has no list with
                        // this description.
                        copy.Contact = entryLists.Where(entry => entry.Description == StringTable.FirstKindName()).FirstOrDefault();
                        break;
                    }
                case UnitCode.RingDouble:
                case UnitCode.RingSingle:
                case UnitCode.RingInner:
                    {
                        copy.Contact = entryLists.Where(entry => entry.Description == StringTable.SecondKindName()).FirstOrDefault();
                        break;
                    }
                case UnitCode.DoubleLabeled:
                    {
                        copy.Contact = entryLists.Where(entry => entry.Description == StringTable.ThirdKindName()).FirstOrDefault();
                        break;
                    }
                default:
                    {
                        copy.Contact = entryLists.Where(entry => entry.Description == StringTable.FourthKindName()).FirstOrDefault();
                        break;
                    }
            }

            // Runs only when asked, and needs copy.Shipments to be non-null.
            if (includeShipments)
                for (int index = 0; index < copy.Shipments.Count; index++)
                    copy.Shipments[index] = ResolveEdgeGroups(copy.Shipments[index]);

            return copy;
        }

        /// <summary>
        /// Works as a greedy cover. The first pending order becomes the representative of its
        /// group, and every order related to it is taken out of pending. Relations are searched in
        /// the full input, not only among orders still pending.
        /// </summary>
        public static List<Order> GroupConnectedNodes(this List<Order> orders)
        {
            List<Order> pending = new List<Order>(orders);

            List<Order> representatives = new List<Order>();

            while (pending.Count > 0)
            {
                // pending must still hold current at index 0 when RemoveAt runs. If
                // SelectRelatedAtoms returns current itself, the Remove above takes it out first,
                // and RemoveAt then drops the next order.
                Order current = pending[0];
                List<Order> related = GeometryExtensions.SelectRelatedAtoms(current, orders);

                foreach (Order order in related)
                    pending.Remove(order);

                representatives.Add(current);
                pending.RemoveAt(0);
            }

            return representatives;
        }

        /// <summary>
        /// Works in place. Orders and openings that are not on the outside of the set get their
        /// point order reversed, so outer loops and inner loops end up with different directions.
        /// </summary>
        public static void RefreshDirections(this List<Order> orders)
        {
            if (orders == null)
                return;

            foreach (Order order in orders)
            {
                if (!GeometryExtensions.IsOutsideGroups(order, orders, 1E-06))
                    order.Lines = ShapeConversions.ToUnits(GeometryExtensions2.Reverse(GeometryExtensions.ToPolyline(order)));
                for (int index = 0; index < order.Shipments.Count; index++)
                {
                    if (!GeometryExtensions.IsOutsideGroups(GeometryExtensions.ToPolyline(order.Shipments[index]), orders, 1E-06))
                        order.Shipments[index].Items = ShapeConversions.ToUnits(GeometryExtensions2.Reverse(GeometryExtensions.ToPolyline(order.Shipments[index])));
                }
            }
        }

        public static List<Order> AssignNodeKindsDeep(this List<Order> orders, ConvertedValue kind,
            List<string> tags = null)
        {
            List<Order> copies = new List<Order>(orders.Select(order => Cloner.DeepClone(order)).ToList());

            foreach (Order order in copies)
            {
                order.Shipments =
                    order.Shipments.AssignEdgeKind(kind, tags);
            }

            return copies;
        }

        public static List<Order> SplitAllNodes(this List<Order> orders)
        {
            List<Order> copies =
                new List<Order>(orders.Select(order => Cloner.DeepClone(order)).ToList());

            List<Order> result = new List<Order>();
            // Each order's neighbours are collected once, up front, from the same deep copies that
            // are later split, so dictionary lookups by reference line up with the keys used
            // below.
            Dictionary<Order, List<Order>> neighbours =
                new Dictionary<Order, List<Order>>();

            foreach (Order order in copies)
                neighbours.Add(order, GeometryExtensions.SelectRelatedAtoms(order, copies));

            foreach (KeyValuePair<Order, List<Order>> entry in neighbours)
            {
                Dictionary<Order, List<Order>> splitOrders =
                    new Dictionary<Order, List<Order>>();

                Dictionary<Order, List<Polyline>> allPieces =
                    new Dictionary<Order, List<Polyline>>();

                Polyline outline = GeometryExtensions.ToPolyline(entry.Key);

                foreach (Order neighbour in entry.Value)
                {
                    Polyline neighbourOutline = GeometryExtensions.ToPolyline(neighbour);

                    Dictionary<Order, List<Polyline>> pieces =
                        new Dictionary<Order, List<Polyline>>();

                    // Both the current order and this neighbour start with an empty piece list, so
                    // a pair with no overlap contributes an empty list for each and nothing else.
                    pieces.Add(entry.Key, new List<Polyline>());
                    pieces.Add(neighbour, new List<Polyline>());

                    List<Polyline> overlaps =
                        (App.Geometry.GeometryExtensions.Intersection(outline, neighbourOutline, 1E-06, 1E-06));

                    // Each outline is cut at the corners of every overlap region, so one outline
                    // can yield several open pieces per overlap.
                    foreach (Polyline overlap in overlaps)
                    {
                        pieces[entry.Key].
                            AddRange(
                                (GeometryExtensions2.SplitAtIntersections(outline, overlap.Corners, 1E-06)));

                        pieces[neighbour].AddRange(
                            (GeometryExtensions2.SplitAtIntersections(neighbourOutline, overlap.Corners, 1E-06)));
                    }

                    // A piece that touches any overlap corner is dropped; only pieces lying wholly
                    // outside every overlap are kept and closed below.
                    foreach (KeyValuePair<Order, List<Polyline>> piecesOfOrder in pieces)
                    {
                        List<Polyline> toRemove = new List<Polyline>();

                        foreach (Polyline piece in piecesOfOrder.Value)
                        {
                            bool outside = true;

                            foreach (Vector3D corner in piece.Corners)
                            {
                                foreach (Polyline overlap in overlaps)
                                {
                                    if (overlap.Corners.Contains(corner))
                                        outside = false;
                                    if (!outside)
                                        break;
                                }

                                if (!outside)
                                    break;
                            }

                            if (!outside)
                                toRemove.Add(piece);
                        }

                        foreach (Polyline piece in toRemove)
                            piecesOfOrder.Value.Remove(piece);
                    }

                    foreach (KeyValuePair<Order, List<Polyline>> piecesOfOrder in pieces)
                    {
                        foreach (Polyline piece in piecesOfOrder.Value)
                        {
                            // An open piece is walked closed by adding overlap corners that share
                            // a coordinate with its current end point. The loop ends once the gap
                            // is 0.01 or less.
                            while (
                                    GeometryExtensions3.Distance(
                                        (piece.Corners.Last()),
                                        (piece.Corners.First())) >
                                    0.01)
                            {
                                bool added = false;

                                // Only the first overlap's corners are tried when closing a piece,
                                // even when the pair has several overlaps.
                                foreach (Vector3D corner in overlaps[0].Corners)
                                {
                                    if (!piece.Corners.Contains(corner) &&
                                        !GeometryExtensions.ToPolyline(piecesOfOrder.Key).Corners
                                            .Contains(
                                                corner) &&
                                        GeometryExtensions.ShareCoordinate(corner, piece.Corners.Last()))
                                    {
                                        piece.Corners.Add(corner);
                                        added = true;
                                    }
                                }

                                // When no corner can be added, the piece is closed straight back
                                // to its first corner, which brings the gap to zero and ends the
                                // while loop.
                                if (!added)
                                    piece.Corners.Add(piece.Corners[0]);
                            }
                        }
                    }

                    foreach (KeyValuePair<Order, List<Polyline>> piecesOfOrder in pieces)
                    {
                        if (!allPieces.ContainsKey(piecesOfOrder.Key))
                            allPieces.Add(piecesOfOrder.Key, new List<Polyline>());

                        allPieces[piecesOfOrder.Key].AddRange(piecesOfOrder.Value);
                    }
                }

                // An order with no neighbours gets an empty entry, so the lookup by entry.Key
                // further down finds a key and the order is passed through unchanged.
                if (allPieces.Count == 0)
                    splitOrders.Add(entry.Key, new List<Order>());

                foreach (KeyValuePair<Order, List<Polyline>> piecesOfOrder in allPieces)
                {
                    Order order = piecesOfOrder.Key;

                    // With two or more pieces, each piece becomes a shallow copy of the order that
                    // takes that piece's outline.
                    if (piecesOfOrder.Value.Count > 1)
                    {
                        foreach (Polyline piece in piecesOfOrder.Value)
                        {
                            Order split =
                                (Cloner.ShallowClone(order));
                            if (split.Lines.Count == 0)
                                split.Lines =
                                    new List<Record>(order.Lines);
                            split.Lines =
                                ShapeConversions.ToUnits(piece);

                            if (!splitOrders.ContainsKey(order))
                                splitOrders.Add(order, new List<Order>());

                            splitOrders[order].Add(split);
                        }
                    }
                    else if (piecesOfOrder.Value.Count == 0)
                    {
                        if (!splitOrders.ContainsKey(order))
                            splitOrders.Add(order, new List<Order>());
                        splitOrders[order].Add(order);
                    }
                    else if (piecesOfOrder.Value.Count == 1)
                        splitOrders.Add(order, new List<Order>());
                }

                // An empty split list means the order is kept as it is; otherwise its pieces
                // replace it. Neighbour pieces made in this pass are dropped here and rebuilt when
                // that neighbour's own entry is processed.
                if (splitOrders[entry.Key].Count == 0)
                    result.Add(entry.Key);
                else
                    result.AddRange(splitOrders[entry.Key]);
            }

            return result;
        }

        public static List<Order> ExpandGroups(this List<Order> orders)
        {
            List<Order> result = new List<Order>();

            List<Order> pending =
                new List<Order>(orders.Select(order => Cloner.DeepClone(order)).ToList());

            // Orders are taken one at a time. Each is cut along the outline segments of related
            // orders that are still pending or already placed in the result.
            while (pending.Count > 0)
            {
                Order current = pending[0];

                List<Order> related = GeometryExtensions.SelectRelatedAtoms(current, pending);

                related.AddRange(GeometryExtensions.SelectRelatedAtoms(current, result));

                // An order related to nothing passes through whole.
                if (related.Count == 0)
                    result.Add(current);
                else
                {
                    List<LineSegment> boundaries = new List<LineSegment>();

                    foreach (Order order in related)
                        boundaries.AddRange(GeometryExtensions3.ToPeriods(GeometryExtensions.ToPolyline(order)));

                    result.AddRange(SplitNodeByRings(current, boundaries));
                }

                pending.RemoveAt(0);
            }

            return result;
        }

        /// <summary>
        /// Each group is deep-copied and then shallow-copied. In each group, orders whose first
        /// label is the group's most common label, and that are not on the outside of the group,
        /// get their outline reversed.
        /// </summary>
        public static List<List<Order>> NormalizeGroups(this List<List<Order>> groups)
        {
            List<List<Order>> copies =
                new List<List<Order>>(groups.Select(group => group.Select(order => Cloner.DeepClone(order)).ToList()).ToList());
            List<List<Order>> result = new List<List<Order>>();

            foreach (List<Order> group in copies)
            {
                result.Add(new List<Order>());

                foreach (Order order in group)
                    result.Last().Add(Cloner.ShallowClone(order));

            }

            foreach (List<Order> group in result)
            {
                string commonLabel = GeometryExtensions.MostCommonLabel(group);

                foreach (Order order in group)
                {
                    if (order.Notes.Count > 0)
                    {
                        if (order.Notes[0] == commonLabel)
                        {
                            if (!GeometryExtensions.IsOutsideGroups(order, group, 1E-06))
                                order.Lines = ShapeConversions.ToUnits(GeometryExtensions2.Reverse(GeometryExtensions.ToPolyline(order)));
                        }
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Works in place. An order whose angle lies within [minAngle, maxAngle] and whose outline
        /// crosses any segment gets code. An order crossing several segments is simply set again.
        /// </summary>
        public static void MarkNodesInRanges(this List<Order> orders,
            List<LineSegment> segments, UnitCode code, double minAngle = 88, double maxAngle = 92, double angleTolerance = 1E-06,
            double lengthTolerance = 1E-06)
        {
            if (orders == null || segments == null)
                return;

            foreach (LineSegment segment in segments)
            {
                for (int index = 0; index < orders.Count; index++)
                {
                    double angle = GeometryExtensions.ComputeAngle((Container)orders[index], angleTolerance, lengthTolerance);

                    if (angle >= minAngle && angle <= maxAngle && (GeometryExtensions3.IntersectPolyline(
                            GeometryExtensions.ToPolyline(orders[index]),
                            segment, false, 1E-06).Count > 0))
                    {
                        orders[index].Priority = code;
                    }
                }
            }
        }

        /// <summary>
        /// Candidates are orders not lying at the lowest level, with an angle rounded to 92 or
        /// more, or 88 or less. These are classed by label count. A RingDouble candidate whose max
        /// Y is not the top level is then changed to lowerKind.
        /// </summary>
        public static List<Order> AssignRingTypes(this List<Order> orders,
            UnitCode singleLabelKind = UnitCode.RingSingle,
            UnitCode doubleLabelKind = UnitCode.RingDouble, UnitCode lowerKind = UnitCode.TerminalSingle)
        {
            List<Order> copies =
                new List<Order>(orders.Select(order => Cloner.DeepClone(order)).ToList());

            double minimum = 1E+10;
            double maximum = -1E+10;

            foreach (Order order in copies)
            {
                if (GeometryExtensions.GetMinY(order, 3) ==
                    GeometryExtensions.GetMaxY(order, 3))
                {
                    minimum = Math.Min(minimum, GeometryExtensions.GetMinY(order, 3));

                    maximum = Math.Max(maximum, GeometryExtensions.GetMaxY(order, 3));
                }
            }

            List<Order> candidates = copies.Where(order => GeometryExtensions.GetMaxY(order, 3) != minimum &&
                (Math.Round(GeometryExtensions.ComputeAngle((Container)order, 1E-06, 1E-06)) >= 92 ||
                 Math.Round(GeometryExtensions.ComputeAngle((Container)order, 1E-06, 1E-06)) <= 88)).ToList();

            foreach (Order order in candidates)
            {
                if (order.Notes.Where(note => note != StringTable.DefaultLabel()).ToList().Count == 1)
                    order.Priority = singleLabelKind;
                else if (order.Notes.Where(note => note != StringTable.DefaultLabel()).ToList().Count == 2)
                    order.Priority = doubleLabelKind;
            }

            foreach (Order order in candidates)
            {
                // This check compares against RingDouble itself rather than doubleLabelKind, so it
                // only applies when the default kinds are used.
                if (order.Priority == UnitCode.RingDouble)
                {
                    if (!(GeometryExtensions.GetMaxY(order, 3) == maximum))
                        order.Priority = lowerKind;
                }
            }

            return copies;
        }

        /// <summary>
        /// Only orders whose angle lies strictly between 88 and 92 are classed here. That is the
        /// complement of the angle test in AssignRingTypes.
        /// </summary>
        public static List<Order> ClassifyByRingSize(this List<Order> orders,
            UnitCode singleLabelKind = UnitCode.SingleLabeled, UnitCode doubleLabelKind = UnitCode.DoubleLabeled)
        {
            List<Order> copies =
                new List<Order>(orders.Select(order => Cloner.DeepClone(order)).ToList());

            List<Order> candidates = copies.Where(order =>
                GeometryExtensions.ComputeAngle((Container)order, 1E-06, 1E-06) < 92 &&
                GeometryExtensions.ComputeAngle((Container)order, 1E-06, 1E-06) > 88).ToList();

            if (candidates.Count == 0)
            { Logger.Warning(StringTable.NoRingOrders()); return copies; }

            foreach (Order order in candidates)
            {
                if (order.Notes.Where(note => note != StringTable.DefaultLabel()).ToList().Count == 1)
                    order.Priority = singleLabelKind;
                else if (order.Notes.Where(note => note != StringTable.DefaultLabel()).ToList().Count == 2)
                    order.Priority = doubleLabelKind;
            }

            return copies;
        }
}
}
