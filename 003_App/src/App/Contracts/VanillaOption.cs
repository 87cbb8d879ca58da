/*
 * Holds the fixed inputs of one option contract: seven numeric terms and a list of curve legs, set
 * once in the constructor. It matches AsianOption except that it has no weight, and Maturity is
 * tagged with RuleLambda instead of IndexLabelTag.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Annotations4;
using App.Core;
using Geometry.Model;

namespace App.Contracts
{
    public class VanillaOption : EntityBase, IPricedItem, IResettable, IValued, IAmount
    {
        public VanillaOption(double strike, double barrier, double rate, double dividend, double maturity, double volatility, double spot, IEnumerable<Curve3> legs)
        {
            Strike = strike;
            Barrier = barrier;
            Rate = rate;
            Dividend = dividend;
            Maturity = maturity;
            Volatility = volatility;
            Spot = spot;
            // The legs are copied into a new list, so later changes to the source sequence are not
            // seen; null legs throws.
            Legs = new ReadOnlyCollection<Curve3>(legs.ToList());
        }

        /// <summary>
        /// Reads Standard just as AsianOption does, so Category alone does not tell these two types
        /// apart.
        /// </summary>
        public virtual Category2 Category { get; } = Category2.Standard;

        [IndexLabelTag]
        public virtual double Strike { get; }

        [IndexLabelTag]
        public virtual double Barrier { get; }

        [IndexLabelTag]
        public virtual double Rate { get; }

        [IndexLabelTag]
        public virtual double Dividend { get; }

        /// <summary>
        /// This is the only term tagged RuleLambda rather than IndexLabelTag.
        /// </summary>
        [RuleLambda]
        public virtual double Maturity { get; }

        [IndexLabelTag]
        public virtual double Volatility { get; }

        [IndexLabelTag]
        public virtual double Spot { get; }

        public virtual ReadOnlyCollection<Curve3> Legs { get; }
    }
}
