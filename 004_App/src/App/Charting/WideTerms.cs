/*
 * Holds an immutable set of nine numeric terms and a snapshot list of samples, tagged with the
 * fixed category OP; this is the widest term set among these classes. The constructor copies each
 * argument once into a readonly field, and each virtual property returns its field, so a subclass
 * can override a getter but cannot change the stored value.
 */
namespace App.Charting
{
    public class WideTerms : ModelBases.ModelBase, ICurveData, ModelBases.ComponentHost, ModelBases.IIdentified, ModelBases.IIndexed
    {
        /// <summary>
        /// The initializer fixes OP before the ModelBase constructor runs. PairedTerms and
        /// SplineTerms share this category, so Kind alone does not identify this class.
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
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)] private readonly System.Collections.ObjectModel.ReadOnlyCollection<ShapeModels.Sample> _items;
        /// <summary>
        /// Nine doubles of one type follow in order from alpha to iota; swapping two of them
        /// compiles without warning, and NaN or infinity is stored unchecked.
        /// </summary>
        public WideTerms(double alpha, double beta, double gamma, double delta, double epsilon, double zeta, double eta, double theta, double iota, System.Collections.Generic.IEnumerable<ShapeModels.Sample> items)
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
            // ToList enumerates items once and throws on null; an empty sequence yields an empty
            // Items, and later changes to the source are not seen.
            _items = new System.Collections.ObjectModel.ReadOnlyCollection<ShapeModels.Sample>((System.Collections.Generic.IList<ShapeModels.Sample>)System.Linq.Enumerable.ToList<ShapeModels.Sample>(items));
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

        /// <summary>
        /// Theta and Iota go beyond the seven terms that ExtendedTerms holds, and like every
        /// numeric term here they carry SingleOrder.
        /// </summary>
        [App.Items.SingleOrder]
        public virtual double Theta => _theta;

        [App.Items.SingleOrder]
        public virtual double Iota => _iota;

        public virtual Category Kind => _kind;

        public virtual System.Collections.ObjectModel.ReadOnlyCollection<ShapeModels.Sample> Items => _items;
    }
}
