/*
 * Mutable entity holding a three-dimensional point as doubles X, Y and Z. All three start at 0,
 * and PathData keeps lists of these as its points.
 */
using App.Contracts3;

namespace Model.Ports {
    
    public class Coordinate : EntityBase {

        public virtual double X
        {
            get { return this.x; }
            set { this.x = value; }
        }
        private double x;

        public virtual double Y
        {
            get { return this.y; }
            set { this.y = value; }
        }
        private double y;

        public virtual double Z
        {
            get { return this.z; }
            set { this.z = value; }
        }
        private double z;
    }

}
