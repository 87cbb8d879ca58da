namespace Quotes.Portfolios {
    /// <summary>
    /// Immutable single amount with no sign or range check.
    /// </summary>
    public class Notional : x6a2cd1f8a574f009.ModelBase, ICashFlowSet, x6a2cd1f8a574f009.ComponentHost, x6a2cd1f8a574f009.IIdentified, x6a2cd1f8a574f009.IIndexed {
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly double amount;
        
        [App.Items.SingleOrder]
        public virtual double Amount => amount;
        
        public Notional(double amount) {
            this.amount = amount;
        }
    }
}
