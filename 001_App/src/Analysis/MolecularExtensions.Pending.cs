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
}
}
