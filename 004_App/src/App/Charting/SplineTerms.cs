/*
 * Holds an immutable set of five numeric terms and a snapshot list of samples, tagged with the
 * fixed category OP. The constructor copies each argument into a readonly field, and each virtual
 * property returns its field, so the values are fixed once the object is built.
 */
namespace App.Charting
{
    public class SplineTerms : ModelBases.ModelBase, ICurveData, ModelBases.ComponentHost, ModelBases.IIdentified, ModelBases.IIndexed
    {
        /// <summary>
        /// Set by the initializer, so Kind reads OP even from within the ModelBase constructor; the
        /// value matches PairedTerms and WideTerms.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)] private readonly Category _kind = Category.OP;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)] private readonly double _alpha;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)] private readonly double _beta;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)] private readonly double _gamma;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)] private readonly double _delta;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)] private readonly double _epsilon;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)] private readonly System.Collections.ObjectModel.ReadOnlyCollection<ShapeModels.Sample> _items;
        /// <summary>
        /// Five positional doubles, stored without range checks, so NaN or infinity is kept as
        /// given.
        /// </summary>
        public SplineTerms(double alpha, double beta, double gamma, double delta, double epsilon, System.Collections.Generic.IEnumerable<ShapeModels.Sample> items)
        {
            _alpha = alpha;
            _beta = beta;
            _gamma = gamma;
            _delta = delta;
            _epsilon = epsilon;
            // The input sequence is enumerated once; null throws from ToList, and the new list is
            // wrapped so callers cannot add or remove samples.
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

        public virtual Category Kind => _kind;

        public virtual System.Collections.ObjectModel.ReadOnlyCollection<ShapeModels.Sample> Items => _items;
    }
}
