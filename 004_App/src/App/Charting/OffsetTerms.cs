/*
 * Holds an immutable set of six numeric terms, one Enabled flag and a snapshot list of samples,
 * tagged with the fixed category OR. Every argument is copied once into a readonly field, and each
 * virtual property returns that field unchanged.
 */
namespace App.Charting
{
    public class OffsetTerms : ModelBases.ModelBase, ICurveData, ModelBases.ComponentHost, ModelBases.IIdentified, ModelBases.IIndexed
    {
        /// <summary>
        /// The field initializer fixes OR before the ModelBase constructor runs; no constructor
        /// argument can alter it.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)] private readonly Category _kind = Category.OR;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)] private readonly double _alpha;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)] private readonly double _beta;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)] private readonly double _gamma;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)] private readonly double _delta;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)] private readonly double _epsilon;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)] private readonly double _zeta;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)] private readonly bool _enabled;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)] private readonly System.Collections.ObjectModel.ReadOnlyCollection<ShapeModels.Sample> _items;
        /// <summary>
        /// No argument is checked: the six doubles are taken by position and stored as given,
        /// including NaN or infinity, and enabled is stored without affecting any other value here.
        /// </summary>
        public OffsetTerms(double alpha, double beta, double gamma, double delta, double epsilon, double zeta, bool enabled, System.Collections.Generic.IEnumerable<ShapeModels.Sample> items)
        {
            _alpha = alpha;
            _beta = beta;
            _gamma = gamma;
            _delta = delta;
            _epsilon = epsilon;
            _zeta = zeta;
            _enabled = enabled;
            // ToList enumerates items once into a new list and throws if items is null; the
            // wrapper keeps Items read-only and independent of the source sequence.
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

        /// <summary>
        /// Enabled lacks the SingleOrder attribute that marks each numeric term.
        /// </summary>
        public virtual bool Enabled => _enabled;

        public virtual Category Kind => _kind;

        public virtual System.Collections.ObjectModel.ReadOnlyCollection<ShapeModels.Sample> Items => _items;
    }
}
