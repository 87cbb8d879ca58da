/*
 * Holds an offset, lower and upper bounds, a gain and a step count for a range. Lower and Upper
 * both start at 0.5, and the other values start at zero.
 */
using System.Diagnostics;
using ModelBases;

namespace Workspace
{
	public class RangeSettings : ModelBase
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double offset = 0.0d;

        public virtual double Offset
        {
            get
            {
                return offset;
            }
            set
            {
                offset = (value);
            }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double lower = 0.5d;

        /// <summary>
        /// Lower and Upper start equal at 0.5, so a new instance spans zero width. Neither setter
        /// compares against the other, so Lower can be set above Upper.
        /// </summary>
        public virtual double Lower
        {
            get
            {
                return lower;
            }
            set
            {
                lower = (value);
            }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double gain = 0.0d;

        public virtual double Gain
        {
            get
            {
                return gain;
            }
            set
            {
                gain = (value);
            }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double upper = 0.5d;

        public virtual double Upper
        {
            get
            {
                return upper;
            }
            set
            {
                upper = (value);
            }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int steps = 0;

        /// <summary>
        /// Steps starts at 0, and any int, including a negative one, is stored unchanged.
        /// </summary>
        public virtual int Steps
        {
            get
            {
                return steps;
            }
            set
            {
                steps = (value);
            }
        }
    }
}
