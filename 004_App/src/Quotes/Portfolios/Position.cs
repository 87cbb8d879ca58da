/*
 * Holds one position: the quantity and side can change after construction, while the instrument
 * and price are fixed. The constructor fills the mutable members through their properties and the
 * fixed ones through their readonly fields.
 */
namespace Quotes.Portfolios {
    public class Position : ModelBases.ModelBase, IPositionSet, ModelBases.ComponentHost, ModelBases.IIdentified, ModelBases.IIndexed {
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private int quantity;
        
        /// <summary>
        /// An int with no sign check, so a negative quantity is stored as given.
        /// </summary>
        public virtual int Quantity {
            get => quantity;
            set {
                quantity = value;
            }
        }
        
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly ShapeModels.InstrumentRef instrument;
        
        public virtual ShapeModels.InstrumentRef Instrument => instrument;
        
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
        
        /// <summary>
        /// Quantity and Side go through virtual setters, so an override runs here before a derived
        /// constructor body. Instrument and price are assigned to fields directly because their
        /// properties have no setters.
        /// </summary>
        public Position(int quantity, ShapeModels.InstrumentRef instrument, double price, TradeSide side) {
            this.Quantity = quantity;
            this.instrument = instrument;
            this.price = price;
            this.Side = side;
        }
    }
}
