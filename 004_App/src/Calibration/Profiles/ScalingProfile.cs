namespace Calibration.Profiles
    {
    /// <summary>
    /// Holds one scaling calibration with a single numeric Offset, zero by default.
    /// </summary>
    public class ScalingProfile : x6a2cd1f8a574f009.ModelBase, global::Calibration.Profiles.ISampled<x22e585460b2c5857.Sample>, x6a2cd1f8a574f009.ComponentHost, x6a2cd1f8a574f009.IIdentified, global::Calibration.Profiles.IProfile
    {
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)] global::System.Double offset = (global::System.Double)0d;
        [global::App.Items.OrderedRangeAttribute] public virtual global::System.Double Offset
        {
            get => offset;
            set => offset = value;
        }
        /// <summary>
        /// Null until assigned; no default setting is created.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)] global::Calibration.Profiles.LabelledSetting label;
        public virtual global::Calibration.Profiles.LabelledSetting Label
        {
            get => label;
            set => label = value;
        }
        /// <summary>
        /// Empty list by default; the setter replaces the list reference, so holders of the old
        /// list keep the old contents.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)] global::ModelList<x22e585460b2c5857.Sample> samples = new global::ModelList<x22e585460b2c5857.Sample>();
        public virtual global::ModelList<x22e585460b2c5857.Sample> Samples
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
        /// Starts disabled; Mode starts at ProfileMode.Default.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)] global::System.Boolean enabled = (global::System.Boolean)false;
        public virtual global::System.Boolean Enabled
        {
            get => enabled;
            set => enabled = value;
        }
    }
    }
