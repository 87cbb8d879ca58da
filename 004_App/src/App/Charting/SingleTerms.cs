/*
 * Holds one numeric term and a snapshot list of samples, tagged with the fixed category OS; both
 * are set once in the constructor and exposed through virtual read-only properties.
 */
namespace App.Charting
{
    public class SingleTerms : ModelBases.ModelBase, ICurveData, ModelBases.ComponentHost, ModelBases.IIdentified, ModelBases.IIndexed
    {
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)] private readonly Category _kind = Category.OS;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)] private readonly double _alpha;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)] private readonly System.Collections.ObjectModel.ReadOnlyCollection<ShapeModels.Sample> _items;
        public SingleTerms(double alpha, System.Collections.Generic.IEnumerable<ShapeModels.Sample> items)
        {
            _alpha = alpha;
            // ToList runs once over items and throws on null, so Items reflects the sequence as it
            // was at construction, and an empty sequence leaves Items empty.
            _items = new System.Collections.ObjectModel.ReadOnlyCollection<ShapeModels.Sample>((System.Collections.Generic.IList<ShapeModels.Sample>)System.Linq.Enumerable.ToList<ShapeModels.Sample>(items));
        }

        [App.Items.SingleOrder]
        public virtual double Alpha => _alpha;

        public virtual Category Kind => _kind;

        public virtual System.Collections.ObjectModel.ReadOnlyCollection<ShapeModels.Sample> Items => _items;
    }
}
