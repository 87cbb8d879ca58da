/*
 * Holds the fixed inputs of one option contract: eight numeric terms and a list of curve legs. All
 * of them are passed to the constructor once and exposed through get-only virtual properties, so
 * an instance does not change after construction.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Annotations4;
using App.Core;
using Geometry.Model;

namespace App.Contracts
{
    public class AsianOption : EntityBase, IPricedItem, IResettable, IValued, IAmount
    {
        public AsianOption(double strike, double barrier, double rate, double dividend, double maturity, double volatility, double spot, double weight, IEnumerable<Curve3> legs)
        {
            Strike = strike;
            Barrier = barrier;
            Rate = rate;
            Dividend = dividend;
            Maturity = maturity;
            Volatility = volatility;
            Spot = spot;
            Weight = weight;
            // ToList copies the incoming sequence, so later changes to the caller's collection do
            // not reach Legs, and a null legs argument throws here.
            Legs = new ReadOnlyCollection<Curve3>(legs.ToList());
        }

        /// <summary>
        /// Set by an initializer rather than a constructor argument, so it reads Standard, the same
        /// value VanillaOption reports, unless a subclass overrides it.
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

        [IndexLabelTag]
        public virtual double Maturity { get; }

        [IndexLabelTag]
        public virtual double Volatility { get; }

        [IndexLabelTag]
        public virtual double Spot { get; }

        [IndexLabelTag]
        public virtual double Weight { get; }

        public virtual ReadOnlyCollection<Curve3> Legs { get; }
    }
}
