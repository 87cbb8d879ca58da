/*
 * Immutable wrapper around a list of samples copied from the constructor argument. Once it is
 * built, this class offers no way to change which samples the list holds.
 */
using System.Linq;

namespace Quotes.Portfolios {
    public class CashFlowSet : ModelBases.ModelBase, ICashFlowSet, ModelBases.ComponentHost, ModelBases.IIdentified, ModelBases.IIndexed {
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly System.Collections.ObjectModel.ReadOnlyCollection<ShapeModels.Sample> items;
        
        public virtual System.Collections.ObjectModel.ReadOnlyCollection<ShapeModels.Sample> Items => items;
        
        public CashFlowSet(System.Collections.Generic.IEnumerable<ShapeModels.Sample> items) {
            // A null sequence makes ToList throw ArgumentNullException, and an empty one gives an
            // empty Items.
            this.items = new System.Collections.ObjectModel.ReadOnlyCollection<ShapeModels.Sample>(items.ToList());
        }
    }
}
