/*
 * Mutable pair of a name and a weight, each setter storing its value directly.
 */
namespace Quotes.Inputs {
    public class MarketInput : ModelBases.ModelBase {
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private string name = App.Resources.StringResources.e();
        
        public override string Name {
            get => name;
            set {
                name = value;
            }
        }
        
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private double weight = 0d;
        
        [App.Items.SingleOrder]
        public virtual double Weight {
            get => weight;
            set {
                weight = value;
            }
        }
    }
}
