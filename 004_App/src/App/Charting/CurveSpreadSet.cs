/*
 * Holds one immutable set of curve inputs: six numbers, an active flag and a list of samples. All
 * of them are fixed at construction and read through virtual getter-only properties. The
 * convention is not a constructor argument, so every instance reports Category.Os unless a
 * subclass overrides Convention. The sample sequence is copied once into a private list, so later
 * changes to the caller's sequence do not appear in Points.
 */
using System.Linq;

namespace App.Charting {
    public class CurveSpreadSet : ModelBases.ModelBase, ICurveData, ModelBases.ComponentHost, ModelBases.IIdentified, ModelBases.IIndexed {
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly Category convention = Category.Os;
        
        public virtual Category Convention => convention;
        
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly double strike;
        
        public virtual double Strike => strike;
        
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly double volatility;
        
        public virtual double Volatility => volatility;
        
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly double rate;
        
        public virtual double Rate => rate;
        
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly double dividend;
        
        public virtual double Dividend => dividend;
        
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly double maturity;
        
        public virtual double Maturity => maturity;
        
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly double tenor;
        
        public virtual double Tenor => tenor;
        
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly bool isActive;
        
        public virtual bool IsActive => isActive;
        
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly System.Collections.ObjectModel.ReadOnlyCollection<ShapeModels.Sample> points;
        
        public virtual System.Collections.ObjectModel.ReadOnlyCollection<ShapeModels.Sample> Points => points;
        
        /// <summary>
        /// Scalar arguments are stored as passed, with no range or consistency checks, so NaN or
        /// negative values come through unchanged.
        /// </summary>
        public CurveSpreadSet(double strike, double volatility, double rate, double dividend, double maturity, double tenor, bool isActive, System.Collections.Generic.IEnumerable<ShapeModels.Sample> points) {
            this.strike = strike;
            this.volatility = volatility;
            this.rate = rate;
            this.dividend = dividend;
            this.maturity = maturity;
            this.tenor = tenor;
            this.isActive = isActive;
            // ToList walks the sequence once. A null argument makes it throw
            // ArgumentNullException, and an empty sequence gives an empty Points that is not null.
            this.points = new System.Collections.ObjectModel.ReadOnlyCollection<ShapeModels.Sample>(points.ToList());
        }
    }
}
