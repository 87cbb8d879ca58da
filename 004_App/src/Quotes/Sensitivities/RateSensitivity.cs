/*
 * Immutable triple of low, mid and high values, set once by the constructor and exposed through
 * getter-only properties.
 */
namespace Quotes.Sensitivities {
    public class RateSensitivity : ModelBases.ModelBase, ICurveSensitivity, ModelBases.ComponentHost, ModelBases.IIdentified, ModelBases.IIndexed {
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly double low;
        
        [App.Items.SingleOrder]
        public virtual double Low => low;
        
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly double mid;
        
        [App.Items.SingleOrder]
        public virtual double Mid => mid;
        
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly double high;
        
        [App.Items.SingleOrder]
        public virtual double High => high;
        
        /// <summary>
        /// The three values are stored as passed with no ordering check. Low 3, mid 1 and high 2
        /// are kept as given rather than sorted.
        /// </summary>
        public RateSensitivity(double low, double mid, double high) {
            this.low = low;
            this.mid = mid;
            this.high = high;
        }
    }
}
