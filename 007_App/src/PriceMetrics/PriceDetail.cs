/*
 * Holds bid, ask, mid, spread, last and extreme price and volume figures plus turnover as plain
 * stored numbers. Every property just reads or writes its own field, all of which start at zero,
 * and no property is derived from another. The fields are hidden from the debugger's variable
 * views, so the properties are what appear there.
 */
using System.Diagnostics;
using ModelBases;

namespace PriceMetrics
{
    public class PriceDetail : ModelBase, IPriceDetail, ElementFilterItem, IEntity, IBounded
    {
        #region Public Properties
        public virtual double BidPrice { get => bidPrice; set => bidPrice = value; }
        public virtual double BidVolume { get => bidVolume; set => bidVolume = value; }
        public virtual double AskPrice { get => askPrice; set => askPrice = value; }
        public virtual double AskVolume { get => askVolume; set => askVolume = value; }
        /// <summary>
        /// MidPrice keeps whatever was last assigned: setting BidPrice to 10 and AskPrice to 12
        /// leaves it at 0 until a caller sets it.
        /// </summary>
        public virtual double MidPrice { get => midPrice; set => midPrice = value; }
        public virtual double MidVolume { get => midVolume; set => midVolume = value; }
        /// <summary>
        /// The spread is likewise stored, not worked out from AskPrice minus BidPrice, so it can
        /// disagree with them.
        /// </summary>
        public virtual double SpreadPrice { get => spreadPrice; set => spreadPrice = value; }
        public virtual double SpreadVolume { get => spreadVolume; set => spreadVolume = value; }
        public virtual double LastPrice { get => lastPrice; set => lastPrice = value; }
        public virtual double LastVolume { get => lastVolume; set => lastVolume = value; }
        /// <summary>
        /// Nothing here compares HighestBid with LowestAsk or with the current bid and ask, so any
        /// ordering between them depends on the caller.
        /// </summary>
        public virtual double HighestBid { get => highestBid; set => highestBid = value; }
        public virtual double LowestAsk { get => lowestAsk; set => lowestAsk = value; }
        public virtual double Turnover { get => turnover; set => turnover = value; }
        #endregion //Public Properties

        #region Private Fields
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        
        private double bidPrice = 0;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        
        private double bidVolume = 0;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        
        private double askPrice = 0;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        
        private double askVolume = 0;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        
        private double midPrice = 0;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        
        private double midVolume = 0;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        
        private double spreadPrice = 0;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        
        private double spreadVolume = 0;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        
        private double lastPrice = 0;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        
        private double lastVolume = 0;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        
        private double highestBid = 0;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        
        private double lowestAsk = 0;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        
        private double turnover = 0;
        #endregion //Private Fields

        #region Public Constructors
        /// <summary>
        /// Chains to the ModelBase parameterless constructor after the zero field initializers have
        /// run.
        /// </summary>
        public PriceDetail() : base() { }
        #endregion //Public Constructors
    }
}
