/*
 * Anchor is a plain position-and-size record: a Point2 center and a Vector of dimensions, both
 * filled with freshly constructed values on creation so callers can read them before assigning.
 */
using App.Core;
using Geometry.Model;

namespace Models2
{
    public class Anchor : EntityBase
    {
        public virtual Point2 Center
        {
            get
            {
                return center;
            }
            set
            {
                center = value;
            }
        }
        public virtual Vector Dimensions
        {
            get
            {
                return dimensions;
            }
            set
            {
                dimensions = value;
            }
        }
        private Point2 center = new Point2();

        private Vector dimensions = new Vector();
    }
}
