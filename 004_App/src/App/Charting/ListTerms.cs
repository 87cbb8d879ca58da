namespace App.Charting
{
    /// <summary>
    /// Shape made only of samples, with no coefficients, tagged Category.OT.
    /// </summary>
    public class ListTerms : x6a2cd1f8a574f009.ModelBase, ICurveData, x6a2cd1f8a574f009.ComponentHost, x6a2cd1f8a574f009.IIdentified, x6a2cd1f8a574f009.IIndexed
    {
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)] private readonly Category _kind = Category.OT;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)] private readonly System.Collections.ObjectModel.ReadOnlyCollection<x22e585460b2c5857.Sample> _items;
        public ListTerms(System.Collections.Generic.IEnumerable<x22e585460b2c5857.Sample> items)
        {
            // The only state that varies per instance; ToList copies the input so later changes to
            // it are not seen, and a null items throws.
            _items = new System.Collections.ObjectModel.ReadOnlyCollection<x22e585460b2c5857.Sample>((System.Collections.Generic.IList<x22e585460b2c5857.Sample>)System.Linq.Enumerable.ToList<x22e585460b2c5857.Sample>(items));
        }

        public virtual Category Kind => _kind;

        /// <summary>
        /// Fixed for the object's lifetime; Add and Remove through this view throw.
        /// </summary>
        public virtual System.Collections.ObjectModel.ReadOnlyCollection<x22e585460b2c5857.Sample> Items => _items;
    }
}
