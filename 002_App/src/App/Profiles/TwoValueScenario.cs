/*
 * Holds two double values and a list of Detail items as an immutable Exposure that also implements
 * IDescribed, IIdentified and IAttributed. The constructor copies each argument into a readonly
 * field, and the properties return it unchanged. Kind is fixed by the field initializer.
 */
using System.Linq;
using Geometry.Metadata;
using Geometry.Shapes;
using ModelBases;

namespace App.Profiles
{
    public class TwoValueScenario : DataEntityBase, Exposure, IDescribed, IIdentified, IAttributed
    {
        public virtual ProfileKind Kind => this.kind;

        /// <summary>
        /// Both values carry ValueSet05 and are stored without range or NaN checks.
        /// </summary>
        [ValueSet05]
        public virtual double Alpha => this.alpha;

        [ValueSet05]
        public virtual double Beta => this.beta;

        public virtual System.Collections.ObjectModel.ReadOnlyCollection<Detail> Levels => this.levels;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly ProfileKind kind = ProfileKind.Or;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly double alpha;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly double beta;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly System.Collections.ObjectModel.ReadOnlyCollection<Detail> levels;

        /// <summary>
        /// <see cref="TwoValueScenario"/>の新しいインスタンスを初期化します。
        /// </summary>
        public TwoValueScenario(double alpha, double beta, System.Collections.Generic.IEnumerable<Detail> levels)
        {
            this.alpha = alpha;
            this.beta = beta;
            // ToList copies the current items once, so Levels does not follow later changes to the
            // caller's sequence. Null throws ArgumentNullException.
            this.levels = new System.Collections.ObjectModel.ReadOnlyCollection<Detail>(levels.ToList());
        }
    }
}
