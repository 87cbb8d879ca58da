// A point of 005's geometry (X, Y, Z; the origin). The difference of two points is the vector
// between them; a point moved by a vector is a point.
namespace Geometry
{
    public class Point2
    {
        public virtual double X { get; set; }

        public virtual double Y { get; set; }

        public virtual double Z { get; set; }

        public static Point2 Origin => new Point2();

        public static Vector3 operator -(Point2 a, Point2 b) => new Vector3 { X = a.X - b.X, Y = a.Y - b.Y, Z = a.Z - b.Z };

        public static Point2 operator +(Point2 a, Vector3 b) => new Point2 { X = a.X + b.X, Y = a.Y + b.Y, Z = a.Z + b.Z };

        public static Point2 operator -(Point2 a, Vector3 b) => new Point2 { X = a.X - b.X, Y = a.Y - b.Y, Z = a.Z - b.Z };
    }
}
