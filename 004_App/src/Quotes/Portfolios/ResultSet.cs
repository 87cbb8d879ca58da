/*
 * Immutable snapshot of Dimension entries. The constructor copies the caller's sequence once, and
 * Entries exposes the copy read-only.
 */
using System.Linq;

namespace Quotes.Portfolios {
    public class ResultSet : ModelBases.ModelBase, IPositionSet, ModelBases.ComponentHost, ModelBases.IIdentified, ModelBases.IIndexed {
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly System.Collections.ObjectModel.ReadOnlyCollection<ShapeModels.Dimension> entries;
        
        public virtual System.Collections.ObjectModel.ReadOnlyCollection<ShapeModels.Dimension> Entries => entries;
        
        public ResultSet(System.Collections.Generic.IEnumerable<ShapeModels.Dimension> entries) {
            // Null makes ToList throw ArgumentNullException, and an empty sequence gives an empty
            // Entries.
            this.entries = new System.Collections.ObjectModel.ReadOnlyCollection<ShapeModels.Dimension>(entries.ToList());
        }
    }
}
