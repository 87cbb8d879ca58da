using System.Linq;

namespace Quotes.Portfolios {
    /// <summary>
    /// Immutable cash flow list; the items are copied at construction and exposed read-only.
    /// </summary>
    public class CashFlowSet : x6a2cd1f8a574f009.ModelBase, ICashFlowSet, x6a2cd1f8a574f009.ComponentHost, x6a2cd1f8a574f009.IIdentified, x6a2cd1f8a574f009.IIndexed {
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly System.Collections.ObjectModel.ReadOnlyCollection<x22e585460b2c5857.Sample> items;
        
        public virtual System.Collections.ObjectModel.ReadOnlyCollection<x22e585460b2c5857.Sample> Items => items;
        
        public CashFlowSet(System.Collections.Generic.IEnumerable<x22e585460b2c5857.Sample> items) {
            // Copying means later edits to the caller's sequence are not seen; a null sequence
            // throws and an empty one gives an empty set.
            this.items = new System.Collections.ObjectModel.ReadOnlyCollection<x22e585460b2c5857.Sample>(items.ToList());
        }
    }
}
