/*
 * Holds six double statistics, an enabled flag and a list of Sample points, all set once by the
 * constructor and read back through virtual getters. Points is a read-only wrapper over a private
 * copy of the caller's sequence, so later changes to that sequence are not seen. Category is Oq
 * for every instance.
 */
namespace App.Charting
{
    public class BoundedSeries : ModelBase, YieldCurve, ComponentHost, IIdentified, IIndexed
    {
        /// <summary>
        /// The backing fields are hidden from the debugger, so inspection shows the properties
        /// instead; all are readonly and assigned only in the constructor.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly double _minimum;

        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly double _maximum;

        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly double _mean;

        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly double _variance;

        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly double _skew;

        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly double _kurtosis;

        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly bool _isEnabled;

        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly global::System.Collections.ObjectModel.ReadOnlyCollection<Sample> _points;

        public virtual Category Category => _category;

        /// <summary>
        /// Minimum through Skew carry SingleOrder; Kurtosis does not, so code that selects members
        /// by that attribute sees five of the six doubles.
        /// </summary>
        [global::App.Items.SingleOrder]
        public virtual double Minimum => _minimum;

        [global::App.Items.SingleOrder]
        public virtual double Maximum => _maximum;

        [global::App.Items.SingleOrder]
        public virtual double Mean => _mean;

        [global::App.Items.SingleOrder]
        public virtual double Variance => _variance;

        [global::App.Items.SingleOrder]
        public virtual double Skew => _skew;

        public virtual double Kurtosis => _kurtosis;

        public virtual bool IsEnabled => _isEnabled;

        public virtual global::System.Collections.ObjectModel.ReadOnlyCollection<Sample> Points => _points;

        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly Category _category = Category.Oq;

        public BoundedSeries(double minimum, double maximum, double mean, double variance, double skew, double kurtosis, bool isEnabled, global::System.Collections.Generic.IEnumerable<Sample> points)
        {
            // Values are kept as passed, with no range check: minimum 5 and maximum 2 come back as
            // Minimum 5 and Maximum 2.
            _minimum = minimum;
            _maximum = maximum;
            _mean = mean;
            _variance = variance;
            _skew = skew;
            _kurtosis = kurtosis;
            _isEnabled = isEnabled;
            // ToList enumerates points once; a null argument throws ArgumentNullException, and an
            // empty sequence yields an empty Points.
            _points = new global::System.Collections.ObjectModel.ReadOnlyCollection<Sample>(global::System.Linq.Enumerable.ToList(points));
        }
    }
}
