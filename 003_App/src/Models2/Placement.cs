/*
 * Placement pairs a Polyline offset with a Point2 bounds value. Both are freshly constructed for
 * each instance, so the Placements held by Config2.Frame and Scene.Origin can be read at once.
 */
using App.Core;
using Geometry.Model;

namespace Models2
{
    public class Placement : EntityBase
    {
        public virtual Polyline Offset
        {
            get
            {
                return offset;
            }
            set
            {
                offset = value;
            }
        }
        public virtual Point2 Bounds
        {
            get
            {
                return bounds;
            }
            set
            {
                bounds = value;
            }
        }
        private Polyline offset = new Polyline();

        private Point2 bounds = new Point2();
    }
}
