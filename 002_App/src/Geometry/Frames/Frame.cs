/*
 * Represents a coordinate frame as a position plus three axis vectors. A frame built without
 * arguments, or converted from a point, keeps the unit X, Y and Z axes, sitting at the origin or
 * at that point. The axes are fixed after construction, while the position can still be set.
 */
using System.Diagnostics;
using Geometry.Shapes;


using ModelBases;

namespace Geometry.Frames
{
    public class Frame : IGeometry, IIdentified, IAttributed
    {
        /// <summary>
        /// The default is the shared static Vector3.UnitX instance itself, not a copy, so setting
        /// components on this axis also changes Vector3.UnitX for every other user.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly Vector3 _axisX = Vector3.UnitX;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly Vector3 _axisY = Vector3.UnitY;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly Vector3 _axisZ = Vector3.UnitZ;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Point2D _position = Point2D.Origin;

        public Frame(Point2D position, Vector3 axisX, Vector3 axisY, Vector3 axisZ)
        {
            Position = position;
            _axisX = axisX;
            _axisY = axisY;
            _axisZ = axisZ;
        }

        public Frame()
        {
        }

        public static explicit operator Frame(Point2D position) => new Frame() { Position = position };

        #region ITransformation
        public virtual Vector3 AxisX => _axisX;
        public virtual Vector3 AxisY => _axisY;
        public virtual Vector3 AxisZ => _axisZ;

        public virtual Point2D Position { get => _position; set => _position = value; }

        #endregion 
    }
}
