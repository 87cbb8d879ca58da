/*
 * Holds three double values and a list of Detail items as an immutable Exposure that also
 * implements IDescribed, IIdentified and IAttributed. Values are stored exactly as passed and
 * returned through get-only virtual properties.
 */
using System.Linq;
using Geometry.Shapes;
using ModelBases;

namespace App.Profiles
{
    public class ThreeValueScenario : DataEntityBase, Exposure, IDescribed, IIdentified, IAttributed
    {
        public virtual ProfileKind Kind => this.kind;

        /// <summary>
        /// None of the three values carries an attribute, which is why this file needs no
        /// Geometry.Metadata import.
        /// </summary>
        public virtual double Alpha => this.alpha;

        public virtual double Beta => this.beta;

        public virtual double Gamma => this.gamma;

        public virtual System.Collections.ObjectModel.ReadOnlyCollection<Detail> Levels => this.levels;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly ProfileKind kind = ProfileKind.Ot;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly double alpha;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly double beta;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly double gamma;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly System.Collections.ObjectModel.ReadOnlyCollection<Detail> levels;

        /// <summary>
        /// <see cref="ThreeValueScenario"/>の新しいインスタンスを初期化します。
        /// </summary>
        public ThreeValueScenario(double alpha, double beta, double gamma, System.Collections.Generic.IEnumerable<Detail> levels)
        {
            this.alpha = alpha;
            this.beta = beta;
            this.gamma = gamma;
            // ToList copies the sequence's items once at construction, so Levels keeps that
            // snapshot even if the caller's collection later changes. A null sequence throws
            // ArgumentNullException.
            this.levels = new System.Collections.ObjectModel.ReadOnlyCollection<Detail>(levels.ToList());
        }
    }
}
