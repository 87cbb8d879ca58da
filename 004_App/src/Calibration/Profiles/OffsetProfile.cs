namespace Calibration.Profiles
    {
    /// <summary>
    /// Holds one offset calibration between a Start and an End reference point, both created fresh
    /// per instance.
    /// </summary>
    public class OffsetProfile : x6a2cd1f8a574f009.ModelBase, global::Calibration.Profiles.ISampled<x22e585460b2c5857.Sample>, x6a2cd1f8a574f009.ComponentHost, x6a2cd1f8a574f009.IIdentified, global::Calibration.Profiles.IProfile
    {
        /// <summary>
        /// Start and End carry different attributes, so they are not interchangeable even though
        /// both are InstrumentRef.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)] x22e585460b2c5857.InstrumentRef start = new x22e585460b2c5857.InstrumentRef();
        [global::App.Items.RangeBoundAttribute] public virtual x22e585460b2c5857.InstrumentRef Start
        {
            get => start;
            set => start = value;
        }
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)] x22e585460b2c5857.InstrumentRef end = new x22e585460b2c5857.InstrumentRef();
        [global::App.Items.TripleRangeAttribute] public virtual x22e585460b2c5857.InstrumentRef End
        {
            get => end;
            set => end = value;
        }
        /// <summary>
        /// Null by default, so callers must check before reading its title.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)] global::Calibration.Profiles.LabelledSetting label;
        public virtual global::Calibration.Profiles.LabelledSetting Label
        {
            get => label;
            set => label = value;
        }
        /// <summary>
        /// Starts empty, never null on construction, though the setter accepts null.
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
        /// Starts disabled.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)] global::System.Boolean enabled = (global::System.Boolean)false;
        public virtual global::System.Boolean Enabled
        {
            get => enabled;
            set => enabled = value;
        }
    }
    }
