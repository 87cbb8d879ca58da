/*
 * Holds an immutable set of six numeric terms and a snapshot list of samples, tagged with the
 * fixed category OP, the same category that SplineTerms and WideTerms use. The fields are set once
 * in the constructor and read back unchanged through virtual properties.
 */
namespace App.Charting
{
    public class PairedTerms : ModelBases.ModelBase, ICurveData, ModelBases.ComponentHost, ModelBases.IIdentified, ModelBases.IIndexed
    {
        /// <summary>
        /// Fixed by the initializer before the ModelBase constructor runs; Kind alone does not tell
        /// this class apart from the other OP classes.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)] private readonly Category _kind = Category.OP;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)] private readonly double _alpha;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)] private readonly double _beta;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)] private readonly double _gamma;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)] private readonly double _delta;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)] private readonly double _epsilon;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)] private readonly double _zeta;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)] private readonly System.Collections.ObjectModel.ReadOnlyCollection<ShapeModels.Sample> _items;
        /// <summary>
        /// The six doubles are positional and unvalidated. Assigning epsilon before delta in the
        /// body has no effect, since each value goes to its own field.
        /// </summary>
        public PairedTerms(double alpha, double beta, double gamma, double delta, double epsilon, double zeta, System.Collections.Generic.IEnumerable<ShapeModels.Sample> items)
        {
            _alpha = alpha;
            _beta = beta;
            _gamma = gamma;
            _epsilon = epsilon;
            _delta = delta;
            _zeta = zeta;
            // Enumerates items once into a fresh list; a null sequence throws, and an empty one
            // gives an empty Items.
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

        public virtual Category Kind => _kind;

        public virtual System.Collections.ObjectModel.ReadOnlyCollection<ShapeModels.Sample> Items => _items;
    }
}
