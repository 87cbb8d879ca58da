/*
 * Holds a sampled motion profile made of two doubles, four instrument references, a label, a
 * sample list, a mode, and enabled and visible flags. All members are virtual properties over
 * debugger-hidden fields with no validation, so Lower and Spread accept any double, NaN included.
 * Nothing ties those doubles to the instrument references. New instances start with fresh
 * references and an empty sample list, mode ProfileMode.Default, disabled and visible, with the
 * label left null.
 */
namespace Calibration.Profiles
    {
    public class MotionProfile : ModelBases.ModelBase, global::Calibration.Profiles.ISampled<ShapeModels.Sample>, ModelBases.ComponentHost, ModelBases.IIdentified, global::Calibration.Profiles.IProfile
    {
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)] global::System.Double lower = (global::System.Double)0d;
        public virtual global::System.Double Lower
        {
            get => lower;
            set => lower = value;
        }
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)] ShapeModels.InstrumentRef anchor = new ShapeModels.InstrumentRef();
        /// <summary>
        /// Anchor and Inner carry RangeBoundAttribute and Upper and Outer carry
        /// TripleRangeAttribute, so the attributes alternate down the class.
        /// </summary>
        [global::App.Items.RangeBoundAttribute] public virtual ShapeModels.InstrumentRef Anchor
        {
            get => anchor;
            set => anchor = value;
        }
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)] ShapeModels.InstrumentRef upper = new ShapeModels.InstrumentRef();
        [global::App.Items.TripleRangeAttribute] public virtual ShapeModels.InstrumentRef Upper
        {
            get => upper;
            set => upper = value;
        }
        /// <summary>
        /// Starts at 0 like Lower; a negative value is stored unchanged.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)] global::System.Double spread = (global::System.Double)0d;
        public virtual global::System.Double Spread
        {
            get => spread;
            set => spread = value;
        }
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)] ShapeModels.InstrumentRef inner = new ShapeModels.InstrumentRef();
        [global::App.Items.RangeBoundAttribute] public virtual ShapeModels.InstrumentRef Inner
        {
            get => inner;
            set => inner = value;
        }
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)] ShapeModels.InstrumentRef outer = new ShapeModels.InstrumentRef();
        [global::App.Items.TripleRangeAttribute] public virtual ShapeModels.InstrumentRef Outer
        {
            get => outer;
            set => outer = value;
        }
        /// <summary>
        /// There is no initializer, so Label is null on a new profile.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)] global::Calibration.Profiles.LabelledSetting label;
        public virtual global::Calibration.Profiles.LabelledSetting Label
        {
            get => label;
            set => label = value;
        }
        /// <summary>
        /// Each instance gets its own empty list, and the setter replaces the whole collection,
        /// which drops the old samples from this profile.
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
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)] global::System.Boolean enabled = (global::System.Boolean)false;
        public virtual global::System.Boolean Enabled
        {
            get => enabled;
            set => enabled = value;
        }
        /// <summary>
        /// Of these profiles, only this one has a Visible flag. It starts true while Enabled starts
        /// false, so a new motion profile is shown but disabled.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)] global::System.Boolean visible = (global::System.Boolean)true;
        public virtual global::System.Boolean Visible
        {
            get => visible;
            set => visible = value;
        }
    }
    }
