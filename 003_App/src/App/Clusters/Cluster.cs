/*
 * Cluster entity holding a center point, a list of member points and a kind, with no logic.
 */
using System.Collections.Generic;
using App.Core;
using App.Enums;
using Geometry.Model;

namespace App.Clusters
{
    public class Cluster : EntityBase, Curve2, IGeometryItem, IValued
    {
        public virtual Point2 Center { get; set; }

        /// <summary>
        /// Not initialized, so Members is null until assigned.
        /// </summary>
        public virtual List<Point2> Members { get; set; }

        public virtual ClusterKind Kind { get; set; }

        public Cluster()
        {
        }
    }
}
