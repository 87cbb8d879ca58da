// A chain of points (a barrier line of the route and grain analyses), and a plane or line given by
// a point and a normal or direction, with the three planes through the origin: Reference (normal Z,
// the base plane), XAxis (normal X) and YAxis (normal Y).
using System.Collections.Generic;

namespace Geometry
{
    public class Barrier
    {
        public virtual List<Point2> Points { get; set; } = new List<Point2>();

        public List<Point2> GetPoints() => Points;
    }

    public class Line2
    {
        public virtual Point2 Origin { get; set; } = new Point2();

        public virtual Vector3 Normal { get; set; } = Vector3.UnitZ;

        public virtual Vector3 Direction { get; set; } = Vector3.UnitX;

        public static Line2 Reference => new Line2 { Normal = Vector3.UnitZ, Direction = Vector3.UnitX };

        public static Line2 XAxis => new Line2 { Normal = Vector3.UnitX, Direction = Vector3.UnitY };

        public static Line2 YAxis => new Line2 { Normal = Vector3.UnitY, Direction = Vector3.UnitX };
    }
}
