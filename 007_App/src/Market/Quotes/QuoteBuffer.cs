/*
 * Holds a mutable set of quote figures, such as bid, ask, mid, spread, rate levels and price
 * extremes, which callers fill in one property at a time. Every property has a public getter and
 * setter over a private field, and the parameterless constructor does nothing. As a result, every
 * double starts at 0.0 and Label and Source start null. No setter checks or derives anything:
 * assigning Bid or Ask leaves Mid and Spread unchanged, whereas QuoteSnapshot computes its mid
 * from bid and ask. Because nothing is readonly, one instance can be overwritten repeatedly and
 * read between writes.
 */
using System.Diagnostics;
using App.Descriptors;
using Measurements;
using x1fdc9f931fe6afce;
using ModelBases;

namespace Market.Quotes {
  public class QuoteBuffer : ModelBase, IRecord, ElementFilterItem, IEntity, IDisplayable {
    /// <summary>
    /// Like every field here, DebuggerBrowsable Never hides it from debugger variable windows, so
    /// the debugger shows the property instead.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private string _label;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private IBandHandler _source;

    /// <summary>
    /// A plain field with no readonly modifier, so the getter returns whatever was last written
    /// through Bid.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private double _bid;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private double _ask;

    /// <summary>
    /// Stored independently: nothing recomputes it when Bid or Ask change. With Bid 99 and Ask 101,
    /// it still reads 0.0 until Mid is set to 100.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private double _mid;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private double _spread;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private double _depth;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private double _shortRate;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private double _mediumRate;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private double _longRate;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private double _forwardRate;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private double _volatility;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private double _skew;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private double _kurtosis;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private double _liquidity;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private double _volume;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private double _openInterest;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private double _turnover;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private double _highPrice;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private double _lowPrice;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private double _openPrice;

    /// <summary>
    /// Overrides the Label of ModelBase and is null on a fresh buffer.
    /// </summary>
    public override string Label {
      get {
        return _label;
      }

      set {
        _label = value;
      }
    }

    /// <summary>
    /// Null until assigned, since the constructor does not set it.
    /// </summary>
    public virtual IBandHandler Source {
      get {
        return _source;
      }

      set {
        _source = value;
      }
    }

    /// <summary>
    /// Setters store the value as given, including NaN or negative numbers, with no link between
    /// related figures such as HighPrice and LowPrice.
    /// </summary>
    [Advanced]
    public virtual double Bid {
      get {
        return _bid;
      }

      set {
        _bid = value;
      }
    }

    [LevelLabelDescriptor]
    public virtual double Ask {
      get {
        return _ask;
      }

      set {
        _ask = value;
      }
    }

    [LevelLabelDescriptor]
    public virtual double Mid {
      get {
        return _mid;
      }

      set {
        _mid = value;
      }
    }

    [TertiaryMarker]
    public virtual double Spread {
      get {
        return _spread;
      }

      set {
        _spread = value;
      }
    }

    [LevelTextDescriptor]
    public virtual double Depth {
      get {
        return _depth;
      }

      set {
        _depth = value;
      }
    }

    [LevelTextDescriptor]
    public virtual double ShortRate {
      get {
        return _shortRate;
      }

      set {
        _shortRate = value;
      }
    }

    [QuinaryMarker]
    public virtual double MediumRate {
      get {
        return _mediumRate;
      }

      set {
        _mediumRate = value;
      }
    }

    [LevelHintDescriptor]
    public virtual double LongRate {
      get {
        return _longRate;
      }

      set {
        _longRate = value;
      }
    }

    [LevelHintDescriptor]
    public virtual double ForwardRate {
      get {
        return _forwardRate;
      }

      set {
        _forwardRate = value;
      }
    }

    [LevelHintDescriptor]
    public virtual double Volatility {
      get {
        return _volatility;
      }

      set {
        _volatility = value;
      }
    }

    [LevelHintDescriptor]
    public virtual double Skew {
      get {
        return _skew;
      }

      set {
        _skew = value;
      }
    }

    [LevelLabelDescriptor]
    public virtual double Kurtosis {
      get {
        return _kurtosis;
      }

      set {
        _kurtosis = value;
      }
    }

    [LevelLabelDescriptor]
    public virtual double Liquidity {
      get {
        return _liquidity;
      }

      set {
        _liquidity = value;
      }
    }

    [LevelLabelDescriptor]
    public virtual double Volume {
      get {
        return _volume;
      }

      set {
        _volume = value;
      }
    }

    [LevelLabelDescriptor]
    public virtual double OpenInterest {
      get {
        return _openInterest;
      }

      set {
        _openInterest = value;
      }
    }

    [LevelLabelDescriptor]
    public virtual double Turnover {
      get {
        return _turnover;
      }

      set {
        _turnover = value;
      }
    }

    [LevelLabelDescriptor]
    public virtual double HighPrice {
      get {
        return _highPrice;
      }

      set {
        _highPrice = value;
      }
    }

    [Advanced]
    public virtual double LowPrice {
      get {
        return _lowPrice;
      }

      set {
        _lowPrice = value;
      }
    }

    [Advanced]
    public virtual double OpenPrice {
      get {
        return _openPrice;
      }

      set {
        _openPrice = value;
      }
    }

    /// <summary>
    /// Performs no setup, so a new buffer reads 0.0 from every numeric property until that
    /// property's setter is called.
    /// </summary>
    public QuoteBuffer() {
    }
  }
}
