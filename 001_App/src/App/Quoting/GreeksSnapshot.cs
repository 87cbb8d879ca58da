/*
 * Holds one immutable set of option analysis values: an expiry, strike, market and settlement
 * reference plus nineteen double values from delta to beta. It also carries a few mutable
 * descriptive members. Everything reaches the object through the constructor, and the getters only
 * hand those stored values back. Nothing is computed, cross-checked or normalised. Whether the
 * values belong together is therefore up to whoever builds the snapshot.
 */
using App.Settings2;
using Annotations3;
using App.Contracts3;
using App.Rates;
using App.Curves;
using System.Diagnostics;
namespace App.Quoting
{
    public partial class GreeksSnapshot : EntityBase, IAnalysisSettings, IAnalysisRecord, IAnalysisMetrics, IEntity, IRecord, Presentation.IDescribed, App.Contracts3.IDescribed
    {
        /// <summary>
        /// Starts as null, because the constructor never sets it. Only the Description setter
        /// changes it afterwards.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string description;
        /// <summary>
        /// The four reference fields are stored exactly as passed. A null argument is kept and
        /// later returned by the matching getter without any check.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly INodeInfo expiry;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly StepBandSet strike;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly ILoadRange market;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly StepBandSet settlement;
        /// <summary>
        /// Each of the nineteen doubles from here down to beta is assigned once, from the
        /// constructor argument with the same name. NaN or infinity passes through unchanged.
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
        /// The only setter that overrides a base member. Any string, including null, is accepted
        /// and returned as stored.
        /// </summary>
        public override string Description { get => description; set => description = value;}
        /// <summary>
        /// Style, OptionType and Underlying stay writable after construction, unlike the analysis
        /// values. Their starting values come from the field initializers further down.
        /// </summary>
        public virtual RecordKind Style { get => style; set => style = value;}
        public virtual RecordPriority OptionType { get => optionType; set => optionType = value;}
        public virtual IAnalysisBase Underlying { get => underlying; set => underlying = value;}
        /// <summary>
        /// These reference properties have getters only, so a snapshot's expiry, strike, market and
        /// settlement cannot be replaced once built.
        /// </summary>
        public virtual INodeInfo Expiry { get => expiry;}
        public virtual StepBandSet Strike { get => strike;}
        public virtual ILoadRange Market { get => market;}
        public virtual StepBandSet Settlement { get => settlement;}
        /// <summary>
        /// Each value property returns its readonly field directly. The attribute above it is the
        /// only thing that differs between otherwise identical getters.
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
        /// Field initializers run before the constructor body, so a new snapshot reports Record0,
        /// Priority0 and a null underlying until a setter assigns something else.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private RecordKind style = RecordKind.Record0;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private RecordPriority optionType = RecordPriority.Priority0;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private IAnalysisBase underlying = null;
        /// <summary>
        /// Takes all values positionally, and nineteen of them are doubles of the same type.
        /// Swapping two of them, say gamma and vega, still compiles and silently stores each under
        /// the other name. There is no validation, so any input is accepted.
        /// </summary>
        public GreeksSnapshot(INodeInfo expiry, StepBandSet strike, ILoadRange market, StepBandSet settlement, double delta, double gamma, double vega, double theta, double rho, double vanna, double charm, double volga, double speed, double zomma, double color, double ultima, double epsilon, double lambda, double dual1, double dual2, double dual3, double alpha, double beta)
        {
            // Each line copies one argument into the field of the same name. The order of these
            // assignments has no effect, since none reads another field.
            this.expiry = expiry;
            this.strike = strike;
            this.market = market;
            this.settlement = settlement;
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
