/*
 * Holds the fixed inputs of one option contract: six numeric terms, an active flag and a list of
 * curve legs. Unlike AsianOption it takes no maturity or weight, and every value is set once in
 * the constructor and read through get-only properties.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Annotations4;
using App.Core;
using Geometry.Model;

namespace App.Contracts
{
    public class DigitalOption : EntityBase, IPricedItem, IResettable, IValued, IAmount
    {
        public DigitalOption(double strike, double barrier, double rate, double dividend, double volatility, double spot, bool isActive, IEnumerable<Curve3> legs)
        {
            Strike = strike;
            Barrier = barrier;
            Rate = rate;
            Dividend = dividend;
            Volatility = volatility;
            Spot = spot;
            IsActive = isActive;
            // The legs are copied into a new list before wrapping, so the caller's sequence can
            // change afterwards without affecting Legs; null legs throws.
            Legs = new ReadOnlyCollection<Curve3>(legs.ToList());
        }

        /// <summary>
        /// Category is fixed to Digital by the initializer, not by any constructor argument.
        /// </summary>
        public virtual Category2 Category { get; } = Category2.Digital;

        [IndexLabelTag]
        public virtual double Strike { get; }

        [IndexLabelTag]
        public virtual double Barrier { get; }

        [IndexLabelTag]
        public virtual double Rate { get; }

        [IndexLabelTag]
        public virtual double Dividend { get; }

        [IndexLabelTag]
        public virtual double Volatility { get; }

        [IndexLabelTag]
        public virtual double Spot { get; }

        /// <summary>
        /// A plain flag with no tag attribute, unlike the numeric terms above it.
        /// </summary>
        public virtual bool IsActive { get; }

        public virtual ReadOnlyCollection<Curve3> Legs { get; }
    }
}
