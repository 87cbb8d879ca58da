/*
 * Combines a QuoteSnapshot schedule and an InstrumentTerms details object with five unannotated
 * coupon figures and nineteen annotated market figures, all fixed by one constructor. The
 * annotated values follow the same attribute pattern, position by position, as the figures in
 * InstrumentSummary, with Bid, Premium and Rebate in the IndexLabelRecord slots. Only Name and
 * Calendar can change after construction, and neither is a constructor parameter, so both start
 * null. Because Details holds the InstrumentTerms object itself, later changes to its Name, Model
 * or Calendar show through this instance.
 */
using App.Core;
using App.Parameters;
using Annotations4;
using x1fdc9f931fe6afce;

namespace App.Schedules
{
    /// <summary>
    /// Implements IAmount but not IBondLike, unlike InstrumentTerms, which implements both.
    /// </summary>
    public class PricedInstrument : EntityBase, IPriced, IResettable, IValued, IRecord, IAmount
    {
        private string name;
        /// <summary>
        /// schedule and details are readonly references, but that fixes only which objects are
        /// held, not their contents.
        /// </summary>
        private readonly QuoteSnapshot schedule;
        private readonly InstrumentTerms details;
        /// <summary>
        /// coupon through frequency carry no attributes, unlike the figures from bid onward.
        /// </summary>
        private readonly double coupon;
        private readonly double accrual;
        private readonly double convexity;
        private readonly double duration;
        /// <summary>
        /// frequency is the only integer figure, and every other numeric field is a double.
        /// </summary>
        private readonly int frequency;
        private BaseShape calendar;
        private readonly double bid;
        private readonly double ask;
        private readonly double mid;
        private readonly double spread;
        private readonly double volatility;
        private readonly double strike;
        private readonly double expiry;
        private readonly double delta;
        private readonly double gamma;
        private readonly double theta;
        private readonly double vega;
        private readonly double rho;
        private readonly double spot;
        private readonly double forward;
        private readonly double discount;
        private readonly double margin;
        private readonly double haircut;
        private readonly double premium;
        private readonly double rebate;

        public override string Name
        {
            get => name;
            set => name = value;
        }

        public virtual QuoteSnapshot Schedule
        {
            get => schedule;
        }

        /// <summary>
        /// Returns the stored InstrumentTerms reference, so reading or setting Details.Model acts
        /// on the shared object.
        /// </summary>
        public virtual InstrumentTerms Details
        {
            get => details;
        }

        public virtual double Coupon
        {
            get => coupon;
        }

        public virtual double Accrual
        {
            get => accrual;
        }

        public virtual double Convexity
        {
            get => convexity;
        }

        public virtual double Duration
        {
            get => duration;
        }

        public virtual int Frequency
        {
            get => frequency;
        }

        public virtual BaseShape Calendar
        {
            get => calendar;
            set => calendar = value;
        }

        /// <summary>
        /// Bid, Premium and Rebate are the IndexLabelRecord properties, while Ask, Mid and Rho
        /// through Haircut carry IndexLabelTag.
        /// </summary>
        [IndexLabelRecord]
        public virtual double Bid
        {
            get => bid;
        }

        [IndexLabelTag]
        public virtual double Ask
        {
            get => ask;
        }

        [IndexLabelTag]
        public virtual double Mid
        {
            get => mid;
        }

        /// <summary>
        /// Spread is the only RulePsi property, Volatility and Strike share RuleMu, and Expiry
        /// alone has RuleAltDelta.
        /// </summary>
        [RulePsi]
        public virtual double Spread
        {
            get => spread;
        }

        [RuleMu]
        public virtual double Volatility
        {
            get => volatility;
        }

        [RuleMu]
        public virtual double Strike
        {
            get => strike;
        }

        [RuleAltDelta]
        public virtual double Expiry
        {
            get => expiry;
        }

        /// <summary>
        /// Delta, Gamma, Theta and Vega are the four RuleNu properties.
        /// </summary>
        [RuleNu]
        public virtual double Delta
        {
            get => delta;
        }

        [RuleNu]
        public virtual double Gamma
        {
            get => gamma;
        }

        [RuleNu]
        public virtual double Theta
        {
            get => theta;
        }

        [RuleNu]
        public virtual double Vega
        {
            get => vega;
        }

        [IndexLabelTag]
        public virtual double Rho
        {
            get => rho;
        }

        [IndexLabelTag]
        public virtual double Spot
        {
            get => spot;
        }

        [IndexLabelTag]
        public virtual double Forward
        {
            get => forward;
        }

        [IndexLabelTag]
        public virtual double Discount
        {
            get => discount;
        }

        [IndexLabelTag]
        public virtual double Margin
        {
            get => margin;
        }

        [IndexLabelTag]
        public virtual double Haircut
        {
            get => haircut;
        }

        [IndexLabelRecord]
        public virtual double Premium
        {
            get => premium;
        }

        [IndexLabelRecord]
        public virtual double Rebate
        {
            get => rebate;
        }

        /// <summary>
        /// Takes two objects, then five coupon figures with frequency as the only int, then
        /// nineteen doubles by position. Swapped doubles still compile, and no argument is checked,
        /// so a null schedule or details and NaN figures are stored as given.
        /// </summary>
        public PricedInstrument(QuoteSnapshot schedule,
                  InstrumentTerms details,
                  double coupon,
                  double accrual,
                  double convexity,
                  double duration,
                  int frequency,
                  double bid,
                  double ask,
                  double mid,
                  double spread,
                  double volatility,
                  double strike,
                  double expiry,
                  double delta,
                  double gamma,
                  double theta,
                  double vega,
                  double rho,
                  double spot,
                  double forward,
                  double discount,
                  double margin,
                  double haircut,
                  double premium,
                  double rebate)
        {
            this.schedule = schedule;
            // details is kept as the caller's InstrumentTerms object, not a copy, so it is shared
            // with the caller.
            this.details = details;
            this.coupon = coupon;
            this.accrual = accrual;
            this.convexity = convexity;
            this.duration = duration;
            // frequency is stored as given, and zero or negative values are not rejected.
            this.frequency = frequency;
            this.bid = bid;
            this.ask = ask;
            this.mid = mid;
            this.spread = spread;
            this.volatility = volatility;
            this.strike = strike;
            this.expiry = expiry;
            this.delta = delta;
            this.gamma = gamma;
            this.theta = theta;
            this.vega = vega;
            this.rho = rho;
            this.spot = spot;
            this.forward = forward;
            this.discount = discount;
            this.margin = margin;
            this.haircut = haircut;
            this.premium = premium;
            this.rebate = rebate;
        }
    }

}
