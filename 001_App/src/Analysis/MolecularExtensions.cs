/*
 * Extension methods that rewrite Order nodes, their Shipment edges and Document2 rings: they
 * relabel notes, pick Priority codes and Contact or Sender kinds, turn outlines around and cut
 * outlines where they meet. Most list methods deep-clone every input with Cloner.DeepClone and
 * return the copies. RenameLabels, ApplyRingEquivalence, RefreshDirections, MarkNodesInRanges,
 * MakeNamesUnique, SetRingTags and ReplaceRingMatches change the objects they are given instead.
 * Geometry makes a round trip: Lines or Items become a Polyline through ToPolyline, the geometry
 * helpers change it, and ShapeConversions.ToUnits turns it back into records. Classifiers count
 * notes that differ from StringTable.DefaultLabel and test flat Y levels or ComputeAngle near 90
 * to pick a UnitCode, which ResolveNodeGroups and ResolveEdgeGroups later map to EntryList entries
 * from FileIndex.
 */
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
    public static partial class MolecularExtensions
    {

        /// <summary>
        /// Returns deep copies whose second note is the given label. A null list is logged and
        /// returned as null. Example: Notes [] become ["L"], so the label lands at index 0. Notes
        /// ["A"] become ["A","L"], and ["A","B","C"] become ["A","L","C"].
        /// </summary>
        public static List<Order> SetSecondLabelAll(this List<Order> orders, string label)
        {
            if (orders == null)
            {
                Logger.Error(StringTable.NullOrdersForSecondLabel());
                return orders;
            }
            // Every copy is a deep clone, so editing Notes below never touches the caller's
            // orders.
            List<Order> copies = new List<Order>(orders.Select(order => Cloner.DeepClone(order)).ToList());
            foreach (var copy in copies)
            {
                // With fewer than two notes the label is appended rather than placed at index 1,
                // so an order with no notes ends up with the label as its first note.
                if (copy.Notes.Count < 2)
                    copy.Notes.Add(label);
                else
                    copy.Notes[1] = label;
            }
            return copies;
        }

        /// <summary>
        /// Single-order form of SetSecondLabelAll. It wraps a deep clone in a one-item list and
        /// takes element 0 of the result. SetSecondLabelAll clones again, so the returned order
        /// shares nothing with the argument.
        /// </summary>
        public static Order SetSecondLabel(this Order order, string label)
        {
            if (order == null)
            {
                Logger.Error(StringTable.NullOrderForSecondLabel());
                return order;
            }
            Order copy = Cloner.DeepClone(order);
            return new List<Order>() { copy }.SetSecondLabelAll(label)[0];
        }

        /// <summary>
        /// Returns a deep copy in which every note equal to oldLabel becomes newLabel. The
        /// comparison is ordinal string equality, and notes that do not match stay as they are.
        /// </summary>
        public static Order ReplaceLabel(this Order order, string oldLabel, string newLabel)
        {
            if (order == null)
            { Logger.Error(StringTable.NullOrderForLabel()); return order; }

            Order copy = Cloner.DeepClone(order);

            for (int index = 0; index < copy.Notes.Count; index++)
            {
                if (copy.Notes[index] == oldLabel)
                    copy.Notes[index] = newLabel;
            }

            return copy;
        }

        /// <summary>
        /// Applies the label pairs one after another over deep copies, so replacements chain.
        /// Example: old [A,B] and new [A→B, B→C] turn a note A into B in the first pass and into C
        /// in the second. If the two lists differ in length, an error is logged and the unchanged
        /// copies are returned.
        /// </summary>
        public static List<Order> ReplaceLabels(this List<Order> orders, List<string> oldLabels,
            List<string> newLabels)
        {
            if (orders == null)
            { Logger.Error(StringTable.NullOrdersForLabels()); return orders; }

            List<Order> copies =
                new List<Order>(orders.Select(order => Cloner.DeepClone(order)).ToList());

            if (!(oldLabels.Count == newLabels.Count))
            { Logger.Error(StringTable.LabelCountMismatch()); return copies; }

            for (int labelIndex = 0; labelIndex < oldLabels.Count; labelIndex++)
            {
                // ReplaceLabel clones the order again on each pass, so every pair replaces the
                // list entry with a fresh object.
                for (int orderIndex = 0; orderIndex < copies.Count; orderIndex++)
                    copies[orderIndex] = copies[orderIndex].ReplaceLabel(oldLabels[labelIndex], newLabels[labelIndex]);
            }

            return copies;
        }

        /// <summary>
        /// Rebuilds each copy's Lines by turning the order into a polyline, smoothing it with the
        /// two tolerances and converting it back to records. The list must not be null, because
        /// Select is called on it directly.
        /// </summary>
        public static List<Order> RecalculateCoordinates(this List<Order> orders,
            double angleTolerance = 1E-06, double lengthTolerance = 1E-06)
        {
            List<Order> copies = new List<Order>(orders.Select(order => Cloner.DeepClone(order)).ToList());

            foreach (Order order in copies)
                order.Lines = ShapeConversions.ToUnits(GeometryExtensions2.Smooth(GeometryExtensions.ToPolyline(order), angleTolerance, lengthTolerance));

            return copies;
        }

        /// <summary>
        /// Makes an order copy whose Lines, Shipments and Notes are new lists holding the same
        /// elements as the source. Adding or removing items in the copy does not change the
        /// original, but the records, shipments and strings themselves are shared. Used by the
        /// split methods to make each piece.
        /// </summary>
        public static Order CloneNode(this Order order)
        {
            if (order == null)
            { Logger.Error(StringTable.NullOrderForClone()); return null; }

            // The boolean argument is passed straight to Cloner.ShallowClone. Contact and Priority
            // are then set explicitly from the source.
            Order copy = Cloner.ShallowClone(order, true);

            copy.Lines = new List<Record>(order.Lines);
            copy.Shipments = new List<Shipment>(order.Shipments);
            copy.Notes = new List<string>(order.Notes);
            copy.Contact = order.Contact;

            copy.Priority = order.Priority;

            // An empty or null Collection on the source becomes a new empty TypeKeyedCollection,
            // so the copy always has a non-null Collection.
            if (order.Collection != null && order.Collection.Count > 0)
                copy.Collection = new TypeKeyedCollection(order.Collection);
            else
                copy.Collection = new TypeKeyedCollection();

            return copy;
        }

        /// <summary>
        /// Walks the orders and keeps one representative per run of related orders. Each pass takes
        /// the front of pending, removes every order that SelectRelatedAtoms reports as related to
        /// it (searching the full original list), and records the front order. The returned orders
        /// are the caller's own instances, not copies.
        /// </summary>
        public static List<Order> GroupConnectedNodes(this List<Order> orders)
        {
            // A separate list is needed because removals below must not change the caller's list.
            List<Order> pending = new List<Order>(orders);

            List<Order> representatives = new List<Order>();

            while (pending.Count > 0)
            {
                Order current = pending[0];
                // Relatedness is always checked against the full input list, including orders
                // already removed from pending.
                List<Order> related = GeometryExtensions.SelectRelatedAtoms(current, orders);

                foreach (Order order in related)
                    pending.Remove(order);

                representatives.Add(current);
                pending.RemoveAt(0);
            }

            return representatives;
        }

        /// <summary>
        /// Returns deep copies of each group in which the orders carrying the group's most common
        /// first note are reversed when IsOutsideGroups says they are not outside the group. Orders
        /// with no notes, or with a different first note, keep their orientation.
        /// </summary>
        public static List<List<Order>> NormalizeGroups(this List<List<Order>> groups)
        {
            List<List<Order>> copies =
                new List<List<Order>>(groups.Select(group => group.Select(order => Cloner.DeepClone(order)).ToList()).ToList());
            List<List<Order>> result = new List<List<Order>>();

            foreach (List<Order> group in copies)
            {
                // Each deep copy is shallow-cloned once more into a parallel structure, and only
                // that structure is changed and returned.
                result.Add(new List<Order>());

                foreach (Order order in group)
                    result.Last().Add(Cloner.ShallowClone(order));

            }

            foreach (List<Order> group in result)
            {
                // MostCommonLabel is computed per group, so two groups can use different reference
                // labels.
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
        /// Works on the given order itself and returns it. When the summed areas of the shipment
        /// loops equal the area of the order outline exactly, every shipment is replaced by a new
        /// one whose Items come from that loop offset sideways by -0.01. Example: loops of area 4
        /// and 6 against an outline of area 10 are offset, while an outline of area 12 leaves the
        /// order unchanged.
        /// </summary>
        public static Order ApplyRingEquivalence(this Order order)
        {
            if (order == null)
            { Logger.Error(StringTable.NullOrderForEquivalence()); return order; }

            // With no shipments there is nothing to compare, so the order comes back untouched.
            if (order.Shipments.Count == 0)
                return order;

            List<double> areas = new List<double>();
            List<CompositeCurve> loops = new List<CompositeCurve>();

            foreach (Shipment shipment in order.Shipments)
            {
                // Each shipment's record Details are joined into one closed loop, and its area is
                // measured with a 1E-06 tolerance. The loops are kept for the offset step below.
                List<Curve2> curves = shipment.Items.Select(record => record.Details).ToList();
                CompositeCurve loop =
                    GeometryFactory.CreateLoop(curves);
                double area =
                    GeometryExtensions3.Area((Polygon)loop, 1E-06);
                areas.Add(area);
                loops.Add(loop);
            }

            double totalArea = areas.Sum();

            List<Curve2> outlineCurves =
                order.Lines.Select(record => record.Details).ToList();

            CompositeCurve outline =
                GeometryFactory.CreateLoop(outlineCurves);
            double outlineArea =
                GeometryExtensions3.Area((Polygon)outline, 1E-06);

            // This is an exact floating-point comparison. Any difference in the summed areas,
            // however small, leaves the order as it was.
            if (totalArea != outlineArea)
                return order;

            double offset = -0.01;

            // The old shipments are dropped. The replacements carry only Items, so any other
            // shipment properties are not copied over.
            order.Shipments.Clear();

            foreach (CompositeCurve loop in loops)
            {
                // Each loop goes through a point list and a point chain before OffsetSideways
                // moves it by the fixed offset. The result is then converted back to records.
                List<Vector3D> points =
                    GeometryExtensions3.ToPointsDispatch(loop, 1E-06, 1E-06);
                Polyline polyline =
                    GeometryFactory.CreatePointChain(points);
                Polyline shifted =
                    GeometryExtensions2.OffsetSideways(polyline, offset, null, false, 1E-06, 1E-06);

                List<Record> records =
                    ShapeConversions.ToUnits(shifted).ToList();

                Shipment shipment =
                    new Shipment() { Items = records };

                order.Shipments.Add(shipment);
            }
            return order;
        }

        /// <summary>
        /// Returns shallow clones with an empty Shipments list. Lines, Notes and other reference
        /// members are still shared with the input orders.
        /// </summary>
        public static List<Order> CopyWithoutEdges(this List<Order> orders)
        {
            List<Order> result = new List<Order>();

            foreach (Order order in orders)
            {
                Order copy = Cloner.ShallowClone(order);
                copy.Shipments = new List<Shipment>();

                result.Add(copy);
            }

            return result;
        }

        /// <summary>
        /// Returns shallow clones of the orders that keep only the shipments whose Description
        /// differs from label. Each kept shipment is itself shallow-cloned, so its Items list is
        /// still shared with the original.
        /// </summary>
        public static List<Order> RemoveEdgesWithLabel(this List<Order> orders, string label)
        {
            List<Order> result = new List<Order>();

            foreach (Order order in orders)
            {
                Order copy = Cloner.ShallowClone(order);
                copy.Shipments = new List<Shipment>();

                foreach (Shipment shipment in order.Shipments)
                {
                    if (shipment.Description != label)
                        copy.Shipments.Add(Cloner.ShallowClone(shipment));
                }

                result.Add(copy);
            }

            return result;
        }

        /// <summary>
        /// Returns deep copies of every order whose UniqueId differs from that of excluded. All
        /// copies sharing that id are removed, not just the first. excluded must be non-null
        /// whenever the list is non-empty, because its UniqueId is read inside the filter.
        /// </summary>
        public static List<Order> ExcludeNode(this List<Order> orders, Order excluded)
        {
            List<Order> copies =
                new List<Order>(orders.Select(order => Cloner.DeepClone(order)).ToList());

            List<Order> remaining = new List<Order>(
                copies.Where(order => order.UniqueId != excluded.UniqueId)
                );

            return remaining;
        }

        /// <summary>
        /// Removes each order of excluded by UniqueId in turn. Every ExcludeNode call deep-clones
        /// the remaining list again, so the result holds copies made on the last pass.
        /// </summary>
        public static List<Order> ExcludeNodes(this List<Order> orders, List<Order> excluded)
        {
            List<Order> copies =
                new List<Order>(orders.Select(order => Cloner.DeepClone(order)).ToList());

            List<Order> excludedCopies =
                new List<Order>(excluded.Select(order => Cloner.DeepClone(order)).ToList());

            foreach (Order order in excludedCopies)
                copies = copies.ExcludeNode(order);

            return copies;
        }

        /// <summary>
        /// Renames notes in place on the given orders. Nothing is cloned, so callers see their own
        /// Notes lists change, and the returned list holds the same instances. Each note is looked
        /// up once by its first position in oldLabels, so with old [A,B] and new [B,C] a note A
        /// becomes B, not C, unlike ReplaceLabels.
        /// </summary>
        public static List<Order> RenameLabels(this List<Order> orders, List<string> oldLabels,
            List<string> newLabels)
        {
            // A null list returns null without logging. A mismatched pair of label lists is logged
            // and returns the orders untouched.
            if (orders == null)
                return orders;

            if (!(oldLabels.Count == newLabels.Count))
            { Logger.Error(StringTable.RenameCountMismatch()); return orders; }

            List<Order> result = new List<Order>();

            foreach (Order order in orders)
            {
                // Orders whose Notes is null are passed through as they are.
                if (order.Notes == null)
                {
                    result.Add(order);
                    continue;
                }

                for (int index = 0; index < order.Notes.Count; index++)
                {
                    if (oldLabels.Contains(order.Notes[index]))
                    {
                        int position = oldLabels.IndexOf(order.Notes[index]);
                        order.Notes[index] = newLabels[position];
                    }
                }

                result.Add(order);
            }

            return result;
        }

        /// <summary>
        /// Returns a deep copy whose Notes is the given list itself. Later changes to that list are
        /// visible through the copy.
        /// </summary>
        public static Order WithLabels(this Order order, List<string> labels)
        {
            if (order == null)
            { Logger.Error(StringTable.NullOrderForLabels()); return order; }

            Order copy =
                Cloner.DeepClone(order);

            copy.Notes = labels;

            return copy;
        }

        /// <summary>
        /// Sets Contact to kind on deep copies of the orders. With tags null or empty every order
        /// is changed. Otherwise only orders whose TextFields view, made with Cloner.CloneAs, has a
        /// Tag found in tags are changed, and orders with no such view are left alone.
        /// </summary>
        public static List<Order> AssignEdgeKind(this List<Order> orders, ConvertedValue kind,
            List<string> tags = null)
        {
            List<Order> copies =
                new List<Order>(orders.Select(order => Cloner.DeepClone(order)).ToList());

            List<Order> result = new List<Order>();

            foreach (Order order in copies)
            {
                if (tags == null || tags.Count() == 0)
                    order.Contact = kind;
                else
                {
                    TextFields fields = Cloner.CloneAs<TextFields>(order, typeof(TextFields));
                    if (fields != null && tags.Contains(fields.Tag))
                        order.Contact = kind;
                }

                result.Add(order);
            }

            return result;
        }

        /// <summary>
        /// Finds the lowest Y level held by any flat order (GetMinY equal to GetMaxY with argument
        /// 3). Orders flat at exactly that level get singleLabelKind if they have one non-default
        /// note and doubleLabelKind if they have two. Example: flat orders at Y 0 and 5 give a
        /// threshold of 0, so only orders flat at 0 are classified.
        /// </summary>
        public static List<Order> AssignTerminalTypes(this List<Order> orders,
            UnitCode doubleLabelKind = UnitCode.TerminalSingle, UnitCode singleLabelKind = UnitCode.TerminalDouble)
        {
            List<Order> copies =
                new List<Order>(orders.Select(order => Cloner.DeepClone(order)).ToList());

            // The starting value stands above any expected Y. If no order is flat it is never
            // lowered, the level list ends up empty, and a warning is logged.
            double threshold = 1E+10;

            foreach (Order order in copies)
            {
                if (GeometryExtensions.GetMinY(order, 3) ==
                        GeometryExtensions.GetMaxY(order, 3))
                    threshold = Math.Min(threshold, GeometryExtensions.GetMinY(order, 3));
            }

            List<Order> level = copies.Where(order => GeometryExtensions.GetMinY(order, 3) == threshold &&
                GeometryExtensions.GetMaxY(order, 3) == threshold).ToList();

            if (level.Count == 0)
            { Logger.Warning(StringTable.NoTerminalOrders()); return copies; }

            foreach (Order order in level)
            {
                // The default label is not counted. Orders with zero or three or more other notes
                // keep their Priority.
                if (order.Notes.Where(note => note != StringTable.DefaultLabel()).ToList().Count == 1)
                    order.Priority = singleLabelKind;
                else if (order.Notes.Where(note => note != StringTable.DefaultLabel()).ToList().Count == 2)
                    order.Priority = doubleLabelKind;
            }

            return copies;
        }

        /// <summary>
        /// Returns a shallow clone of the result item whose Source is a deep copy of the point. A
        /// null item or point is logged and the item is returned unchanged.
        /// </summary>
        public static ResultItem WithCenter(this ResultItem item, Vector3D point)
        {
            if (item == null)
            { Logger.Error(StringTable.NullResultItem()); return item; }

            if (point == null)
            { Logger.Error(StringTable.NullCenterPoint()); return item; }

            ResultItem copy =
                Cloner.ShallowClone(item);

            copy.Source = Cloner.DeepClone(point);

            return copy;
        }

        /// <summary>
        /// Picks a WithCenter overload from the runtime types of both arguments through dynamic
        /// binding. An Order, Shipment or Record container gets its matching overload. A container
        /// type with no specific overload falls to the private WithCenter(Container, Curve2), which
        /// returns null.
        /// </summary>
        public static Container DispatchWithPoint(this Container container, Curve2 curve)
        {
            return MolecularExtensions.WithCenter((dynamic)container, (dynamic)curve);
        }

        /// <summary>
        /// Returns a shallow clone whose Lines are the records expanded from a deep copy of the
        /// curve. Shipments, Notes and other members stay shared with the source.
        /// </summary>
        public static Order WithCenter(this Order order, Curve2 curve)
        {
            if (order == null)
            { Logger.Error(StringTable.NullOrderForCurve()); return order; }

            if (curve == null)
            { Logger.Error(StringTable.NullCurveForOrder()); return order; }

            Order copy =
                Cloner.ShallowClone(order);

            copy.Lines = GeometryExtensions.ExpandToRecords(Cloner.DeepClone<Curve2>(curve));

            return copy;
        }

        /// <summary>
        /// Returns a shallow clone of the shipment whose Items are expanded from a deep copy of the
        /// curve.
        /// </summary>
        public static Shipment WithCenter(this Shipment shipment, Curve2 curve)
        {
            if (shipment == null)
            { Logger.Error(StringTable.NullShipment()); return shipment; }

            if (curve == null)
            { Logger.Error(StringTable.NullCurveForShipment()); return shipment; }

            Shipment copy = Cloner.ShallowClone(shipment);

            copy.Items = GeometryExtensions.ExpandToRecords(Cloner.DeepClone<Curve2>(curve));

            return copy;
        }

        /// <summary>
        /// Returns a shallow clone of the record whose Details is a deep copy of the curve.
        /// </summary>
        public static Record WithCenter(this Record record, Curve2 curve)
        {
            if (record == null)
            { Logger.Error(StringTable.NullRecord()); return record; }

            if (curve == null)
            { Logger.Error(StringTable.NullCurveForRecord()); return record; }

            Record copy =
                Cloner.ShallowClone(record);

            copy.Details = Cloner.DeepClone<Curve2>(curve);

            return copy;
        }

        /// <summary>
        /// Unlike the other WithCenter overloads this one deep-clones the document, then stores the
        /// point itself as Metadata, so the caller's point is shared with the copy.
        /// </summary>
        public static Document2 WithCenter(this Document2 document, Vector3D point)
        {
            if (document == null)
            { Logger.Error(StringTable.NullDocument()); return document; }

            if (point == null)
            { Logger.Error(StringTable.NullPointForDocument()); return document; }

            Document2 copy =
                Cloner.DeepClone(document);

            copy.Metadata = point;

            return copy;
        }

        /// <summary>
        /// Fallback target for DispatchWithPoint when no more specific overload matches the
        /// container's runtime type.
        /// </summary>
        private static Container WithCenter(Container container, Curve2 curve)
        {
            return null;
        }

        /// <summary>
        /// Returns a shallow clone whose Shipments is a new list built from edges.
        /// Cast&lt;Shipment&gt; throws InvalidCastException if any item is not a Shipment.
        /// </summary>
        public static Order SetEdges(this Order order, List<IPersistable> edges)
        {
            if (order == null)
            { Logger.Error(StringTable.NullOrderForEdges()); return order; }

            if (edges == null)
            { Logger.Error(StringTable.NullEdges()); return order; }

            Order copy = Cloner.ShallowClone(order);

            copy.Shipments = new List<Shipment>(
                edges.Cast<Shipment>().ToList()
                );

            return copy;
        }

        /// <summary>
        /// Deep-clones the whole list in one call, then sets every copy's Status to style.
        /// </summary>
        public static List<Shipment> SetEdgeStyle(this List<Shipment> shipments, UnitRole style)
        {
            List<Shipment> copies =
                Cloner.DeepClone<List<Shipment>>(shipments);

            foreach (Shipment shipment in copies)
                shipment.Status = style;

            return copies;
        }

        /// <summary>
        /// Returns a shallow clone of the shipment whose Items are built from the contact points
        /// cast to Curve2. Every element must be castable, or Cast throws while building the list.
        /// </summary>
        public static Shipment AssignEdgePoints(this Shipment shipment, List<Contact> points)
        {
            if (shipment == null)
            { Logger.Error(StringTable.NullShipmentForPoints()); return shipment; }

            if (points == null)
            { Logger.Error(StringTable.NullPointsForShipment()); return shipment; }

            Shipment copy =
                Cloner.ShallowClone(shipment);

            copy.Items =
                GeometryExtensions.ExpandAllToRecords(points.Cast<Curve2>().ToList());

            return copy;
        }

        /// <summary>
        /// Same as AssignEdgePoints, but the expanded records become the order's Lines.
        /// </summary>
        public static Order AssignNodePoints(this Order order, List<Contact> points)
        {
            if (order == null)
            { Logger.Error(StringTable.NullOrderForPoints()); return order; }

            if (points == null)
            { Logger.Error(StringTable.NullPointsForOrder()); return order; }

            Order copy =
                Cloner.ShallowClone(order);

            copy.Lines =
                GeometryExtensions.ExpandAllToRecords(points.Cast<Curve2>().ToList());

            return copy;
        }

        /// <summary>
        /// Merges the contact points, cast to Curve2, into chains with a 1E-06 tolerance and keeps
        /// only the first chain as the document's Attributes on a shallow clone.
        /// </summary>
        public static Document2 AssignRingPoint(this Document2 document, List<Contact> points)
        {
            if (document == null)
            { Logger.Error(StringTable.NullDocumentForPoints()); return document; }

            if (points == null)
            { Logger.Error(StringTable.NullPointsForDocument()); return document; }

            Document2 copy =
                Cloner.ShallowClone(document);

            copy.Attributes =
                App.Geometry.GeometryExtensions.MergeCloseChains(points.Cast<Curve2>().ToList(), 1E-06)[0];

            return copy;
        }

        /// <summary>
        /// Sets Contact to kind on deep copies whose Priority equals code. Other copies are
        /// returned unchanged.
        /// </summary>
        public static List<Order> ApplyKindToType(this List<Order> orders, ConvertedValue kind,
            UnitCode code)
        {
            List<Order> copies =
                 new List<Order>(orders.Select(order => Cloner.DeepClone(order)).ToList());

            foreach (Order order in copies)
            {
                if (order.Priority == code)
                    order.Contact = kind;
            }

            return copies;
        }

        /// <summary>
        /// Returns deep copies with every Priority set to code.
        /// </summary>
        public static List<Order> SetKindAll(this List<Order> orders,
            UnitCode code)
        {
            List<Order> copies =
                new List<Order>(orders.Select(order => Cloner.DeepClone(order)).ToList());

            foreach (Order order in copies)
                order.Priority = code;

            return copies;
        }

        /// <summary>
        /// Sets Priority from the number of non-default notes: 0 gives Unlabeled, 1 gives
        /// SingleLabeled and 2 gives DoubleLabeled. Copies with three or more such notes keep their
        /// Priority.
        /// </summary>
        public static List<Order> ClassifyNodeKinds(this List<Order> orders)
        {
            List<Order> copies =
                new List<Order>(orders.Select(order => Cloner.DeepClone(order)).ToList());

            foreach (Order order in copies)
            {
                if (
                    order.Notes.Where(note => note != StringTable.DefaultLabel()).ToList().Count == 0)
                    order.Priority = UnitCode.Unlabeled;
                else if (order.Notes.Where(note => note != StringTable.DefaultLabel()).ToList().Count == 1)
                    order.Priority = UnitCode.SingleLabeled;
                else if (order.Notes.Where(note => note != StringTable.DefaultLabel()).ToList().Count == 2)
                    order.Priority = UnitCode.DoubleLabeled;
            }

            return copies;
        }

        /// <summary>
        /// Changes each node in place. Its Target becomes the first ring that contains a feasible
        /// point of the current Target, or null when no ring contains it. The returned list holds
        /// the same node instances in the same order.
        /// </summary>
        public static List<ITargeted> ReplaceRingMatches(this List<Polyline> rings,
            List<ITargeted> nodes)
        {
            List<ITargeted> result = new List<ITargeted>();

            foreach (ITargeted node in nodes)
            {
                Vector3D point =
                    GeometryExtensions3.FindFeasiblePoint(node.Target, false, 1E-06);

                Polyline ring =
                    (rings.FirstOrDefault(candidate => GeometryExtensions3.InvokeIsWithinRegion(
                        candidate, new List<Vector3D>() { point }, true, 1E-06)));

                node.Target = ring;
                result.Add(node);
            }

            return result;
        }

        /// <summary>
        /// Returns null, after logging, when IsSupportedKind rejects code. Otherwise deep copies
        /// with no non-default notes get Priority code, and the rest stay as they are.
        /// </summary>
        public static List<Order> ClassifyUnlabeled(this List<Order> orders,
            UnitCode code = UnitCode.Unlabeled)
        {
            if (!GeometryExtensions.IsSupportedKind(code))
            { Logger.Error(StringTable.UnsupportedKind()); return null; }

            List<Order> copies =
                new List<Order>(orders.Select(order => Cloner.DeepClone(order)).ToList());

            foreach (Order order in copies)
            {
                if (order.Notes.Where(note => note != StringTable.DefaultLabel()).ToList().Count == 0)
                    order.Priority = code;
            }

            return copies;
        }

        /// <summary>
        /// Cuts a deep copy of the order along each segment in turn. Pieces from earlier segments
        /// are cut again by later ones. A null order, or an empty segment list, returns a one-item
        /// list holding the copy, which can be null.
        /// </summary>
        public static List<Order> SplitNodeByRings(this Order order,
            List<LineSegment> segments)
        {
            Order copy =
                Cloner.DeepClone(order);

            if (copy == null || segments.Count == 0)
                return (new List<Order>() { copy });

            List<Order> parts = new List<Order>() { copy };

            foreach (LineSegment segment in segments)
            {
                // The loop runs over a snapshot so parts can have items removed and added while
                // each part is checked.
                List<Order> current = new List<Order>(parts);
                foreach (Order part in current)
                {
                    Polyline outline = GeometryExtensions.ToPolyline(part);

                    List<Vector3D> hits =
                        GeometryExtensions3.IntersectPolyline(outline, segment, true, 1E-06);

                    List<Polyline> pieces =
                        (GeometryExtensions2.SplitAtIntersections(outline, hits, 1E-06));

                    // A single piece means the segment does not cut this part, so the part stays
                    // in parts.
                    if (pieces.Count == 1)
                        continue;

                    parts.Remove(part);

                    foreach (Polyline piece in pieces)
                    {
                        // Only open pieces are used. Each is closed by repeating its first point,
                        // and pieces that come back already closed are dropped from the result.
                        if (GeometryExtensions3.IsClosed(piece, 1E-06))
                            continue;

                        List<Vector3D> points =
                            (GeometryExtensions3.AsPointList(piece));
                        points.Add(points[0]);
                        Polyline closed =
                            (GeometryFactory.CreatePointChain(points));

                        // New parts are cloned from the whole copy, not from the part being cut,
                        // so every piece carries the original node's notes and shipments.
                        Order split =
                            CloneNode(copy);

                        split.Lines =
                            ShapeConversions.ToUnits(closed);
                        parts.Add(split);
                    }
                }
            }

            return parts;

        }

        /// <summary>
        /// Cuts a deep copy of the order where its outline meets the other order's outline. Each
        /// open piece becomes a closed part, made by repeating its first point, with its own copy
        /// of Attributes2. A null input, or an intersection that leaves one piece, returns the copy
        /// alone.
        /// </summary>
        public static List<Order> SplitNodeBetween(this Order order, Order other)
        {
            Order copy =
                (Cloner.DeepClone(order));

            if (copy == null || other == null)
                return new List<Order>(new Order[] { copy });

            Polyline outline = GeometryExtensions.ToPolyline(copy);
            Polyline otherOutline = GeometryExtensions.ToPolyline(other);

            List<Vector3D> hits =
                (GeometryExtensions3.IntersectPolylines(outline, otherOutline, 1E-06, 1E-06));

            List<Polyline> pieces =
                (GeometryExtensions2.SplitAtIntersections(outline, hits, 1E-06));

            if (pieces.Count == 1)
                return (new List<Order>() { copy });

            List<Order> parts = new List<Order>();

            foreach (Polyline piece in pieces)
            {
                if (GeometryExtensions3.IsClosed(piece, 1E-06))
                    continue;

                List<Vector3D> points =
                    (GeometryExtensions3.AsPointList(piece));
                points.Add(points[0]);
                Polyline closed =
                    (GeometryFactory.CreatePointChain(points));

                Order split =
                    (CloneNode(copy));
                split.Lines =
                    ShapeConversions.ToUnits(closed);

                // CloneNode does not copy Attributes2, so each part gets a new dictionary with the
                // same entries and no part shares it with another.
                split.Attributes2 =
                    new Dictionary<string, object>(copy.Attributes2);

                parts.Add(split);
            }

            return parts;
        }

        /// <summary>
        /// Splits each order along the overlaps with its related neighbours. For each order, both
        /// its outline and each neighbour's outline are split at the overlap corners, pieces
        /// touching an overlap corner are dropped, the rest are closed, and the pieces are gathered
        /// per order. Only the current order's pieces are added to the result; neighbours are split
        /// in their own pass. An order with no usable pieces is added unchanged.
        /// </summary>
        public static List<Order> SplitAllNodes(this List<Order> orders)
        {
            List<Order> copies =
                new List<Order>(orders.Select(order => Cloner.DeepClone(order)).ToList());

            List<Order> result = new List<Order>();
            // Neighbours are found once, up front, among the deep copies, so dictionary keys and
            // neighbour entries refer to the same copied instances.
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

                    // Both the current order and the neighbour collect pieces in this
                    // per-neighbour dictionary. allPieces merges them across all neighbours.
                    pieces.Add(entry.Key, new List<Polyline>());
                    pieces.Add(neighbour, new List<Polyline>());

                    List<Polyline> overlaps =
                        (App.Geometry.GeometryExtensions.Intersection(outline, neighbourOutline, 1E-06, 1E-06));

                    foreach (Polyline overlap in overlaps)
                    {
                        pieces[entry.Key].
                            AddRange(
                                (GeometryExtensions2.SplitAtIntersections(outline, overlap.Corners, 1E-06)));

                        pieces[neighbour].AddRange(
                            (GeometryExtensions2.SplitAtIntersections(neighbourOutline, overlap.Corners, 1E-06)));
                    }

                    foreach (KeyValuePair<Order, List<Polyline>> piecesOfOrder in pieces)
                    {
                        // A piece is dropped if any of its corners equals a corner of any overlap.
                        // Only pieces lying wholly off the overlaps survive.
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
                            // Closes each surviving piece. While its ends are more than 0.01
                            // apart, corners of the first overlap are appended if they are not
                            // already in the piece, not on the order's own outline, and share a
                            // coordinate with the piece's last corner. When none qualify, the
                            // first corner is appended, which ends the loop.
                            while (
                                    GeometryExtensions3.Distance(
                                        (piece.Corners.Last()),
                                        (piece.Corners.First())) >
                                    0.01)
                            {
                                bool added = false;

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

                // With no neighbours, allPieces is empty, so an empty entry makes the check below
                // add the order unchanged.
                if (allPieces.Count == 0)
                    splitOrders.Add(entry.Key, new List<Order>());

                foreach (KeyValuePair<Order, List<Polyline>> piecesOfOrder in allPieces)
                {
                    Order order = piecesOfOrder.Key;

                    // Several pieces become shallow clones of the order with Lines from each
                    // piece. No pieces means the order itself is kept. Exactly one piece gives an
                    // empty list, so the order is later added unchanged.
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

                // Only splits of the current key go into the result. Pieces computed for
                // neighbours in this pass are discarded.
                if (splitOrders[entry.Key].Count == 0)
                    result.Add(entry.Key);
                else
                    result.AddRange(splitOrders[entry.Key]);
            }

            return result;
        }

        /// <summary>
        /// Cuts the shipment's outline at the segments of all rings and returns one shallow clone
        /// per piece, each with Items from that piece. A null outline is logged and returns null.
        /// </summary>
        public static List<Shipment> SplitEdgeByRings(this Shipment shipment,
            List<Polyline> rings)
        {
            Polyline outline = GeometryExtensions.ToPolyline(shipment);

            if (outline == null)
            { Logger.Error(StringTable.NullShipmentCurve()); return null; }

            List<LineSegment> boundaries =
                (rings.SelectMany(ring => GeometryExtensions3.ToPeriods(ring)).ToList());

            List<Shipment> pieces = new List<Shipment>();

            foreach (Polyline piece in App.Geometry.GeometryExtensions.ClipWithBoundaries(
                         outline, boundaries, 1E-06))
            {
                Shipment copy =
                    Cloner.ShallowClone(shipment);

                copy.Items =
                    ShapeConversions.ToUnits(piece);

                pieces.Add(copy);
            }

            return pieces;
        }

        /// <summary>
        /// Goes through deep copies front to back. An order with no related orders, either among
        /// the pending orders or among the pieces already in the result, is kept whole. Otherwise
        /// it is cut along the outlines of all related orders by SplitNodeByRings, and every
        /// resulting piece is emitted.
        /// </summary>
        public static List<Order> ExpandGroups(this List<Order> orders)
        {
            List<Order> result = new List<Order>();

            List<Order> pending =
                new List<Order>(orders.Select(order => Cloner.DeepClone(order)).ToList());

            while (pending.Count > 0)
            {
                Order current = pending[0];

                List<Order> related = GeometryExtensions.SelectRelatedAtoms(current, pending);

                // Including the result lets later orders be cut by pieces already emitted, not
                // only by the orders still waiting.
                related.AddRange(GeometryExtensions.SelectRelatedAtoms(current, result));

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
        /// Repeatedly cuts the front pending order against the other pending orders, stopping at
        /// the first one that splits it. When it splits, its pieces return to pending and are
        /// checked again later. When no order splits it, it moves to the result. The input is
        /// deep-cloned first, so the caller's orders are untouched.
        /// </summary>
        public static List<Order> ReduceGroups(this List<Order> orders)
        {
            List<Order> result = new List<Order>();
            List<Order> pending =
                new List<Order>(orders.Select(order => Cloner.DeepClone(order)).ToList());

            while (pending.Count > 0)
            {
                Order current = pending[0];

                bool wasSplit = false;

                List<Order> pieces = new List<Order>();

                for (int index = 0; index < pending.Count; index++)
                {
                    // Orders are told apart by UniqueId. Pieces of the same order keep that id, so
                    // they are never cut against each other.
                    if (pending[index].UniqueId != current.UniqueId)
                    {
                        pieces = SplitNodeBetween(current, pending[index]);

                        if (pieces.Count > 1)
                        {
                            // The pieces are added here, taken off the end of pending below and
                            // appended again, so each piece ends up in pending once.
                            pending.AddRange(pieces);

                            wasSplit = true;
                            break;
                        }
                    }
                }

                pending.RemoveAt(0);

                if (wasSplit == false)
                    result.Add(current);
                else
                {
                    // Pieces made by SplitNodeBetween are copies made through CloneNode and keep
                    // the UniqueId, so they are matched by position: the pieces appended in the
                    // loop are still the last entries in pending.
                    pending.RemoveRange(pending.Count - pieces.Count, pieces.Count);

                    pending.AddRange(pieces);
                }
            }

            return result;
        }

        /// <summary>
        /// Returns null, after logging, when the matrix fails IsRotationMatrix at the given
        /// tolerance. Otherwise a shallow clone gets both Attributes and Metadata transformed by
        /// the matrix.
        /// </summary>
        public static Document2 TransformRing(this Document2 document, Matrix4x4 matrix,
            double tolerance = 1E-06)
        {
            if (!GeometryExtensions3.IsRotationMatrix(matrix, tolerance))
            { Logger.Error(StringTable.NotRotationMatrix()); return null; }

            Document2 copy =
                Cloner.ShallowClone(document);

            copy.Attributes =
                (GeometryExtensions2.TransformItem(copy.Attributes, matrix));
            copy.Metadata =
                (GeometryExtensions2.TransformBy(copy.Metadata, matrix));

            return copy;
        }

        /// <summary>
        /// Renames documents in place to Description, the StringTable separator text and Format.
        /// When two or more documents share a Format, a counter is appended. Example: two documents
        /// with Description "x" and the same Format get suffix 1, then 2, because the second finds
        /// the already renamed first by prefix.
        /// </summary>
        public static void MakeNamesUnique(this List<Document2> documents)
        {
            if (documents == null)
                return;

            List<Document2> processed = new List<Document2>();

            foreach (Document2 document in documents)
            {
                string name = document.Description + StringTable.Text004() + document.Format;

                // The count covers the whole list, including the document itself, so a unique
                // Format gets no number.
                int sameFormat = documents.Where(other => other.Format == document.Format).Count();

                if (sameFormat > 1)
                {
                    // Only documents already processed whose new Description starts with this name
                    // are counted, so documents with other descriptions do not raise the counter.
                    int existing = processed.Where(other => other.Description.StartsWith(name)).Count();
                    name += (existing + 1);
                }

                document.Description = name;
                processed.Add(document);
            }
        }

        /// <summary>
        /// Changes the document itself. replace swaps Labels5 for the given list, and otherwise the
        /// labels are appended, which needs Labels5 to be non-null. Either way duplicates are then
        /// removed.
        /// </summary>
        public static Document2 SetRingTags(this Document2 document, List<string> labels,
            bool replace = false)
        {
            if (document == null)
            { Logger.Error(StringTable.NullDocumentForTags()); return document; }

            if (replace == true)
                document.Labels5 = labels;
            else
                document.Labels5.AddRange(labels);

            // Distinct().ToList() builds a new list, so the document never keeps a reference to
            // the caller's labels.
            document.Labels5 =
                (document.Labels5.Distinct().ToList());

            return document;
        }

        /// <summary>
        /// Returns a deep copy whose Sender is the EntryList from FileIndex whose Description
        /// equals the chain-kind name, or null when none matches. With no entry lists an error is
        /// logged and the copy is returned unchanged.
        /// </summary>
        public static Shipment ResolveEdgeGroups(this Shipment shipment)
        {
            if (shipment == null)
            { Logger.Error(StringTable.NullShipmentForGroups()); return null; }

            Shipment copy = Cloner.DeepClone(shipment);

            // Each entity returned under the entry-list key is converted with "as", so an entity
            // that is not an EntryList shows up as a null element in the list.
            List<EntryList> entryLists =
                (from IEntity entity in FileIndex.GetAllItems(StringTable.EntryListKey()) select (entity as EntryList)).ToList();

            if (entryLists.Count == 0)
            { Logger.Error(StringTable.NoEntryLists()); return copy; }

            // An existing Sender is reported as a warning because it gets overwritten. A first
            // assignment is only logged as info.
            if (copy.Sender != null)
                Logger.Warning(string.Format(StringTable.ReplacingShipmentContactFormat(), copy.UniqueId));
            else
                Logger.Info(string.Format(StringTable.AssigningShipmentContactFormat(), copy.UniqueId));

            // Every Status value, listed or not, selects the same chain-kind entry.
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
                        copy.Sender = entryLists.Where(entry => entry.Description == StringTable.ChainKindName()).FirstOrDefault();
                        break;
                    }
                default:
                    {
                        copy.Sender = entryLists.Where(entry => entry.Description == StringTable.ChainKindName()).FirstOrDefault();
                        break;
                    }
            }

            return copy;
        }

        /// <summary>
        /// Sets Sender to kind on deep copies of the shipments. Only a null tags list changes every
        /// shipment; an empty list matches no tag, so nothing is changed. Otherwise shipments whose
        /// TextFields Tag is in tags are changed.
        /// </summary>
        public static List<Shipment> AssignEdgeKind(this List<Shipment> shipments, ConvertedValue kind,
            List<string> tags = null)
        {
            List<Shipment> copies =
                 new List<Shipment>(shipments.Select(shipment => Cloner.DeepClone(shipment)).ToList());

            List<Shipment> result = new List<Shipment>();

            foreach (Shipment shipment in copies)
            {
                if (tags == null)
                    shipment.Sender = kind;
                else
                {
                    TextFields fields = Cloner.CloneAs<TextFields>(shipment, typeof(TextFields));
                    if (fields != null && tags.Contains(fields.Tag))
                        shipment.Sender = kind;
                }

                result.Add(shipment);
            }

            return result;
        }

        /// <summary>
        /// Returns a deep copy whose Contact is the EntryList chosen by Priority. Terminal codes
        /// use the first kind name, Ring codes the second, DoubleLabeled the third, and any other
        /// code the fourth. A null Contact results when no list has that description.
        /// includeShipments also resolves each shipment through ResolveEdgeGroups.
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

            // The Priority codes here are the ones written by AssignTerminalTypes, AssignRingTypes
            // and the label classifiers, so those must run first for the mapping to mean anything.
            switch (copy.Priority)
            {
                case UnitCode.TerminalStart:
                case UnitCode.TerminalEnd:
                case UnitCode.TerminalSingle:
                case UnitCode.TerminalInner:
                case UnitCode.TerminalDouble:
                case UnitCode.TerminalOuter:
                    {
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

            if (includeShipments)
                for (int index = 0; index < copy.Shipments.Count; index++)
                    copy.Shipments[index] = ResolveEdgeGroups(copy.Shipments[index]);

            return copy;
        }

        /// <summary>
        /// Deep-clones the orders and sets Sender on each order's shipments through the shipment
        /// overload of AssignEdgeKind. The orders' own Contact is left as it is.
        /// </summary>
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

        /// <summary>
        /// Changes the orders in place. Each order outline, and each shipment outline, that
        /// IsOutsideGroups does not mark as outside all orders is reversed. The test uses the full
        /// list, including the order itself.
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
                    // Shipments are tested against the order list, not against other shipments.
                    if (!GeometryExtensions.IsOutsideGroups(GeometryExtensions.ToPolyline(order.Shipments[index]), orders, 1E-06))
                        order.Shipments[index].Items = ShapeConversions.ToUnits(GeometryExtensions2.Reverse(GeometryExtensions.ToPolyline(order.Shipments[index])));
                }
            }
        }

        /// <summary>
        /// Sets Priority to code, in place, on every order whose ComputeAngle result lies in
        /// [minAngle, maxAngle] inclusive and whose outline meets at least one segment. Example:
        /// with the defaults, an order at 90 that crosses a segment is marked, while one at 93 is
        /// not. Null orders or segments return at once.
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
                    // The angle is recomputed for every segment and order pair. Each hit writes
                    // the same code, so the segment order does not matter.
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
        /// Uses the lowest and highest Y levels of flat orders. Orders whose max Y is not the
        /// lowest level and whose rounded angle is at least 92 or at most 88 are classified by note
        /// count. Example: 91.6 rounds to 92 and qualifies, while 90.4 rounds to 90 and does not.
        /// </summary>
        public static List<Order> AssignRingTypes(this List<Order> orders,
            UnitCode singleLabelKind = UnitCode.RingSingle,
            UnitCode doubleLabelKind = UnitCode.RingDouble, UnitCode lowerKind = UnitCode.TerminalSingle)
        {
            List<Order> copies =
                new List<Order>(orders.Select(order => Cloner.DeepClone(order)).ToList());

            // If no order is flat these limits stay at their starting values, so no order's max Y
            // equals minimum and the angle test alone decides.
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

            // Candidates whose Priority is now UnitCode.RingDouble but whose max Y is below the
            // highest flat level are moved to lowerKind. Only the topmost level keeps that code.
            foreach (Order order in candidates)
            {
                if (order.Priority == UnitCode.RingDouble)
                {
                    if (!(GeometryExtensions.GetMaxY(order, 3) == maximum))
                        order.Priority = lowerKind;
                }
            }

            return copies;
        }

        /// <summary>
        /// Candidates are deep copies whose unrounded angle lies strictly between 88 and 92. They
        /// get singleLabelKind or doubleLabelKind by their count of one or two non-default notes.
        /// With no candidates a warning is logged and the copies are returned unchanged.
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

        /// <summary>
        /// Gives each deep-copied shipment to the first order that SplitByAxis puts in its First
        /// group for the shipment's centroid. Shipments with no centroid or no matching order are
        /// dropped, and one order can receive several shipments. Null inputs are logged and the
        /// orders are returned as given.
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
                    // The match is searched only among the copies, so the shipments are added to
                    // the returned orders and never to the caller's.
                    Order match = GeometryExtensions.SplitByAxis(orderCopies, center, false, axisTolerance).First.FirstOrDefault();
                    if (match != null)
                    {
                        if (match.Shipments == null)
                            match.Shipments = new List<Shipment>();
                        match.Shipments.Add(shipment);
                    }
                }

            }

            return orderCopies;
        }
    }
}
