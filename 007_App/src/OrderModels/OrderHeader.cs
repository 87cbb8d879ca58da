/*
 * Holds a label, weight, score and list of trade lines as plain stored values with no checks or
 * derived fields. Weight and score start at zero, and each instance gets its own empty list.
 */
using System.Collections.Generic;
using System.Diagnostics;
using App.Resources;
using ModelBases;
using TradeModels;

namespace OrderModels
{
    public class OrderHeader : ModelBase, IOrderHeader, ElementFilterItem, IEntity
    {
        
        #region Public Properties
        public virtual string Label { get => label; set => label = value; }
        public virtual double Weight { get => weight; set => weight = value; }
        public virtual double Score { get => score; set => score = value; }
        public virtual List<ITrade> Lines { get => lines; set => lines = value; }
        #endregion //Public Properties

        #region Private Fields
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        
        private string label = StringTable.TextEntry10();
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        
        private double weight = 0;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        
        private double score = 0;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        
        private List<ITrade> lines = new List<ITrade>();
        #endregion //Private Fields

        #region Public Constructors
        public OrderHeader() : base() { }
        #endregion //Public Constructors
        
    }
}
