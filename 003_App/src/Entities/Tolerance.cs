/*
 * Holds two groups of plain values: Tolerance keeps four double settings and a sample count, and
 * Sample pairs a Curve3 path with a Point2 zone. Neither class checks or derives anything; the
 * properties only read and write their backing fields.
 */
using App.Core;
using Contouring.Sampling;
using Geometry.Model;
using xb6ac13f9b7a28cc1;
using RecordContracts;

namespace Entities
{
    public class Tolerance : EntityBase
    {
        public virtual double Precision
        {
            get
            {
                return precision;
            }
            set
            {
                precision = value;
            }
        }
        public virtual double Sensitivity
        {
            get
            {
                return sensitivity;
            }
            set
            {
                sensitivity = value;
            }
        }
        public virtual double Limit
        {
            get
            {
                return limit;
            }
            set
            {
                limit = value;
            }
        }
        public virtual double Hysteresis
        {
            get
            {
                return hysteresis;
            }
            set
            {
                hysteresis = value;
            }
        }
        public virtual int Samples
        {
            get
            {
                return samples;
            }
            set
            {
                samples = value;
            }
        }

        /// <summary>
        /// The float literal 0.5f widens to double, and 0.5 is exact in binary, so Sensitivity
        /// starts at exactly 0.5 rather than a rounded value.
        /// </summary>
        private double sensitivity = 0.5f;

        /// <summary>
        /// Same default as sensitivity, so Hysteresis reads 0.5 on a new instance.
        /// </summary>
        private double hysteresis = 0.5f;

        /// <summary>
        /// Precision, Limit and Samples have no initializer and start at 0; nothing here requires
        /// positive values.
        /// </summary>
        private double precision;

        private double limit;

        private int samples;
    }
    public class Sample : EntityBase, IPinHolder, IResettable, IValued, xb6ac13f9b7a28cc1.IConvertible, RecordContracts.Shape, IGeometryItem
    {
        public virtual Curve3 Path
        {
            get
            {
                return path;
            }
            set
            {
                path = value;
            }
        }
        public virtual Point2 Zone
        {
            get
            {
                return zone;
            }
            set
            {
                zone = value;
            }
        }

        /// <summary>
        /// Path and Zone have no initializer, so they hold their type's default value until
        /// assigned.
        /// </summary>
        private Curve3 path;

        private Point2 zone;
    }
}
