/*
 * Defines nine immutable value holders, each taking a fixed set of numbers through its constructor
 * and returning them through read-only virtual properties. Every class derives from EntityBase and
 * implements DetailedElement, IResettable, IValued and IAmount, so any of them can go wherever
 * those types are expected, such as LegLinks.LinkedLeg in Portfolio2. Instances share no state,
 * and construction is the only step needed. Values are stored exactly as passed, with no range or
 * consistency checks.
 */
#region

using Annotations4;
using App.Core;
using Portfolio2;

#endregion

namespace App.Curves
{
    /// <summary>
    /// Holds three doubles set at construction. The fields are readonly and there are no setters,
    /// so the values cannot change after the constructor returns; different values need a new
    /// instance.
    /// </summary>
    public class Curve3Parameters : EntityBase, DetailedElement, IResettable, IValued, IAmount
    {
        private readonly double _alpha;
        private readonly double _beta;
        private readonly double _gamma;

        /// <summary>
        /// All three parameters are doubles, so arguments passed in the wrong order still compile.
        /// Callers must keep the alpha, beta, gamma order.
        /// </summary>
        public Curve3Parameters(double alpha, double beta, double gamma)
        {
            _alpha = alpha;
            _beta = beta;
            _gamma = gamma;
        }

        /// <summary>
        /// The property is virtual, so a subclass can return something other than the stored field.
        /// Like every numeric property in this file, it carries IndexLabelTag.
        /// </summary>
        [IndexLabelTag]
        public virtual double Alpha => _alpha;

        [IndexLabelTag]
        public virtual double Beta => _beta;

        [IndexLabelTag]
        public virtual double Gamma => _gamma;
    }

    /// <summary>
    /// Follows the same pattern as Curve3Parameters with four values. The two classes are not
    /// related by inheritance, so a change to one does not reach the other.
    /// </summary>
    public class Curve4Parameters : EntityBase, DetailedElement, IResettable, IValued, IAmount
    {
        private readonly double _level;
        private readonly double _slope;
        private readonly double _curvature;
        private readonly double _twist;

        public Curve4Parameters(double level, double slope, double curvature, double twist)
        {
            _level = level;
            _slope = slope;
            _curvature = curvature;
            _twist = twist;
        }

        [IndexLabelTag]
        public virtual double Level => _level;

        [IndexLabelTag]
        public virtual double Slope => _slope;

        [IndexLabelTag]
        public virtual double Curvature => _curvature;

        [IndexLabelTag]
        public virtual double Twist => _twist;
    }

    public class Curve5Parameters : EntityBase, DetailedElement, IResettable, IValued, IAmount
    {
        private readonly double _strike;
        private readonly double _tenor;
        private readonly double _volatility;
        private readonly double _rate;
        private readonly double _spread;

        /// <summary>
        /// Takes five positional doubles. Because no value is checked, swapping strike and tenor,
        /// for instance, would go unnoticed.
        /// </summary>
        public Curve5Parameters(double strike, double tenor, double volatility, double rate, double spread)
        {
            _strike = strike;
            _tenor = tenor;
            _volatility = volatility;
            _rate = rate;
            _spread = spread;
        }

        [IndexLabelTag]
        public virtual double Strike => _strike;

        [IndexLabelTag]
        public virtual double Tenor => _tenor;

        [IndexLabelTag]
        public virtual double Volatility => _volatility;

        [IndexLabelTag]
        public virtual double Rate => _rate;

        [IndexLabelTag]
        public virtual double Spread => _spread;
    }

    /// <summary>
    /// The getters return the stored values unchanged, so zero, negative or NaN inputs come back
    /// exactly as given.
    /// </summary>
    public class Surface5Parameters : EntityBase, DetailedElement, IResettable, IValued, IAmount
    {
        private readonly double _delta;
        private readonly double _gammaSurface;
        private readonly double _vega;
        private readonly double _theta;
        private readonly double _rho;

        public Surface5Parameters(double delta, double gammaSurface, double vega, double theta, double rho)
        {
            _delta = delta;
            _gammaSurface = gammaSurface;
            _vega = vega;
            _theta = theta;
            _rho = rho;
        }

        [IndexLabelTag]
        public virtual double Delta => _delta;

        [IndexLabelTag]
        public virtual double GammaSurface => _gammaSurface;

        [IndexLabelTag]
        public virtual double Vega => _vega;

        [IndexLabelTag]
        public virtual double Theta => _theta;

        [IndexLabelTag]
        public virtual double Rho => _rho;
    }

    public class Surface6Parameters : EntityBase, DetailedElement, IResettable, IValued, IAmount
    {
        private readonly double _bidPrice;
        private readonly double _bidSize;
        private readonly double _askPrice;
        private readonly double _askSize;
        private readonly double _lastPrice;
        private readonly double _lastSize;

        /// <summary>
        /// Price and size arguments alternate. For example, new Surface6Parameters(101.5, 200,
        /// 102.0, 150, 101.8, 50) puts 101.5 in BidPrice, 200 in BidSize and 102.0 in AskPrice.
        /// Leaving out or shifting one argument moves every later value into the wrong property.
        /// </summary>
        public Surface6Parameters(double bidPrice, double bidSize, double askPrice, double askSize, double lastPrice, double lastSize)
        {
            _bidPrice = bidPrice;
            _bidSize = bidSize;
            _askPrice = askPrice;
            _askSize = askSize;
            _lastPrice = lastPrice;
            _lastSize = lastSize;
        }

