namespace Quotes.Portfolios {
    /// <summary>
    /// Instrument and price are fixed after construction, while quantity and side stay editable.
    /// </summary>
    public class Position : x6a2cd1f8a574f009.ModelBase, IPositionSet, x6a2cd1f8a574f009.ComponentHost, x6a2cd1f8a574f009.IIdentified, x6a2cd1f8a574f009.IIndexed {
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private int quantity;
        
        public virtual int Quantity {
            get => quantity;
            set {
                // No sign or range check; zero and negative quantities are kept as given.
                quantity = value;
            }
        }
        
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly x22e585460b2c5857.InstrumentRef instrument;
        
        public virtual x22e585460b2c5857.InstrumentRef Instrument => instrument;
        
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly double price;
        
        [App.Items.SingleOrder]
        public virtual double Price => price;
        
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private TradeSide side;
        
        public virtual TradeSide Side {
            get => side;
            set {
                side = value;
            }
        }
        
        public Position(int quantity, x22e585460b2c5857.InstrumentRef instrument, double price, TradeSide side) {
            // Goes through the virtual setters rather than the fields, so an override of Quantity
            // or Side also runs during construction.
            this.Quantity = quantity;
            this.instrument = instrument;
            this.price = price;
            this.Side = side;
        }
    }
}
