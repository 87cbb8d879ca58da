namespace App.Charting
{
    /// <summary>
    /// Widest parameter set, with nine coefficients named alpha through iota. It also reports
    /// Category.OP, like SplineTerms and PairedTerms, so code that branches on Kind must not count
    /// on a set number of coefficients for that category.
    /// </summary>
    public class WideTerms : x6a2cd1f8a574f009.ModelBase, ICurveData, x6a2cd1f8a574f009.ComponentHost, x6a2cd1f8a574f009.IIdentified, x6a2cd1f8a574f009.IIndexed
    {
        /// <summary>
        /// Fixed per class; the constructor cannot pass in a different category.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)] private readonly Category _kind = Category.OP;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)] private readonly double _alpha;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)] private readonly double _beta;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)] private readonly double _gamma;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)] private readonly double _delta;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)] private readonly double _epsilon;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)] private readonly double _zeta;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)] private readonly double _eta;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)] private readonly double _theta;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)] private readonly double _iota;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)] private readonly System.Collections.ObjectModel.ReadOnlyCollection<x22e585460b2c5857.Sample> _items;
        /// <summary>
        /// The nine doubles share one type and are matched only by position, so swapping two
        /// arguments at a call site compiles and gives wrong coefficients without any error.
        /// </summary>
        public WideTerms(double alpha, double beta, double gamma, double delta, double epsilon, double zeta, double eta, double theta, double iota, System.Collections.Generic.IEnumerable<x22e585460b2c5857.Sample> items)
        {
            _alpha = alpha;
            _beta = beta;
            _gamma = gamma;
            _delta = delta;
            _epsilon = epsilon;
            _zeta = zeta;
            _eta = eta;
            _theta = theta;
            _iota = iota;
            // Copies the samples once into a private list; a null items throws here and an empty
            // sequence is accepted.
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

        [App.Items.SingleOrder]
        public virtual double Zeta => _zeta;

        [App.Items.SingleOrder]
        public virtual double Eta => _eta;

        [App.Items.SingleOrder]
        public virtual double Theta => _theta;

        [App.Items.SingleOrder]
        public virtual double Iota => _iota;

        public virtual Category Kind => _kind;

        /// <summary>
        /// Same read-only instance on every read; the samples cannot be changed through it after
        /// construction.
        /// </summary>
        public virtual System.Collections.ObjectModel.ReadOnlyCollection<x22e585460b2c5857.Sample> Items => _items;
    }
}
