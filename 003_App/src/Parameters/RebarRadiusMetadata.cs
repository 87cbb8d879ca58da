/*
 * Defines small attribute records, each deriving from AttributeInfo and exposing one settable
 * value: a factor, an anchor curve, a displacement, or a floor, ceiling, slack, responsiveness,
 * slope, strength or precision number.
 */
using App.Core;
using Geometry.Model;

namespace Parameters
{
    public class Ratio : AttributeInfo, IValued
    {
        /// <summary>
        /// Has no initializer, so Factor starts at 0, unlike the NaN-initialized values further
        /// down.
        /// </summary>
        private double _factor;

        public virtual double Factor
        {
            get => _factor;
            set => _factor = value;
        }

        public Ratio() { }
    }

    public class Origin : AttributeInfo, IValued
    {
        /// <summary>
        /// Starts null until an anchor curve is assigned.
        /// </summary>
        private Curve3 _anchor;

        public virtual Curve3 Anchor
        {
            get => _anchor;
            set => _anchor = value;
        }

        public Origin() { }
    }

    public class Offset : AttributeInfo, IValued
    {
        /// <summary>
        /// Also has no initializer, so Displacement starts at 0.
        /// </summary>
        private double _displacement;

        public virtual double Displacement
        {
            get => _displacement;
            set => _displacement = value;
        }

        public Offset() { }
    }

    public class Minimum : AttributeInfo, IValued
    {
        public virtual double Floor
        {
            get => _floor;
            set => _floor = value;
        }

        /// <summary>
        /// NaN marks a floor that has not been set. Because NaN compares false with every number,
        /// every comparison against an unset Floor is false, so check double.IsNaN before using it.
        /// </summary>
        private double _floor = double.NaN;

        public Minimum() { }
    }

    public class Maximum : AttributeInfo, IValued
    {
        public virtual double Ceiling
        {
            get => _ceiling;
            set => _ceiling = value;
        }

        /// <summary>
        /// Uses the same NaN convention as Floor, and the remaining values below follow it too.
        /// </summary>
        private double _ceiling = double.NaN;

        public Maximum() { }
    }

    public class Tolerance : AttributeInfo, IValued
    {
        public virtual double Slack
        {
            get => _slack;
            set => _slack = value;
        }

        private double _slack = double.NaN;

        public Tolerance() { }
    }

    public class Sensitivity : AttributeInfo, IValued
    {
        public virtual double Responsiveness
        {
            get => _responsiveness;
            set => _responsiveness = value;
        }

        private double _responsiveness = double.NaN;

        public Sensitivity() { }
    }

    public class Gradient : AttributeInfo, IValued
    {
        public virtual double Slope
        {
            get => _slope;
            set => _slope = value;
        }

        private double _slope = double.NaN;

        public Gradient() { }
    }

    public class Intensity : AttributeInfo, IValued
    {
        public virtual double Strength
        {
            get => _strength;
            set => _strength = value;
        }

        private double _strength = double.NaN;

        public Intensity() { }
    }

    public class Resolution : AttributeInfo, IValued
    {
        public virtual double Precision
        {
            get => _precision;
            set => _precision = value;
        }

        private double _precision = double.NaN;

        public Resolution() { }
    }
}
