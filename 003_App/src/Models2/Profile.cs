/*
 * Profile holds the measurements of one shape (width, height, depth, length, segment count,
 * radius, angle and tilt) plus three attached settings objects: a Display toggle, a RetryPolicy
 * status and a RangeModel marker. The attached objects are created per instance, so Toggle.Visible
 * or Status.Retries can be read and set without assigning them first. No measurement is checked or
 * derived from another.
 */
using App.Core;
using App.Models4;

namespace Models2
{
    public class Profile : EntityBase
    {
        public virtual double Width
        {
            get
            {
                return width;
            }
            set
            {
                width = value;
            }
        }
        public virtual double Height
        {
            get
            {
                return height;
            }
            set
            {
                height = value;
            }
        }
        public virtual double Depth
        {
            get
            {
                return depth;
            }
            set
            {
                depth = value;
            }
        }
        public virtual double Length
        {
            get
            {
                return length;
            }
            set
            {
                length = value;
            }
        }
        public virtual int Segments
        {
            get
            {
                return segments;
            }
            set
            {
                segments = value;
            }
        }
        public virtual double Radius
        {
            get
            {
                return radius;
            }
            set
            {
                radius = value;
            }
        }
        /// <summary>
        /// Angle and Tilt are stored as given; nothing here fixes their unit or wraps them into a
        /// range.
        /// </summary>
        public virtual double Angle
        {
            get
            {
                return angle;
            }
            set
            {
                angle = value;
            }
        }
        public virtual double Tilt
        {
            get
            {
                return tilt;
            }
            set
            {
                tilt = value;
            }
        }
        public virtual Display Toggle
        {
            get
            {
                return toggle;
            }
            set
            {
                toggle = value;
            }
        }
        public virtual RetryPolicy Status
        {
            get
            {
                return status;
            }
            set
            {
                status = value;
            }
        }
        public virtual RangeModel Marker
        {
            get
            {
                return marker;
            }
            set
            {
                marker = value;
            }
        }
        /// <summary>
        /// Each Profile gets its own Display, RetryPolicy and RangeModel; assigning one instance to
        /// two Profiles makes them share changes.
        /// </summary>
        private Display toggle = new Display();

        private RetryPolicy status = new RetryPolicy();

        private RangeModel marker = new RangeModel();

        /// <summary>
        /// The measurements, including Segments, have no initializer, so every dimension reads 0
        /// until set.
        /// </summary>
        private double width;

        private double height;

        private double depth;

        private double length;

        private int segments;

        private double radius;

        private double angle;

        private double tilt;
    }
}
