/*
 * Holds one order's info, quantity, side, price and list of fills as plain stored values, each
 * property reading and writing its own private field with no checks or derived values. A new
 * instance starts with zero quantity and price, side None, a fresh OrderInfo and its own empty
 * fill list.
 */
using System.Collections.Generic;
using System.Diagnostics;
using x11e40a10c50fdcfe;
using OrderStates;
using App.Descriptors;
using ModelBases;
using TradeModels;
using RecordContracts;

namespace OrderModels
{
    public class OrderDetail : ModelBase, IOrderHeader, ElementFilterItem, IEntity, IBindable, IChangeNotifier
    {
        #region Public Properties
        public virtual OrderInfo Info { get => info; set => info = value; }
        [Named]
        public virtual double Quantity { get => quantity; set => quantity = value; }
        public virtual OrderSide Side { get => side; set => side = value; }
        /// <summary>
        /// The setter stores the given list reference as is, so the caller and this object share
        /// the same list afterwards, and assigning null leaves Fills returning null.
        /// </summary>
        public virtual List<ITrade> Fills { get => fills; set => fills = value; }
        public virtual double Price { get => price; set => price = value; }
        #endregion //Public Properties

        #region Private Fields
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        
        private OrderInfo info = new OrderInfo();
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        
        private double quantity = 0;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        
        private OrderSide side = OrderSide.None;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        
        private List<ITrade> fills = new List<ITrade>();
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        
        private double price = 0;
        #endregion //Private Fields

        #region Public Constructors
        public OrderDetail() : base() { }
        #endregion //Public Constructors
    }
}
