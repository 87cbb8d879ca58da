/*
 * A mutable EntityBase with a Stage kind plus width, height and angle defaults; width starts at
 * zero and height at 2.
 */
using App.Contracts3;

namespace Geometry2
{
    public class Orientation : EntityBase
    {
        public virtual Stage Kind { get; set; } = Stage.Default;
        public virtual double Width { get; set; } = 0d;
        public virtual double Height { get; set; } = 2d;
        public virtual double Angle { get; set; } = 2.0943951023931953;

        public Orientation()
        {
        }
    }
}
