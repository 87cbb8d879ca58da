/*
 * Immutable holder of a single amount fixed at construction. It shares ICashFlowSet with
 * CashFlowSet, which holds a list of samples instead.
 */
namespace Quotes.Portfolios {
    public class Notional : ModelBases.ModelBase, ICashFlowSet, ModelBases.ComponentHost, ModelBases.IIdentified, ModelBases.IIndexed {
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly double amount;
        
        [App.Items.SingleOrder]
        public virtual double Amount => amount;
        
        public Notional(double amount) {
            this.amount = amount;
        }
    }
}
