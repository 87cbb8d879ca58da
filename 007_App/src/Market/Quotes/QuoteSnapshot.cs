/*
 * Captures one quote at a point in time: an instrument reference, the PricingInputs it was priced
 * with, bid, ask, spread, a level number and a long list of rate, distribution, volume and price
 * figures. Everything except Label and Source is held in readonly fields filled by the single
 * constructor and exposed through getter-only properties, so the figures cannot change after
 * construction. The constructor takes every value as an argument except Mid, which it computes as
 * the average of bid and ask. Spread is taken as passed and is not derived from them. Label and
 * Source start null and can be set later.
 */
using System.Diagnostics;
using App.Descriptors;
using Measurements;
using x1fdc9f931fe6afce;
using ModelBases;

namespace Market.Quotes {
  public class QuoteSnapshot :
    ModelBase,
    IRecord,
    ElementFilterItem,
    IEntity,
    IDisplayable,
    IBounded {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private string _label;

    /// <summary>
    /// Readonly only fixes which object is held; the constructor stores the reference it is handed.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private readonly BandProfileB _instrument;

    /// <summary>
    /// Holds the PricingInputs instance the caller passed. That object's Label, Curve and Source
    /// remain settable through this reference, even though this field cannot be reassigned.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private readonly PricingInputs _inputs;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private readonly double _bid;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private readonly double _ask;

    /// <summary>
    /// The one field not supplied by a caller; the constructor sets it from bid and ask.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private readonly double _mid;

    /// <summary>
    /// Passed in separately, so it need not equal ask minus bid: for bid 99 and ask 101, a spread
    /// of 3 is stored as 3.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private readonly double _spread;

    /// <summary>
    /// The only integer figure; it is stored as given with no range check.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private readonly int _level;

    /// <summary>
    /// Neither readonly nor set by the constructor, so it reads null until a caller assigns a
    /// handler.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private IBandHandler _source;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private readonly double _shortRate;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private readonly double _mediumRate;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private readonly double _longRate;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private readonly double _forwardRate;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private readonly double _volatility;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private readonly double _skew;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private readonly double _kurtosis;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private readonly double _liquidity;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private readonly double _volume;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private readonly double _openInterest;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private readonly double _turnover;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private readonly double _highPrice;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private readonly double _lowPrice;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private readonly double _openPrice;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private readonly double _closePrice;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private readonly double _vwapPrice;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private readonly double _dividend;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private readonly double _strike;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private readonly double _expiry;

    /// <summary>
    /// Overrides the Label of ModelBase; it is not a constructor parameter, so a new snapshot has a
    /// null label.
    /// </summary>
    public override string Label
    {
        get
        {
            return this._label;
        }
        set
        {
            this._label = value;
        }
    }

    public virtual BandProfileB Instrument
    {
        get
        {
            return this._instrument;
        }
    }

    public virtual PricingInputs Inputs
    {
        get
        {
            return this._inputs;
        }
    }

    public virtual double Bid
    {
        get
        {
            return this._bid;
        }
    }

    public virtual double Ask
    {
        get
        {
            return this._ask;
        }
    }

    /// <summary>
    /// Returns the value computed at construction. It is never recalculated, because bid and ask
    /// cannot change afterwards.
    /// </summary>
    public virtual double Mid
    {
        get
        {
            return this._mid;
        }
    }

    public virtual double Spread
    {
        get
        {
            return this._spread;
        }
    }

    public virtual int Level
    {
        get
        {
            return this._level;
        }
    }

    public virtual IBandHandler Source
    {
        get
        {
            return this._source;
        }
        set
        {
            this._source = value;
        }
    }

    /// <summary>
    /// The attributes mark the property only; the getters below return the stored constructor
    /// argument and compute nothing.
    /// </summary>
    [Advanced]
    public virtual double ShortRate
    {
        get
        {
            return this._shortRate;
        }
    }

    [LevelLabelDescriptor]
    public virtual double MediumRate
    {
        get
        {
            return this._mediumRate;
        }
    }

    [LevelLabelDescriptor]
    public virtual double LongRate
    {
        get
        {
            return this._longRate;
        }
    }

    [TertiaryMarker]
    public virtual double ForwardRate
    {
        get
        {
            return this._forwardRate;
        }
    }

    [LevelTextDescriptor]
    public virtual double Volatility
    {
        get
        {
            return this._volatility;
        }
    }

    [LevelTextDescriptor]
    public virtual double Skew
    {
        get
        {
            return this._skew;
        }
    }

    [QuinaryMarker]
    public virtual double Kurtosis
    {
        get
        {
            return this._kurtosis;
        }
    }

    [LevelHintDescriptor]
    public virtual double Liquidity
    {
        get
        {
            return this._liquidity;
        }
    }

    [LevelHintDescriptor]
    public virtual double Volume
    {
        get
        {
            return this._volume;
        }
    }

    [LevelHintDescriptor]
    public virtual double OpenInterest
    {
        get
        {
            return this._openInterest;
        }
    }

    [LevelHintDescriptor]
    public virtual double Turnover
    {
        get
        {
            return this._turnover;
        }
    }

    [LevelLabelDescriptor]
    public virtual double HighPrice
    {
        get
        {
            return this._highPrice;
        }
    }

    [LevelLabelDescriptor]
    public virtual double LowPrice
    {
        get
        {
            return this._lowPrice;
        }
    }

    [LevelLabelDescriptor]
    public virtual double OpenPrice
    {
        get
        {
            return this._openPrice;
        }
    }

    [LevelLabelDescriptor]
    public virtual double ClosePrice
    {
        get
        {
            return this._closePrice;
        }
    }

    [LevelLabelDescriptor]
    public virtual double VwapPrice
    {
        get
        {
            return this._vwapPrice;
        }
    }

    [LevelLabelDescriptor]
    public virtual double Dividend
    {
        get
        {
            return this._dividend;
        }
    }

    [Advanced]
    public virtual double Strike
    {
        get
        {
            return this._strike;
        }
    }

    [Advanced]
    public virtual double Expiry
    {
        get
        {
            return this._expiry;
        }
    }

    /// <summary>
    /// Parameters map onto same-named fields with no validation, so NaN, infinite or inverted
    /// values, such as a bid above the ask, are stored as passed.
    /// </summary>
    public QuoteSnapshot(
        BandProfileB instrument,
        PricingInputs inputs,
        double bid,
        double ask,
        double spread,
        int level,
        double shortRate,
        double mediumRate,
        double longRate,
        double forwardRate,
        double volatility,
        double skew,
        double kurtosis,
        double liquidity,
        double volume,
        double openInterest,
        double turnover,
        double highPrice,
        double lowPrice,
        double openPrice,
        double closePrice,
        double vwapPrice,
        double dividend,
        double strike,
        double expiry)
    {
        this._instrument = instrument;
        this._inputs = inputs;
        this._bid = bid;
        this._ask = ask;
        // Computed as the plain average with no check: bid 99.5 and ask 100.5 give 100.0. A NaN on
        // either side makes the mid NaN. Two values near double.MaxValue sum to infinity, so the
        // mid becomes infinity even though each input was finite.
        this._mid = (bid + ask) / 2.0;
        this._spread = spread;
        this._level = level;
        this._shortRate = shortRate;
        this._mediumRate = mediumRate;
        this._longRate = longRate;
        this._forwardRate = forwardRate;
        this._volatility = volatility;
        this._skew = skew;
        this._kurtosis = kurtosis;
        this._liquidity = liquidity;
        this._volume = volume;
        this._openInterest = openInterest;
        this._turnover = turnover;
        this._highPrice = highPrice;
        this._lowPrice = lowPrice;
        this._openPrice = openPrice;
        this._closePrice = closePrice;
        this._vwapPrice = vwapPrice;
        this._dividend = dividend;
        this._strike = strike;
        // This is the last assignment; the constructor leaves Label and Source untouched.
        this._expiry = expiry;
    }
  }
}
