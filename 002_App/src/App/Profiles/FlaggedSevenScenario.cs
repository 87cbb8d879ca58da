/*
 * Stores seven double values, an active flag and a list of Detail items in readonly fields behind
 * get-only virtual properties, and serves as an Exposure, IDescribed, IIdentified and IAttributed.
 * Every value passes through the constructor unchanged, and nothing afterwards writes to it. Kind
 * is fixed by its field initializer rather than by any argument. Apart from the extra flag, the
 * layout matches SevenValueScenario, including the attribute on Epsilon.
 */
using System.Linq;
using Geometry.Metadata;
using Geometry.Shapes;
using ModelBases;

namespace App.Profiles
{
    public class FlaggedSevenScenario : DataEntityBase, Exposure, IDescribed, IIdentified, IAttributed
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
        /// Epsilon is the one value here marked ValueSet25, while the other six carry ValueSet05,
        /// so attribute-driven handling can differ for this property alone.
        /// </summary>
        [ValueSet25]
        public virtual double Epsilon => this.epsilon;

        [ValueSet05]
        public virtual double Zeta => this.zeta;

        [ValueSet05]
        public virtual double Eta => this.eta;

        /// <summary>
        /// IsActive returns exactly the bool given to the constructor, and no member of the class
        /// toggles it later.
        /// </summary>
        public virtual bool IsActive => this.isActive;

        public virtual System.Collections.ObjectModel.ReadOnlyCollection<Detail> Levels => this.levels;

        /// <summary>
        /// Backing fields are hidden from the debugger's variable view so that only the public
        /// properties show there.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly ProfileKind kind = ProfileKind.OR;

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
        private readonly bool isActive;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly System.Collections.ObjectModel.ReadOnlyCollection<Detail> levels;

        /// <summary>
        /// <see cref="FlaggedSevenScenario"/>の新しいインスタンスを初期化します。
        /// </summary>
        public FlaggedSevenScenario(double alpha, double beta, double gamma, double delta, double epsilon, double zeta, double eta, bool isActive, System.Collections.Generic.IEnumerable<Detail> levels)
        {
            this.alpha = alpha;
            this.beta = beta;
            this.gamma = gamma;
            this.delta = delta;
            this.epsilon = epsilon;
            this.zeta = zeta;
            this.eta = eta;
            this.isActive = isActive;
            // ToList walks the sequence once and copies its items into a private list, so a caller
            // who adds to the source afterwards does not change Levels. An empty sequence gives
            // Levels.Count 0, and a null one throws ArgumentNullException before the object is
            // returned.
            this.levels = new System.Collections.ObjectModel.ReadOnlyCollection<Detail>(levels.ToList());
        }
    }
}
