/*
 * Keeps a profile with a label, a mode, an enabled flag, one instrument origin and an owning
 * point. Each is a plain field behind a virtual property.
 */
namespace Calibration.Profiles
    {
    public class LimitProfile : ModelBases.ModelBase, global::Calibration.Profiles.IProfile, ModelBases.ComponentHost, ModelBases.IIdentified
    {
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)] global::Calibration.Profiles.LabelledSetting label;
        public virtual global::Calibration.Profiles.LabelledSetting Label
        {
            get => label;
            set => label = value;
        }
        /// <summary>
        /// Mode and Enabled are both uninitialized, so a new instance has the enum's zero value and
        /// false.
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
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)] ShapeModels.InstrumentRef origin = new ShapeModels.InstrumentRef();
        /// <summary>
        /// Marked with ExtendedRangeAttribute, not the RangeBoundAttribute that ChannelProfile puts
        /// on its Origin, so the two Origin properties differ only in that attribute.
        /// </summary>
        [global::App.Items.ExtendedRangeAttribute] public virtual ShapeModels.InstrumentRef Origin
        {
            get => origin;
            set => origin = value;
        }
        /// <summary>
        /// Null until assigned, and nothing in this class sets it.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)] ShapeModels.Point owner = null;
        public virtual ShapeModels.Point Owner
        {
            get => owner;
            set => owner = value;
        }
    }
    }
