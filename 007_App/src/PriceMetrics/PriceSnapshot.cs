/*
 * Holds open, high, low, close and volume-weighted figures, each as a price and a volume, as plain
 * stored numbers that all start at zero. HighPrice, LowPrice and CloseVolume carry PrimaryMetric
 * while the rest carry Metric; this class itself reads neither attribute. No value is derived from
 * or checked against another.
 */
using System.Diagnostics;
using App.Descriptors;
using ModelBases;

namespace PriceMetrics
{
    public class PriceSnapshot : ModelBase, IPriceSnapshot, ElementFilterItem, IEntity
    {
        
        #region Public Properties
        [Metric]
        public virtual double OpenPrice { get => openPrice; set => openPrice = value; }
        [Metric]
        public virtual double OpenVolume { get => openVolume; set => openVolume = value; }
        /// <summary>
        /// HighPrice and LowPrice are not compared here, so a snapshot with HighPrice 5 and
        /// LowPrice 7 is accepted exactly as set.
        /// </summary>
        [PrimaryMetric]
        public virtual double HighPrice { get => highPrice; set => highPrice = value; }
        [Metric]
        public virtual double HighVolume { get => highVolume; set => highVolume = value; }
        [PrimaryMetric]
        public virtual double LowPrice { get => lowPrice; set => lowPrice = value; }
        [Metric]
        public virtual double LowVolume { get => lowVolume; set => lowVolume = value; }
        [Metric]
        public virtual double ClosePrice { get => closePrice; set => closePrice = value; }
        [PrimaryMetric]
        public virtual double CloseVolume { get => closeVolume; set => closeVolume = value; }
        /// <summary>
        /// VwapPrice is stored, not computed from the other prices and volumes in this snapshot.
        /// </summary>
        [Metric]
        public virtual double VwapPrice { get => vwapPrice; set => vwapPrice = value; }
        [Metric]
        public virtual double VwapVolume { get => vwapVolume; set => vwapVolume = value; }
        #endregion //Public Properties

        #region Private Fields
        /// <summary>
        /// Hiding the fields from the debugger leaves the attributed properties as the visible
        /// members during inspection.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        
        private double openPrice = 0;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        
        private double openVolume = 0;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        
        private double highPrice = 0;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        
        private double highVolume = 0;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        
        private double lowPrice = 0;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        
        private double lowVolume = 0;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        
        private double closePrice = 0;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        
        private double closeVolume = 0;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        
        private double vwapPrice = 0;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        
        private double vwapVolume = 0;
        #endregion //Private Fields

        #region Public Constructors
        /// <summary>
        /// Field initializers run before this chains to ModelBase, so all ten values are zero by
        /// the time the base constructor runs.
        /// </summary>
        public PriceSnapshot() : base() { }
        #endregion //Public Constructors
    }
}
