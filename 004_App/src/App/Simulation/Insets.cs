/*
 * Holds six offsets, one per side of a box including front and back, as plain read-write doubles.
 */
using System.Diagnostics;

namespace App.Simulation
{
    public class Insets : ModelBases.ModelBase
    {
        /// <summary>
        /// All six defaults are zero, so a new Insets reads 0 on every side until a caller sets a
        /// value.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private double _left = 0d;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private double _top = 0d;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private double _right = 0d;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private double _bottom = 0d;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private double _front = 0d;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private double _back = 0d;

        /// <summary>
        /// Setters store any double as given, including negatives, NaN or infinity; each side is
        /// independent, so setting Left leaves Right untouched.
        /// </summary>
        public virtual double Left
        {
            get => _left;
            set => _left = value;
        }

        public virtual double Top
        {
            get => _top;
            set => _top = value;
        }

        public virtual double Right
        {
            get => _right;
            set => _right = value;
        }

        public virtual double Bottom
        {
            get => _bottom;
            set => _bottom = value;
        }

        public virtual double Front
        {
            get => _front;
            set => _front = value;
        }

        public virtual double Back
        {
            get => _back;
            set => _back = value;
        }
    }
}
