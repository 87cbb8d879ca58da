/*
 * Stores seven double values and a list of Detail items as an immutable Exposure that also
 * implements IDescribed, IIdentified and IAttributed. The constructor copies each argument into a
 * readonly field, and the get-only virtual properties return them as stored, with no validation of
 * ranges or NaN. Kind is not a constructor argument and comes from the field initializer. The
 * attribute layout matches FlaggedSevenScenario, which adds only an active flag.
 */
using System.Linq;
using Geometry.Metadata;
using Geometry.Shapes;
using ModelBases;

namespace App.Profiles
{
    public class SevenValueScenario : DataEntityBase, Exposure, IDescribed, IIdentified, IAttributed
    {
        public virtual ProfileKind Kind => this.kind;

        [ValueSet05]
        public virtual double Alpha => this.alpha;

        [ValueSet05]
        public virtual double Beta => this.beta;

        [ValueSet05]
        public virtual double Gamma => this.gamma;

        [ValueSet05]
        public virtual double Delta => this.delta;

        /// <summary>
        /// Epsilon alone is marked ValueSet25, while the six other values carry ValueSet05.
        /// </summary>
        [ValueSet25]
        public virtual double Epsilon => this.epsilon;

        [ValueSet05]
        public virtual double Zeta => this.zeta;

        [ValueSet05]
        public virtual double Eta => this.eta;

        public virtual System.Collections.ObjectModel.ReadOnlyCollection<Detail> Levels => this.levels;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly ProfileKind kind = ProfileKind.OQ;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly double alpha;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly double beta;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly double gamma;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly double delta;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly double epsilon;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly double zeta;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly double eta;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly System.Collections.ObjectModel.ReadOnlyCollection<Detail> levels;

        /// <summary>
        /// <see cref="SevenValueScenario"/>の新しいインスタンスを初期化します。
        /// </summary>
        public SevenValueScenario(double alpha, double beta, double gamma, double delta, double epsilon, double zeta, double eta, System.Collections.Generic.IEnumerable<Detail> levels)
        {
            this.alpha = alpha;
            this.beta = beta;
            this.gamma = gamma;
            this.delta = delta;
            this.epsilon = epsilon;
            this.zeta = zeta;
            this.eta = eta;
            // The sequence is enumerated once and its items are copied into a private list, so a
            // lazy query runs here and later changes to the source do not reach Levels. Null
            // throws ArgumentNullException.
            this.levels = new System.Collections.ObjectModel.ReadOnlyCollection<Detail>(levels.ToList());
        }
    }
}
