/*
 * Keeps three double values and a list of Detail items as immutable state behind get-only virtual
 * properties, and serves as an Exposure, IDescribed, IIdentified and IAttributed. It differs from
 * ThreeValueScenario only in its Kind and in marking each value with ValueSet05.
 */
using System.Linq;
using Geometry.Metadata;
using Geometry.Shapes;
using ModelBases;

namespace App.Profiles
{
    public class ThreeValueSnapshot : DataEntityBase, Exposure, IDescribed, IIdentified, IAttributed
    {
        public virtual ProfileKind Kind => this.kind;

        /// <summary>
        /// Each of Alpha, Beta and Gamma carries ValueSet05, and none is checked for range or NaN.
        /// </summary>
        [ValueSet05]
        public virtual double Alpha => this.alpha;

        [ValueSet05]
        public virtual double Beta => this.beta;

        [ValueSet05]
        public virtual double Gamma => this.gamma;

        public virtual System.Collections.ObjectModel.ReadOnlyCollection<Detail> Levels => this.levels;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly ProfileKind kind = ProfileKind.Oo;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly double alpha;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly double beta;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly double gamma;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly System.Collections.ObjectModel.ReadOnlyCollection<Detail> levels;

        /// <summary>
        /// <see cref="ThreeValueSnapshot"/>の新しいインスタンスを初期化します。
        /// </summary>
        public ThreeValueSnapshot(double alpha, double beta, double gamma, System.Collections.Generic.IEnumerable<Detail> levels)
        {
            this.alpha = alpha;
            this.beta = beta;
            this.gamma = gamma;
            // The sequence is read once into a new list wrapped read-only, so adding to the source
            // afterwards leaves Levels unchanged. A null sequence throws ArgumentNullException.
            this.levels = new System.Collections.ObjectModel.ReadOnlyCollection<Detail>(levels.ToList());
        }
    }
}
