/*
 * Mutable input model that pairs a label with an optional sample. Both properties are plain
 * read-write slots whose setters store the value with no checks or notifications in this class.
 */
namespace Quotes.Inputs {
    public class InputLabelSetting : ModelBases.ModelBase, RecordContracts.IInputModel, RecordContracts.IValidatable, ModelBases.IIdentified {
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private string label = App.Resources.StringResources.e();
        
        public override string Label {
            get => label;
            set {
                label = value;
            }
        }
        
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private ShapeModels.Sample source = null;
        
        public virtual ShapeModels.Sample Source {
            get => source;
            set {
                source = value;
            }
        }
    }
}
