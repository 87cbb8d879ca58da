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
