/*
 * Holds an amount, a rate and a count as settable values, each zero until assigned.
 */
using ModelBases;

namespace App.Models
{
    public class AmountSettings : IConfigurable, IEntity
    {
        public virtual double Amount { get; set; } = 0;

        public virtual double Rate { get; set; } = 0;

        public virtual int Count { get; set; } = 0;

        public AmountSettings ()
        {
        }
    }
}
