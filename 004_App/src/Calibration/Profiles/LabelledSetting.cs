/*
 * Provides the label object that the profiles reference: a title that may be null, a kind and an
 * integer rank, each stored without validation.
 */
namespace Calibration.Profiles
    {
    public class LabelledSetting : ModelBases.ModelBase, global::Calibration.Profiles.ITitled, ModelBases.ComponentHost, ModelBases.IIdentified
    {
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)] global::System.String title = null;
        public override global::System.String Title
        {
            get => title;
            set => title = value;
        }
        /// <summary>
        /// Defaults to SettingKind.Default, while rank starts at 0 and title at null, so a new
        /// setting stays untitled until a title is assigned.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)] global::Calibration.Profiles.SettingKind kind = global::Calibration.Profiles.SettingKind.Default;
        public virtual global::Calibration.Profiles.SettingKind Kind
        {
            get => kind;
            set => kind = value;
        }
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)] global::System.Int32 rank;
        public virtual global::System.Int32 Rank
        {
            get => rank;
            set => rank = value;
        }
    }
    }
