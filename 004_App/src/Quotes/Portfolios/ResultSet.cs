using System.Linq;

namespace Quotes.Portfolios {
    /// <summary>
    /// Immutable result list; entries are copied once at construction.
    /// </summary>
    public class ResultSet : x6a2cd1f8a574f009.ModelBase, IPositionSet, x6a2cd1f8a574f009.ComponentHost, x6a2cd1f8a574f009.IIdentified, x6a2cd1f8a574f009.IIndexed {
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly System.Collections.ObjectModel.ReadOnlyCollection<x22e585460b2c5857.Dimension> entries;
        
        public virtual System.Collections.ObjectModel.ReadOnlyCollection<x22e585460b2c5857.Dimension> Entries => entries;
        
        public ResultSet(System.Collections.Generic.IEnumerable<x22e585460b2c5857.Dimension> entries) {
            // Null input throws here; an empty sequence yields an empty Entries.
            this.entries = new System.Collections.ObjectModel.ReadOnlyCollection<x22e585460b2c5857.Dimension>(entries.ToList());
        }
    }
}
