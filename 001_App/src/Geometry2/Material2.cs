/*
 * A mutable EntityBase of defaults: an empty Polyline, a Scale of 1, Enabled false, fixed
 * tolerance, spacing and ratio values, and no Anchor.
 */
using App.Contracts3;
using Geometry;

namespace Geometry2
{
    public class Material2 : EntityBase
    {
        public virtual Polyline Origin10 { get; set; } = new Polyline();
        public virtual double Scale { get; set; } = 1d;
        public virtual bool Enabled { get; set; } = false;
        public virtual double Tolerance { get; set; } = 0.115;
        public virtual double Spacing { get; set; } = 0.115;
        public virtual double Ratio { get; set; } = 0.1;
        /// <summary>
        /// Anchor starts null, so readers must check it before use.
        /// </summary>
        public virtual Vector3D Anchor { get; set; } = null;

        public Material2()
        {
        }
    }
}
