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
