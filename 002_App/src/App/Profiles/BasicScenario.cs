/*
 * Holds six double values, a fixed profile kind and a list of Detail items as an immutable object
 * that also serves as an Exposure, IDescribed, IIdentified and IAttributed. The constructor copies
 * each argument into a readonly field, and the get-only virtual properties return those fields
 * unchanged. Nothing in the class writes to its state after construction. Kind is not a
 * constructor argument; it comes from the field initializer.
 */
using System.Linq;
using Geometry.Metadata;
using Geometry.Shapes;
using ModelBases;

namespace App.Profiles
{
    public class BasicScenario : DataEntityBase, Exposure, IDescribed, IIdentified, IAttributed
    {
        public virtual ProfileKind Kind => this.kind;

        /// <summary>
        /// All six values carry ValueSet05. The constructor checks no range or NaN, so whatever
        /// double the caller passes, including NaN or infinity, is what these properties return.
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

        public virtual System.Collections.ObjectModel.ReadOnlyCollection<Detail> Levels => this.levels;

        /// <summary>
        /// Backing fields are hidden from the debugger's variable view so that only the public
        /// properties show there.
        /// </summary>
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
        private readonly System.Collections.ObjectModel.ReadOnlyCollection<Detail> levels;

        /// <summary>
        /// <see cref="BasicScenario"/>の新しいインスタンスを初期化します。
        /// </summary>
        public BasicScenario(double alpha, double beta, double gamma, double delta, double epsilon, double zeta, System.Collections.Generic.IEnumerable<Detail> levels)
        {
            this.alpha = alpha;
            this.beta = beta;
            this.gamma = gamma;
            this.delta = delta;
            this.epsilon = epsilon;
            this.zeta = zeta;
            // ToList enumerates the caller's sequence once and copies its items into a new list
            // that only this wrapper holds, so later changes to the source do not reach Levels.
            // For example, passing a list of 3 details and then adding a fourth to it leaves
            // Levels.Count at 3. A null sequence throws ArgumentNullException here, so no instance
            // is returned.
            this.levels = new System.Collections.ObjectModel.ReadOnlyCollection<Detail>(levels.ToList());
        }
    }
}
