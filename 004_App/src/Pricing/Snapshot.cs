/*
 * Holds a fixed set of inputs: a Metadata2 and a Context reference, width, height and depth, an
 * integer count and nineteen further doubles. It also holds a writable Name and Handler. The
 * constructor copies its arguments into readonly fields and each virtual getter returns its field,
 * so values stay fixed after construction unless a subclass overrides a getter. The nineteen
 * doubles after Count carry the same App.Items attribute layout, position for position, as the
 * coefficients in ModelSettings. Unlike ModelSettings, this class has no Mode or Basis settings.
 */
using System;
using System.Diagnostics;
using Autodesk.Revit.DB;

namespace Pricing;

public class Snapshot : ModelBases.ModelBase, IRecord, ModelBases.ComponentHost, ModelBases.IIdentified, x1fdc9f931fe6afce.IBindable, ModelBases.IIndexed
{
    /// <summary>
    /// The constructor does not assign _name, and the setter accepts any value, including null,
    /// without validation.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private string _name;

    public override string Name
    {
        get => _name;
        set => _name = value;
    }

    /// <summary>
    /// The metadata and context references are kept exactly as passed; the constructor does not
    /// check either for null.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private readonly Metadata2 _metadata;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private readonly Context _context;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private readonly double _width;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private readonly double _height;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private readonly double _depth;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private readonly double _radius;

    /// <summary>
    /// _count is the only integer input, and in the constructor's parameter list it sits between
    /// depth and weight.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private readonly int _count;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private readonly double _weight;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private readonly double _offset;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private readonly double _margin;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private readonly double _padding;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private readonly double _scale;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private readonly double _ratio;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private readonly double _gain;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private readonly double _bias;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private readonly double _limit;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private readonly double _floor;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private readonly double _ceiling;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private readonly double _span;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private readonly double _step;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private readonly double _phase;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private readonly double _tilt;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private readonly double _shift;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private readonly double _drift;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private readonly double _lead;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private readonly double _lag;

    /// <summary>
    /// Arguments bind by position: depth, then count, then weight. A call such as (m, c, 2.0, 3.0,
    /// 4.0, 5, 1.5, ...) therefore stores Width 2.0, Height 3.0, Depth 4.0, Count 5 and Weight 1.5.
    /// With nineteen doubles in a row after count, swapping two of them compiles and mislabels
    /// both.
    /// </summary>
    public Snapshot(Metadata2 metadata, Context context, double width, double height, double depth, int count, double weight, double offset,
        double margin, double padding, double scale, double ratio, double gain, double bias, double limit, double floor,
        double ceiling, double span, double step, double phase, double tilt, double shift, double drift, double lead,
        double lag)
    {
        _metadata = metadata;
        _context = context;
        _width = width;
        _height = height;
        _depth = depth;
        _radius = Radius;
        _count = count;
        _weight = weight;
        _offset = offset;
        _margin = margin;
        _padding = padding;
        _scale = scale;
        _ratio = ratio;
        _gain = gain;
        _bias = bias;
        _limit = limit;
        _floor = floor;
        _ceiling = ceiling;
        _span = span;
        _step = step;
        _phase = phase;
        _tilt = tilt;
        _shift = shift;
        _drift = drift;
        _lead = lead;
        _lag = lag;
    }

    /// <summary>
    /// Each getter is virtual and returns its stored field, so an override in a subclass changes
    /// what callers read without changing the field.
    /// </summary>
    public virtual Metadata2 Metadata => _metadata;
    public virtual Context Context => _context;
    public virtual double Width => _width;
    public virtual double Height => _height;
    public virtual double Depth => _depth;
    public virtual double Radius => _radius;
    public virtual int Count => _count;

    /// <summary>
    /// The attribute groups match ModelSettings. Weight, Lead and Lag take ItemEleven, and Offset,
    /// Margin and Span through Drift take SingleOrder. Bias through Ceiling take ThirdStep, and
    /// Scale and Ratio take FourthStep. Padding alone has SecondStep and Gain alone has FifthStep.
    /// </summary>
    [App.Items.ItemEleven]
    public virtual double Weight => _weight;

    [App.Items.SingleOrder]
    public virtual double Offset => _offset;

    [App.Items.SingleOrder]
    public virtual double Margin => _margin;

    [App.Items.SecondStep]
    public virtual double Padding => _padding;

    [App.Items.FourthStep]
    public virtual double Scale => _scale;

    [App.Items.FourthStep]
    public virtual double Ratio => _ratio;

    [App.Items.FifthStep]
    public virtual double Gain => _gain;

    [App.Items.ThirdStep]
    public virtual double Bias => _bias;

    [App.Items.ThirdStep]
    public virtual double Limit => _limit;

    [App.Items.ThirdStep]
    public virtual double Floor => _floor;

    [App.Items.ThirdStep]
    public virtual double Ceiling => _ceiling;

    [App.Items.SingleOrder]
    public virtual double Span => _span;

    [App.Items.SingleOrder]
    public virtual double Step => _step;

    [App.Items.SingleOrder]
    public virtual double Phase => _phase;

    [App.Items.SingleOrder]
    public virtual double Tilt => _tilt;

    [App.Items.SingleOrder]
    public virtual double Shift => _shift;

    [App.Items.SingleOrder]
    public virtual double Drift => _drift;

    [App.Items.ItemEleven]
    public virtual double Lead => _lead;

    [App.Items.ItemEleven]
    public virtual double Lag => _lag;

    /// <summary>
    /// _handler has no initializer, so as a reference-type field it reads null until something
    /// assigns it through Handler.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private Parameters.Models.ValuationHandler _handler;

    public virtual Parameters.Models.ValuationHandler Handler
    {
        get => _handler;
        set => _handler = value;
    }
}
