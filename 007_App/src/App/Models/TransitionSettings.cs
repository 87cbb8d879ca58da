/*
 * Holds numeric transition values that are all zero by default, plus start and end modes that both
 * default to TransitionMode.xR. The two modes are separate properties, so changing one leaves the
 * other as it was.
 */
using ModelBases;

namespace App.Models
{
    public class TransitionSettings : IConfigurable, IEntity
    {
        public virtual double Duration { get; set; } = 0;

        public virtual double Delay { get; set; } = 0;

        public virtual double Speed { get; set; } = 0;

        public virtual double Intensity { get; set; } = 0;

        public virtual TransitionMode StartMode { get; set; } = TransitionMode.xR;

        public virtual TransitionMode EndMode { get; set; } = TransitionMode.xR;

        public virtual double Threshold { get; set; } = 0;

        public TransitionSettings ()
        {
        }
    }
}
