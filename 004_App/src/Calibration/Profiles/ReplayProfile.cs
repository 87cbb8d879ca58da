/*
 * Holds a sampled profile with one double scale, a label, a sample list, a mode and an enabled
 * flag, all kept in debugger-hidden fields behind virtual pass-through properties. Nothing in this
 * class applies Scale to the samples; the value is only stored alongside them. It starts at 0 and
 * accepts any double.
 */
namespace Calibration.Profiles
    {
    public class ReplayProfile : ModelBases.ModelBase, global::Calibration.Profiles.ISampled<ShapeModels.Sample>, ModelBases.ComponentHost, ModelBases.IIdentified, global::Calibration.Profiles.IProfile
    {
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)] global::System.Double scale = (global::System.Double)0d;
        /// <summary>
        /// This is the only property in these profiles marked with ExtendedCodeAttribute.
        /// </summary>
        [global::App.Items.ExtendedCodeAttribute] public virtual global::System.Double Scale
        {
            get => scale;
            set => scale = value;
        }
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)] global::Calibration.Profiles.LabelledSetting label;
        public virtual global::Calibration.Profiles.LabelledSetting Label
        {
            get => label;
            set => label = value;
        }
        /// <summary>
        /// A fresh empty list is created per instance, and assigning a new collection discards the
        /// old one from this profile.
        /// </summary>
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
        /// <summary>
        /// Starts false, so a replay profile is disabled until Enabled is set.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)] global::System.Boolean enabled = (global::System.Boolean)false;
        public virtual global::System.Boolean Enabled
        {
            get => enabled;
            set => enabled = value;
        }
    }
    }
