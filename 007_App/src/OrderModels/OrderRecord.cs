/*
 * Holds an order's info, amount, status, fee, total and child trades as plain stored values, each
 * property backed by its own field with no checks. Instances start with status None, zero amounts,
 * a fresh OrderInfo and an empty child list.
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
    public class OrderRecord : ModelBase, IOrderHeader, ElementFilterItem, IEntity, IBindable, IChangeNotifier
    {
        
        #region Public Properties
        public virtual OrderInfo Info { get => info; set => info = value; }
        [Named]
        public virtual double Amount { get => amount; set => amount = value; }
        public virtual OrderStatus Status { get => status; set => status = value; }
        public virtual List<ITrade> Children { get => children; set => children = value; }
        [Hidden]
        public virtual double Total { get => total; set => total = value; }
        public virtual double Fee { get => fee; set => fee = value; }
        #endregion //Public Properties

        #region Private Fields
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        
        private OrderInfo info = new OrderInfo();
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        
        private double amount = 0;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        
        private OrderStatus status = OrderStatus.None;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        
        private List<ITrade> children = new List<ITrade>();
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        
        private double total = 0;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        
        private double fee = 0;
        #endregion //Private Fields

        #region Public Constructors
        /// <summary>
        /// Field initializers run before the ModelBase constructor, so the defaults above are
        /// already set when base construction runs.
        /// </summary>
        public OrderRecord() : base() { }
        #endregion //Public Constructors
    }
}
