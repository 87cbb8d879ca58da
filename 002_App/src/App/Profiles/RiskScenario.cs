/*
 * Holds six double values, an active flag and a list of Detail items in readonly fields exposed
 * through get-only virtual properties, and serves as an Exposure, IDescribed, IIdentified and
 * IAttributed. Arguments are stored exactly as passed, with no range or NaN check, and nothing
 * modifies them after construction. Kind is fixed by its field initializer. The shape matches
 * FlaggedSixSnapshot, except for the attribute on Zeta.
 */
using System.Linq;
using Geometry.Metadata;
using Geometry.Shapes;
using ModelBases;

namespace App.Profiles
{
    public class RiskScenario : DataEntityBase, Exposure, IDescribed, IIdentified, IAttributed
    {
        public virtual ProfileKind Kind => this.kind;

        /// <summary>
        /// Alpha through Epsilon carry ValueSet05.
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

        /// <summary>
        /// Zeta has no ValueSet05 attribute, unlike the five values above it, so attribute-based
        /// handling skips it.
        /// </summary>
        public virtual double Zeta => this.zeta;

        /// <summary>
        /// IsActive returns the constructor's flag unchanged.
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
        /// <see cref="RiskScenario"/>の新しいインスタンスを初期化します。
        /// </summary>
        public RiskScenario(double alpha, double beta, double gamma, double delta, double epsilon, double zeta, bool isActive, System.Collections.Generic.IEnumerable<Detail> levels)
        {
            this.alpha = alpha;
            this.beta = beta;
            this.gamma = gamma;
            this.delta = delta;
            this.epsilon = epsilon;
            this.zeta = zeta;
            this.isActive = isActive;
            // ToList copies the sequence's current items into a new list once, so later changes to
            // the caller's collection leave Levels as it was. For example, a 2-item source that is
            // cleared afterwards still leaves 2 items. A null argument throws
            // ArgumentNullException.
            this.levels = new System.Collections.ObjectModel.ReadOnlyCollection<Detail>(levels.ToList());
        }
    }
}
