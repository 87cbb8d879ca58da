/*
 * Holds nine numeric statistics and two flags as plain stored fields that start at zero and false.
 * Implementing ITrade lets an instance be placed in the trade lists held by the order models.
 * Every property only reads or writes its field; none is computed from another.
 */
using System.Diagnostics;
using ModelBases;

namespace TradeModels
{
    public class TradeStats : ModelBase, ITrade, ElementFilterItem, IEntity
    {
        
        #region Public Properties
        public virtual double Mean { get => mean; set => mean = value; }
        /// <summary>
        /// Deviation and Variance are independent: setting Deviation to 2 leaves Variance at 0
        /// rather than 4.
        /// </summary>
        public virtual double Deviation { get => deviation; set => deviation = value; }
        public virtual double Variance { get => variance; set => variance = value; }
        /// <summary>
        /// Minimum and Maximum both start at 0 and are not checked here against each other or
        /// against Mean and Median.
        /// </summary>
        public virtual double Minimum { get => minimum; set => minimum = value; }
        public virtual double Maximum { get => maximum; set => maximum = value; }
        public virtual double Median { get => median; set => median = value; }
        public virtual double Skew { get => skew; set => skew = value; }
        public virtual double Kurtosis { get => kurtosis; set => kurtosis = value; }
        public virtual double Momentum { get => momentum; set => momentum = value; }
        /// <summary>
        /// IsValid starts false, so a new instance reports itself not valid until a caller sets it.
        /// </summary>
        public virtual bool IsValid { get => isValid; set => isValid = value; }
        public virtual bool IsClosed { get => isClosed; set => isClosed = value; }
        #endregion //Public Properties

        #region Private Fields
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        
        private double mean = 0;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        
        private double deviation = 0;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        
        private double variance = 0;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        
        private double minimum = 0;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        
        private double maximum = 0;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        
        private double median = 0;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        
        private double skew = 0;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        
        private double kurtosis = 0;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        
        private double momentum = 0;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        
        private bool isValid = false;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        
        private bool isClosed = false;
        #endregion //Private Fields

        #region Public Constructors
        /// <summary>
        /// The base constructor runs after the field defaults are in place.
        /// </summary>
        public TradeStats() : base() { }
        #endregion //Public Constructors
        
    }
}
