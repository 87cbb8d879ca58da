/*
 * Holds one set of pricing figures for an instrument: a calendar, nineteen fixed numeric values
 * and a pricing curve, all passed in through a single constructor. The calendar and the numeric
 * values live in readonly fields behind getter-only properties, so they cannot change once the
 * object exists. Label, Curve and Source have setters and may be reassigned at any time. The
 * constructor stores every argument as given, with no range or null checks, and leaves Label and
 * Source null until a caller assigns them. QuoteSnapshot keeps a reference to one of these objects
 * alongside its own quote values.
 */
using System.Diagnostics;
using App.Descriptors;
using Measurements;
using x1fdc9f931fe6afce;
using ModelBases;
using PricingCurves;
using xa8e7d3177ba649f6;

namespace Market.Quotes {
  public class PricingInputs : ModelBase, IDescribed, IRecord, ElementFilterItem, IEntity, IDisplayable, IBounded {
    /// <summary>
    /// DebuggerBrowsable Never hides each backing field from debugger variable windows, so only the
    /// matching property appears there.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private string _label;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private PricingCurve _curve;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private IBandHandler _source;

    /// <summary>
    /// Readonly and set only in the constructor; a null calendar is accepted and returned unchanged
    /// by Calendar.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private readonly FamilyData _calendar;

    /// <summary>
    /// Each readonly double below is written once in the constructor and never again, so its
    /// property returns the constructor argument for the life of the object.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private readonly double _coupon;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private readonly double _yield;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private readonly double _duration;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private readonly double _convexity;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private readonly double _dv01;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private readonly double _gamma;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private readonly double _vega;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private readonly double _theta;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private readonly double _rho;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private readonly double _accrual;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private readonly double _notional;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private readonly double _principal;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private readonly double _amortization;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private readonly double _spread;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private readonly double _haircut;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private readonly double _margin;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private readonly double _exposure;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private readonly double _recovery;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private readonly double _hazard;

    /// <summary>
    /// Overrides the Label of ModelBase; the constructor never sets it, so it stays null until
    /// assigned.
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
    /// Settable even though the constructor fills it, so the curve can be swapped after
    /// construction while the numeric values stay fixed.
    /// </summary>
    public virtual PricingCurve Curve {
      get {
        return _curve;
      }

      set {
        _curve = value;
      }
    }

    /// <summary>
    /// Not set by the constructor; it reads null until a caller assigns a handler.
    /// </summary>
    public virtual IBandHandler Source {
      get {
        return _source;
      }

      set {
        _source = value;
      }
    }

    public virtual FamilyData Calendar {
      get {
        return _calendar;
      }
    }

    /// <summary>
    /// The attributes attach to the property, not the backing field; these getters only return the
    /// stored value and compute nothing.
    /// </summary>
    [Advanced]
    public virtual double Coupon {
      get {
        return _coupon;
      }
    }

    [LevelLabelDescriptor]
    public virtual double Yield {
      get {
        return _yield;
      }
    }

    [LevelLabelDescriptor]
    public virtual double Duration {
      get {
        return _duration;
      }
    }

    [TertiaryMarker]
    public virtual double Convexity {
      get {
        return _convexity;
      }
    }

    [LevelTextDescriptor]
    public virtual double Dv01 {
      get {
        return _dv01;
      }
    }

    [LevelTextDescriptor]
    public virtual double Gamma {
      get {
        return _gamma;
      }
    }

    [QuinaryMarker]
    public virtual double Vega {
      get {
        return _vega;
      }
    }

    [LevelHintDescriptor]
    public virtual double Theta {
      get {
        return _theta;
      }
    }

    [LevelHintDescriptor]
    public virtual double Rho {
      get {
        return _rho;
      }
    }

    [LevelHintDescriptor]
    public virtual double Accrual {
      get {
        return _accrual;
      }
    }

    [LevelHintDescriptor]
    public virtual double Notional {
      get {
        return _notional;
      }
    }

    [LevelLabelDescriptor]
    public virtual double Principal {
      get {
        return _principal;
      }
    }

    [LevelLabelDescriptor]
    public virtual double Amortization {
      get {
        return _amortization;
      }
    }

    [LevelLabelDescriptor]
    public virtual double Spread {
      get {
        return _spread;
      }
    }

    [LevelLabelDescriptor]
    public virtual double Haircut {
      get {
        return _haircut;
      }
    }

    [LevelLabelDescriptor]
    public virtual double Margin {
      get {
        return _margin;
      }
    }

    [LevelLabelDescriptor]
    public virtual double Exposure {
      get {
        return _exposure;
      }
    }

    [LevelLabelDescriptor]
    public virtual double Recovery {
      get {
        return _recovery;
      }
    }

    [LevelLabelDescriptor]
    public virtual double Hazard {
      get {
        return _hazard;
      }
    }

    /// <summary>
    /// Arguments map one to one onto fields in declaration order. No value is checked, so NaN,
    /// negative or infinite inputs are stored and returned as they came in. For example, a coupon
    /// of -0.5 reads back as -0.5 from Coupon.
    /// </summary>
    public PricingInputs(
      FamilyData calendar, double coupon, double yield, double duration, double convexity,
      double dv01, double gamma, double vega, double theta, double rho,
      double accrual, double notional, double principal, double amortization, double spread,
      double haircut, double margin, double exposure, double recovery, double hazard,
      PricingCurve curve
    ) {
      _calendar = calendar;
      _coupon = coupon;
      _yield = yield;
      _duration = duration;
      _convexity = convexity;
      _dv01 = dv01;
      _gamma = gamma;
      _vega = vega;
      _theta = theta;
      _rho = rho;
      _accrual = accrual;
      _notional = notional;
      _principal = principal;
      _amortization = amortization;
      _spread = spread;
      _haircut = haircut;
      _margin = margin;
      _exposure = exposure;
      _recovery = recovery;
      _hazard = hazard;
      // Assigned through the virtual Curve setter rather than the field, so a subclass override of
      // that setter runs here, before any subclass constructor body has run.
      Curve = curve;
    }
  }
}
