// Missing own type written from its callers: a point of 005's geometry (X, Y, Z; the origin).
namespace Geometry
{
    public class Point2
    {
        public virtual double X { get; set; }

        public virtual double Y { get; set; }

        public virtual double Z { get; set; }

        public static Point2 Origin => new Point2();
    }
}
