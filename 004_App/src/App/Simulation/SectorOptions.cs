/*
 * Holds four adjustable settings for a sector: an AxisMode starting at AxisMode.Default, an offset
 * starting at 0, a limit starting at 2 and an angle with a preset default.
 */
using System.Diagnostics;

namespace App.Simulation
{
    public class SectorOptions : ModelBases.ModelBase
    {
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private AxisMode _mode = AxisMode.Default;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private double _offset = 0d;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private double _limit = 2d;
        /// <summary>
        /// Setters keep whatever value arrives, so Angle and Limit can be set to zero or a negative
        /// number without complaint.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private double _angle = 2.0943951023931953;

        public virtual AxisMode Mode
        {
            get => _mode;
            set => _mode = value;
        }

        public virtual double Offset
        {
            get => _offset;
            set => _offset = value;
        }

        public virtual double Limit
        {
            get => _limit;
            set => _limit = value;
        }

        public virtual double Angle
        {
            get => _angle;
            set => _angle = value;
        }
    }
}
