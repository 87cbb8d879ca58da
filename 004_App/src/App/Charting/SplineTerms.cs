namespace App.Charting
{
    /// <summary>
    /// Parameter set with five coefficients and no options; the sample list is copied at
    /// construction and read-only afterwards.
    /// </summary>
    public class SplineTerms : x6a2cd1f8a574f009.ModelBase, ICurveData, x6a2cd1f8a574f009.ComponentHost, x6a2cd1f8a574f009.IIdentified, x6a2cd1f8a574f009.IIndexed
    {
        /// <summary>
        /// Category.OP differs from Category.Op in the previous class only by letter case, so the
        /// two are distinct members and must not be merged.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)] private readonly Category _kind = Category.OP;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)] private readonly double _alpha;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)] private readonly double _beta;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)] private readonly double _gamma;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)] private readonly double _delta;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)] private readonly double _epsilon;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)] private readonly System.Collections.ObjectModel.ReadOnlyCollection<x22e585460b2c5857.Sample> _items;
        public SplineTerms(double alpha, double beta, double gamma, double delta, double epsilon, System.Collections.Generic.IEnumerable<x22e585460b2c5857.Sample> items)
        {
            _alpha = alpha;
            _beta = beta;
            _gamma = gamma;
            _delta = delta;
            _epsilon = epsilon;
            // Enumerates items once into a new list; null input throws here, empty input yields an
            // empty collection, and the caller's sequence is not referenced afterwards.
            _items = new System.Collections.ObjectModel.ReadOnlyCollection<x22e585460b2c5857.Sample>((System.Collections.Generic.IList<x22e585460b2c5857.Sample>)System.Linq.Enumerable.ToList<x22e585460b2c5857.Sample>(items));
        }

        [App.Items.SingleOrder]
        public virtual double Alpha => _alpha;

        [App.Items.SingleOrder]
        public virtual double Beta => _beta;

        [App.Items.SingleOrder]
        public virtual double Gamma => _gamma;

        [App.Items.SingleOrder]
        public virtual double Delta => _delta;

        [App.Items.SingleOrder]
        public virtual double Epsilon => _epsilon;

        public virtual Category Kind => _kind;

        /// <summary>
        /// Read-only view of the snapshot taken in the constructor; it never changes for the life
        /// of the object.
        /// </summary>
        public virtual System.Collections.ObjectModel.ReadOnlyCollection<x22e585460b2c5857.Sample> Items => _items;
    }
}
