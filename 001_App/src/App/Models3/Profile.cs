/*
 * Ties one Sensor to one Track reading and records four doubles about them: offset, width, mass
 * and depth. The two references start null because their fields have no initializer. Every double
 * starts at 0, whether written out, as for depth, or left to the default. The setters store values
 * without checks, so negative or NaN values pass through unchanged.
 */
namespace App.Models3
{
    public class Profile : App.Contracts3.EntityBase, Records4.IEditable, App.Contracts3.IRecord
    {
        public virtual Sensor Sensor { get => _sensor; set => _sensor = value; }
        public virtual Track Reading { get => _reading; set => _reading = value; }
        #region Implementations for field: Sensor

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private Sensor _sensor;

        #endregion
        #region Implementations for field: Reading

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private Track _reading;

        #endregion
        public virtual double Offset { get => _offset; set => _offset = value; }
        public virtual double Width { get => _width; set => _width = value; }
        #region Implementations for field: Offset

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private double _offset;

        #endregion
        #region Implementations for field: Width

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private double _width;

        #endregion
        [App.Settings2.TitleEntry]
        public virtual double Mass { get => _mass; set => _mass = value; }
        public virtual double Depth { get => _depth; set => _depth = value; }
        #region Implementations for field: Mass

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private double _mass;

        #endregion
        #region Implementations for field: Depth

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private double _depth = 0;

        #endregion
    }
}
