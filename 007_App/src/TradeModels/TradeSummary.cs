/*
 * Holds revenue, cost, profit and margin figures, each paired with a Base counterpart, plus
 * exposure and a trade count, as plain stored values starting at zero. As an ITrade it can be
 * placed in the trade lists of the order models. No property is derived from another, so keeping
 * them consistent is up to whoever assigns them.
 */
using System.Diagnostics;
using ModelBases;

namespace TradeModels
{
    public class TradeSummary : ModelBase, ITrade, ElementFilterItem, IEntity
    {
        
        #region Public Properties
        public virtual double Revenue { get => revenue; set => revenue = value; }
        public virtual double RevenueBase { get => revenueBase; set => revenueBase = value; }
        public virtual double Cost { get => cost; set => cost = value; }
        public virtual double CostBase { get => costBase; set => costBase = value; }
        /// <summary>
        /// Profit is not worked out from Revenue and Cost: with Revenue 100 and Cost 60 it stays 0
        /// until set to 40.
        /// </summary>
        public virtual double Profit { get => profit; set => profit = value; }
        public virtual double ProfitBase { get => profitBase; set => profitBase = value; }
        /// <summary>
        /// Margin is likewise stored as given, not computed from Profit and Revenue.
        /// </summary>
        public virtual double Margin { get => margin; set => margin = value; }
        public virtual double MarginBase { get => marginBase; set => marginBase = value; }
        public virtual double Exposure { get => exposure; set => exposure = value; }
        /// <summary>
        /// TradeCount is a plain int with no range check, so negative counts are accepted.
        /// </summary>
        public virtual int TradeCount { get => tradeCount; set => tradeCount = value; }
        #endregion //Public Properties

        #region Private Fields
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        
        private double revenue = 0;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        
        private double revenueBase = 0;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        
        private double cost = 0;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        
        private double costBase = 0;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        
        private double profit = 0;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        
        private double profitBase = 0;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        
        private double margin = 0;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        
        private double marginBase = 0;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        
        private double exposure = 0;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        
        private int tradeCount = 0;
        #endregion //Private Fields

        #region Public Constructors
        public TradeSummary() : base() { }
        #endregion //Public Constructors
    }
}
