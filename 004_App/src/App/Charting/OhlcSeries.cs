/*
 * Holds three double values and a list of Sample items, fixed by the constructor and read through
 * virtual getters, with Category always Ot.
 */
namespace App.Charting
{
    public class OhlcSeries : ModelBase, YieldCurve, ComponentHost, IIdentified, IIndexed
    {
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly double _open;

        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly double _high;

        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly double _low;

        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly global::System.Collections.ObjectModel.ReadOnlyCollection<Sample> _items;

        public virtual Category Category => _category;

        /// <summary>
        /// None of Open, High or Low carries SingleOrder, unlike most doubles in the other series
        /// classes, so code selecting members by that attribute finds none here.
        /// </summary>
        public virtual double Open => _open;

        public virtual double High => _high;

        public virtual double Low => _low;

        public virtual global::System.Collections.ObjectModel.ReadOnlyCollection<Sample> Items => _items;

        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly Category _category = Category.Ot;

        public OhlcSeries(double open, double high, double low, global::System.Collections.Generic.IEnumerable<Sample> items)
        {
            // Stored as given, with no ordering check, so high 1 and low 9 are kept exactly as
            // passed.
            _open = open;
            _high = high;
            _low = low;
            // Copies items into a private list; a null argument throws ArgumentNullException.
            _items = new global::System.Collections.ObjectModel.ReadOnlyCollection<Sample>(global::System.Linq.Enumerable.ToList(items));
        }
    }
}
