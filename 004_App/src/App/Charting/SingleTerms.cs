namespace App.Charting
{
    /// <summary>
    /// Smallest coefficient shape: one value plus samples, tagged Category.OS.
    /// </summary>
    public class SingleTerms : x6a2cd1f8a574f009.ModelBase, ICurveData, x6a2cd1f8a574f009.ComponentHost, x6a2cd1f8a574f009.IIdentified, x6a2cd1f8a574f009.IIndexed
    {
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)] private readonly Category _kind = Category.OS;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)] private readonly double _alpha;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)] private readonly System.Collections.ObjectModel.ReadOnlyCollection<x22e585460b2c5857.Sample> _items;
        public SingleTerms(double alpha, System.Collections.Generic.IEnumerable<x22e585460b2c5857.Sample> items)
        {
            _alpha = alpha;
            // Copies the sequence once; a null argument throws here and an empty one gives zero
            // samples.
            _items = new System.Collections.ObjectModel.ReadOnlyCollection<x22e585460b2c5857.Sample>((System.Collections.Generic.IList<x22e585460b2c5857.Sample>)System.Linq.Enumerable.ToList<x22e585460b2c5857.Sample>(items));
        }

        [App.Items.SingleOrder]
        public virtual double Alpha => _alpha;

        public virtual Category Kind => _kind;

        /// <summary>
        /// Read-only wrapper over the constructor's copy; it never changes after creation.
        /// </summary>
        public virtual System.Collections.ObjectModel.ReadOnlyCollection<x22e585460b2c5857.Sample> Items => _items;
    }
}
