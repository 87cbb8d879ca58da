/*
 * Holds a sampled profile defined by a start and an end instrument reference, plus a label, a
 * sample list, a mode and an enabled flag. Each property is a virtual pass-through to a
 * debugger-hidden field, so nothing checks that Start and End are set, ordered or distinct. A new
 * instance has fresh references, an empty sample list, mode ProfileMode.Default, enabled false and
 * a null label.
 */
namespace Calibration.Profiles
    {
    public class OffsetProfile : ModelBases.ModelBase, global::Calibration.Profiles.ISampled<ShapeModels.Sample>, ModelBases.ComponentHost, ModelBases.IIdentified, global::Calibration.Profiles.IProfile
    {
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)] ShapeModels.InstrumentRef start = new ShapeModels.InstrumentRef();
        /// <summary>
        /// Start takes RangeBoundAttribute and End takes TripleRangeAttribute. This matches the
        /// split between Origin and Extent and Margin and Padding in ChannelProfile.
        /// </summary>
        [global::App.Items.RangeBoundAttribute] public virtual ShapeModels.InstrumentRef Start
        {
            get => start;
            set => start = value;
        }
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)] ShapeModels.InstrumentRef end = new ShapeModels.InstrumentRef();
        [global::App.Items.TripleRangeAttribute] public virtual ShapeModels.InstrumentRef End
        {
            get => end;
            set => end = value;
        }
        /// <summary>
        /// Left null on construction, so readers must handle a missing label.
        /// </summary>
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
        /// <summary>
        /// Set explicitly to ProfileMode.Default, unlike ChannelProfile and LimitProfile, which
        /// rely on the enum's zero value.
        /// </summary>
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
