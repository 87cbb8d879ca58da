/*
 * Groups Exposure objects keyed by a double rate, a mutable list of ints and a caller-chosen
 * profile kind, and itself serves as an Exposure, IDescribed, IIdentified and IAttributed. Unlike
 * the other profile classes it holds no numeric values, and its Levels list is always empty.
 */
using Geometry.Shapes;
using ModelBases;

namespace App.Profiles
{
    public class MappedScenario : DataEntityBase, Exposure, IDescribed, IIdentified, IAttributed
    {
        public virtual ProfileKind Kind => this.kind;

        /// <summary>
        /// Indices is the only settable member. The constructor and the setter both store the list
        /// reference as given, with no copy and no null check, so later edits to that list by the
        /// caller show here.
        /// </summary>
        public virtual System.Collections.Generic.List<int> Indices { get => this.indices;set => this.indices = value; }

        public virtual System.Collections.ObjectModel.ReadOnlyDictionary<double, Exposure> ValuesByRate => this.valuesByRate;

        public virtual System.Collections.ObjectModel.ReadOnlyCollection<Detail> Levels => this.levels;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly ProfileKind kind = ProfileKind.OT;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private System.Collections.Generic.List<int> indices;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly System.Collections.ObjectModel.ReadOnlyDictionary<double, Exposure> valuesByRate;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly System.Collections.ObjectModel.ReadOnlyCollection<Detail> levels;

        /// <summary>
        /// <see cref="MappedScenario"/>の新しいインスタンスを初期化します。
        /// </summary>
        public MappedScenario(System.Collections.Generic.IDictionary<double, Exposure> valuesByRate, System.Collections.Generic.List<int> indices, ProfileKind kind)
        {
            // ReadOnlyDictionary wraps the given dictionary rather than copying it, so an entry
            // the caller later adds to the source, such as key 0.5, appears in ValuesByRate. A
            // null dictionary throws ArgumentNullException.
            this.valuesByRate = new System.Collections.ObjectModel.ReadOnlyDictionary<double, Exposure>(valuesByRate);
            // Levels gets a new empty list, so it has zero items for every instance.
            this.levels = new System.Collections.ObjectModel.ReadOnlyCollection<Detail>(new System.Collections.Generic.List<Detail>());
            this.Indices = indices;
            this.kind = kind;
        }
    }
}
