/*
 * Leg holds one fixed set of quote figures: the constructor takes an analysis-parameter object, a
 * count, a status and twenty-two doubles, and stores each in the property of the same name. Apart
 * from Parameters and Description, every property is getter-only, so these values cannot change
 * after construction. Most numeric properties carry one of several attributes, and properties
 * sharing an attribute form groups; for example, Bid, Ask and Duration through Coupon all carry
 * SettingProfile05.
 */
using Annotations3;
using App.Contracts3;
using App.Settings2;

namespace App.Quoting
{
    public partial class Leg : EntityBase, IAnalysisMetrics, IEntity, IRecord, Presentation.IDescribed, App.Contracts3.IDescribed
    {
        /// <summary>
        /// Arguments are positional, and twenty-two doubles sit side by side, so swapping two of
        /// them still compiles and silently puts a figure in the wrong property. The assignments
        /// run in a different order from the parameters only for count and strike, which are
        /// independent of each other.
        /// </summary>
        public Leg(IAnalysisBase parameters, int count, double strike, RecordStatus kind, double maturity,
                   double premium, double bid, double ask, double mid, double open, double high,
                   double low, double close, double volume, double turnover, double yield,
                   double duration, double convexity, double dividend, double accrual,
                   double notional, double coupon, double haircut, double tenor)
        {
            Parameters = parameters;
            Strike = strike;
            Count = count;
            Kind = kind;
            Maturity = maturity;
            Premium = premium;
            Bid = bid;
            Ask = ask;
            Mid = mid;
            Open = open;
            High = high;
            Low = low;
            Close = close;
            Volume = volume;
            Turnover = turnover;
            Yield = yield;
            Duration = duration;
            Convexity = convexity;
            Dividend = dividend;
            Accrual = accrual;
            Notional = notional;
            Coupon = coupon;
            Haircut = haircut;
            Tenor = tenor;
        }

        public override string Description { get; set; }

        /// <summary>
        /// Set from the constructor argument but still writable, so a Leg can be pointed at other
        /// parameters without being rebuilt.
        /// </summary>
        public virtual IAnalysisBase Parameters { get; set; } = null;

        public virtual int Count { get; }

        public virtual double Strike { get; }

        /// <summary>
        /// The Status0 initializer runs first, but the constructor always overwrites it with the
        /// kind argument.
        /// </summary>
        public virtual RecordStatus Kind { get; } = RecordStatus.Status0;

        public virtual double Maturity { get; }

        /// <summary>
        /// Being getter-only and virtual, an override in a derived class returns its own value, not
        /// the one the constructor stored.
        /// </summary>
        [RangeEntry]
        public virtual double Premium { get; }

        [SettingProfile05]
        public virtual double Bid { get; }

        [SettingProfile05]
        public virtual double Ask { get; }

        [QuadrantAttribute]
        public virtual double Mid { get; }

        [SettingProfile26]
        public virtual double Open { get; }

        [SettingProfile26]
        public virtual double High { get; }

        [SixAttribute]
        public virtual double Low { get; }

        [SettingProfile27]
        public virtual double Close { get; }

        [SettingProfile27]
        public virtual double Volume { get; }

        [SettingProfile27]
        public virtual double Turnover { get; }

        [SettingProfile27]
        public virtual double Yield { get; }

        [SettingProfile05]
        public virtual double Duration { get; }

        [SettingProfile05]
        public virtual double Convexity { get; }

        [SettingProfile05]
        public virtual double Dividend { get; }

        [SettingProfile05]
        public virtual double Accrual { get; }

        [SettingProfile05]
        public virtual double Notional { get; }

        [SettingProfile05]
        public virtual double Coupon { get; }

        [RangeEntry]
        public virtual double Haircut { get; }

        [RangeEntry]
        public virtual double Tenor { get; }
    }
}
