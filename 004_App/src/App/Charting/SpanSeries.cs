/*
 * Keeps start, end and step doubles alongside a caller-supplied list of Sample steps, all fixed by
 * the constructor, with Category set to Oo.
 */
namespace App.Charting
{
    public class SpanSeries : ModelBase, YieldCurve, ComponentHost, IIdentified, IIndexed
    {
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly double _start;

        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly double _end;

        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly double _step;

        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly global::System.Collections.ObjectModel.ReadOnlyCollection<Sample> _steps;

        public virtual Category Category => _category;

        /// <summary>
        /// Start, End and Step all carry SingleOrder; Steps does not.
        /// </summary>
        [global::App.Items.SingleOrder]
        public virtual double Start => _start;

        [global::App.Items.SingleOrder]
        public virtual double End => _end;

        [global::App.Items.SingleOrder]
        public virtual double Step => _step;

        public virtual global::System.Collections.ObjectModel.ReadOnlyCollection<Sample> Steps => _steps;

        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly Category _category = Category.Oo;

        public SpanSeries(double start, double end, double step, global::System.Collections.Generic.IEnumerable<Sample> steps)
        {
            // No check is made on these values, so a step of 0 or an end below start is stored as
            // passed.
            _start = start;
            _end = end;
            _step = step;
            // Steps is copied from the argument, not generated from Start, End and Step, so its
            // count need not follow from them; null throws ArgumentNullException.
            _steps = new global::System.Collections.ObjectModel.ReadOnlyCollection<Sample>(global::System.Linq.Enumerable.ToList(steps));
        }
    }
}
