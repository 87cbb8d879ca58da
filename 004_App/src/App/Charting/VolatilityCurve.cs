/*
 * Holds one immutable volatility curve: eight numbers, including lower and upper bounds, plus a
 * list of samples, all fixed at construction. Convention is not a constructor argument and is
 * always Category.OQ unless a subclass overrides it. The eight scalar properties carry
 * App.Items.SingleOrder, while Convention and Points do not, so any code that looks for that
 * attribute sees only the numbers. The samples are copied once, so later changes to the caller's
 * sequence are not seen.
 */
using System.Linq;

namespace App.Charting {
    public class VolatilityCurve : ModelBases.ModelBase, ICurveData, ModelBases.ComponentHost, ModelBases.IIdentified, ModelBases.IIndexed {
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly Category convention = Category.OQ;
        
        public virtual Category Convention => convention;
        
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly double strike;
        
        [App.Items.SingleOrder]
        public virtual double Strike => strike;
        
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly double volatility;
        
        [App.Items.SingleOrder]
        public virtual double Volatility => volatility;
        
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly double rate;
        
        [App.Items.SingleOrder]
        public virtual double Rate => rate;
        
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly double dividend;
        
        [App.Items.SingleOrder]
        public virtual double Dividend => dividend;
        
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly double maturity;
        
        [App.Items.SingleOrder]
        public virtual double Maturity => maturity;
        
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly double tenor;
        
        [App.Items.SingleOrder]
        public virtual double Tenor => tenor;
        
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly double lower;
        
        [App.Items.SingleOrder]
        public virtual double Lower => lower;
        
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly double upper;
        
        [App.Items.SingleOrder]
        public virtual double Upper => upper;
        
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly System.Collections.ObjectModel.ReadOnlyCollection<ShapeModels.Sample> points;
        
        public virtual System.Collections.ObjectModel.ReadOnlyCollection<ShapeModels.Sample> Points => points;
        
        /// <summary>
        /// All eight scalars are doubles passed by position, so swapping two of them, for example
        /// lower and upper, still compiles and goes unnoticed.
        /// </summary>
        public VolatilityCurve(double strike, double volatility, double rate, double dividend, double maturity, double tenor, double lower, double upper, System.Collections.Generic.IEnumerable<ShapeModels.Sample> points) {
            this.strike = strike;
            this.volatility = volatility;
            this.rate = rate;
            this.dividend = dividend;
            this.maturity = maturity;
            this.tenor = tenor;
            this.lower = lower;
            this.upper = upper;
            // ToList enumerates points once. Null makes it throw ArgumentNullException, and an
            // empty sequence gives an empty Points.
            this.points = new System.Collections.ObjectModel.ReadOnlyCollection<ShapeModels.Sample>(points.ToList());
        }
    }
}
