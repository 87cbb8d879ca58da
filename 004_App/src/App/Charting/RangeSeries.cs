/*
 * Holds six double values and a list of Sample samples, all fixed at construction and exposed
 * through virtual properties with no setters. The doubles are stored independently: the
 * constructor computes none of them from the others or from the samples, so Spread or Width need
 * not match Upper minus Lower. Category is OQ, shared with WideSeries.
 */
namespace App.Charting
{
    public class RangeSeries : ModelBase, YieldCurve, ComponentHost, IIdentified, IIndexed
    {
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly double _lower;

        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly double _upper;

        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly double _median;

        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly double _spread;

        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly double _width;

        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly double _depth;

        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly global::System.Collections.ObjectModel.ReadOnlyCollection<Sample> _samples;

        public virtual Category Category => _category;

        /// <summary>
        /// All six doubles carry SingleOrder; Samples and Category do not.
        /// </summary>
        [global::App.Items.SingleOrder]
        public virtual double Lower => _lower;

        [global::App.Items.SingleOrder]
        public virtual double Upper => _upper;

        [global::App.Items.SingleOrder]
        public virtual double Median => _median;

        [global::App.Items.SingleOrder]
        public virtual double Spread => _spread;

        [global::App.Items.SingleOrder]
        public virtual double Width => _width;

        [global::App.Items.SingleOrder]
        public virtual double Depth => _depth;

        public virtual global::System.Collections.ObjectModel.ReadOnlyCollection<Sample> Samples => _samples;

        /// <summary>
        /// Set by the initializer before the constructor body and never reassigned, so every
        /// RangeSeries reports OQ.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly Category _category = Category.OQ;

        public RangeSeries(double lower, double upper, double median, double spread, double width, double depth, global::System.Collections.Generic.IEnumerable<Sample> samples)
        {
            // Kept as passed, so lower 8 with upper 3 and spread 1 come back as 8, 3 and 1.
            _lower = lower;
            _upper = upper;
            _median = median;
            _spread = spread;
            _width = width;
            _depth = depth;
            // ToList enumerates samples once, turning a lazy query into a fixed snapshot; null
            // throws ArgumentNullException.
            _samples = new global::System.Collections.ObjectModel.ReadOnlyCollection<Sample>(global::System.Linq.Enumerable.ToList(samples));
        }
    }
}
