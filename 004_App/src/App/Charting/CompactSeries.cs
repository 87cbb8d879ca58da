/*
 * Stores six double values, a flag and a list of Sample marks, all fixed at construction and
 * exposed through virtual read-only properties. The constructor copies marks into a private list
 * before wrapping it, so Marks cannot be changed through this object or through the original
 * sequence. Category is always Oq, the same member BoundedSeries uses.
 */
namespace App.Charting
{
    public class CompactSeries : ModelBase, YieldCurve, ComponentHost, IIdentified, IIndexed
    {
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly double _lead;

        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly double _lag;

        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly double _trend;

        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly double _drift;

        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly double _jitter;

        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly double _noise;

        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly bool _isFlagged;

        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly global::System.Collections.ObjectModel.ReadOnlyCollection<Sample> _marks;

        public virtual Category Category => _category;

        /// <summary>
        /// Lead through Noise all carry SingleOrder, while IsFlagged, Marks and Category carry
        /// none.
        /// </summary>
        [global::App.Items.SingleOrder]
        public virtual double Lead => _lead;

        [global::App.Items.SingleOrder]
        public virtual double Lag => _lag;

        [global::App.Items.SingleOrder]
        public virtual double Trend => _trend;

        [global::App.Items.SingleOrder]
        public virtual double Drift => _drift;

        [global::App.Items.SingleOrder]
        public virtual double Jitter => _jitter;

        [global::App.Items.SingleOrder]
        public virtual double Noise => _noise;

        public virtual bool IsFlagged => _isFlagged;

        public virtual global::System.Collections.ObjectModel.ReadOnlyCollection<Sample> Marks => _marks;

        /// <summary>
        /// A field initializer, applied before the constructor body runs; no constructor parameter
        /// can change it.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly Category _category = Category.Oq;

        /// <summary>
        /// The six doubles share one type, so swapping two arguments at a call site compiles and
        /// silently stores them under the wrong properties.
        /// </summary>
        public CompactSeries(double lead, double lag, double trend, double drift, double jitter, double noise, bool isFlagged, global::System.Collections.Generic.IEnumerable<Sample> marks)
        {
            _lead = lead;
            _lag = lag;
            _trend = trend;
            _drift = drift;
            _jitter = jitter;
            _noise = noise;
            _isFlagged = isFlagged;
            // A null marks throws ArgumentNullException from ToList; a lazily built sequence is
            // evaluated exactly once, here.
            _marks = new global::System.Collections.ObjectModel.ReadOnlyCollection<Sample>(global::System.Linq.Enumerable.ToList(marks));
        }
    }
}
