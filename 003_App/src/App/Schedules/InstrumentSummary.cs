/*
 * Holds one immutable set of instrument figures: a Config2 conventions object and nineteen double
 * values are fixed by the constructor and exposed through read-only virtual properties. Nothing is
 * computed or checked, and each getter returns its field exactly as the constructor stored it.
 * Name and Calendar are not constructor parameters, so they read null until a caller sets them,
 * and they stay writable afterwards.
 */
using App.Contracts;
using App.Core;
using App.Parameters;
using Annotations4;
using x1fdc9f931fe6afce;


namespace App.Schedules
{
    public class InstrumentSummary : EntityBase, IBondLike, IPriced, IResettable, IValued, IRecord, IAmount
    {
        /// <summary>
        /// Name and Calendar are the only writable fields here, and the constructor leaves both
        /// null.
        /// </summary>
        private string name;
        private BaseShape calendar;
        private readonly Config2 conventions;
        /// <summary>
        /// Each double below is assigned once in the constructor and never changed, so an
        /// instance's figures stay as they were created.
        /// </summary>
        private readonly double rate;
        private readonly double yield;
        private readonly double dv01;
        private readonly double cash;
        private readonly double sigma;
        private readonly double beta;
        private readonly double alpha;
        private readonly double lambda;
        private readonly double kappa;
        private readonly double tenor;
        private readonly double notional;
        private readonly double recovery;
        private readonly double hazard;
        private readonly double drift;
        private readonly double floor;
        private readonly double cap;
        private readonly double barrier;
        private readonly double payout;
        private readonly double residual;

        /// <summary>
        /// Overrides the EntityBase member with a plain backing field, and any string, including
        /// null or empty, is stored unchanged.
        /// </summary>
        public override string Name
        {
            get => name;
            set => name = value;
        }

        public virtual BaseShape Calendar
        {
            get => calendar;
            set => calendar = value;
        }

        public virtual Config2 Conventions
        {
            get => conventions;
        }

        /// <summary>
        /// Rate, Payout and Residual are the three properties marked IndexLabelRecord, and
        /// PricedInstrument marks Bid, Premium and Rebate the same way in the matching positions.
        /// </summary>
        [IndexLabelRecord]
        public virtual double Rate
        {
            get => rate;
        }

        /// <summary>
        /// Yield and Dv01, and later Recovery through Barrier, are the eight properties marked
        /// IndexLabelTag.
        /// </summary>
        [IndexLabelTag]
        public virtual double Yield
        {
            get => yield;
        }

        [IndexLabelTag]
        public virtual double Dv01
        {
            get => dv01;
        }

        /// <summary>
        /// Cash is the only property here marked RulePsi.
        /// </summary>
        [RulePsi]
        public virtual double Cash
        {
            get => cash;
        }

        [RuleMu]
        public virtual double Sigma
        {
            get => sigma;
        }

        [RuleMu]
        public virtual double Beta
        {
            get => beta;
        }

        /// <summary>
        /// Alpha alone carries RuleAltDelta, while Sigma and Beta above share RuleMu.
        /// </summary>
        [RuleAltDelta]
        public virtual double Alpha
        {
            get => alpha;
        }

        /// <summary>
        /// Lambda, Kappa, Tenor and Notional form the RuleNu group.
        /// </summary>
        [RuleNu]
        public virtual double Lambda
        {
            get => lambda;
        }

        [RuleNu]
        public virtual double Kappa
        {
            get => kappa;
        }

        [RuleNu]
        public virtual double Tenor
        {
            get => tenor;
        }

        [RuleNu]
        public virtual double Notional
        {
            get => notional;
        }

        [IndexLabelTag]
        public virtual double Recovery
        {
            get => recovery;
        }

        [IndexLabelTag]
        public virtual double Hazard
        {
            get => hazard;
        }

        [IndexLabelTag]
        public virtual double Drift
        {
            get => drift;
        }

        [IndexLabelTag]
        public virtual double Floor
        {
            get => floor;
        }

        [IndexLabelTag]
        public virtual double Cap
        {
            get => cap;
        }

        [IndexLabelTag]
        public virtual double Barrier
        {
            get => barrier;
        }

        [IndexLabelRecord]
        public virtual double Payout
        {
            get => payout;
        }

        [IndexLabelRecord]
        public virtual double Residual
        {
            get => residual;
        }

        /// <summary>
        /// Arguments are matched by position to nineteen doubles of the same type, so swapping two
        /// of them still compiles; named arguments at call sites avoid that. No value is checked,
        /// so NaN, infinities and negatives are kept as given.
        /// </summary>
        public InstrumentSummary(Config2 conventions,
                  double rate,
                  double yield,
                  double dv01,
                  double cash,
                  double sigma,
                  double beta,
                  double alpha,
                  double lambda,
                  double kappa,
                  double tenor,
                  double notional,
                  double recovery,
                  double hazard,
                  double drift,
                  double floor,
                  double cap,
                  double barrier,
                  double payout,
                  double residual)
        {
            // The conventions reference is stored as passed, without a null check, and Conventions
            // returns that same reference.
            this.conventions = conventions;
            this.rate = rate;
            this.yield = yield;
            this.dv01 = dv01;
            this.cash = cash;
            this.sigma = sigma;
            this.beta = beta;
            this.alpha = alpha;
            this.lambda = lambda;
            this.kappa = kappa;
            this.tenor = tenor;
            this.notional = notional;
            this.recovery = recovery;
            this.hazard = hazard;
            this.drift = drift;
            this.floor = floor;
            this.cap = cap;
            this.barrier = barrier;
            this.payout = payout;
            this.residual = residual;
        }
    }
}
