/*
 * Holds the fixed inputs of one option contract: six numeric terms, an active flag and a list of
 * curve legs, all set once in the constructor. It has the same constructor shape as DigitalOption,
 * but none of its properties carry the IndexLabelTag attribute.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using App.Core;
using Geometry.Model;

namespace App.Contracts
{
    public class LookbackOption : EntityBase, IPricedItem, IResettable, IValued, IAmount
    {
        public LookbackOption(double strike, double barrier, double rate, double dividend, double volatility, double spot, bool isActive, IEnumerable<Curve3> legs)
        {
            Strike = strike;
            Barrier = barrier;
            Rate = rate;
            Dividend = dividend;
            Volatility = volatility;
            Spot = spot;
            IsActive = isActive;
            // ToList takes a snapshot of legs, so Legs stays the same if the source sequence
            // changes later; passing null throws.
            Legs = new ReadOnlyCollection<Curve3>(legs.ToList());
        }

        /// <summary>
        /// The initializer fixes the category to Lookback for every instance not overridden in a
        /// subclass.
        /// </summary>
        public virtual Category2 Category { get; } = Category2.Lookback;

        public virtual double Strike { get; }

        public virtual double Barrier { get; }

        public virtual double Rate { get; }

        public virtual double Dividend { get; }

        public virtual double Volatility { get; }

        public virtual double Spot { get; }

        public virtual bool IsActive { get; }

        public virtual ReadOnlyCollection<Curve3> Legs { get; }
    }
}