        [IndexLabelTag]
        public virtual double BidPrice => _bidPrice;

        [IndexLabelTag]
        public virtual double BidSize => _bidSize;

        [IndexLabelTag]
        public virtual double AskPrice => _askPrice;

        [IndexLabelTag]
        public virtual double AskSize => _askSize;

        [IndexLabelTag]
        public virtual double LastPrice => _lastPrice;

        [IndexLabelTag]
        public virtual double LastSize => _lastSize;
    }

    public class Vol6Parameters : EntityBase, DetailedElement, IResettable, IValued, IAmount
    {
        private readonly double _openPrice;
        private readonly double _highPrice;
        private readonly double _lowPrice;
        private readonly double _closePrice;
        private readonly double _volume;
        private readonly double _openInterest;

        /// <summary>
        /// The constructor does not compare highPrice with lowPrice or check that openPrice and
        /// closePrice lie between them. Any such ordering is up to the caller.
        /// </summary>
        public Vol6Parameters(double openPrice, double highPrice, double lowPrice, double closePrice, double volume, double openInterest)
        {
            _openPrice = openPrice;
            _highPrice = highPrice;
            _lowPrice = lowPrice;
            _closePrice = closePrice;
            _volume = volume;
            _openInterest = openInterest;
        }

        [IndexLabelTag]
        public virtual double OpenPrice => _openPrice;

        [IndexLabelTag]
        public virtual double HighPrice => _highPrice;

        [IndexLabelTag]
        public virtual double LowPrice => _lowPrice;

        [IndexLabelTag]
        public virtual double ClosePrice => _closePrice;

        [IndexLabelTag]
        public virtual double Volume => _volume;

        [IndexLabelTag]
        public virtual double OpenInterest => _openInterest;
    }

    public class Vol5Parameters : EntityBase, DetailedElement, IResettable, IValued, IAmount
    {
        private readonly double _minValue;
        private readonly double _maxValue;
        private readonly double _meanValue;
        private readonly double _medianValue;
        private readonly double _deviation;

        /// <summary>
        /// The five values are stored independently. Nothing checks that minValue is at most
        /// maxValue or that the mean and median fall inside that range.
        /// </summary>
        public Vol5Parameters(double minValue, double maxValue, double meanValue, double medianValue, double deviation)
        {
            _minValue = minValue;
            _maxValue = maxValue;
            _meanValue = meanValue;
            _medianValue = medianValue;
            _deviation = deviation;
        }

        [IndexLabelTag]
        public virtual double MinValue => _minValue;

        [IndexLabelTag]
        public virtual double MaxValue => _maxValue;

        [IndexLabelTag]
        public virtual double MeanValue => _meanValue;

        [IndexLabelTag]
        public virtual double MedianValue => _medianValue;

        [IndexLabelTag]
        public virtual double Deviation => _deviation;
    }

    public class Shock6Parameters : EntityBase, DetailedElement, IResettable, IValued, IAmount
    {
        private readonly double _principal;
        private readonly double _couponRate;
        private readonly double _maturity;
        private readonly double _duration;
        private readonly double _convexity;
        private readonly double _yieldToMaturity;

        /// <summary>
        /// All six doubles are stored as given, and none is derived from the others. For example,
        /// YieldToMaturity is not computed here from principal, couponRate or maturity.
        /// </summary>
        public Shock6Parameters(double principal, double couponRate, double maturity, double duration, double convexity, double yieldToMaturity)
        {
            _principal = principal;
            _couponRate = couponRate;
            _maturity = maturity;
            _duration = duration;
            _convexity = convexity;
            _yieldToMaturity = yieldToMaturity;
        }

        [IndexLabelTag]
        public virtual double Principal => _principal;

        [IndexLabelTag]
        public virtual double CouponRate => _couponRate;

        [IndexLabelTag]
        public virtual double Maturity => _maturity;

        [IndexLabelTag]
        public virtual double Duration => _duration;

        [IndexLabelTag]
        public virtual double Convexity => _convexity;

        [IndexLabelTag]
        public virtual double YieldToMaturity => _yieldToMaturity;
    }

    public class FlaggedParameters : EntityBase, DetailedElement, IResettable, IValued, IAmount
    {
        private readonly double _notional;
        private readonly double _margin;
        private readonly double _haircut;
        /// <summary>
        /// This is the only non-double field in the file. Like the others, it is set once in the
        /// constructor.
        /// </summary>
        private readonly bool _isHedged;
        private readonly double _collateral;
        private readonly double _exposureLimit;

        public FlaggedParameters(double notional, double margin, double haircut, bool isHedged, double collateral, double exposureLimit)
        {
            _notional = notional;
            _margin = margin;
            _haircut = haircut;
            _isHedged = isHedged;
            _collateral = collateral;
            _exposureLimit = exposureLimit;
        }

        [IndexLabelTag]
        public virtual double Notional => _notional;

        [IndexLabelTag]
        public virtual double Margin => _margin;

        [IndexLabelTag]
        public virtual double Haircut => _haircut;

        /// <summary>
        /// Unlike every other property in this file, IsHedged has no IndexLabelTag attribute.
        /// </summary>
        public virtual bool IsHedged => _isHedged;

        [IndexLabelTag]
        public virtual double Collateral => _collateral;

        [IndexLabelTag]
        public virtual double ExposureLimit => _exposureLimit;
    }
}
