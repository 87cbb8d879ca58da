/*
 * Defines a quote snapshot entity whose calendar and numeric values are fixed at construction:
 * strike, spot, rate, volatility, expiry, dividend, prices, volume, delta, gamma, theta, vega and
 * rho. Name, Instrument, Market and Session stay settable afterwards. The constructor sets only
 * the twenty fixed values, so the four settable properties keep their default value until a caller
 * assigns them.
 */
using Newtonsoft.Json.Linq;
using Annotations4;
using App.Parameters;
using App.Records;
using App.Core;
using App.Contracts;
using Newtonsoft.Json;
using Accord.MachineLearning.DecisionTrees;

namespace App.Schedules
{
    public partial class QuoteSnapshot : EntityBase, IDated, IBondLike, Placement, IResettable, IValued, IRecord, IAmount
    {
        /// <summary>
        /// Name overrides the EntityBase member and is backed by this class's own _name field, so
        /// it starts unset after construction.
        /// </summary>
        public override string Name 
        { 
            get => _name; 
            set => _name = value; 
        }

        public virtual Rate Instrument 
        {
            get => _instrument; 
            set => _instrument = value; 
        }

        public virtual Basis Market 
        { 
            get => _market; 
            set => _market = value; 
        }

        public virtual BaseShape Session 
        { 
            get => _session; 
            set => _session = value; 
        }

        /// <summary>
        /// Calendar has no setter and is supplied by the constructor; it is the only non-double
        /// value fixed at construction.
        /// </summary>
        public virtual Config2 Calendar 
        { 
            get => _calendar; 
        }

        /// <summary>
        /// Each numeric getter returns a readonly field, so these values cannot change after
        /// construction. The attribute varies by property; for instance, Bid has [RuleAltDelta]
        /// while Ask has [RuleNu].
        /// </summary>
        [IndexLabelRecord] 
        public virtual double Strike 
        {
            get => _strike; 
        }

        [IndexLabelTag] 
        public virtual double Spot 
        {
            get => _spot; 
        }

        [IndexLabelTag] 
        public virtual double Rate 
        {
            get => _rate; 
        }

        [RulePsi] 
        public virtual double Volatility 
        { 
            get => _volatility; 
        }

        [RuleMu] 
        public virtual double Expiry 
        {
            get => _expiry; 
        }

        [RuleMu] 
        public virtual double Dividend 
        {
            get => _dividend; 
        }

        [RuleAltDelta] 
        public virtual double Bid 
        {
            get => _bid; 
        }

        [RuleNu] 
        public virtual double Ask 
        {
            get => _ask; 
        }

        [RuleNu] 
        public virtual double Last 
        { 
            get => _last; 
        }

        [RuleNu] 
        public virtual double Open 
        { 
            get => _open; 
        }

        [RuleNu] 
        public virtual double High 
        { 
            get => _high; 
        }

        [IndexLabelTag] 
        public virtual double Low 
        { 
            get => _low; 
        }

        [IndexLabelTag] 
        public virtual double Close 
        { 
            get => _close; 
        }

        [IndexLabelTag] 
        public virtual double Volume 
        { 
            get => _volume; 
        }

        [IndexLabelTag] 
        public virtual double Delta 
        {
            get => _delta; 
        }

        [IndexLabelTag] 
        public virtual double Gamma 
        { 
            get => _gamma; 
        }

        [IndexLabelTag] 
        public virtual double Theta 
        { 
            get => _theta; 
        }

        [IndexLabelRecord] 
        public virtual double Vega 
        { 
            get => _vega; 
        }

        [IndexLabelRecord] 
        public virtual double Rho 
        { 
            get => _rho; 
        }

        /// <summary>
        /// The twenty parameters are positional, with nineteen doubles in a row, so the compiler
        /// will not catch two values passed in swapped order. Nothing is validated, so a bid above
        /// the ask or a negative volume is stored as given.
        /// </summary>
        public QuoteSnapshot(
            Config2 calendar,
            double strike,
            double spot,
            double rate,
            double volatility,
            double expiry,
            double dividend,
            double bid,
            double ask,
            double last,
            double open,
            double high,
            double low,
            double close,
            double volume,
            double delta,
            double gamma,
            double theta,
            double vega,
            double rho)
        {
            _calendar = calendar;
            _strike = strike;
            _spot = spot;
            _rate = rate;
            _volatility = volatility;
            _expiry = expiry;
            _dividend = dividend;
            _bid = bid;
            _ask = ask;
            _last = last;
            _open = open;
            _high = high;
            _low = low;
            _close = close;
            _volume = volume;
            _delta = delta;
            _gamma = gamma;
            _theta = theta;
            _vega = vega;
            _rho = rho;
        }
    }
}
