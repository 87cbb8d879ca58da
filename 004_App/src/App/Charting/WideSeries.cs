/*
 * Stores seven double values and a list of Sample items, all fixed by the constructor and read
 * through virtual getters, with Category OQ, the same member RangeSeries uses. Items is a
 * read-only wrapper over a private copy of the argument, so it is unaffected by later changes to
 * the caller's sequence. Six of the doubles carry SingleOrder, and one carries ExtendedName
 * instead.
 */
namespace App.Charting
{
    public class WideSeries : ModelBase, YieldCurve, ComponentHost, IIdentified, IIndexed
    {
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly double _primary;

        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly double _secondary;

        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly double _tertiary;

        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly double _quaternary;

        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly double _quinary;

        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly double _senary;

        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly double _septenary;

        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly global::System.Collections.ObjectModel.ReadOnlyCollection<Sample> _items;

        public virtual Category Category => _category;

        [global::App.Items.SingleOrder]
        public virtual double Primary => _primary;

        [global::App.Items.SingleOrder]
        public virtual double Secondary => _secondary;

        [global::App.Items.SingleOrder]
        public virtual double Tertiary => _tertiary;

        [global::App.Items.SingleOrder]
        public virtual double Quaternary => _quaternary;

        /// <summary>
        /// Quinary is the one double here marked ExtendedName rather than SingleOrder, so code
        /// scanning for SingleOrder skips it and finds six members: Primary to Quaternary, then
        /// Senary and Septenary.
        /// </summary>
        [global::App.Items.ExtendedName]
        public virtual double Quinary => _quinary;

        [global::App.Items.SingleOrder]
        public virtual double Senary => _senary;

        [global::App.Items.SingleOrder]
        public virtual double Septenary => _septenary;

        public virtual global::System.Collections.ObjectModel.ReadOnlyCollection<Sample> Items => _items;

        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly Category _category = Category.OQ;

        /// <summary>
        /// Seven double parameters in a row: a call that swaps two of them still compiles and
        /// stores each value under the wrong property.
        /// </summary>
        public WideSeries(double primary, double secondary, double tertiary, double quaternary, double quinary, double senary, double septenary, global::System.Collections.Generic.IEnumerable<Sample> items)
        {
            _primary = primary;
            _secondary = secondary;
            _tertiary = tertiary;
            _quaternary = quaternary;
            _quinary = quinary;
            _senary = senary;
            _septenary = septenary;
            // A null items throws ArgumentNullException from ToList; an empty sequence gives an
            // empty Items.
            _items = new global::System.Collections.ObjectModel.ReadOnlyCollection<Sample>(global::System.Linq.Enumerable.ToList(items));
        }
    }
}
