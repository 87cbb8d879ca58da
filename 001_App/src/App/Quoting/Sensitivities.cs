/*
 * Sensitivities holds nineteen fixed figures tied to one curve node: the constructor stores the
 * curve and each double in getter-only properties, which cannot change afterwards. Unlike Leg, it
 * receives no parameters argument, so Parameters stays null until a caller sets it. Its attributes
 * follow Leg's pattern slot for slot, with Delta, Alpha and Beta under RangeEntry where Premium,
 * Haircut and Tenor sit.
 */
using Annotations3;
using App.Contracts3;
using App.Curves;
using App.Settings2;

namespace App.Quoting
{
    public partial class Sensitivities : EntityBase, IAnalysisRecord, IAnalysisMetrics, IEntity, IRecord, Presentation.IDescribed, App.Contracts3.IDescribed
    {
        /// <summary>
        /// Curve is stored as given, with no null check, and each double lands in the property of
        /// the same name in argument order.
        /// </summary>
        public Sensitivities(INodeInfo curve, double delta, double gamma, double vega, double theta,
                             double rho, double vanna, double volga, double charm, double speed,
                             double color, double ultima, double zomma, double dual,
                             double epsilon, double lambda, double psi, double omega,
                             double alpha, double beta)
        {
            Curve = curve;
            Delta = delta;
            Gamma = gamma;
            Vega = vega;
            Theta = theta;
            Rho = rho;
            Vanna = vanna;
            Volga = volga;
            Charm = charm;
            Speed = speed;
            Color = color;
            Ultima = ultima;
            Zomma = zomma;
            Dual = dual;
            Epsilon = epsilon;
            Lambda = lambda;
            Psi = psi;
            Omega = omega;
            Alpha = alpha;
            Beta = beta;
        }

        public override string Description { get; set; }

        /// <summary>
        /// Not touched by the constructor, so callers that need analysis parameters must assign
        /// them after construction.
        /// </summary>
        public virtual IAnalysisBase Parameters { get; set; } = null;

        /// <summary>
        /// Only the constructor can set this, so moving a Sensitivities to another curve node means
        /// building a new instance.
        /// </summary>
        public virtual INodeInfo Curve { get; }

        [RangeEntry]
        public virtual double Delta { get; }

        [SettingProfile05]
        public virtual double Gamma { get; }

        [SettingProfile05]
        public virtual double Vega { get; }

        [QuadrantAttribute]
        public virtual double Theta { get; }

        [SettingProfile26]
        public virtual double Rho { get; }

        [SettingProfile26]
        public virtual double Vanna { get; }

        [SixAttribute]
        public virtual double Volga { get; }

        [SettingProfile27]
        public virtual double Charm { get; }

        [SettingProfile27]
        public virtual double Speed { get; }

        [SettingProfile27]
        public virtual double Color { get; }

        [SettingProfile27]
        public virtual double Ultima { get; }

        [SettingProfile05]
        public virtual double Zomma { get; }

        [SettingProfile05]
        public virtual double Dual { get; }

        [SettingProfile05]
        public virtual double Epsilon { get; }

        [SettingProfile05]
        public virtual double Lambda { get; }

        [SettingProfile05]
        public virtual double Psi { get; }

        [SettingProfile05]
        public virtual double Omega { get; }

        [RangeEntry]
        public virtual double Alpha { get; }

        [RangeEntry]
        public virtual double Beta { get; }
    }
}
