/*
 * Holds a sampled profile with a double weight, origin and target instrument references, a label,
 * a sample list, a mode and an enabled flag. Each member is a virtual property over a
 * debugger-hidden field. This class therefore enforces no ordering between Origin and Target and
 * no range on Weight. New instances have Weight 0, fresh references, an empty sample list,
 * ProfileMode.Default, enabled false and a null label.
 */
namespace Calibration.Profiles
    {
    public class SizingProfile : ModelBases.ModelBase, global::Calibration.Profiles.ISampled<ShapeModels.Sample>, ModelBases.ComponentHost, ModelBases.IIdentified, global::Calibration.Profiles.IProfile
    {
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)] global::System.Double weight = (global::System.Double)0d;
        /// <summary>
        /// The only member among these profiles that carries SingleOrderAttribute.
        /// </summary>
        [global::App.Items.SingleOrderAttribute] public virtual global::System.Double Weight
        {
            get => weight;
            set => weight = value;
        }
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)] ShapeModels.InstrumentRef origin = new ShapeModels.InstrumentRef();
        /// <summary>
        /// Origin and Target both carry OrderedRangeAttribute, unlike the RangeBound and
        /// TripleRange split used on the other profiles' instrument references.
        /// </summary>
        [global::App.Items.OrderedRangeAttribute] public virtual ShapeModels.InstrumentRef Origin
        {
            get => origin;
            set => origin = value;
        }
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)] ShapeModels.InstrumentRef target = new ShapeModels.InstrumentRef();
        /// <summary>
        /// Created separately from Origin, so changes made through one reference do not reach the
        /// other unless a caller assigns the same object to both.
        /// </summary>
        [global::App.Items.OrderedRangeAttribute] public virtual ShapeModels.InstrumentRef Target
        {
            get => target;
            set => target = value;
        }
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)] global::Calibration.Profiles.LabelledSetting label;
        public virtual global::Calibration.Profiles.LabelledSetting Label
        {
            get => label;
            set => label = value;
        }
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)] global::ModelList<ShapeModels.Sample> samples = new global::ModelList<ShapeModels.Sample>();
        public virtual global::ModelList<ShapeModels.Sample> Samples
        {
            get => samples;
            set => samples = value;
        }
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)] global::Calibration.Profiles.ProfileMode mode = global::Calibration.Profiles.ProfileMode.Default;
        public virtual global::Calibration.Profiles.ProfileMode Mode
        {
            get => mode;
            set => mode = value;
        }
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)] global::System.Boolean enabled = (global::System.Boolean)false;
        public virtual global::System.Boolean Enabled
        {
            get => enabled;
            set => enabled = value;
        }
    }
    }
