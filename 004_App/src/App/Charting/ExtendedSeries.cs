/*
 * Keeps seven double values, a visibility flag and a list of Sample entries, all fixed when the
 * constructor runs and read through virtual properties. Entries wraps a private list copied from
 * the caller's sequence, so it does not track later changes to that sequence. Category is OR, a
 * member distinct from the Or used by PairSeries, because C# names are case-sensitive.
 */
namespace App.Charting
{
    public class ExtendedSeries : ModelBase, YieldCurve, ComponentHost, IIdentified, IIndexed
    {
        /// <summary>
        /// Hidden from the debugger and readonly; each field is written once, in the constructor.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly double _alpha;

        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly double _beta;

        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly double _gamma;

        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly double _delta;

        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly double _epsilon;

        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly double _zeta;

        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly double _eta;

        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly bool _isVisible;

        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly global::System.Collections.ObjectModel.ReadOnlyCollection<Sample> _entries;

        public virtual Category Category => _category;

        /// <summary>
        /// All seven doubles, Alpha through Eta, carry SingleOrder; IsVisible, Entries and Category
        /// do not.
        /// </summary>
        [global::App.Items.SingleOrder]
        public virtual double Alpha => _alpha;

        [global::App.Items.SingleOrder]
        public virtual double Beta => _beta;

        [global::App.Items.SingleOrder]
        public virtual double Gamma => _gamma;

        [global::App.Items.SingleOrder]
        public virtual double Delta => _delta;

        /// <summary>
        /// Epsilon is marked SingleOrder like the other values here. Code that
        /// reads these attributes will treat it the same as the other six values.
        /// </summary>
        [global::App.Items.SingleOrder]
        public virtual double Epsilon => _epsilon;

        [global::App.Items.SingleOrder]
        public virtual double Zeta => _zeta;

        [global::App.Items.SingleOrder]
        public virtual double Eta => _eta;

        /// <summary>
        /// IsVisible is only stored; nothing in this class reads it to filter Entries.
        /// </summary>
        public virtual bool IsVisible => _isVisible;

        public virtual global::System.Collections.ObjectModel.ReadOnlyCollection<Sample> Entries => _entries;

        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly Category _category = Category.OR;

        /// <summary>
        /// Nine positional parameters, seven of them double: callers must pass alpha through eta in
        /// this exact order, because a swap still compiles and goes unnoticed.
        /// </summary>
        public ExtendedSeries(double alpha, double beta, double gamma, double delta, double epsilon, double zeta, double eta, bool isVisible, global::System.Collections.Generic.IEnumerable<Sample> entries)
        {
            _alpha = alpha;
            _beta = beta;
            _gamma = gamma;
            _delta = delta;
            _epsilon = epsilon;
            _zeta = zeta;
            _eta = eta;
            _isVisible = isVisible;
            // ToList throws ArgumentNullException on a null entries and gives an empty Entries for
            // an empty sequence.
            _entries = new global::System.Collections.ObjectModel.ReadOnlyCollection<Sample>(global::System.Linq.Enumerable.ToList(entries));
        }
    }
}
