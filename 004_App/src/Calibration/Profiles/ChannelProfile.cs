/*
 * Holds the settings of one channel profile as plain mutable state: a label, a mode, an enabled
 * flag, four instrument references, an optional annotation and a list of channel samples. Every
 * property is a virtual pass-through to a private field that the debugger hides, so reads and
 * writes do no checking or notification, and whatever is assigned is stored as is. The instrument
 * references and the sample list start as fresh instances. The label and annotation start as null
 * and must be assigned before use.
 */
namespace Calibration.Profiles
    {
    public class ChannelProfile : ModelBases.ModelBase, global::Calibration.Profiles.ISampled<global::ChannelSample>, ModelBases.ComponentHost, ModelBases.IIdentified, global::Calibration.Profiles.IProfile
    {
        /// <summary>
        /// Starts as null, and nothing in this class creates a LabelledSetting, so readers must
        /// handle a missing label.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)] global::Calibration.Profiles.LabelledSetting label;
        public virtual global::Calibration.Profiles.LabelledSetting Label
        {
            get => label;
            set => label = value;
        }
        /// <summary>
        /// There is no initializer, so mode begins as the enum's zero value. That need not be
        /// ProfileMode.Default, which the motion, offset, replay, scaling, sizing and tracking
        /// profiles set explicitly.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)] global::Calibration.Profiles.ProfileMode mode;
        public virtual global::Calibration.Profiles.ProfileMode Mode
        {
            get => mode;
            set => mode = value;
        }
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)] global::System.Boolean enabled;
        public virtual global::System.Boolean Enabled
        {
            get => enabled;
            set => enabled = value;
        }
        /// <summary>
        /// Each profile gets its own InstrumentRef here; the setter replaces it wholesale rather
        /// than updating its parts.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)] ShapeModels.InstrumentRef origin = new ShapeModels.InstrumentRef();
        [global::App.Items.RangeBoundAttribute] public virtual ShapeModels.InstrumentRef Origin
        {
            get => origin;
            set => origin = value;
        }
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)] ShapeModels.InstrumentRef extent = new ShapeModels.InstrumentRef();
        [global::App.Items.RangeBoundAttribute] public virtual ShapeModels.InstrumentRef Extent
        {
            get => extent;
            set => extent = value;
        }
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)] ShapeModels.InstrumentRef margin = new ShapeModels.InstrumentRef();
        /// <summary>
        /// Margin and Padding carry TripleRangeAttribute where Origin and Extent carry
        /// RangeBoundAttribute, and that attribute is the only declared difference between the two
        /// pairs.
        /// </summary>
        [global::App.Items.TripleRangeAttribute] public virtual ShapeModels.InstrumentRef Margin
        {
            get => margin;
            set => margin = value;
        }
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)] ShapeModels.InstrumentRef padding = new ShapeModels.InstrumentRef();
        [global::App.Items.TripleRangeAttribute] public virtual ShapeModels.InstrumentRef Padding
        {
            get => padding;
            set => padding = value;
        }
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)] global::Annotation bounds = null;
        public virtual global::Annotation Bounds
        {
            get => bounds;
            set => bounds = value;
        }
        /// <summary>
        /// A new, empty list is created per profile, and assigning Samples replaces the whole
        /// collection.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)] global::ModelList<global::ChannelSample> samples = new global::ModelList<global::ChannelSample>();
        public virtual global::ModelList<global::ChannelSample> Samples
        {
            get => samples;
            set => samples = value;
        }
    }
    }
