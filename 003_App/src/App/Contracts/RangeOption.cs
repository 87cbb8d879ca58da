/*
 * Holds the fixed inputs of one option contract: seven numeric terms, an active flag and a list of
 * curve legs, all set once in the constructor. It has the widest set of terms among the option
 * classes, combining DigitalOption's active flag with VanillaOption's maturity.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Annotations4;
using App.Core;
using Geometry.Model;

namespace App.Contracts
{
    public class RangeOption : EntityBase, IPricedItem, IResettable, IValued, IAmount
    {
        public RangeOption(double strike, double barrier, double rate, double dividend, double maturity, double volatility, double spot, bool isActive, IEnumerable<Curve3> legs)
        {
            Strike = strike;
            Barrier = barrier;
            Rate = rate;
            Dividend = dividend;
            Maturity = maturity;
            Volatility = volatility;
            Spot = spot;
            IsActive = isActive;
            // The legs are copied by ToList, so Legs does not follow later changes to the source;
            // a null sequence throws.
            Legs = new ReadOnlyCollection<Curve3>(legs.ToList());
        }

        /// <summary>
        /// The initializer fixes the category to Range rather than taking it from the constructor.
        /// </summary>
        public virtual Category2 Category { get; } = Category2.Range;

        [IndexLabelTag]
        public virtual double Strike { get; }

        [IndexLabelTag]
        public virtual double Barrier { get; }

        [IndexLabelTag]
        public virtual double Rate { get; }

        [IndexLabelTag]
        public virtual double Dividend { get; }

        /// <summary>
        /// Maturity carries RuleLambda instead of the IndexLabelTag used on the other numeric
        /// terms.
        /// </summary>
        [RuleLambda]
        public virtual double Maturity { get; }

        [IndexLabelTag]
        public virtual double Volatility { get; }

        [IndexLabelTag]
        public virtual double Spot { get; }

        public virtual bool IsActive { get; }

        public virtual ReadOnlyCollection<Curve3> Legs { get; }
    }
}
