/*
 * Holds red, green and blue weights that start at 0.49, 0.227 and 0.372 and can be changed per
 * instance.
 */
using ModelBases;

namespace App.Models
{
    public class ColorWeights : IConfigurable, IEntity
    {
        public virtual double RedWeight { get; set; } = 0.49;

        public virtual double GreenWeight { get; set; } = 0.227;

        public virtual double BlueWeight { get; set; } = 0.372;

        public ColorWeights ()
        {
        }
    }
}
