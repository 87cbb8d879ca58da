/*
 * Immutable set of five sensitivity values, namely delta, gamma, vega, theta and rho, fixed by the
 * constructor. Each value is read through a virtual getter-only property marked SingleOrder.
 */
namespace Quotes.Sensitivities {
    public class BucketSensitivity : ModelBases.ModelBase, ICurveSensitivity, ModelBases.ComponentHost, ModelBases.IIdentified, ModelBases.IIndexed {
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly double delta;
        
        [App.Items.SingleOrder]
        public virtual double Delta => delta;
        
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly double gamma;
        
        [App.Items.SingleOrder]
        public virtual double Gamma => gamma;
        
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly double vega;
        
        [App.Items.SingleOrder]
        public virtual double Vega => vega;
        
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly double theta;
        
        [App.Items.SingleOrder]
        public virtual double Theta => theta;
        
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly double rho;
        
        [App.Items.SingleOrder]
        public virtual double Rho => rho;
        
        /// <summary>
        /// The parameter order is delta, gamma, theta, vega, rho, but in the property layout Vega
        /// comes before Theta. For example, new BucketSensitivity(1, 2, 3, 4, 5) gives Theta 3 and
        /// Vega 4, so callers passing by position must follow this signature and not the property
        /// order.
        /// </summary>
        public BucketSensitivity(double delta, double gamma, double theta, double vega, double rho) {
            this.delta = delta;
            this.gamma = gamma;
            this.theta = theta;
            this.vega = vega;
            this.rho = rho;
        }
    }
}
