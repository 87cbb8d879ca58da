/*
 * Stores two double values and a list of Sample pairs, set once in the constructor, with Category
 * fixed at Or, distinct from the OR used by ExtendedSeries.
 */
namespace App.Charting
{
    public class PairSeries : ModelBase, YieldCurve, ComponentHost, IIdentified, IIndexed
    {
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly double _first;

        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly double _second;

        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly global::System.Collections.ObjectModel.ReadOnlyCollection<Sample> _pairs;

        public virtual Category Category => _category;

        /// <summary>
        /// Both doubles carry SingleOrder; Pairs and Category do not.
        /// </summary>
        [global::App.Items.SingleOrder]
        public virtual double First => _first;

        [global::App.Items.SingleOrder]
        public virtual double Second => _second;

        public virtual global::System.Collections.ObjectModel.ReadOnlyCollection<Sample> Pairs => _pairs;

        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly Category _category = Category.Or;

        public PairSeries(double first, double second, global::System.Collections.Generic.IEnumerable<Sample> pairs)
        {
            // First and Second are independent of the Pairs contents; the constructor derives
            // neither from the other.
            _first = first;
            _second = second;
            // Pairs is a read-only wrapper over a private copy, so later changes to the sequence
            // passed in are not seen; a null argument throws ArgumentNullException.
            _pairs = new global::System.Collections.ObjectModel.ReadOnlyCollection<Sample>(global::System.Linq.Enumerable.ToList(pairs));
        }
    }
}
