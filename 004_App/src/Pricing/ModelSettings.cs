/*
 * Holds one fixed set of inputs: a yield curve, a calendar, start and end range series and
 * nineteen double coefficients. It also holds four settings that can change: Name, Mode, Basis and
 * Handler. The constructor copies every argument into a readonly field, and each public property
 * returns its field. The inputs therefore cannot change after construction unless a subclass
 * overrides the virtual getters. The doubles carry App.Items marker attributes that sort them into
 * groups. Instances share no state, and no call order is needed beyond construction.
 */
using System.Diagnostics;
using Autodesk.Revit.DB;

namespace Pricing;

public class ModelSettings : ModelBases.ModelBase, IPricingModel, IDescribable, IRecord, ModelBases.ComponentHost, ModelBases.IIdentified, x1fdc9f931fe6afce.IBindable, ModelBases.IIndexed
{
    /// <summary>
    /// Every backing field carries DebuggerBrowsable(Never), so the debugger lists only the public
    /// properties rather than each value twice.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private string _name;

    /// <summary>
    /// Name is the only member here that overrides the base class. The constructor does not assign
    /// _name, and the setter stores any value, null included, without checks.
    /// </summary>
    public override string Name
    {
        get => _name;
        set => _name = value;
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private readonly App.Charting.YieldCurve _curve;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private readonly App.Charting.RangeSeries _startDate;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private readonly Quotes.Sensitivities.Calendar _calendar;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private readonly App.Charting.RangeSeries _endDate;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private readonly double _alpha;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private readonly double _beta;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private readonly double _gamma;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private readonly double _delta;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private readonly double _epsilon;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private readonly double _zeta;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private readonly double _eta;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private readonly double _theta;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private readonly double _iota;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private readonly double _kappa;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private readonly double _lambda;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private readonly double _mu;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private readonly double _nu;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private readonly double _xi;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private readonly double _omicron;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private readonly double _pi;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private readonly double _rho;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private readonly double _sigma;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private readonly double _tau;

    /// <summary>
    /// Arguments are stored in the order given, with no null or range checks. Nineteen parameters
    /// share the double type, so swapping two at a call site still compiles and stores each value
    /// under the wrong property. For example, passing 0.2 then 0.5 for alpha and beta gives Alpha
    /// 0.2 and Beta 0.5, whatever the caller meant.
    /// </summary>
    public ModelSettings(
        App.Charting.YieldCurve curve, App.Charting.RangeSeries startDate, Quotes.Sensitivities.Calendar calendar,
        App.Charting.RangeSeries endDate, double alpha, double beta, double gamma, double delta, double epsilon,
        double zeta, double eta, double theta, double iota, double kappa, double lambda, double mu, double nu,
        double xi, double omicron, double pi, double rho, double sigma, double tau)
    {
        _curve = curve;
        _startDate = startDate;
        _calendar = calendar;
        _endDate = endDate;
        _alpha = alpha;
        _beta = beta;
        _gamma = gamma;
        _delta = delta;
        _epsilon = epsilon;
        _zeta = zeta;
        _eta = eta;
        _theta = theta;
        _iota = iota;
        _kappa = kappa;
        _lambda = lambda;
        _mu = mu;
        _nu = nu;
        _xi = xi;
        _omicron = omicron;
        _pi = pi;
        _rho = rho;
        _sigma = sigma;
        _tau = tau;
    }

    /// <summary>
    /// Mode starts at Convention.Default and, unlike the constructor inputs, can be reassigned at
    /// any time through its setter.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private Convention _mode = Convention.Default;

    public virtual Convention Mode
    {
        get => _mode;
        set => _mode = value;
    }

    /// <summary>
    /// Each getter returns its readonly field unchanged. Because the getters are virtual, a
    /// subclass can report a different value while the stored field stays as constructed.
    /// </summary>
    public virtual App.Charting.YieldCurve Curve => _curve;
    public virtual App.Charting.RangeSeries StartDate => _startDate;
    public virtual Quotes.Sensitivities.Calendar Calendar => _calendar;
    public virtual App.Charting.RangeSeries EndDate => _endDate;

    /// <summary>
    /// The App.Items attributes tag the coefficients into groups. Alpha, Sigma and Tau share
    /// ItemEleven. Beta, Gamma and Mu through Rho share SingleOrder. Theta through Lambda share
    /// ThirdStep, and Epsilon and Zeta share FourthStep. Delta alone has SecondStep and Eta alone
    /// has FifthStep. Changing an attribute moves that value into another group for any code that
    /// reads them.
    /// </summary>
    [App.Items.ItemEleven]
    public virtual double Alpha => _alpha;

    [App.Items.SingleOrder]
    public virtual double Beta => _beta;

    [App.Items.SingleOrder]
    public virtual double Gamma => _gamma;

    [App.Items.SecondStep]
    public virtual double Delta => _delta;

    [App.Items.FourthStep]
    public virtual double Epsilon => _epsilon;

    [App.Items.FourthStep]
    public virtual double Zeta => _zeta;

    [App.Items.FifthStep]
    public virtual double Eta => _eta;

    [App.Items.ThirdStep]
    public virtual double Theta => _theta;

    [App.Items.ThirdStep]
    public virtual double Iota => _iota;

    [App.Items.ThirdStep]
    public virtual double Kappa => _kappa;

    [App.Items.ThirdStep]
    public virtual double Lambda => _lambda;

    [App.Items.SingleOrder]
    public virtual double Mu => _mu;

    [App.Items.SingleOrder]
    public virtual double Nu => _nu;

    [App.Items.SingleOrder]
    public virtual double Xi => _xi;

    [App.Items.SingleOrder]
    public virtual double Omicron => _omicron;

    [App.Items.SingleOrder]
    public virtual double Pi => _pi;

    [App.Items.SingleOrder]
    public virtual double Rho => _rho;

    [App.Items.ItemEleven]
    public virtual double Sigma => _sigma;

    [App.Items.ItemEleven]
    public virtual double Tau => _tau;

    /// <summary>
    /// Basis starts at Basis.Default and, like Mode, stays writable after construction.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private Basis _basis = Basis.Default;

    public virtual Basis Basis
    {
        get => _basis;
        set => _basis = value;
    }

    /// <summary>
    /// Handler starts null and is only assigned through its property, so a reader must expect null
    /// until some caller sets a handler.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private Parameters.Models.ValuationHandler _handler = null;

    public virtual Parameters.Models.ValuationHandler Handler
    {
        get => _handler;
        set => _handler = value;
    }
}
