/*
 * Holds an immutable set of six numeric terms, two boolean flags and a snapshot list of samples,
 * tagged with the fixed category Op. The constructor copies every argument into a readonly field,
 * and each virtual property returns its field unchanged, so an instance cannot change once it is
 * built.
 */
namespace App.Charting
{
    public class LinearTerms : ModelBases.ModelBase, ICurveData, ModelBases.ComponentHost, ModelBases.IIdentified, ModelBases.IIndexed
    {
        /// <summary>
        /// Category.Op differs in case from the OP used by the other term classes here, and C#
        /// treats the two as separate members. The initializer runs before the ModelBase
        /// constructor.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)] private readonly Category _kind = Category.Op;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)] private readonly double _alpha;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)] private readonly double _beta;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)] private readonly double _gamma;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)] private readonly double _delta;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)] private readonly double _epsilon;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)] private readonly double _zeta;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)] private readonly bool _flagOne;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)] private readonly bool _flagTwo;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)] private readonly System.Collections.ObjectModel.ReadOnlyCollection<ShapeModels.Sample> _items;
        /// <summary>
        /// The two bools follow the six doubles by position; the doubles are not validated, so NaN
        /// or infinity passes straight through to the properties.
        /// </summary>
        public LinearTerms(double alpha, double beta, double gamma, double delta, double epsilon, double zeta, bool flagOne, bool flagTwo, System.Collections.Generic.IEnumerable<ShapeModels.Sample> items)
        {
            _alpha = alpha;
            _beta = beta;
            _gamma = gamma;
            _delta = delta;
            _epsilon = epsilon;
            _zeta = zeta;
            _flagOne = flagOne;
            _flagTwo = flagTwo;
            // Enumerates items once into a new list; a null sequence throws from ToList, and an
            // empty one yields an empty, read-only Items.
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
        /// Unlike the numeric terms, the flags carry no SingleOrder attribute.
        /// </summary>
        public virtual bool FlagOne => _flagOne;

        public virtual bool FlagTwo => _flagTwo;

        public virtual Category Kind => _kind;

        public virtual System.Collections.ObjectModel.ReadOnlyCollection<ShapeModels.Sample> Items => _items;
    }
}
