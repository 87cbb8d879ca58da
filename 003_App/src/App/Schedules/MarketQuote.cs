/*
 * A mutable bag of the same nineteen named figures and attributes as InstrumentSummary, built with
 * the parameterless constructor and filled through public setters. It has no Config2 conventions
 * and does not implement IBondLike or IAmount. Every double starts at 0.0 and Name and Calendar
 * start at null, so a value that was never set cannot be told apart from a genuine zero.
 */
using App.Core;
using App.Parameters;
using Annotations4;
using x1fdc9f931fe6afce;

namespace App.Schedules
{
    public class MarketQuote : EntityBase, IPriced, IResettable, IValued, IRecord
    {
        /// <summary>
        /// No field is readonly, and each is written only through its property setter.
        /// </summary>
        private string name;
        private BaseShape calendar;
        private double rate;
        private double yield;
        private double dv01;
        private double cash;
        private double sigma;
        private double beta;
        private double alpha;
        private double lambda;
        private double kappa;
        private double tenor;
        private double notional;
        private double recovery;
        private double hazard;
        private double drift;
        private double floor;
        private double cap;
        private double barrier;
        private double payout;
        private double residual;

        /// <summary>
        /// Name overrides the EntityBase member and accepts null or empty strings unchanged.
        /// </summary>
        public override string Name
        {
            get => name;
            set => name = value;
        }

        /// <summary>
        /// Calendar is a BaseShape reference stored as assigned, with no copy or check.
        /// </summary>
        public virtual BaseShape Calendar
        {
            get => calendar;
            set => calendar = value;
        }

        /// <summary>
        /// Attributes follow InstrumentSummary exactly: IndexLabelRecord on Rate, Payout and
        /// Residual, and IndexLabelTag on Yield, Dv01 and Recovery through Barrier.
        /// </summary>
        [IndexLabelRecord]
        public virtual double Rate
        {
            get => rate;
            // Setters store any value unchecked, including NaN or negatives, and touch no other
            // property, so updating one figure leaves all the others as they were.
            set => rate = value;
        }

        [IndexLabelTag]
        public virtual double Yield
        {
            get => yield;
            set => yield = value;
        }

        [IndexLabelTag]
        public virtual double Dv01
        {
            get => dv01;
            set => dv01 = value;
        }

        /// <summary>
        /// Cash is marked RulePsi, Sigma and Beta RuleMu, Alpha RuleAltDelta, and Lambda through
        /// Notional RuleNu.
        /// </summary>
        [RulePsi]
        public virtual double Cash
        {
            get => cash;
            set => cash = value;
        }

        [RuleMu]
        public virtual double Sigma
        {
            get => sigma;
            set => sigma = value;
        }

        [RuleMu]
        public virtual double Beta
        {
            get => beta;
            set => beta = value;
        }

        [RuleAltDelta]
        public virtual double Alpha
        {
            get => alpha;
            set => alpha = value;
        }

        [RuleNu]
        public virtual double Lambda
        {
            get => lambda;
            set => lambda = value;
        }

        [RuleNu]
        public virtual double Kappa
        {
            get => kappa;
            set => kappa = value;
        }

        [RuleNu]
        public virtual double Tenor
        {
            get => tenor;
            set => tenor = value;
        }

        [RuleNu]
        public virtual double Notional
        {
            get => notional;
            set => notional = value;
        }

        [IndexLabelTag]
        public virtual double Recovery
        {
            get => recovery;
            set => recovery = value;
        }

        [IndexLabelTag]
        public virtual double Hazard
        {
            get => hazard;
            set => hazard = value;
        }

        [IndexLabelTag]
        public virtual double Drift
        {
            get => drift;
            set => drift = value;
        }

        [IndexLabelTag]
        public virtual double Floor
        {
            get => floor;
            set => floor = value;
        }

        [IndexLabelTag]
        public virtual double Cap
        {
            get => cap;
            set => cap = value;
        }

        [IndexLabelTag]
        public virtual double Barrier
        {
            get => barrier;
            set => barrier = value;
        }

        [IndexLabelRecord]
        public virtual double Payout
        {
            get => payout;
            set => payout = value;
        }

        [IndexLabelRecord]
        public virtual double Residual
        {
            get => residual;
            set => residual = value;
        }

        /// <summary>
        /// Sets nothing, so all state comes from later property assignments and a fresh instance
        /// holds only defaults.
        /// </summary>
        public MarketQuote()
        {
        }
    }

}
