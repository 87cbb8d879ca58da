/*
 * Holds a profile whose collection is a list of general ModelBase members rather than samples,
 * together with a center instrument reference, a label, a mode and an enabled flag. All properties
 * are unchecked virtual pass-throughs over debugger-hidden fields.
 */
namespace Calibration.Profiles
    {
    public class TrackingProfile : ModelBases.ModelBase, global::Calibration.Profiles.ISampled<ModelBases.ModelBase>, ModelBases.ComponentHost, ModelBases.IIdentified, global::Calibration.Profiles.IProfile
    {
        /// <summary>
        /// Unlike every other InstrumentRef field here, Center is built with an object initializer:
        /// X and Y take their type's default and Z starts at -1.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)] ShapeModels.InstrumentRef center = new ShapeModels.InstrumentRef
    {X = default, Y = default, Z = (global::System.Double)(-1d), }
    ;
        public virtual ShapeModels.InstrumentRef Center
        {
            get => center;
            set => center = value;
        }
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)] global::Calibration.Profiles.LabelledSetting label;
        public virtual global::Calibration.Profiles.LabelledSetting Label
        {
            get => label;
            set => label = value;
        }
        /// <summary>
        /// Typed as ModelBase, so any model object can be added, including the other profiles,
        /// since they all derive from it.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)] global::ModelList<ModelBases.ModelBase> members = new global::ModelList<ModelBases.ModelBase>();
        public virtual global::ModelList<ModelBases.ModelBase> Members
        {
            get => members;
            set => members = value;
        }
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)] global::Calibration.Profiles.ProfileMode mode = global::Calibration.Profiles.ProfileMode.Default;
        public virtual global::Calibration.Profiles.ProfileMode Mode
        {
            get => mode;
            set => mode = value;
        }
        /// <summary>
        /// Starts false, alongside mode ProfileMode.Default and a null label.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)] global::System.Boolean enabled = (global::System.Boolean)false;
        public virtual global::System.Boolean Enabled
        {
            get => enabled;
            set => enabled = value;
        }
    }
    }
