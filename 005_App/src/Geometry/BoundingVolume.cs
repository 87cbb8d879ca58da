// An axis-aligned box of 005's geometry (its lowest and highest corners).
namespace Geometry
{
    public class BoundingVolume
    {
        public virtual Point2 Min { get; set; } = new Point2();

        public virtual Point2 Max { get; set; } = new Point2();
    }
}
