// Missing own type written from its callers: an axis-aligned box of 005's geometry (its lowest
// and highest corners).
namespace Geometry
{
    public class BoundingVolume
    {
        public virtual Point2 Min { get; set; } = new Point2();

        public virtual Point2 Max { get; set; } = new Point2();

        /// <summary>The lowest and highest corners under the names the route planner reads.</summary>
        public Point2 DFJ { get => Min; set => Min = value; }

        public Point2 DFj { get => Max; set => Max = value; }
    }
}
