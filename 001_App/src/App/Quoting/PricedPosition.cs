/*
 * Records one priced position: a contract, a pricing model, market inputs (spot, rate, volatility
 * and a day count) and the nineteen resulting values from delta to beta. All of them are supplied
 * through the constructor and exposed through get-only properties. The class does no pricing of
 * its own, so the stored outputs are not derived from, or checked against, the stored inputs. Only
 * Description and Curve can change after construction.
 */
using App.Settings2;
using Annotations3;
using App.Contracts3;
using System.Diagnostics;
namespace App.Quoting
{
    public partial class PricedPosition : EntityBase, IAnalysisMetrics, IEntity, IRecord, Presentation.IDescribed, App.Contracts3.IDescribed
    {
        /// <summary>
        /// Starts as null, because the constructor never sets it. Only the Description setter
        /// changes it.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string description;
        /// <summary>
        /// Contract and pricing model are kept as the references passed in. A null is stored and
        /// returned without any check.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly StyledShape contract;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly ParameterSet pricingModel;
        /// <summary>
        /// Market inputs are stored verbatim. No range is enforced, so a negative spot or
        /// volatility, or a zero rate, is accepted as given.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly double spot;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly double rate;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly double dividend;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly double volatility;
        /// <summary>
        /// An int count of days. Zero and negative values are accepted because the constructor
        /// performs no check.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly int days;
        /// <summary>
        /// Not readonly and not a constructor argument, so it defaults to null. It only changes
        /// through the Curve setter, which any holder of the object can call.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private IAnalysisBase curve;
        /// <summary>
        /// Each of the nineteen doubles down to beta is assigned once, from the same-named
        /// constructor argument. NaN or infinity is kept unchanged.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly double delta;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly double gamma;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly double vega;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly double theta;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly double rho;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly double vanna;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly double charm;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly double volga;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly double speed;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly double zomma;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly double color;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly double ultima;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly double epsilon;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly double lambda;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly double dual1;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly double dual2;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly double dual3;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly double alpha;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly double beta;
        /// <summary>
        /// Overrides the base member. Any string, including null, is accepted and returned as
        /// stored.
        /// </summary>
        public override string Description { get => description; set => description = value;}
        public virtual StyledShape Contract { get => contract;}
        public virtual ParameterSet PricingModel { get => pricingModel;}
        public virtual double Spot { get => spot;}
        public virtual double Rate { get => rate;}
        public virtual double Dividend { get => dividend;}
        public virtual double Volatility { get => volatility;}
        public virtual int Days { get => days;}
        /// <summary>
        /// The only writable member apart from Description. Replacing the curve does not alter any
        /// stored result value, because nothing here recomputes them.
        /// </summary>
        public virtual IAnalysisBase Curve { get => curve; set => curve = value;}
        /// <summary>
        /// Each result property returns its readonly field directly, unchanged by the attribute
        /// placed above it.
        /// </summary>
        [RangeEntry]
        public virtual double Delta { get => delta;}
        [SettingProfile05]
        public virtual double Gamma { get => gamma;}
        [SettingProfile05]
        public virtual double Vega { get => vega;}
        [QuadrantAttribute]
        public virtual double Theta { get => theta;}
        [SettingProfile26]
        public virtual double Rho { get => rho;}
        [SettingProfile26]
        public virtual double Vanna { get => vanna;}
        [SixAttribute]
        public virtual double Charm { get => charm;}
        [SettingProfile27]
        public virtual double Volga { get => volga;}
        [SettingProfile27]
        public virtual double Speed { get => speed;}
        [SettingProfile27]
        public virtual double Zomma { get => zomma;}
        [SettingProfile27]
        public virtual double Color { get => color;}
        [SettingProfile05]
        public virtual double Ultima { get => ultima;}
        [SettingProfile05]
        public virtual double Epsilon { get => epsilon;}
        [SettingProfile05]
        public virtual double Lambda { get => lambda;}
        [SettingProfile05]
        public virtual double Dual1 { get => dual1;}
        [SettingProfile05]
        public virtual double Dual2 { get => dual2;}
        [SettingProfile05]
        public virtual double Dual3 { get => dual3;}
        [RangeEntry]
        public virtual double Alpha { get => alpha;}
        [RangeEntry]
        public virtual double Beta { get => beta;}
        /// <summary>
        /// All arguments are positional, and most of them are doubles. Swapping two of them, for
        /// example rate and volatility, still compiles and silently stores each under the other
        /// name. There is no validation, and Curve and Description are left for their setters.
        /// </summary>
        public PricedPosition(StyledShape contract, ParameterSet pricingModel, double spot, double rate, double volatility, int days, double delta, double gamma, double vega, double theta, double rho, double vanna, double charm, double volga, double speed, double zomma, double color, double ultima, double epsilon, double lambda, double dual1, double dual2, double dual3, double alpha, double beta)
        {
            // Each assignment copies one argument into its same-named field. None reads another
            // field, so the order of these lines has no effect.
            this.contract = contract;
            this.pricingModel = pricingModel;
            this.spot = spot;
            this.rate = rate;
            this.volatility = volatility;
            this.days = days;
            this.delta = delta;
            this.gamma = gamma;
            this.vega = vega;
            this.theta = theta;
            this.rho = rho;
            this.vanna = vanna;
            this.charm = charm;
            this.volga = volga;
            this.speed = speed;
            this.zomma = zomma;
            this.color = color;
            this.ultima = ultima;
            this.epsilon = epsilon;
            this.lambda = lambda;
            this.dual1 = dual1;
            this.dual2 = dual2;
            this.dual3 = dual3;
            this.alpha = alpha;
            this.beta = beta;
        }
    }
}
