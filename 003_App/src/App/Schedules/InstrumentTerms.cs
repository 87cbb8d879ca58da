/*
 * Carries the same conventions and nineteen fixed double figures as InstrumentSummary, plus a
 * GroupNode model supplied as the constructor's last argument. The numeric values and conventions
 * are read-only after construction, while Name, Calendar and Model can be replaced at any time.
 * PricedInstrument keeps an instance of this type as its Details, so changes to these three
 * writable properties are visible through that reference.
 */
using App.Contracts;
using App.Core;
using App.Parameters;
using Annotations4;
using Layout;
using x1fdc9f931fe6afce;

namespace App.Schedules
{
    public class InstrumentTerms : EntityBase, IBondLike, IPriced, IResettable, IValued, IRecord, IAmount
    {
        /// <summary>
        /// Name, Model and Calendar are the writable fields, and the constructor sets only model,
        /// leaving name and calendar null.
        /// </summary>
        private string name;
        private GroupNode model;
        private BaseShape calendar;
        private readonly Config2 conventions;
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

        public override string Name
        {
            get => name;
            set => name = value;
        }

        /// <summary>
        /// Model has a public setter, so the GroupNode passed to the constructor can later be
        /// swapped or set to null.
        /// </summary>
        public virtual GroupNode Model
        {
            get => model;
            set => model = value;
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
        /// The attribute on each numeric property matches InstrumentSummary except for Payout and
        /// Residual, which carry IndexLabelTag here rather than IndexLabelRecord, so Rate is the
        /// only IndexLabelRecord property in this type.
        /// </summary>
        [IndexLabelRecord]
        public virtual double Rate
        {
            get => rate;
        }

        /// <summary>
        /// Ten properties carry IndexLabelTag here: Yield, Dv01, Recovery through Barrier, Payout
        /// and Residual.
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
        /// Cash alone is marked RulePsi, Sigma and Beta RuleMu, Alpha RuleAltDelta, and Lambda
        /// through Notional RuleNu, as in InstrumentSummary.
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

        [RuleAltDelta]
        public virtual double Alpha
        {
            get => alpha;
        }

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

        /// <summary>
        /// Payout and Residual differ from InstrumentSummary and MarketQuote only in their
        /// attribute, and the stored value is returned the same way.
        /// </summary>
        [IndexLabelTag]
        public virtual double Payout
        {
            get => payout;
        }

        [IndexLabelTag]
        public virtual double Residual
        {
            get => residual;
        }

        /// <summary>
        /// Uses the same positional order as InstrumentSummary with model appended. Nothing is
        /// validated, so out-of-range or NaN figures are stored as given.
        /// </summary>
        public InstrumentTerms(Config2 conventions,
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
                  double residual,
                  GroupNode model)
        {
            // conventions is kept by reference without a null check.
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
            // Model is set through its virtual property rather than the field, so a derived class
            // that overrides Model runs its setter here, before that class's own constructor body.
            Model = model;
        }
    }

}
