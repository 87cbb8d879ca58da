/*
 * Keeps six double values, an active flag and a list of Detail items as immutable state behind
 * get-only virtual properties, and serves as an Exposure, IDescribed, IIdentified and IAttributed.
 * The constructor assigns each argument once to a readonly field, and the properties hand the
 * fields back as stored. No argument is validated, so NaN, infinity or negative values pass
 * through unchanged. Kind is set by the field initializer, not by the caller.
 */
using System.Linq;
using Geometry.Metadata;
using Geometry.Shapes;
using ModelBases;

namespace App.Profiles
{
    public class FlaggedSixSnapshot : DataEntityBase, Exposure, IDescribed, IIdentified, IAttributed
    {
        public virtual ProfileKind Kind => this.kind;

        /// <summary>
        /// Each of the six values carries ValueSet05, unlike RiskScenario, whose otherwise matching
        /// Zeta has no attribute.
        /// </summary>
        [ValueSet05]
        public virtual double Alpha => this.alpha;

        [ValueSet05]
        public virtual double Beta => this.beta;

        [ValueSet05]
        public virtual double Gamma => this.gamma;

        [ValueSet05]
        public virtual double Delta => this.delta;

        [ValueSet05]
        public virtual double Epsilon => this.epsilon;

        [ValueSet05]
        public virtual double Zeta => this.zeta;

        /// <summary>
        /// IsActive has no attribute and returns the flag exactly as passed in.
        /// </summary>
        public virtual bool IsActive => this.isActive;

        public virtual System.Collections.ObjectModel.ReadOnlyCollection<Detail> Levels => this.levels;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly ProfileKind kind = ProfileKind.Oq;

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
        private readonly bool isActive;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly System.Collections.ObjectModel.ReadOnlyCollection<Detail> levels;

        /// <summary>
        /// <see cref="FlaggedSixSnapshot"/>の新しいインスタンスを初期化します。
        /// </summary>
        public FlaggedSixSnapshot(double alpha, double beta, double gamma, double delta, double epsilon, double zeta, bool isActive, System.Collections.Generic.IEnumerable<Detail> levels)
        {
            this.alpha = alpha;
            this.beta = beta;
            this.gamma = gamma;
            this.delta = delta;
            this.epsilon = epsilon;
            this.zeta = zeta;
            this.isActive = isActive;
            // The incoming sequence is enumerated once and its items are copied into a fresh list,
            // so Levels keeps the items present at construction time even if the source later
            // grows or is cleared. Passing null throws ArgumentNullException from ToList.
            this.levels = new System.Collections.ObjectModel.ReadOnlyCollection<Detail>(levels.ToList());
        }
    }
}
