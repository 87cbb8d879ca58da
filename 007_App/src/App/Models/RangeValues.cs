/*
 * Holds a minimum and a maximum that both start at zero; nothing here keeps them ordered.
 */
using ModelBases;

namespace App.Models
{
    public class RangeValues : IConfigurable, IEntity
    {
        public virtual double Minimum { get; set; } = 0;

        public virtual double Maximum { get; set; } = 0;

        public RangeValues ()
        {
        }
    }
}
