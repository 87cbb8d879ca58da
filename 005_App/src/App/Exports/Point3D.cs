/*
 * Holds three double coordinates as virtual read-write properties; all start at 0.0 and the
 * setters accept any value, NaN or infinity included, without checks.
 */
using Core;
namespace App.Exports;

    public class Point3D : RecordBase
    {
        private double x;
        private double y;
        private double z;

        public virtual double X
        {
            get => this.x;
            set => this.x = value;
        }

        public virtual double Y
        {
            get => this.y;
            set => this.y = value;
        }

        public virtual double Z
        {
            get => this.z;
            set => this.z = value;
        }
    }
