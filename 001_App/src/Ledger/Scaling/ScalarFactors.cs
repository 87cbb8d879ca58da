/*
 * Holds numeric factor sets as records derived from Attribute2. One type pairs a single factor
 * with an analysis source, while the other two carry six and ten named doubles. Each property
 * reads and writes its field directly with no range check, so any double, including negative, NaN
 * or infinite values, can be stored. Every member of the multi-factor types carries
 * SettingProfile25 and starts at 1, whereas the single factor starts at 0.
 */
using System.Diagnostics;

using Annotations3;
using App.Contracts3;
using App.Settings2;

namespace Ledger.Scaling
{
    public class ScalarFactors : Attribute2, IRecord
    {
        /// <summary>
        /// Starts at 0, unlike the members of SixFactors and TenFactors, which start at 1, so fresh
        /// instances of these types disagree on their defaults.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double factor = 0D;

        [GroupEntry]
        public virtual double Factor
        {
            get => factor;
            set => factor = value;
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private IAnalysisBase source = null;

        /// <summary>
        /// Typed as an interface and null until assigned; nothing checks it against Factor.
        /// </summary>
        public virtual IAnalysisBase Source
        {
            get => source;
            set => source = value;
        }
    }

    public class SixFactors : Attribute2, IRecord
    {
        /// <summary>
        /// The properties are declared before their backing fields, but C# runs field initializers
        /// before any constructor body whatever their position, so Alpha reads 1 on a new instance.
        /// </summary>
        [SettingProfile25]
        public virtual double Alpha
        {
            get => alpha;
            set => alpha = value;
        }

        /// <summary>
        /// Beta and the remaining members behave like Alpha: plain reads and writes of their own
        /// field, each independent of the others.
        /// </summary>
        [SettingProfile25]
        public virtual double Beta
        {
            get => beta;
            set => beta = value;
        }

        [SettingProfile25]
        public virtual double Gamma
        {
            get => gamma;
            set => gamma = value;
        }

        [SettingProfile25]
        public virtual double Delta
        {
            get => delta;
            set => delta = value;
        }

        [SettingProfile25]
        public virtual double Epsilon
        {
            get => epsilon;
            set => epsilon = value;
        }

        [SettingProfile25]
        public virtual double Zeta
        {
            get => zeta;
            set => zeta = value;
        }

        /// <summary>
        /// Each of the six fields starts at 1, but the setters accept 0 or any other value, so the
        /// default does not guarantee a nonzero factor later.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double alpha = 1D;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double beta = 1D;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double gamma = 1D;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double delta = 1D;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double epsilon = 1D;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double zeta = 1D;
    }

    /// <summary>
    /// Same pattern as SixFactors, with ten independent members instead of six.
    /// </summary>
    public class TenFactors : Attribute2, IRecord
    {
        /// <summary>
        /// Read and written directly; assigning Eta leaves the other nine values untouched.
        /// </summary>
        [SettingProfile25]
        public virtual double Eta
        {
            get => eta;
            set => eta = value;
        }

        [SettingProfile25]
        public virtual double Theta
        {
            get => theta;
            set => theta = value;
        }

        [SettingProfile25]
        public virtual double Iota
        {
            get => iota;
            set => iota = value;
        }

        [SettingProfile25]
        public virtual double Kappa
        {
            get => kappa;
            set => kappa = value;
        }

        [SettingProfile25]
        public virtual double Lambda
        {
            get => lambda;
            set => lambda = value;
        }

        [SettingProfile25]
        public virtual double Mu
        {
            get => mu;
            set => mu = value;
        }

        [SettingProfile25]
        public virtual double Nu
        {
            get => nu;
            set => nu = value;
        }

        [SettingProfile25]
        public virtual double Xi
        {
            get => xi;
            set => xi = value;
        }

        [SettingProfile25]
        public virtual double Omicron
        {
            get => omicron;
            set => omicron = value;
        }

        [SettingProfile25]
        public virtual double Pi
        {
            get => pi;
            set => pi = value;
        }

        /// <summary>
        /// Each of the ten fields starts at 1; a new instance reads 1 from every property until a
        /// setter stores something else.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double eta = 1D;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double theta = 1D;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double iota = 1D;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double kappa = 1D;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double lambda = 1D;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double mu = 1D;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double nu = 1D;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double xi = 1D;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double omicron = 1D;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double pi = 1D;
    }
}
