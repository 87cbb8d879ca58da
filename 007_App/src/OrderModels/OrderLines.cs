/*
 * Wraps a single list of trade entries as a model object; each instance starts with its own empty
 * list, and the setter replaces the reference without copying, so the assigned list is shared with
 * the caller.
 */
using System.Collections.Generic;
using System.Diagnostics;
using ModelBases;
using TradeModels;

namespace OrderModels
{
    public class OrderLines : ModelBase, IOrderHeader, ElementFilterItem, IEntity
    {
        #region Public Properties
        public virtual List<ITrade> Entries { get => entries; set => entries = value; }
        #endregion //Public Properties

        #region Private Fields
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        
        private List<ITrade> entries = new List<ITrade>();
        #endregion //Private Fields

        #region Public Constructors
        public OrderLines() : base() { }
        #endregion //Public Constructors
        
    }
}
