/*
 * Stores a titled series of points, each pairing a double with an ITitled item, plus an integer
 * precision, all as unchecked pass-through properties.
 */
namespace Calibration.Profiles
    {
    public class CurveSeries : ModelBases.ModelBase, global::Calibration.Profiles.ITitled, ModelBases.ComponentHost, ModelBases.IIdentified
    {
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)] global::System.String title = default;
        public override global::System.String Title
        {
            get => title;
            set => title = value;
        }
        /// <summary>
        /// Returns the stored list itself, so adding or removing through it changes the series.
        /// System.Tuple entries are immutable, so changing one point means replacing its tuple.
        /// </summary>
        public virtual global::System.Collections.Generic.List<global::System.Tuple<global::System.Double, global::Calibration.Profiles.ITitled>> Points
        {
            get => points;
            set => points = value;
        }
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)] global::System.Collections.Generic.List<global::System.Tuple<global::System.Double, global::Calibration.Profiles.ITitled>> points = new global::System.Collections.Generic.List<global::System.Tuple<global::System.Double, global::Calibration.Profiles.ITitled>>();
        /// <summary>
        /// Starts at 0 and is not range-checked, so a negative value is stored as given.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)] global::System.Int32 precision = default;
        public virtual global::System.Int32 Precision
        {
            get => precision;
            set => precision = value;
        }
    }
    }
