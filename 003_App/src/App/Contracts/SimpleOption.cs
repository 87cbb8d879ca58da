/*
 * Holds the smallest option contract: a strike, a spot and a list of curve legs. All three are set
 * once in the constructor and are read-only afterwards.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Annotations4;
using App.Core;
using Geometry.Model;

namespace App.Contracts
{
    public class SimpleOption : EntityBase, IPricedItem, IResettable, IValued, IAmount
    {
        public SimpleOption(double strike, double spot, IEnumerable<Curve3> legs)
        {
            Strike = strike;
            Spot = spot;
            // ToList copies legs, detaching Legs from the caller's collection; null throws.
            Legs = new ReadOnlyCollection<Curve3>(legs.ToList());
        }

        /// <summary>
        /// Category is fixed to Simple by this initializer.
        /// </summary>
        public virtual Category2 Category { get; } = Category2.Simple;

        [IndexLabelTag]
        public virtual double Strike { get; }

        [IndexLabelTag]
        public virtual double Spot { get; }

        public virtual ReadOnlyCollection<Curve3> Legs { get; }
    }
}
