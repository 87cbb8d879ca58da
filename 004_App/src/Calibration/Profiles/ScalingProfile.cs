/*
 * Holds a sampled profile with a double offset, a label, a sample list, a mode and an enabled
 * flag. Its shape differs from ReplayProfile only in the name and attribute of its double
 * property. Values are stored without checks, so Offset can be zero, negative or NaN. New
 * instances start with Offset 0, a null label, an empty sample list, ProfileMode.Default and
 * enabled false.
 */
namespace Calibration.Profiles
    {
    public class ScalingProfile : ModelBases.ModelBase, global::Calibration.Profiles.ISampled<ShapeModels.Sample>, ModelBases.ComponentHost, ModelBases.IIdentified, global::Calibration.Profiles.IProfile
    {
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)] global::System.Double offset = (global::System.Double)0d;
        /// <summary>
        /// OrderedRangeAttribute also marks SizingProfile's Origin and Target, but it sits on a
        /// double here and on InstrumentRef properties there.
        /// </summary>
        [global::App.Items.OrderedRangeAttribute] public virtual global::System.Double Offset
        {
            get => offset;
            set => offset = value;
        }
        /// <summary>
        /// Null until assigned.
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
