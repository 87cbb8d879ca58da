/*
 * Models a coordinate frame as an origin point plus three axis vectors, which default to the
 * standard unit axes placed at Point2.Origin2.
 */
using App.Core;

using Geometry.Model;

namespace Geometry.Frames
{
    public class Frame : Shape, IValued, IAmount
    {
        public virtual Vector UnitX => _unitX;
        
        public virtual Vector UnitY => _unitY;
        
        public virtual Vector UnitZ => _unitZ;

        public virtual Point2 Origin
        {
            get { return _origin; }
            set { _origin = value; }
        }

        /// <summary>
        /// The axes can only be set by the four-argument constructor; after construction, only
        /// Origin can still be reassigned.
        /// </summary>
        private readonly Vector _unitX = Vector.UnitX;
        private readonly Vector _unitY = Vector.UnitY;
        private readonly Vector _unitZ = Vector.UnitZ;

        private Point2 _origin = Point2.Origin2;

        public Frame(Point2 a, Vector b, Vector c, Vector d)
        {
            Origin = a;
            _unitX = b;
            _unitY = c;
            _unitZ = d;
        }

        public Frame()
        { }
        /// <summary>
        /// Keeps the default unit axes and moves only the origin to the given point.
        /// </summary>
        public static explicit operator Frame(Point2 a) => new Frame { Origin = a };
    }
}
