namespace Quotes.Portfolios {
    /// <summary>
    /// Mutable index and flag with no constructor, so both start at their defaults: zero and false.
    /// </summary>
    public class Toggle : x6a2cd1f8a574f009.ModelBase, IPositionSet, x6a2cd1f8a574f009.ComponentHost, x6a2cd1f8a574f009.IIdentified {
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private int index;
        
        public virtual int Index {
            get => index;
            set {
                // Any int is accepted; nothing ties the index to a position in a collection.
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
