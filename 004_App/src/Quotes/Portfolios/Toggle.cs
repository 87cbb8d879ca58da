/*
 * Mutable index and enabled flag with no constructor, so a new instance starts with Index 0 and
 * IsEnabled false. Unlike the other portfolio types here, it does not implement
 * ModelBases.IIndexed.
 */
namespace Quotes.Portfolios {
    public class Toggle : ModelBases.ModelBase, IPositionSet, ModelBases.ComponentHost, ModelBases.IIdentified {
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private int index;
        
        public virtual int Index {
            get => index;
            set {
                index = value;
            }
        }
        
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private bool isEnabled;
        
        public virtual bool IsEnabled {
            get => isEnabled;
            set {
                isEnabled = value;
            }
        }
    }
}
