/*
 * Maps double keys to other YieldCurve objects and carries a replaceable list of int indices;
 * Entries is always empty. Its Category comes from the constructor argument, and Indices is the
 * only member that can change after construction.
 */
namespace App.Charting
{
    public class KeyedSeries : ModelBase, YieldCurve, ComponentHost, IIdentified, IIndexed
    {
        /// <summary>
        /// Not readonly: the public Indices setter replaces it, and the list is kept by reference,
        /// not copied.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private global::System.Collections.Generic.List<int> _indices;

        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly global::System.Collections.ObjectModel.ReadOnlyDictionary<double, YieldCurve> _table;

        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly global::System.Collections.ObjectModel.ReadOnlyCollection<Sample> _entries;

        public virtual Category Category => _category;

        public virtual global::System.Collections.Generic.List<int> Indices
        {
            get => _indices;
            set => _indices = value;
        }

        public virtual global::System.Collections.ObjectModel.ReadOnlyDictionary<double, YieldCurve> Table => _table;

        public virtual global::System.Collections.ObjectModel.ReadOnlyCollection<Sample> Entries => _entries;

        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly Category _category = Category.OT;

        public KeyedSeries(global::System.Collections.Generic.IDictionary<double, YieldCurve> table, global::System.Collections.Generic.List<int> indices, Category category)
        {
            // ReadOnlyDictionary wraps table without copying it, so later changes made through the
            // caller's dictionary show through Table; a null table throws ArgumentNullException.
            _table = new global::System.Collections.ObjectModel.ReadOnlyDictionary<double, YieldCurve>(table);
            _entries = new global::System.Collections.ObjectModel.ReadOnlyCollection<Sample>(new global::System.Collections.Generic.List<Sample>());
            // Goes through the virtual Indices setter, so an override in a subclass runs here,
            // before that subclass's constructor body.
            Indices = indices;
            _category = category;
        }
    }
}
