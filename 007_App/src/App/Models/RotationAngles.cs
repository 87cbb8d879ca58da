/*
 * Holds pitch, yaw and roll angles as settable doubles, each zero until assigned.
 */
using ModelBases;

namespace App.Models
{
    public class RotationAngles : IConfigurable, IEntity
    {
        public virtual double Pitch { get; set; } = 0;

        public virtual double Yaw { get; set; } = 0;

        public virtual double Roll { get; set; } = 0;

        public RotationAngles ()
        {
        }
    }
}
