using System.Diagnostics;
using Geometry.Metadata;

namespace Geometry.Shapes
{
    /// <summary>
    /// Mutable point of the profiles. Despite the name it has a Z, which the profiles use for
    /// their second layer and for the drop of the sampled turns.
    /// </summary>
    public class Point2D : IGeometry, IIdentified
    {
        /// <summary>The origin, shared like the unit vectors of Vector3.</summary>
        public static readonly Point2D Origin = new Point2D();

        [ValueSet05]
        public virtual double X { get => _x; set => _x = value; }
        [ValueSet05]
        public virtual double Y { get => _y; set => _y = value; }
        [ValueSet05]
        public virtual double Z { get => _z; set => _z = value; }

        public static Point2D operator +(Point2D a, Vector3 b) => new Point2D { X = a.X + b.X, Y = a.Y + b.Y, Z = a.Z + b.Z };

        public static Point2D operator -(Point2D a, Vector3 b) => new Point2D { X = a.X - b.X, Y = a.Y - b.Y, Z = a.Z - b.Z };

        public static Vector3 operator -(Point2D a, Point2D b) => new Vector3 { X = a.X - b.X, Y = a.Y - b.Y, Z = a.Z - b.Z };

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double _x;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double _y;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double _z;
    }
}
