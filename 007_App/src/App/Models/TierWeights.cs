/*
 * Holds three tier weights that default to 0.3, 0.2 and 0.1, so the defaults fall by 0.1 per tier
 * and total 0.6.
 */
using ModelBases;

namespace App.Models
{
    public class TierWeights : IConfigurable, IEntity
    {
        public virtual double FirstWeight { get; set; } = 0.3;

        public virtual double SecondWeight { get; set; } = 0.2;

        public virtual double ThirdWeight { get; set; } = 0.1;

        public TierWeights ()
        {
        }
    }
}
