/*
 * Defines a quote summary entity that carries the same twenty constructor-fixed values as
 * QuoteSnapshot, with Name and Session as its only settable members. Unlike QuoteSnapshot, it has
 * no Instrument or Market and does not declare IDated. Its numeric values and Calendar are
 * read-only after construction.
 */
using Newtonsoft.Json.Linq;
using Annotations4;
using App.Parameters;
using App.Records;
using App.Core;
using App.Contracts;
using Newtonsoft.Json;

namespace App.Schedules 
{
    public partial class QuoteSummary : EntityBase, IBondLike, Placement, IResettable, IValued, IRecord, IAmount
    {
        /// <summary>
        /// Name overrides the EntityBase member and starts unset, since the constructor does not
        /// assign _name.
        /// </summary>
        public override string Name
        {
            get => _name;
            set => _name = value;
        }

        /// <summary>
        /// Session is the one other settable property and likewise keeps its default value until it
        /// is assigned.
        /// </summary>
        public virtual BaseShape Session
        {
            get => _session;
            set => _session = value;
        }

        public virtual Config2 Calendar 
        {
            get => _calendar; 
        }

        /// <summary>
        /// Each numeric getter returns a readonly field fixed by the constructor. The attribute on
        /// each property matches the one on the same-named QuoteSnapshot property.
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

        /// <summary>
        /// Volume is a double rather than an integer count, so fractional values are accepted.
        /// </summary>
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
        /// After calendar, the parameters follow the field order from strike through rho. Because
        /// all of them after the first are doubles, order mistakes compile silently, and no value
        /// is checked.
        /// </summary>
        public QuoteSummary(Config2 calendar, 
            double strike, double spot, double rate, double volatility, 
            double expiry, double dividend, double bid, double ask, 
            double last, double open, double high, double low, 
            double close, double volume, double delta, double gamma, 
            double theta, double vega, double rho)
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
