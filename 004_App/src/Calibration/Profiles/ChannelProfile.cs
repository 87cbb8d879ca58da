namespace Calibration.Profiles
    {
    /// <summary>
    /// Holds one channel calibration whose samples are ChannelSample rather than Sample.
    /// </summary>
    public class ChannelProfile : x6a2cd1f8a574f009.ModelBase, global::Calibration.Profiles.ISampled<global::ChannelSample>, x6a2cd1f8a574f009.ComponentHost, x6a2cd1f8a574f009.IIdentified, global::Calibration.Profiles.IProfile
    {
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)] global::Calibration.Profiles.LabelledSetting label;
        public virtual global::Calibration.Profiles.LabelledSetting Label
        {
            get => label;
            set => label = value;
        }
        /// <summary>
        /// No initializer, so Mode is the enum's zero value rather than an explicit
        /// ProfileMode.Default.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)] global::Calibration.Profiles.ProfileMode mode;
        public virtual global::Calibration.Profiles.ProfileMode Mode
        {
            get => mode;
            set => mode = value;
        }
        /// <summary>
        /// Starts false through the language default.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)] global::System.Boolean enabled;
        public virtual global::System.Boolean Enabled
        {
            get => enabled;
            set => enabled = value;
        }
        /// <summary>
        /// Origin and Extent carry RangeBoundAttribute, while Margin and Padding carry
        /// TripleRangeAttribute; keep that split when editing.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)] x22e585460b2c5857.InstrumentRef origin = new x22e585460b2c5857.InstrumentRef();
        [global::App.Items.RangeBoundAttribute] public virtual x22e585460b2c5857.InstrumentRef Origin
        {
            get => origin;
            set => origin = value;
        }
        /// <summary>
        /// Each reference point is its own new instance, so editing one never changes another by
        /// default.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)] x22e585460b2c5857.InstrumentRef extent = new x22e585460b2c5857.InstrumentRef();
        [global::App.Items.RangeBoundAttribute] public virtual x22e585460b2c5857.InstrumentRef Extent
        {
            get => extent;
            set => extent = value;
        }
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)] x22e585460b2c5857.InstrumentRef margin = new x22e585460b2c5857.InstrumentRef();
        [global::App.Items.TripleRangeAttribute] public virtual x22e585460b2c5857.InstrumentRef Margin
        {
            get => margin;
            set => margin = value;
        }
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)] x22e585460b2c5857.InstrumentRef padding = new x22e585460b2c5857.InstrumentRef();
        [global::App.Items.TripleRangeAttribute] public virtual x22e585460b2c5857.InstrumentRef Padding
        {
            get => padding;
            set => padding = value;
        }
        /// <summary>
        /// Null by default; callers must check Bounds before use.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)] global::Annotation bounds = null;
        public virtual global::Annotation Bounds
        {
            get => bounds;
            set => bounds = value;
        }
        /// <summary>
        /// Starts empty rather than null; the setter replaces the whole list.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)] global::ModelList<global::ChannelSample> samples = new global::ModelList<global::ChannelSample>();
        public virtual global::ModelList<global::ChannelSample> Samples
        {
            get => samples;
            set => samples = value;
        }
    }
    }
