/*
 * Holds default settings for a plot: offsets, scales, opacity, rotation, thickness, precision,
 * tolerance, a mode, a colour palette and a minimum/maximum pair. Each value sits in a private
 * field that DebuggerBrowsable hides from debugger views. From outside, each value is reached
 * through a virtual property, so a subclass can override the accessors. Setters store the incoming
 * value unchanged, with no clamping or validation, and getters return it as stored.
 */
using System.Diagnostics;
using ModelBases;

namespace Defaults
{
	/// <summary>
	/// Every numeric value starts at zero, so a new instance has zero scale and zero opacity until
	/// they are set.
	/// </summary>
	public class PlotDefaults : ModelBase
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double offsetX = 0.0d;

        public virtual double OffsetX
        {
            get
            {
                return offsetX;
            }
            set
            {
                offsetX = (value);
            }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double offsetY = 0.0d;

        public virtual double OffsetY
        {
            get
            {
                return offsetY;
            }
            set
            {
                offsetY = (value);
            }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double scaleX = 0.0d;

        /// <summary>
        /// ScaleX starts at 0 rather than 1, as ScaleY does, so multiplying a coordinate by the
        /// default scale gives 0.
        /// </summary>
        public virtual double ScaleX
        {
            get
            {
                return scaleX;
            }
            set
            {
                scaleX = (value);
            }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double scaleY = 0.0d;

        public virtual double ScaleY
        {
            get
            {
                return scaleY;
            }
            set
            {
                scaleY = (value);
            }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double opacity = 0.0d;

        /// <summary>
        /// Opacity starts at 0, and nothing here clamps it to a range such as 0 to 1.
        /// </summary>
        public virtual double Opacity
        {
            get
            {
                return opacity;
            }
            set
            {
                opacity = (value);
            }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double rotation = 0.0d;

        public virtual double Rotation
        {
            get
            {
                return rotation;
            }
            set
            {
                rotation = (value);
            }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double thickness = 0.0d;

        public virtual double Thickness
        {
            get
            {
                return thickness;
            }
            set
            {
                thickness = (value);
            }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int precision = 0;

        /// <summary>
        /// Precision is an int, unlike the other numeric settings; it starts at 0 and negative
        /// values are stored unchanged.
        /// </summary>
        public virtual int Precision
        {
            get
            {
                return precision;
            }
            set
            {
                precision = (value);
            }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private PlotMode mode = PlotMode.Default;

        /// <summary>
        /// Mode starts at PlotMode.Default, and the setter stores any value of the enum type,
        /// including a number that matches no named member.
        /// </summary>
        public virtual PlotMode Mode
        {
            get
            {
                return mode;
            }
            set
            {
                mode = (value);
            }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double tolerance = 0.0d;

        public virtual double Tolerance
        {
            get
            {
                return tolerance;
            }
            set
            {
                tolerance = (value);
            }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private ColorPalette palette = new ColorPalette();

        /// <summary>
        /// Palette is the only member whose default is built rather than a literal: each new
        /// PlotDefaults constructs its own ColorPalette, and the setter stores whatever is
        /// assigned.
        /// </summary>
        public virtual ColorPalette Palette
        {
            get
            {
                return palette;
            }
            set
            {
                palette = (value);
            }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double minimum = 0.0d;

        /// <summary>
        /// Minimum and Maximum both start at 0, and neither setter checks the other, so Minimum can
        /// end up above Maximum.
        /// </summary>
        public virtual double Minimum
        {
            get
            {
                return minimum;
            }
            set
            {
                minimum = (value);
            }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double maximum = 0.0d;

        public virtual double Maximum
        {
            get
            {
                return maximum;
            }
            set
            {
                maximum = (value);
            }
        }
    }
}
