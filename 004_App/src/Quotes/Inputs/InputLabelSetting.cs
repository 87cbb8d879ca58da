namespace Quotes.Inputs {
    /// <summary>
    /// Mutable input record, unlike the immutable curve types; both properties can be reassigned at
    /// any time.
    /// </summary>
    public class InputLabelSetting : x6a2cd1f8a574f009.ModelBase, xf21e3c166a23d2d0.IInputModel, xf21e3c166a23d2d0.IValidatable, x6a2cd1f8a574f009.IIdentified {
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private string label = App.Resources.StringResources.e();
        
        public override string Label {
            get => label;
            set {
                // Stored as given, with no validation at assignment time even though the type is
                // validatable.
                label = value;
            }
        }
        
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private x22e585460b2c5857.Sample source = null;
        
        public virtual x22e585460b2c5857.Sample Source {
            get => source;
            set {
                source = value;
            }
        }
    }
}
