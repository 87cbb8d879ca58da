/*
 * Holds X, Y and Z scale factors as settable doubles, each zero until assigned.
 */
using ModelBases;

namespace App.Models
{
    public class ScaleFactors : IConfigurable, IEntity
    {
        public virtual double ScaleX { get; set; } = 0;

        public virtual double ScaleY { get; set; } = 0;

        public virtual double ScaleZ { get; set; } = 0;

        public ScaleFactors ()
        {
        }
    }
}
