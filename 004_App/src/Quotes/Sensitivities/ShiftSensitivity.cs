/*
 * Immutable record of five doubles, namely bump, shift, weight, spread and floor, set once and
 * exposed read-only, each through a property marked SingleOrder.
 */
namespace Quotes.Sensitivities {
    public class ShiftSensitivity : ModelBases.ModelBase, ICurveSensitivity, ModelBases.ComponentHost, ModelBases.IIdentified, ModelBases.IIndexed {
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly double bump;
        
        [App.Items.SingleOrder]
        public virtual double Bump => bump;
        
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly double shift;
        
        [App.Items.SingleOrder]
        public virtual double Shift => shift;
        
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly double weight;
        
        [App.Items.SingleOrder]
        public virtual double Weight => weight;
        
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly double spread;
        
        [App.Items.SingleOrder]
        public virtual double Spread => spread;
        
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly double floor;
        
        [App.Items.SingleOrder]
        public virtual double Floor => floor;
        
        /// <summary>
        /// The parameters follow declaration order, and all five are doubles, so a call by position
        /// that swaps two of them still compiles.
        /// </summary>
        public ShiftSensitivity(double bump, double shift, double weight, double spread, double floor) {
            this.bump = bump;
            this.shift = shift;
            this.weight = weight;
            this.spread = spread;
            this.floor = floor;
        }
    }
}
